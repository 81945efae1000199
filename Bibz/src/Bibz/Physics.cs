/*
 * Applies constant downward gravity to motion: findVelocity advances vertical speed and
 * findPosition gives one step's displacement, with gravity acting only on Y.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Bibz
{
    class Physics
    {
        public float gravity;//How quickly you fall
        public Physics() 
        {
            gravity = 5.81f;
        }

        public Vector2 findPosition(Vector2 Velocity, float elapsedTime)
        {
            Vector2 displacement;
            // Constant-acceleration step, v*t + ½g*t²; with Velocity.Y 0, elapsedTime 1 and
            // gravity 5.81 this gives 2.905.
            displacement.Y = (float)(Velocity.Y * elapsedTime + .5 * gravity * elapsedTime * elapsedTime);
            displacement.X = Velocity.X * elapsedTime;
            return displacement;

        }

        public float findVelocity(float initialVelocity, float elapsedTime) //elapsedTime is the time between frames
        {
            return initialVelocity + elapsedTime * gravity;
        }
               

    }
}
