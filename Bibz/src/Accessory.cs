/*
 * Holds one accessory sprite: its texture, loaded from the Accessories content folder under the
 * given name, plus a level value, a draw offset and an unlock flag.
 */
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

    public class Accessory
    {
        public Texture2D texture;
        public bool unlocked;
        public Vector2 offset;

        public int level;
        public string name;

        public Accessory(ContentManager Content, string str, int newLevel)
        {
            texture = Content.Load<Texture2D>("Accessories\\" + str);
            level = newLevel;
            name = str;
        }
    }
