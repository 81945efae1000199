using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using Bibz;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using VirtualControllers;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Bibz.Tests
{
    /// <summary>
    /// Runs Game1 as Program starts it (with the controller stand-in), frame by frame, on one
    /// thread: MonoGame takes the first thread that touches it as its UI thread.
    /// </summary>
    public sealed class Harness : IDisposable
    {
        static readonly BlockingCollection<Action> work = new BlockingCollection<Action>();
        const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

        static Harness()
        {
            new Thread(() => { foreach (Action a in work.GetConsumingEnumerable()) a(); }) { IsBackground = true }.Start();
        }

        /// <summary>Runs a test body on the game thread with a fresh game.</summary>
        public static void Run(Action<Harness> body)
        {
            ExceptionDispatchInfo error = null;
            using (ManualResetEventSlim done = new ManualResetEventSlim())
            {
                work.Add(() =>
                {
                    try { using (Harness h = new Harness()) body(h); }
                    catch (Exception e) { error = ExceptionDispatchInfo.Capture(e); }
                    finally { done.Set(); }
                });
                done.Wait();
            }
            error?.Throw();
        }

        public readonly Game1 Game;
        public readonly VirtualPads Pads;
        public readonly string SaveDir;
        readonly object platform;
        readonly MethodInfo pump;
        readonly List<Keys> keys;

        Harness()
        {
            SaveDir = Path.Combine(Path.GetTempPath(), "bibz-tests", Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("BIBZ_SAVE_DIR", SaveDir);
            Environment.SetEnvironmentVariable("BIBZ_GAMERTAG", "Tester");
            Game = new Game1();
            Pads = new VirtualPads(Game);
            Game.Components.Add(Pads);
            Game.IsFixedTimeStep = false;
            Game.InactiveSleepTime = TimeSpan.Zero;
            platform = Field(Game, "Platform");
            pump = platform.GetType().GetMethod("SdlRunLoop", All);
            keys = (List<Keys>)Field(platform, "_keys");
            Frames(2);
        }

        public Menu Menu { get { return (Menu)Field(Game, "menuVar"); } }
        public List<Player> Players { get { return (List<Player>)Field(Game, "player"); } }
        public Options Options { get { return (Options)Field(Game, "options"); } }
        public List<level> Levels { get { return (List<level>)Field(Game, "allLevels"); } }
        public bool Exiting { get { return (int)Field(platform, "_isExiting") > 0; } }

        public void Frames(int n = 1)
        {
            for (int i = 0; i < n; i++)
            {
                pump.Invoke(platform, null);
                Game.RunOneFrame();
            }
        }

        public void Hold(int pad, Buttons button) { Pads.Press((PlayerIndex)pad, button); Frames(); }
        public void Let(int pad, Buttons button) { Pads.Release((PlayerIndex)pad, button); Frames(); }
        public void Tap(int pad, Buttons button) { Hold(pad, button); Let(pad, button); }
        public void HoldKey(Keys key) { keys.Add(key); Frames(); }
        public void LetKey(Keys key) { keys.Remove(key); Frames(); }
        public void TapKey(Keys key) { HoldKey(key); LetKey(key); }

        /// <summary>Joins controller 1 and leaves the new profile's screen-area setter.</summary>
        public void JoinPlayerOne()
        {
            Tap(0, Buttons.Start);
            Tap(0, Buttons.Start);
            Assert.Equal(Menu.menuState.menu, Menu.state);
        }

        /// <summary>From the menu or the level select: A on the framed level.</summary>
        public void ToQuiz()
        {
            if (Menu.state == Menu.menuState.menu)
                Tap(0, Buttons.A);
            Assert.Equal(Menu.menuState.levelSelect, Menu.state);
            Tap(0, Buttons.A);
            Assert.Equal(Menu.menuState.quiz, Menu.state);
        }

        /// <summary>From the menu to a round: the framed level, quiz slot 0 for player 1.</summary>
        public void StartRound()
        {
            ToQuiz();
            Tap(0, Buttons.A);
            Tap(0, Buttons.A);
            Assert.Equal(Menu.menuState.game, Menu.state);
        }

        /// <summary>Player 2 loses a last life (every player a zombie in Zombie): game over.</summary>
        public void EndRound()
        {
            List<Player> p = Players;
            for (int i = 1; i < p.Count; i++)
            {
                p[i].lives = 1;
                p[i].die(Options, p, i);
            }
            if (Options.optionData.gameType == Options.gameTypes.Zombie)
                p[0].die(Options, p, 0);
            Frames();
            Assert.Equal(Menu.menuState.gameOver, Menu.state);
        }

        public Player NewPlayer(int x = 0, int y = 0)
        {
            Player p = new Player((List<Microsoft.Xna.Framework.Graphics.Texture2D>)Field(Game, "medalTexture"), null, new Rectangle(0, 0, 1280, 720), -1, Menu.allOutfits[0]);
            p.position = new Vector2(x, y);
            return p;
        }

        public static object Field(object o, string name)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, All);
                if (f != null) return f.GetValue(o);
            }
            throw new MissingFieldException(name);
        }

        /// <summary>
        /// MonoGame shuts OpenAL down with the game but leaves its sound system marked as set up;
        /// marking it not set up lets the next game open OpenAL again.
        /// </summary>
        public void Dispose()
        {
            Game.Dispose();
            FieldInfo state = typeof(Microsoft.Xna.Framework.Audio.SoundEffect).GetField("_systemState", All);
            state.SetValue(null, Enum.ToObject(state.FieldType, 0));
        }
    }
}
