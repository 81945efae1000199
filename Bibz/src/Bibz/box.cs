/*
 * Describes one rectangular piece of level geometry: its position and size, collision flags, an
 * optional movement step and texture, and the area it may move within. Three constructors build
 * invisible, untextured boxes that differ only in which of goUp and goDown the caller sets. The
 * fourth also takes a movement vector and a texture and marks the box visible. setHitBounds
 * switches on a separate collision rectangle, and Draw paints the texture at the box's top-left
 * corner.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Media;

namespace Bibz
{
    public class box
    {
        public Rectangle movementBounds;
        public Rectangle bounds;

        public Rectangle hitBounds; //Only proper rect.
        /// <summary>
        /// While this flag is false, hitBounds is ignored; setHitBounds fills the rectangle and
        /// turns the flag on together.
        /// </summary>
        public bool useHitBounds;

        //Hit test code. 
        public bool bounce;
        /// <summary>
        /// goUp and goDown are the two flags that saveLevel writes out with each box's bounds.
        /// </summary>
        public bool goDown;
        public bool goUp;
        public bool movable;
        public bool visible;
        public bool hit;

        public Vector2 move;
        public Texture2D texture;

        public box(int x, int y, int w, int h)
        {
            bounds = new Rectangle(x, y, w, h);
            goUp = true;
            bounce = false;
            goDown = false;
            movable = false;
            visible = false;
            hit = true;
            move.X = 0;
            move.Y = 0;
            // The movement area starts at minus the box's size, so the box can sit fully past the
            // left and top edges.
            movementBounds = new Rectangle(-w, -h, 1280, 720);
            useHitBounds = false;
        }

        public box(int x, int y, int w, int h, bool goUp)
        {
            bounds = new Rectangle(x, y, w, h);
            this.goUp = goUp;
            bounce = false;
            goDown = false;
            movable = false;
            visible = false;
            hit = true;
            move.X = 0;
            move.Y = 0;
            movementBounds = new Rectangle(-w, -h, 1280, 720);
            useHitBounds = false;
        }

        public box(int x, int y, int w, int h, bool goUp, bool goDown)
        {
            bounds = new Rectangle(x, y, w, h);
            this.goUp = goUp;
            bounce = false;
            this.goDown = goDown;
            movable = false;
            visible = false;
            hit = true;
            move.X = 0;
            move.Y = 0;
            movementBounds = new Rectangle(-w, -h, 1280, 720);
            useHitBounds = false;
        }

        public box(int x, int y, int w, int h, bool goUp, bool goDown, Vector2 mv, Texture2D tx)
        {
            bounds = new Rectangle(x, y, w, h);
            this.goUp = goUp;
            this.goDown = goDown;
            movable = false;
            bounce = false;
            visible = true;
            hit = true;
            move = mv;
            texture = tx;
            // Widens the movement area by the texture size on every side: a 64x32 texture gives a
            // rectangle starting at (-64, -32) and spanning 1344x752, which reaches out to x 1280
            // and y 720. tx must not be null.
            movementBounds = new Rectangle(-texture.Width, -texture.Height, 1280 + texture.Width, 720 + texture.Height);
            useHitBounds = false;
        }

        public void setHitBounds(Rectangle tmpHitBounds)
        {
            hitBounds = tmpHitBounds;
            useHitBounds = true;
        }

        public void Draw(SpriteBatch sb)
        {
            // Draws at full texture size, not scaled to bounds. Only the last constructor sets a
            // texture, so boxes built with the others need one assigned before Draw.
            sb.Draw(texture, new Vector2(bounds.X, bounds.Y), Color.White);
        }
    }
}
