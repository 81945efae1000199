/*
 * Holds a grid's screen rectangle, a mouse rectangle and the safe view area; it has no drawing or
 * input logic of its own.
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

namespace StorageLibraryUI
{
    public class selectionGrid
    {
        public Rectangle rect;
        public Rectangle mouseRect;

        public Rectangle safeViewRectangle;
        public selectionGrid(Rectangle viewportRect, Rectangle safeViewRect)
        {
            // Both rectangles start as Rectangle.Empty until a caller assigns them.
            rect = Rectangle.Empty;
            mouseRect = Rectangle.Empty;
            safeViewRectangle = safeViewRect;
        }

    
    }
}
