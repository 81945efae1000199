// STAND-IN for Xbox controllers: four SDL virtual game controllers made inside the game's
// process, which MonoGame's GamePad sees as PlayerIndex One to Four (stand-in controller N is
// PlayerIndex N). Driven from the game window's keyboard, or by Press/Release from tests.
//
// Keys (none of them read by the game or its level editor):
//   1 2 3 4          choose the controller the keys below drive
//   Space / Tab      Start / Back
//   Z X V Y          A / B / X / Y
//   Q / E            LB / RB
//   W / R            LT / RT
//   T G F H          D-pad up / down / left / right
//   I K J L          left stick up / down / left / right
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace VirtualControllers
{
    public class VirtualPads : GameComponent
    {
        public static readonly Dictionary<Keys, Buttons> KeyTable = new Dictionary<Keys, Buttons>
        {
            { Keys.Space, Buttons.Start }, { Keys.Tab, Buttons.Back },
            { Keys.Z, Buttons.A }, { Keys.X, Buttons.B }, { Keys.V, Buttons.X }, { Keys.Y, Buttons.Y },
            { Keys.Q, Buttons.LeftShoulder }, { Keys.E, Buttons.RightShoulder },
            { Keys.W, Buttons.LeftTrigger }, { Keys.R, Buttons.RightTrigger },
            { Keys.T, Buttons.DPadUp }, { Keys.G, Buttons.DPadDown }, { Keys.F, Buttons.DPadLeft }, { Keys.H, Buttons.DPadRight },
            { Keys.I, Buttons.LeftThumbstickUp }, { Keys.K, Buttons.LeftThumbstickDown },
            { Keys.J, Buttons.LeftThumbstickLeft }, { Keys.L, Buttons.LeftThumbstickRight },
        };

        const string SDL = "libSDL2-2.0.so.0";
        [DllImport(SDL)] static extern int SDL_JoystickAttachVirtual(int type, int naxes, int nbuttons, int nhats);
        [DllImport(SDL)] static extern int SDL_NumJoysticks();
        [DllImport(SDL)] static extern bool SDL_JoystickIsVirtual(int deviceIndex);
        [DllImport(SDL)] static extern IntPtr SDL_JoystickOpen(int deviceIndex);
        [DllImport(SDL)] static extern int SDL_JoystickSetVirtualButton(IntPtr joystick, int button, byte value);
        [DllImport(SDL)] static extern int SDL_JoystickSetVirtualAxis(IntPtr joystick, int axis, short value);

        static readonly Buttons[] buttonOrder =
        {
            Buttons.A, Buttons.B, Buttons.X, Buttons.Y, Buttons.Back, Buttons.BigButton, Buttons.Start,
            Buttons.LeftStick, Buttons.RightStick, Buttons.LeftShoulder, Buttons.RightShoulder,
            Buttons.DPadUp, Buttons.DPadDown, Buttons.DPadLeft, Buttons.DPadRight,
        };

        /// <summary>SDL joysticks by PlayerIndex.</summary>
        readonly List<IntPtr> pads = new List<IntPtr>();
        int driven;
        KeyboardState lastKeys;

        public VirtualPads(Game game) : base(game) { }

        /// <summary>
        /// Attaches the four controllers. MonoGame numbers game controllers in SDL's device order
        /// when it first sees them, so the virtual devices are taken in that order as well.
        /// </summary>
        public override void Initialize()
        {
            for (int i = 0; i < 4; i++)
                SDL_JoystickAttachVirtual(1, 6, 15, 0);
            for (int d = 0; d < SDL_NumJoysticks(); d++)
            {
                if (SDL_JoystickIsVirtual(d))
                    pads.Add(SDL_JoystickOpen(d));
            }
            foreach (IntPtr pad in pads)
            {
                SDL_JoystickSetVirtualAxis(pad, 4, short.MinValue);
                SDL_JoystickSetVirtualAxis(pad, 5, short.MinValue);
            }
            base.Initialize();
        }

        public void Press(PlayerIndex player, Buttons button) { Set(player, button, true); }

        public void Release(PlayerIndex player, Buttons button) { Set(player, button, false); }

        void Set(PlayerIndex player, Buttons button, bool down)
        {
            IntPtr pad = pads[(int)player];
            switch (button)
            {
                case Buttons.LeftTrigger: SDL_JoystickSetVirtualAxis(pad, 4, down ? short.MaxValue : short.MinValue); return;
                case Buttons.RightTrigger: SDL_JoystickSetVirtualAxis(pad, 5, down ? short.MaxValue : short.MinValue); return;
                case Buttons.LeftThumbstickLeft: SDL_JoystickSetVirtualAxis(pad, 0, down ? short.MinValue : (short)0); return;
                case Buttons.LeftThumbstickRight: SDL_JoystickSetVirtualAxis(pad, 0, down ? short.MaxValue : (short)0); return;
                case Buttons.LeftThumbstickUp: SDL_JoystickSetVirtualAxis(pad, 1, down ? short.MinValue : (short)0); return;
                case Buttons.LeftThumbstickDown: SDL_JoystickSetVirtualAxis(pad, 1, down ? short.MaxValue : (short)0); return;
            }
            SDL_JoystickSetVirtualButton(pad, Array.IndexOf(buttonOrder, button), (byte)(down ? 1 : 0));
        }

        /// <summary>Acts on key changes only, so presses made by Press/Release are left alone.</summary>
        public override void Update(GameTime gameTime)
        {
            KeyboardState keys = Keyboard.GetState();
            for (int i = 0; i < 4; i++)
            {
                if (keys.IsKeyDown(Keys.D1 + i))
                    driven = i;
            }
            foreach (KeyValuePair<Keys, Buttons> entry in KeyTable)
            {
                if (keys.IsKeyDown(entry.Key) && lastKeys.IsKeyUp(entry.Key))
                    Press((PlayerIndex)driven, entry.Value);
                else if (keys.IsKeyUp(entry.Key) && lastKeys.IsKeyDown(entry.Key))
                    Release((PlayerIndex)driven, entry.Value);
            }
            lastKeys = keys;
            base.Update(gameTime);
        }
    }
}
