/*
 * Draws a wheel-segment button whose art is chosen by position, along with a list of comboItem
 * entries and a centered title. The constructor lays out one comboItem per input string below the
 * button. draw paints the segment and a highlight overlay whose alpha rises with indexHighlight,
 * then the items back to front, then the title. direction rotates every item's position once, and
 * the changed flag blocks further rotation until something clears it.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using System.Collections.Generic;
using System.IO.IsolatedStorage;
using System.Xml.Serialization;
using StorageLibraryUI;
using Bibz;

namespace StorageLibraryUI
{

    public class comboBox
    {
        public Rectangle rectMain;
        public Rectangle mouseRectMain;
        public List<comboItem> content;
        public string title;
        /// <summary>
        /// Picks the segment art in draw: 0 is left, 1 is right, 2 is middle, and anything else is
        /// the end piece.
        /// </summary>
        public int position;
        public bool changed;
        /// <summary>
        /// Feeds the overlay alpha in draw. Starting at -1 gives the lowest alpha.
        /// </summary>
        public int indexHighlight;
        public Rectangle safeViewRectangle;
        public comboBox(Rectangle viewportRect, Rectangle safeViewRect, List<string> newContent, Rectangle spot, string newTitle, int newPosition)
        {
            safeViewRectangle = safeViewRect;
            rectMain = spot;
            mouseRectMain = spot;
            content = new List<comboItem>();
            title = newTitle;
            position = newPosition;
            changed = false;
            indexHighlight = -1;

            for (int i = 0; i < newContent.Count; i++)
            {
                // Example with rectMain (100, 50, 60, 30) and i = 2: the Time title gives (100,
                // 140, 60, 30), one row per item, while other titles give (100, 80, 60, 90), all
                // starting just under the button and growing taller.
                if (newTitle == "Time")
                {
                    content.Add(new comboItem(new Rectangle(rectMain.X,rectMain.Y + rectMain.Height * (i+1),rectMain.Width,rectMain.Height),newContent[i],i));
                }
                else
                {
                   content.Add(new comboItem(new Rectangle(rectMain.X,rectMain.Y + rectMain.Height, rectMain.Width, rectMain.Height * (i + 1)), newContent[i], i));
                }
            }
        }
        public void draw(SpriteBatch spriteBatch, SpriteFont font, GamerProfile gamerProfile)
        {
            if (position == 0)
            {
                // The segment is always drawn 60 by 60 at the rectangle's corner, whatever
                // rectMain's size.
                spriteBatch.Draw(Game1.imageMap["left"], new Rectangle(rectMain.X, rectMain.Y,60,60), null, Color.White, 0.0f, new Vector2(0.0f, 0.0f), SpriteEffects.None, 0.0f);
                // Alpha is 3 * max(60, indexHighlight - 60). At -1 this gives 180, and from 145 on
                // it reaches 255; XNA's integer Color constructor clamps anything larger.
                spriteBatch.Draw(Game1.imageMap["leftHigh"],new Vector2(rectMain.X - 10,rectMain.Y + 12),null,new Color(255,255,255,3 * Math.Max(60, indexHighlight - 60)),0.0f, new Vector2(0.0f,0.0f),1.0f,SpriteEffects.None,0.0f);
            }
            else if (position == 1)
            {
                spriteBatch.Draw(Game1.imageMap["right"], new Rectangle(rectMain.X, rectMain.Y, 60, 60), null, Color.White, 0.0f, new Vector2(0.0f, 0.0f), SpriteEffects.None, 0.0f);
                spriteBatch.Draw(Game1.imageMap["rightHigh"], new Vector2(rectMain.X - 10, rectMain.Y + 10), null, new Color(255, 255, 255, 3 * Math.Max(60, indexHighlight - 60)), 0.0f, new Vector2(0.0f, 0.0f), 1.0f, SpriteEffects.None, 0.0f);
            }
            else if (position == 2)
            {
                spriteBatch.Draw(Game1.imageMap["middle"], new Rectangle(rectMain.X, rectMain.Y, 60, 60), null, Color.White, 0.0f, new Vector2(0.0f, 0.0f), SpriteEffects.None, 0.0f);
                spriteBatch.Draw(Game1.imageMap["middleHigh"], new Vector2(rectMain.X - 10, rectMain.Y + 10), null, new Color(255, 255, 255, 3 * Math.Max(60, indexHighlight - 60)), 0.0f, new Vector2(0.0f, 0.0f), 1.0f, SpriteEffects.None, 0.0f);
            }
            else
            {
                spriteBatch.Draw(Game1.imageMap["endComboWheel"], new Rectangle(rectMain.X, rectMain.Y, 60, 60), null, Color.White, 0.0f, new Vector2(0.0f, 0.0f), SpriteEffects.None, 0.0f);
                spriteBatch.Draw(Game1.imageMap["endComboWheelHigh"], new Vector2(rectMain.X - 10, rectMain.Y + 12), null, new Color(255, 255, 255, 3 * Math.Max(60, indexHighlight - 60)), 0.0f, new Vector2(0.0f, 0.0f), 1.0f, SpriteEffects.None, 0.0f);
            }
            // Walks backwards so item 0 is drawn last and lands on top of later items.
            for (int j = content.Count; j > 0; j--)
            {
                content[j - 1].draw(spriteBatch, 1, font, gamerProfile);
            }
            // Centers the title in rectMain by subtracting half its measured width and half its
            // measured height.
            spriteBatch.DrawString(font, title, new Vector2(rectMain.X - (int)font.MeasureString(title).X / 2 + rectMain.Width / 2, rectMain.Y + rectMain.Height / 2 - font.MeasureString(title).Y / 2), Color.Black);
        }
        public void direction(int direction)
        {
            if (!changed && direction != 0)
            {
                for (int i = 0; i < content.Count; i++)
                {
                    content[i].position += direction;
                    // Only the top end wraps. With four items and direction 1, positions 0, 1, 2,
                    // 3 become 1, 2, 3, 0.
                    if (content[i].position >= content.Count)
                    {
                        content[i].position = 0;
                    }
                }
                changed = true;
            }
        }
    }
}
