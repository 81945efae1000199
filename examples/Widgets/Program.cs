// Example: runs Game1 and draws the menu widgets over it (a highlighted, checked checkBox with
// its caption, and a comboBox whose entries turn once a second).
using System.Collections.Generic;
using Bibz;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using StorageLibraryUI;

class WidgetsExample : DrawableGameComponent
{
    SpriteBatch spriteBatch;
    SpriteFont font;
    checkBox check;
    comboBox combo;
    /// <summary>
    /// Time in seconds of the next turn. It advances by exactly one each turn, so turns stay on
    /// whole seconds; after a stall, several frames in a row each turn once until it catches up
    /// with the game time.
    /// </summary>
    double nextTurn = 1;

    public WidgetsExample(Game game) : base(game) { }

    protected override void LoadContent()
    {
        spriteBatch = new SpriteBatch(GraphicsDevice);
        font = Game.Content.Load<SpriteFont>("Fonts\\GameFont");
        // The safe area is the screen inset by 128 and 72 on each side, a tenth of its width and
        // height.
        Rectangle screen = new Rectangle(0, 0, 1280, 720), safe = new Rectangle(128, 72, 1024, 576);
        check = new checkBox(screen, safe) { rectMain = new Rectangle(300, 200, 40, 40), highLight = true, clicked = true, highLightThreeHigh = 1, level = 2 };
        combo = new comboBox(screen, safe, new List<string> { "easy", "medium", "hard" }, new Rectangle(600, 200, 60, 60), "Time", 0);
    }

    public override void Update(GameTime gameTime)
    {
        if (gameTime.TotalGameTime.TotalSeconds >= nextTurn)
        {
            combo.changed = false;
            combo.direction(1);
            nextTurn += 1;
        }
    }

    public override void Draw(GameTime gameTime)
    {
        spriteBatch.Begin();
        check.draw(spriteBatch, font, "", null, null);
        combo.draw(spriteBatch, font, null);
        spriteBatch.End();
    }
}

static class Program
{
    static void Main()
    {
        using (Game1 game = new Game1())
        {
            // The widgets are added as a component of Game1, so the game updates and draws them
            // along with its own components.
            game.Components.Add(new WidgetsExample(game));
            game.Run();
        }
    }
}
