/*
 * Stores one entry of a combo box and draws it with sprites from Game1.imageMap. The entry is a
 * rectangle, a label and a position code. Game1.LoadContent must fill imageMap before draw is
 * called.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using System.IO.IsolatedStorage;
using System.Xml.Serialization;
using StorageLibraryUI;
using Bibz;

namespace StorageLibraryUI
{
    /// <summary>
    /// One entry of a comboBox. position picks the sprite: 0, 1 and 2 have their own pieces, and
    /// any other value uses the end piece.
    /// </summary>
    public class comboItem
    {
        /// <summary>
        /// Gives the sprite origin and the area the label is centred on. The base sprite is always
        /// drawn 60 by 60, whatever this rectangle's size.
        /// </summary>
        public Rectangle rectMain;
        public string content;
        /// <summary>
        /// 0, 1 and 2 pick their own sprites, and any other value, negative ones included, picks
        /// the end piece.
        /// </summary>
        public int position;
        public comboItem(Rectangle newRectMain, string newContent, int newPosition)
        {
            rectMain = newRectMain;
            content = newContent;
            position = newPosition;
        }
        /// <summary>
        /// The whole entry is drawn d times. Unlike the owning box, the highlight sprite here
        /// always uses full alpha.
        /// </summary>
        public void draw(SpriteBatch spriteBatch, int d, SpriteFont font, GamerProfile gamerProfile)
        {
            // A d of 0 or less draws nothing.
            for(int i = 0; i < d; i++)
            {
                if (position == 0)
                {
                    spriteBatch.Draw(Game1.imageMap["left"], new Rectangle(rectMain.X, rectMain.Y, 60, 60), null, Color.White, 0.0f, new Vector2(0.0f, 0.0f), SpriteEffects.None, 0.0f);
                    // The highlight is drawn at its natural size, offset -10 in x and +12 in y.
                    // The right and middle pieces use +10 instead.
                    spriteBatch.Draw(Game1.imageMap["leftHigh"], new Vector2(rectMain.X - 10, rectMain.Y + 12), null, new Color(255, 255, 255, 255), 0.0f, new Vector2(0.0f, 0.0f), 1.0f, SpriteEffects.None, 0.0f);
                }
                else if (position == 1)
                {
                    spriteBatch.Draw(Game1.imageMap["right"], new Rectangle(rectMain.X, rectMain.Y, 60, 60), null, Color.White, 0.0f, new Vector2(0.0f, 0.0f), SpriteEffects.None, 0.0f);
                    spriteBatch.Draw(Game1.imageMap["rightHigh"], new Vector2(rectMain.X - 10, rectMain.Y + 10), null, new Color(255, 255, 255, 255), 0.0f, new Vector2(0.0f, 0.0f), 1.0f, SpriteEffects.None, 0.0f);
                }
                else if (position == 2)
                {
                    spriteBatch.Draw(Game1.imageMap["middle"], new Rectangle(rectMain.X, rectMain.Y , 60, 60), null, Color.White, 0.0f, new Vector2(0.0f, 0.0f), SpriteEffects.None, 0.0f);
                    spriteBatch.Draw(Game1.imageMap["middleHigh"], new Vector2(rectMain.X - 10, rectMain.Y + 10), null, new Color(255, 255, 255, 255), 0.0f, new Vector2(0.0f, 0.0f), 1.0f, SpriteEffects.None, 0.0f);
                }
                else
                {
                    spriteBatch.Draw(Game1.imageMap["endComboWheel"], new Rectangle(rectMain.X, rectMain.Y , 60, 60), null, Color.White, 0.0f, new Vector2(0.0f, 0.0f), SpriteEffects.None, 0.0f);
                    spriteBatch.Draw(Game1.imageMap["endComboWheelHigh"], new Vector2(rectMain.X - 10, rectMain.Y + 12), null, new Color(255, 255, 255, 255), 0.0f, new Vector2(0.0f, 0.0f), 1.0f, SpriteEffects.None, 0.0f);
                }

                // An entry equal to the signed-in gamertag is centred on its box like the others.
                if (gamerProfile != null && content == gamerProfile.Gamertag)
                {
                    // Example: X 100, width 60 and a label 40 wide give 100 - 20 + 30 = 110. Only
                    // the X measurement is cast to int before halving.
                    spriteBatch.DrawString(font, content, new Vector2(rectMain.X - (int)font.MeasureString(content).X / 2 + rectMain.Width / 2, rectMain.Y + rectMain.Height / 2 - font.MeasureString(content).Y / 2), Color.Black);
                }
                else
                {
                    // A null gamerProfile always takes this branch, which draws the label the same
                    // way.
                    spriteBatch.DrawString(font, content, new Vector2(rectMain.X - (int)font.MeasureString(content).X / 2 + rectMain.Width / 2, rectMain.Y + rectMain.Height / 2 - font.MeasureString(content).Y / 2), Color.Black);
                }
            }
        }        
    }
}
