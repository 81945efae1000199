using System;
using VirtualControllers;

namespace Bibz
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application. --virtual-pads switches on the controller
        /// stand-in (stubs/VirtualPads.cs).
        /// </summary>
        static void Main(string[] args)
        {
            using (Game1 game = new Game1())
            {
                if (Array.IndexOf(args, "--virtual-pads") >= 0)
                    game.Components.Add(new VirtualPads(game));
                game.Run();
            }
        }
    }
}
