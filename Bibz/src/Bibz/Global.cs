using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using EasyStorage;

namespace Bibz
{
    public class Global
    {
        /// <summary>
        /// Stick input below this magnitude is treated as no input.
        /// </summary>
        public const float controllerDeadZone = 0.55f;

        public struct UnlockableTexture
        {
            public Texture2D texture;
            public string name;
            public bool unlocked;
        }
        /// <summary>
        /// The save layout relies on this fixed count, so changing it changes how existing save
        /// files load.
        /// </summary>
        public const int achievmentsCount = 16;//Change with caution! Define here rather than use Array.Length to allow forthcoming achievments to be added and load save included in release

        public static IAsyncSaveDevice SaveDevice;

        public Global()
        {
        }
        public static bool failedGameLoad = false;
        public static bool failedPlayerLoad = false;
        /// <summary>
        /// The player and level names end in an underscore so that a suffix can be appended to each
        /// file name.
        /// </summary>
        public static string fileName_options = "Bibz_Options";
        public static string fileName_player = "Bibz_Player_";
        public static string fileName_Level = "Bibz_Level_";

        public static string containerName = "Bibz_Save"; //Easy Storage file directory substitute
    }

}
