using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Bibz
{
    /// <summary>
    /// Keyboard tool for a level's boxes. Keys: PageUp/PageDown select a box; NumPad 8/2/4/6 move
    /// it; NumPad 9/7 make it wider/narrower and NumPad 3/1 taller/shorter; Insert adds a box and
    /// Delete removes the selected one; U and N toggle goUp and goDown; S saves; O leaves to the
    /// level select.
    /// </summary>
    public class levelEditor
    {
        public level lvl;
        public int selectedLevel;
        Texture2D boxTexture;
        int selectedBox;
        KeyboardState lastKeyboard;

        /// <summary>
        /// Starts on the last level, the one Game1 starts on; Game1 hands over the framed level
        /// from the editor's first update on.
        /// </summary>
        public levelEditor(List<level> allLevels, Texture2D texture)
        {
            lvl = allLevels[allLevels.Count - 1];
            boxTexture = texture;
        }

        bool pressed(KeyboardState k, Keys key)
        {
            return k.IsKeyDown(key) && lastKeyboard.IsKeyUp(key);
        }

        public void input(Menu menu, Options options)
        {
            KeyboardState k = Keyboard.GetState();
            if (pressed(k, Keys.Insert))
            {
                lvl.addBox(590, 350, 100, 20);
                selectedBox = lvl.boxes.Count - 1;
            }
            if (pressed(k, Keys.PageDown)) selectedBox++;
            if (pressed(k, Keys.PageUp)) selectedBox--;
            if (lvl.boxes.Count > 0)
            {
                selectedBox = (selectedBox + lvl.boxes.Count) % lvl.boxes.Count;
                box b = lvl.boxes[selectedBox];
                if (k.IsKeyDown(Keys.NumPad8)) b.bounds.Y--;
                if (k.IsKeyDown(Keys.NumPad2)) b.bounds.Y++;
                if (k.IsKeyDown(Keys.NumPad4)) b.bounds.X--;
                if (k.IsKeyDown(Keys.NumPad6)) b.bounds.X++;
                if (k.IsKeyDown(Keys.NumPad9)) b.bounds.Width++;
                if (k.IsKeyDown(Keys.NumPad7) && b.bounds.Width > 1) b.bounds.Width--;
                if (k.IsKeyDown(Keys.NumPad3)) b.bounds.Height++;
                if (k.IsKeyDown(Keys.NumPad1) && b.bounds.Height > 1) b.bounds.Height--;
                if (pressed(k, Keys.U)) b.goUp = !b.goUp;
                if (pressed(k, Keys.N)) b.goDown = !b.goDown;
                if (pressed(k, Keys.Delete)) lvl.boxes.RemoveAt(selectedBox);
            }
            if (pressed(k, Keys.S))
            {
                options.saveLevel(lvl, selectedLevel);
            }
            if (pressed(k, Keys.O))
            {
                menu.lastState = menu.state;
                menu.state = Menu.menuState.levelSelect;
                menu.stateChanged = true;
            }
            lastKeyboard = k;
        }

        public void draw(SpriteBatch sb, Rectangle viewportRect)
        {
            lvl.Draw(sb);
            for (int i = 0; i < lvl.boxes.Count; i++)
            {
                sb.Draw(boxTexture, lvl.boxes[i].bounds, i == selectedBox ? Color.Red : Color.White * 0.6f);
            }
        }
    }
}
