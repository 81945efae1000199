using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

    /// <summary>
    /// Loads one accessory texture into the content manager.
    /// </summary>
    public class addSomething
    {
        public addSomething(string str, ContentManager Content)
        {
            Content.Load<Texture2D>(str);
        }
    }
