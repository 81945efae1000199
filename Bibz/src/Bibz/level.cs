/*
 * Holds one level's size, art and box list, and moves its boxes frame by frame. The constructors
 * only record texture asset names, so loadContent must run before Draw. Draw stretches the
 * background over Right by Bottom, then draws each visible, textured box. shift is called once per
 * frame and steps moving boxes in place, with keepInside clamping or reversing them on each axis.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Bibz
{
    /// <summary>
    /// A playing field: a background, an optional foreground drawn over the players, and the boxes
    /// the players stand on.
    /// </summary>
    public class level
    {
        public List<box> boxes;
        public bool unlocked;
        public int levelDelay;
        public int Right;
        public int Bottom;
        public string name;
        public Texture2D backgroundTexture;
        Texture2D foregroundTexture;
        string background;
        string foreground;
        /// <summary>
        /// Counts shift calls; with levelDelay 3, boxes move on calls 3, 6, 9 and so on.
        /// </summary>
        int frame;

        public level(int width, int height, string name, string background)
            : this(width, height, name, background, null)
        {
        }

        public level(int width, int height, string name, string background, string foreground)
        {
            Right = width;
            Bottom = height;
            this.name = name;
            this.background = background;
            this.foreground = foreground;
            boxes = new List<box>();
        }

        public void addBox(int x, int y, int w, int h)
        {
            boxes.Add(new box(x, y, w, h));
        }

        public void addBox(int x, int y, int w, int h, bool goUp)
        {
            boxes.Add(new box(x, y, w, h, goUp));
        }

        public void addBox(int x, int y, int w, int h, bool goUp, bool goDown)
        {
            boxes.Add(new box(x, y, w, h, goUp, goDown));
        }

        /// <summary>
        /// This overload always builds a box with goUp true and goDown false.
        /// </summary>
        public void addBox(int x, int y, int w, int h, Vector2 move, Texture2D texture)
        {
            boxes.Add(new box(x, y, w, h, true, false, move, texture));
        }

        public void addBox(int x, int y, int w, int h, bool goUp, bool goDown, Vector2 move, Texture2D texture)
        {
            boxes.Add(new box(x, y, w, h, goUp, goDown, move, texture));
        }

        public void loadContent(ContentManager Content)
        {
            backgroundTexture = Content.Load<Texture2D>(background);
            // A level without a foreground name keeps foregroundTexture null, which DrawForeground
            // then skips.
            if (foreground != null)
            {
                foregroundTexture = Content.Load<Texture2D>(foreground);
            }
        }

        public void Draw(SpriteBatch sb)
        {
            sb.Draw(backgroundTexture, new Rectangle(0, 0, Right, Bottom), Color.White);
            for (int i = 0; i < boxes.Count; i++)
            {
                if (boxes[i].visible && boxes[i].texture != null)
                {
                    boxes[i].Draw(sb);
                }
            }
        }

        public void DrawForeground(SpriteBatch sb)
        {
            if (foregroundTexture != null)
            {
                sb.Draw(foregroundTexture, new Rectangle(0, 0, Right, Bottom), Color.White);
            }
        }

        /// <summary>
        /// Steps every moving box by its move, once every levelDelay frames (0: every frame). On
        /// each axis that moves, the top-left corner stays inside movementBounds: a bouncing box
        /// turns round at the edge, any other box wraps to the opposite edge.
        /// </summary>
        public void shift(Rectangle viewportRect)
        {
            frame++;
            if (levelDelay > 0 && frame % levelDelay != 0)
            {
                return;
            }
            foreach (box b in boxes)
            {
                if (b.move.X != 0)
                {
                    // Movement is rounded to whole pixels each step, so a move of 0.4 never shifts
                    // the box, and Math.Round's default banker's rounding turns 2.5 into 2.
                    b.bounds.X += (int)Math.Round(b.move.X);
                    b.bounds.X = keepInside(b.bounce, b.bounds.X, b.movementBounds.Left, b.movementBounds.Right, ref b.move.X);
                }
                if (b.move.Y != 0)
                {
                    b.bounds.Y += (int)Math.Round(b.move.Y);
                    b.bounds.Y = keepInside(b.bounce, b.bounds.Y, b.movementBounds.Top, b.movementBounds.Bottom, ref b.move.Y);
                }
            }
        }

        /// <summary>
        /// Checks only the edge the box is heading for, and only once the box has passed it, so a
        /// value equal to low or high is kept. Example: move -3, low 100, value 98; a bouncing box
        /// gets move 3 and returns 100, while any other box returns high.
        /// </summary>
        static int keepInside(bool bounce, int value, int low, int high, ref float move)
        {
            if ((move < 0 && value < low) || (move > 0 && value > high))
            {
                if (bounce)
                {
                    // The reversed move is written back through ref, so the box heads the other
                    // way from the next step.
                    move = -move;
                    return move > 0 ? low : high;
                }
                return move < 0 ? high : low;
            }
            return value;
        }
    }
}
