/*
 * Draws one checkbox-style menu item and its hover label. The box image depends on highlight
 * state: while highlighted, or while highLightIndex is above 20, an antenna sprite can play first,
 * with antannaTime counted down once per draw call before the highlighted box appears. A check
 * mark is laid over the box when clicked. While highLight is set, green text above the box is
 * chosen by highLightThreeHigh and, for its first group, by level. Textures come from
 * Game1.imageMap by key.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using System.Collections.Generic;
using StorageLibraryUI;
using Bibz;

namespace StorageLibraryUI
{
    public class checkBox
    {
        public Rectangle rectMain;
        /// <summary>
        /// Anchors the antenna sprite, which is drawn 15 pixels right of and 20 pixels above this
        /// rectangle's corner.
        /// </summary>
        public Rectangle mouseRectMain;
        public bool highLight;
        public bool clicked;
        public int level;
        public bool collision;
        public bool checkDraw;
        /// <summary>
        /// Above 20 it selects the highlighted look even when highLight is false, though labels
        /// still need highLight.
        /// </summary>
        public int highLightIndex;
        /// <summary>
        /// 1 shows a label chosen by level, 2 shows the axis control hint, and any other value
        /// shows the randomize hint.
        /// </summary>
        public int highLightThreeHigh;
        public bool onlyMenu;
        public Rectangle safeViewRectangle;
        /// <summary>
        /// Starts at 400 and drops by one per draw call while the antenna shows, so the antenna
        /// lasts 400 draw calls.
        /// </summary>
        public double antannaTime;
        public bool antannaMove;
        public checkBox(Rectangle viewportRect, Rectangle safeViewRect)
        {
            antannaTime = 400;
            onlyMenu = false;
            checkDraw = false;
            collision = false;
            level = 0;
            rectMain = Rectangle.Empty;
            mouseRectMain = Rectangle.Empty;
            highLight = false;
            highLightIndex = 0;
            clicked = false;
            highLightThreeHigh = 0;
            safeViewRectangle = safeViewRect;
        }
        public void draw(SpriteBatch spriteBatch, SpriteFont font, string str, GamerProfile gamerProfile, List<Texture2D> antanna)
        {
            if (highLight || highLightIndex > 20)
            {
                // While the antenna plays, neither box image is drawn, only the antenna (when a
                // list is given) and possibly the check mark.
                if (antannaMove && antannaTime > 0)
                {
                    if (antanna != null)
                    {
                        spriteBatch.Draw(antanna[0], new Rectangle(mouseRectMain.X + 15, mouseRectMain.Y - 20, 25, 44), Color.White);
                    }
                    antannaTime--;
                }
                else
                {
                    // Reached when the countdown is done or antannaMove was never set. Either way
                    // the antenna stays off afterwards.
                    antannaMove = false;
                    spriteBatch.Draw(Game1.imageMap["itemHigh"], rectMain, Color.White);
                }
            }
            else
            {
                spriteBatch.Draw(Game1.imageMap["item"], rectMain, Color.White);
            }
            if (clicked)
            {
                spriteBatch.Draw(Game1.imageMap["check"], rectMain, Color.White);
            }
            if (highLight)
            {
                if (highLightThreeHigh == 1)
                {
                    // Level 0 shows the gamertag only when str equals it. A null profile or any
                    // other str falls back to Music On.
                    if (level == 0)
                    {
                        if (gamerProfile != null)
                        {
                            if (str == gamerProfile.Gamertag) { spriteBatch.DrawString(font, str, new Vector2(rectMain.X, rectMain.Y - 40), Color.Green); }
                            else
                            {
                                spriteBatch.DrawString(font, "Music On", new Vector2(rectMain.X, rectMain.Y - 40), Color.Green);
                            }
                        }
                        else
                        {
                            spriteBatch.DrawString(font, "Music On", new Vector2(rectMain.X, rectMain.Y - 40), Color.Green);
                        }
                    }
                    else if (level == 1)
                    {
                        spriteBatch.DrawString(font, "Bonus Auto", new Vector2(rectMain.X, rectMain.Y - 40), Color.Green);
                    }
                    else if (level == 2)
                    {
                        spriteBatch.DrawString(font, "Crates", new Vector2(rectMain.X, rectMain.Y - 40), Color.Green);
                    }
                    else if (level == 3)
                    {
                        spriteBatch.DrawString(font, "Show Box", new Vector2(rectMain.X, rectMain.Y - 40), Color.Green);
                    }
                    else if (level == 4)
                    {
                        spriteBatch.DrawString(font, "Particles", new Vector2(rectMain.X, rectMain.Y - 40), Color.Green);
                    }
                    else
                    {
                        spriteBatch.DrawString(font, "Rescale", new Vector2(rectMain.X, rectMain.Y - 40), Color.Green);
                    }
                }
                else if (highLightThreeHigh == 2)
                {
                    // Hint lines stack at 40, 20 and 0 pixels above the box's top edge.
                    spriteBatch.DrawString(font, "X: <-RT & LT", new Vector2(rectMain.X, rectMain.Y - 40), Color.Green);
                    spriteBatch.DrawString(font, "Y: Up & Down Arrow", new Vector2(rectMain.X, rectMain.Y - 20), Color.Green);
                    spriteBatch.DrawString(font, "D Pad, Keys, Arrows", new Vector2(rectMain.X, rectMain.Y), Color.Green);
                }
                else
                {
                    spriteBatch.DrawString(font, "Randomize", new Vector2(rectMain.X, rectMain.Y - 40), Color.Green);
                    spriteBatch.DrawString(font, "Options", new Vector2(rectMain.X, rectMain.Y - 20), Color.Green);
                    spriteBatch.DrawString(font, "D Pad, Keys, Arrows", new Vector2(rectMain.X, rectMain.Y), Color.Green);
                }
            }
        }
    }
}
