/*
 * Represents a timed crate that spawns above a random level box, lasts a set number of update
 * calls, and gives its contents to the first player touching it. One constructor rolls a random
 * powerup or a life; the other makes a race point with a caller-chosen lifetime and keeps it
 * inside the view. update ages the crate, tests each player's rectangle through collision and
 * applies the effect, returning true once the crate has either expired or been collected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Bibz
{
    public class Pickup
    {

        public enum crate { speed, jump, invisible, invincible, life, racePoint };
        public Color tint;
        public crate contains;
        public Vector2 position;
        public Texture2D sprite;
        public int currentLife;
        /// <summary>
        /// Lifetime counted in update calls; the race constructor replaces it.
        /// </summary>
        public int maxLife = 250;

        private string sndPickup = "ItemPickup";

        public Pickup(List<Texture2D> sprt,
            List<Player> playerList,
            Random rnd, Rectangle viewRect,
            Options options,
            level currentLevel)
        {
            tint = Color.White;
            currentLife = 0;
            // Weights out of 10: speed 0-1, jump 2-4, invisible 5-6, invincible 7. A roll of 8-9
            // gives life only in FreeForAll or Team, and speed otherwise, so speed is more likely
            // outside those modes.
            int number = rnd.Next(10);
            if (number < 2)
            {
                contains = Pickup.crate.speed;
                sprite = sprt[0];
            }
            else if (number < 5)
            {
                contains = Pickup.crate.jump;
                sprite = sprt[1];
            }
            else if (number < 7)
            {
                contains = Pickup.crate.invisible;
                sprite = sprt[2];
            }
            else if (number < 8)
            {
                contains = Pickup.crate.invincible;
                sprite = sprt[3];
            }
            else if ((number < 10) &&
                     (options.optionData.gameType == Options.gameTypes.FreeForAll ||
                      options.optionData.gameType == Options.gameTypes.Team))
            {
                contains = Pickup.crate.life;
                sprite = sprt[4];
            }
            else
            {
                contains = Pickup.crate.speed;
                sprite = sprt[0];
            }
            // The level needs at least one box, since rnd.Next(0) returns 0 and indexing an empty
            // list throws.
            Rectangle bounds = currentLevel.boxes[rnd.Next(currentLevel.boxes.Count)].bounds;
            // X lands within 15 pixels either side of the box: for a box at X 100 with width 200,
            // rnd.Next(230) gives 85 to 314. Y puts the sprite's bottom 50 to 109 pixels above the
            // box top.
            position = new Vector2(
                bounds.X - 15 + rnd.Next(bounds.Width + 30),
                bounds.Y - rnd.Next(60) - sprite.Height - 50);
        }

        public Pickup(Texture2D sprt,
            Rectangle viewRect,
            int life,
            Random rnd, 
            level currentLevel) //Race level
        {
            tint = Color.White;
            currentLife = 0;
            sprite = sprt;
            Rectangle bounds = currentLevel.boxes[rnd.Next(currentLevel.boxes.Count)].bounds;
            // Tighter spread than the other constructor, 5 pixels either side and 30 to 89 pixels
            // above the box, then clamped into the view.
            position = new Vector2(
                MathHelper.Clamp(bounds.X - 5 + rnd.Next(bounds.Width + 10), 0, viewRect.Width - 60),
                MathHelper.Clamp(bounds.Y - rnd.Next(60) - sprite.Height - 30, 0, viewRect.Height - 60));
                //-60 to stop crates spawning too close to the edge l->r and t->b
            contains = crate.racePoint;
            maxLife = life;
        }

        public bool update(List<Player> p)
        {
            // Aging comes before the player test, so with maxLife 250 the crate can be collected
            // on calls 1 to 250 and the 251st call returns true without checking players.
            currentLife++;
            if (currentLife > maxLife)
            {
                return true;
            }
            // Players are checked in list order and the loop returns on the first overlap, so only
            // one player receives the crate.
            for (int i = 0; i < p.Count; i++)
            {
                if (collision(new Rectangle((int)p[i].position.X,
                                            (int)p[i].position.Y,
                                            p[i].width,
                                            p[i].height)) > 0)
                {//Check for collision with players
                    Audio.Play(sndPickup);
                    if (contains == Pickup.crate.life)
                    {
                        // Capped at startLives, so a player already at full lives gains nothing.
                        p[i].lives = Math.Min(p[i].startLives, p[i].lives + 1);//Adds a life to the first player that touches

                    }
                    else if (contains == Pickup.crate.racePoint)
                    {
                        p[i].raceScore++;
                    }
                    else if (contains == Pickup.crate.speed ||
                             contains == Pickup.crate.jump ||
                             contains == Pickup.crate.invisible ||
                             contains == Pickup.crate.invincible)
                    {
                        if (contains == Pickup.crate.speed)
                        {
                            p[i].setPowerUp(Player.Powerup.speed);
                        }
                        else if (contains == Pickup.crate.jump)
                        {
                            p[i].setPowerUp(Player.Powerup.jump);
                        }
                        else if (contains == Pickup.crate.invisible)
                        {
                            p[i].setPowerUp(Player.Powerup.invisible);
                        }
                        else if (contains == Pickup.crate.invincible)
                        {
                            p[i].setPowerUp(Player.Powerup.invincible);
                        }
                    }
                    return true;
                }

            }
            return false;
        }

        public void Draw(SpriteBatch sb)
        {
            // Drawn at its own size with no rotation or origin offset, so position is the top-left
            // corner, matching the rectangle collision tests.
            sb.Draw(sprite,
                    position,
                    null,
                    tint,
                    0, Vector2.Zero, 1, SpriteEffects.None, 0);
        }

        public int collision(Rectangle r)
        {
            // Hit box is the whole sprite at the truncated position; the result is 1 on overlap
            // and 0 otherwise.
            Rectangle follow = new Rectangle(
                (int)position.X,
                (int)position.Y,
                sprite.Width,
                sprite.Height);
            if (r.Intersects(follow))
            {
                return 1;
            }
            return 0;
        }
    }
}
