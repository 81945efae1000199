using System;
using System.IO;
using System.Linq;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Bibz.Tests
{
    /// <summary>One test a job, through Game1 driven by the controller stand-in.</summary>
    public class JobTests
    {
        [Fact]
        public void StartOnTwoControllersJoinsTwoPlayersAndTheNewProfileLandsOnTheScreenAreaSetter()
        {
            Harness.Run(h =>
            {
                // Start is held over five frames in all, yet only one player joins, so a held
                // button counts once.
                h.Hold(0, Buttons.Start);
                h.Frames(3);
                h.Let(0, Buttons.Start);
                Assert.Single(h.Players);
                Assert.Equal("Tester", h.Menu.gamerTag);
                Assert.Equal(Menu.menuState.pauseScreen, h.Menu.state);
                Assert.True(h.Menu.pause.inRegionSettor);
                // Start on controller 1 leaves the screen-area setter; controller 2 then needs two
                // Start taps, one to join and one to leave its own setter.
                h.Tap(0, Buttons.Start);
                h.Tap(1, Buttons.Start);
                h.Tap(1, Buttons.Start);
                Assert.Equal(new[] { 0, 1 }, h.Players.Select(p => p.controllerIndex));
            });
        }

        [Fact]
        public void MenuRowsCycleGameTypeCpuCountAndDifficultyBothWays()
        {
            Harness.Run(h =>
            {
                h.JoinPlayerOne();
                h.Tap(0, Buttons.DPadDown);
                h.Tap(0, Buttons.DPadLeft);
                // Game types wrap: left from the starting value reaches Zombie, and two rights
                // from there land on Team.
                Assert.Equal(Options.gameTypes.Zombie, h.Options.optionData.gameType);
                h.Tap(0, Buttons.DPadRight);
                h.Tap(0, Buttons.DPadRight);
                Assert.Equal(Options.gameTypes.Team, h.Options.optionData.gameType);
                h.Tap(0, Buttons.DPadDown);
                h.Tap(0, Buttons.DPadLeft);
                h.Tap(0, Buttons.DPadLeft);
                // The CPU count wraps as well: two lefts end on 3, and right from 3 goes back to
                // 0.
                Assert.Equal(3, h.Options.optionData.cpu);
                h.Tap(0, Buttons.DPadRight);
                Assert.Equal(0, h.Options.optionData.cpu);
                h.Tap(0, Buttons.DPadDown);
                h.Tap(0, Buttons.DPadLeft);
                // Difficulty wraps between 2 and 0 in both directions.
                Assert.Equal(2, h.Options.optionData.difficulty);
                h.Tap(0, Buttons.DPadRight);
                Assert.Equal(0, h.Options.optionData.difficulty);
            });
        }

        [Fact]
        public void EditModeStepsOutfitsAndAccessoriesSkippingLockedOnes()
        {
            Harness.Run(h =>
            {
                h.JoinPlayerOne();
                Player p = h.Players[0];
                // X opens edit mode on row 3, the row where left and right step through outfits.
                h.Tap(0, Buttons.X);
                Assert.Equal(3, p.selected);
                h.Tap(0, Buttons.DPadRight);
                Assert.Equal("Eugene", p.outfit.name);
                h.Tap(0, Buttons.DPadLeft);
                h.Tap(0, Buttons.DPadLeft);
                Assert.Equal("Kenneth", p.outfit.name);
                // Hat entry 4 is unlocked by hand; three Ups then move from row 3 to row 0, the
                // hat row.
                p.outfit.accessories[0][4].unlocked = true;
                h.Tap(0, Buttons.DPadUp);
                h.Tap(0, Buttons.DPadUp);
                h.Tap(0, Buttons.DPadUp);
                Func<string> hat = () => p.outfit.accessories[0][p.outfit.selectedAccessory[0]].name;
                h.Tap(0, Buttons.DPadRight);
                Assert.Equal("crown2", hat());
                h.Tap(0, Buttons.DPadRight);
                Assert.Equal("santaHat", hat());
                h.Tap(0, Buttons.DPadLeft);
                Assert.Equal("crown2", hat());
                h.Tap(0, Buttons.DPadLeft);
                // Left from crown2 lands on santaHat again, so stepping skips locked hats in
                // either direction.
                Assert.Equal("santaHat", hat());
            });
        }

        [Fact]
        public void LevelSelectStartsTheQuizOnlyOnUnlockedLevelsAndPages()
        {
            Harness.Run(h =>
            {
                h.JoinPlayerOne();
                // A from the menu opens the level select; Down selects level 3, which is still
                // locked, so A there leaves the state unchanged.
                h.Tap(0, Buttons.A);
                h.Tap(0, Buttons.DPadDown);
                Assert.Equal(3, h.Menu.levelSelect);
                Assert.False(h.Levels[3].unlocked);
                h.Tap(0, Buttons.A);
                Assert.Equal(Menu.menuState.levelSelect, h.Menu.state);
                // Right shift pages from 3 to 12, and the two right-trigger taps end on 21. Left
                // trigger and then left shift page back before Up and Right settle on level 1,
                // which Enter opens.
                h.TapKey(Keys.RightShift);
                Assert.Equal(12, h.Menu.levelSelect);
                h.Tap(0, Buttons.RightTrigger);
                h.Tap(0, Buttons.RightTrigger);
                Assert.Equal(21, h.Menu.levelSelect);
                h.Tap(0, Buttons.LeftTrigger);
                h.TapKey(Keys.LeftShift);
                h.Tap(0, Buttons.DPadUp);
                h.Tap(0, Buttons.DPadRight);
                Assert.Equal(1, h.Menu.levelSelect);
                h.TapKey(Keys.Enter);
                Assert.Equal(Menu.menuState.quiz, h.Menu.state);
            });
        }

        [Fact]
        public void QuizGivesThePowerUpToTheCorrectAnswerAndAnAttemptToBoth()
        {
            Harness.Run(h =>
            {
                // The question set is checked first: at least eight questions, each with four
                // different answers, one answered by all of the above.
                Assert.True(h.Menu.QuizQuestions.Count >= 8);
                Assert.All(h.Menu.QuizQuestions, q => Assert.Equal(4, new[] { q.correctAnswer, q.wrongAnswer1, q.wrongAnswer2, q.wrongAnswer3 }.Distinct().Count()));
                Assert.Contains(h.Menu.QuizQuestions, q => q.correctAnswer == "all of the above.");
                h.JoinPlayerOne();
                h.Tap(1, Buttons.Start);
                h.ToQuiz();
                Buttons[] slots = { Buttons.A, Buttons.B, Buttons.X, Buttons.Y };
                // correctQuizA and currentQuizQ are private, so they are read by reflection to
                // pick the right slot and a wrong one.
                int correct = (int)Harness.Field(h.Menu, "correctQuizA");
                int question = (int)Harness.Field(h.Menu, "currentQuizQ");
                // Controller 2 answers the slot after the right one, wrapping: with correct 3 (Y)
                // it presses A.
                h.Tap(1, slots[(correct + 1) % 4]);
                h.Tap(0, slots[correct]);
                h.Tap(0, Buttons.A);
                Assert.Equal(Menu.menuState.game, h.Menu.state);
                // The power-up follows the question number modulo 4, so question 6 gives power-up
                // 2.
                Assert.Equal((Player.Powerup)(question % 4), h.Players[0].powerUpType);
                Assert.Equal(Player.Powerup.none, h.Players[1].powerUpType);
                Assert.Equal(new[] { 1, 0 }, h.Players.Take(2).Select(p => p.playerData.correctQuestions));
                Assert.Equal(new[] { 1, 1 }, h.Players.Take(2).Select(p => p.playerData.questionAttempts));
            });
        }

        [Fact]
        public void ARoundMovesPlayersOntoBoxesAndMovesTheLevelsBoxes()
        {
            Harness.Run(h =>
            {
                h.JoinPlayerOne();
                // The Rights move the level-select frame to level 2, read below as the ocean;
                // StartRound's ToQuiz skips its own A because the menu is already on the level
                // select.
                h.Tap(0, Buttons.A);
                h.Tap(0, Buttons.DPadRight);
                h.Tap(0, Buttons.DPadRight);
                h.StartRound();
                // With the options left as they are, the round also has one computer-controlled
                // player.
                Assert.Equal(2, h.Players.Count);
                Assert.True(h.Players[1].CPU);
                level ocean = h.Levels[2];
                box whale = ocean.boxes.First(b => b.move.X != 0);
                int whaleX = whale.bounds.X;
                Player p = h.Players[0];
                float startY = p.position.Y;
                bool landed = false;
                // Waits up to 120 frames for the player to fall onto a box with hit set: its
                // bottom edge, Y plus height, within 5 pixels of the box top, which is offset by
                // hitBounds.Y when useHitBounds is set.
                for (int i = 0; i < 120 && !landed; i++)
                {
                    h.Frames();
                    landed = p.position.Y > startY && ocean.boxes.Any(b => b.hit && Math.Abs(p.position.Y + p.height - (b.useHitBounds ? b.bounds.Y + b.hitBounds.Y : b.bounds.Y)) <= 5);
                }
                Assert.True(landed);
                Assert.NotEqual(whaleX, whale.bounds.X);
                float x = p.position.X;
                // The stick is held left for seven frames, counting the press and release frames;
                // the player moves and turns to 270.
                h.Hold(0, Buttons.LeftThumbstickLeft);
                h.Frames(5);
                h.Let(0, Buttons.LeftThumbstickLeft);
                Assert.NotEqual(x, p.position.X);
                Assert.Equal(270f, p.rotation);
                Assert.Equal(Menu.menuState.game, h.Menu.state);
            });
        }

        [Theory]
        [InlineData(Options.gameTypes.FreeForAll)]
        [InlineData(Options.gameTypes.Team)]
        [InlineData(Options.gameTypes.Race)]
        [InlineData(Options.gameTypes.Zombie)]
        public void EachGameTypeEndsByItsOwnRuleAndNotBefore(Options.gameTypes type)
        {
            Harness.Run(h =>
            {
                h.JoinPlayerOne();
                h.Options.optionData.gameType = type;
                h.StartRound();
                var p = h.Players;
                // Race: a score of 4 alone does not end the round, but a pickup placed on the
                // player is collected and ends it within two frames.
                if (type == Options.gameTypes.Race)
                {
                    p[0].raceScore = 4;
                    h.Frames(3);
                    Assert.Equal(Menu.menuState.game, h.Menu.state);
                    Pickup flag = new Pickup(h.Menu.plainTexture, new Rectangle(0, 0, 1280, 720), 500, new Random(1), h.Levels[0]);
                    flag.position = p[0].position;
                    h.Game.pickup.Add(flag);
                    h.Frames(2);
                }
                else if (type == Options.gameTypes.Zombie)
                {
                    // Zombie: the one player not yet a zombie dies and turns, but the round ends
                    // only in a later frame, not during die itself.
                    Player human = p.First(q => !q.zombie);
                    human.die(h.Options, p, p.IndexOf(human));
                    Assert.True(human.zombie);
                    Assert.Equal(Menu.menuState.game, h.Menu.state);
                    h.Frames(2);
                    Assert.Equal(Menu.menuState.gameOver, h.Menu.state);
                }
                else
                {
                    // Free-for-all and Team: player 2 on a last life keeps the round going for
                    // three frames; its death ends it on the next frame.
                    p[1].lives = 1;
                    h.Frames(3);
                    Assert.Equal(Menu.menuState.game, h.Menu.state);
                    p[1].die(h.Options, p, 1);
                    h.Frames();
                }
                Assert.Equal(Menu.menuState.gameOver, h.Menu.state);
            });
        }

        [Fact]
        public void GameOverUpdatesStatsOnceThenBackReplaysAndAReturnsToTheMenu()
        {
            Harness.Run(h =>
            {
                h.JoinPlayerOne();
                h.StartRound();
                // With 4 free-for-all wins stored, the win here is the fifth.
                h.Players[0].playerData.ffaWon = 4;
                h.EndRound();
                // Five more frames on the game-over screen still count one game per player, so
                // stats are updated once.
                h.Frames(5);
                Player p = h.Players[0];
                Assert.Equal(new[] { 1, 1 }, h.Players.Select(q => q.playerData.gamesPlayed));
                Assert.Equal(new[] { true, false }, h.Menu.winningPlayers);
                Assert.Equal(5, p.playerData.ffaWon);
                Assert.True(p.achievmentsToShow[0]);
                // The fifth win is expected to set achievement 0 to show and to unlock level 15.
                Assert.True(h.Levels[15].unlocked);
                // Back replays: it returns to the quiz with answers cleared to -1 and player 2's
                // lives back at startLives.
                h.Tap(0, Buttons.Back);
                Assert.Equal(Menu.menuState.quiz, h.Menu.state);
                Assert.Equal(-1, p.quizAnswer);
                Assert.Equal(p.startLives, h.Players[1].lives);
                // Two A taps answer and start the round again; after it ends, A goes back to the
                // menu with two games counted.
                h.Tap(0, Buttons.A);
                h.Tap(0, Buttons.A);
                h.EndRound();
                h.Tap(0, Buttons.A);
                Assert.Equal(Menu.menuState.menu, h.Menu.state);
                Assert.Equal(2, p.playerData.gamesPlayed);
            });
        }

        [Fact]
        public void PauseResumesQuitsAndChangesSettingsAndTheScreenArea()
        {
            Harness.Run(h =>
            {
                h.JoinPlayerOne();
                h.StartRound();
                // Start pauses the round and Start again resumes it; the third Start pauses again
                // for the settings below.
                h.Tap(0, Buttons.Start);
                Assert.Equal(Menu.menuState.pauseScreen, h.Menu.state);
                h.Tap(0, Buttons.Start);
                Assert.Equal(Menu.menuState.game, h.Menu.state);
                h.Tap(0, Buttons.Start);
                // Up, Down and A open a page whose first Right turns music off and whose next
                // row's Left sets question difficulty to 1.
                h.Tap(0, Buttons.DPadUp);
                h.Tap(0, Buttons.DPadDown);
                h.Tap(0, Buttons.A);
                h.Tap(0, Buttons.DPadRight);
                Assert.False(h.Options.optionData.musicOn);
                h.Tap(0, Buttons.DPadDown);
                h.Tap(0, Buttons.DPadLeft);
                Assert.Equal(1, h.Options.optionData.questionDifficulty);
                h.Tap(0, Buttons.DPadDown);
                h.Tap(0, Buttons.A);
                Assert.True(h.Menu.pause.inRegionSettor);
                // Sixty frames of stick up widen the area to the whole 1280 by 720 screen. Sixty
                // frames down shrink it to 130, 74, 1020, 572, which stays centred because 130 +
                // 1020 + 130 = 1280 and 74 + 572 + 74 = 720.
                h.Hold(0, Buttons.LeftThumbstickUp);
                h.Frames(60);
                h.Let(0, Buttons.LeftThumbstickUp);
                Assert.Equal(new Rectangle(0, 0, 1280, 720), h.Options.optionData.safeViewRectangle);
                h.Hold(0, Buttons.LeftThumbstickDown);
                h.Frames(60);
                h.Let(0, Buttons.LeftThumbstickDown);
                Assert.Equal(new Rectangle(130, 74, 1020, 572), h.Options.optionData.safeViewRectangle);
                h.Tap(0, Buttons.B);
                Assert.False(h.Menu.pause.inRegionSettor);
                h.Tap(0, Buttons.Back);
                Assert.Equal(Menu.menuState.menu, h.Menu.state);
            });
        }

        [Fact]
        public void UnlockCodesFromTheSourceUnlockAndWrongOnesAreRefused()
        {
            Harness.Run(h =>
            {
                h.JoinPlayerOne();
                // Start on the menu opens the pause screen; Up and X pick its unlock page.
                h.Tap(0, Buttons.Start);
                h.Tap(0, Buttons.DPadUp);
                h.Tap(0, Buttons.X);
                Assert.Equal((int)Pause.pauseState.unlock, h.Menu.pause.selectedState);
                // After the sixth button of this code, the message, the flag, level 14 and outfit
                // 6 all show the unlock.
                foreach (Buttons b in new[] { Buttons.A, Buttons.Y, Buttons.LeftShoulder, Buttons.LeftShoulder, Buttons.Y, Buttons.LeftTrigger })
                    h.Tap(0, b);
                Assert.Equal("Facebook unlock code. New Level Unlocked", Harness.Field(h.Menu.pause, "unlockMessage"));
                Assert.True(h.Options.optionData.unlockFacebook1);
                Assert.True(h.Levels[14].unlocked);
                Assert.True(h.Menu.allOutfits[6].unlocked);
                // Six A taps make a wrong code, which is refused with its own message.
                for (int i = 0; i < 6; i++)
                    h.Tap(0, Buttons.A);
                Assert.Equal("Sorry invalid unlock code, please try again.", Harness.Field(h.Menu.pause, "unlockMessage"));
            });
        }

        [Fact]
        public void InTrialTheThirdGameOverLeadsToTrialOverWhoseSecondPageBackQuits()
        {
            Harness.Run(h =>
            {
                Assert.True(Guide.IsTrialMode);
                h.JoinPlayerOne();
                for (int game = 1; game <= 3; game++)
                {
                    h.StartRound();
                    h.EndRound();
                    // A on each game-over returns to the menu for the first two games; after the
                    // third it leads to the trial-over screen.
                    h.Tap(0, Buttons.A);
                    Assert.Equal(game < 3 ? Menu.menuState.menu : Menu.menuState.trialOver, h.Menu.state);
                }
                // A on the trial-over screen turns the page without exiting; Back on the second
                // page sets the platform's exiting flag.
                h.Tap(0, Buttons.A);
                Assert.False(h.Exiting);
                h.Tap(0, Buttons.Back);
                Assert.True(h.Exiting);
            });
        }

        [Fact]
        public void LevelEditorAddsMovesAndSavesABoxThenLeaves()
        {
            Harness.Run(h =>
            {
                h.JoinPlayerOne();
                h.Tap(0, Buttons.A);
                h.Tap(0, Buttons.DPadRight);
                h.TapKey(Keys.F2);
                Assert.Equal(Menu.menuState.levelEditor, h.Menu.state);
                level lvl = h.Levels[1];
                int count = lvl.boxes.Count;
                // Insert adds a 100 by 20 box at 590, 350 as the last box.
                h.TapKey(Keys.Insert);
                Assert.Equal(count + 1, lvl.boxes.Count);
                // NumPad6 is down for the hold frame and the nine frames after, moving the box
                // from 590 to 600. The NumPad9 tap is down for one frame, so width 100 becomes
                // 101.
                h.HoldKey(Keys.NumPad6);
                h.Frames(9);
                h.LetKey(Keys.NumPad6);
                h.TapKey(Keys.NumPad9);
                Rectangle r = lvl.boxes[count].bounds;
                Assert.Equal(new Rectangle(600, 350, 101, 20), r);
                EasyStorage.IAsyncSaveDevice device = Global.SaveDevice;
                // With no save device, S leaves the editor running; the device is restored at once
                // because Global.SaveDevice is shared with later tests.
                Global.SaveDevice = null;
                h.TapKey(Keys.S);
                Global.SaveDevice = device;
                Assert.Equal(Menu.menuState.levelEditor, h.Menu.state);
                h.TapKey(Keys.S);
                // The level is written under the harness's save folder, in the container, as
                // fileName_Level followed by the level name, with lines of addBox calls.
                string file = Path.Combine(h.SaveDir, Global.containerName, Global.fileName_Level + lvl.name);
                string last = File.ReadAllLines(file).Last(l => l.Contains("addBox("));
                Assert.Contains("addBox(600,350,101 , 20 , true,  false);", last);
                Assert.Contains("<levelImg>1</levelImg>", File.ReadAllText(file));
                h.TapKey(Keys.O);
                Assert.Equal(Menu.menuState.levelSelect, h.Menu.state);
            });
        }

        [Fact]
        public void OptionsAndProfileAreSavedAndLoadedOutsideTheTrialOnly()
        {
            Harness.Run(h =>
            {
                h.JoinPlayerOne();
                Options o = h.Options;
                Player p = h.Players[0];
                string dir = Path.Combine(h.SaveDir, Global.containerName);
                // In trial, save writes nothing, so the container folder is never made.
                o.save(h.Players, "Tester");
                Assert.False(Directory.Exists(dir));
                Guide.SimulateTrialMode = false;
                try
                {
                    o.optionData.gameType = Options.gameTypes.Race;
                    o.optionData.cpu = 3;
                    o.optionData.musicOn = false;
                    o.optionData.safeViewRectangle = new Rectangle(64, 36, 1152, 648);
                    p.playerData.raceWon = 7;
                    p.playerData.correctQuestions = 12;
                    p.spriteInt = 2;
                    p.outfit = h.Menu.allOutfits[2];
                    p.outfit.selectedAccessory = new[] { 1, 1, 1 };
                    o.save(h.Players, "Tester");
                    // The saved outfit is the same object load hands back, so its accessories are
                    // cleared first; the 1, 1, 1 read later must then come from the file.
                    p.outfit.selectedAccessory = new int[3];
                    Options loaded = new Options();
                    Player q = h.NewPlayer();
                    loaded.load(q, "Tester", h.Menu, h.Levels);
                    Assert.False(Global.failedGameLoad || Global.failedPlayerLoad);
                    Assert.Equal(Options.gameTypes.Race, loaded.optionData.gameType);
                    Assert.Equal(3, loaded.optionData.cpu);
                    Assert.False(loaded.optionData.musicOn);
                    Assert.Equal(new Rectangle(64, 36, 1152, 648), loaded.optionData.safeViewRectangle);
                    Assert.Equal(7, q.playerData.raceWon);
                    Assert.Equal(12, q.playerData.correctQuestions);
                    Assert.Same(h.Menu.allOutfits[2], q.outfit);
                    Assert.Equal(new[] { 1, 1, 1 }, q.outfit.selectedAccessory);
                    string optionsFile = Path.Combine(dir, Global.fileName_options);
                    // An empty options file makes load fail and set failedGameLoad; a save after
                    // that leaves the file at zero bytes rather than writing over it.
                    File.WriteAllBytes(optionsFile, new byte[0]);
                    loaded.load(q, "Tester", h.Menu, h.Levels);
                    Assert.True(Global.failedGameLoad);
                    loaded.save(h.Players, "Tester");
                    Assert.Equal(0, new FileInfo(optionsFile).Length);
                }
                finally
                {
                    Guide.SimulateTrialMode = true;
                }
            });
        }

        [Fact]
        public void MusicCuesFollowOneAnotherAndStopWhenMusicIsOff()
        {
            Harness.Run(h =>
            {
                // musicMenu is private, so the playing cue is read by reflection; its name ends in
                // the current segment number.
                Cue first = (Cue)Harness.Field(h.Game, "musicMenu");
                int segment = Audio.musicSegmentNum;
                Assert.True(first.IsPlaying);
                Assert.Equal("GameMusic-0" + segment, first.Name);
                Cue next = first;
                // Waits up to 200 frames, 20 milliseconds apart, about four seconds, for Game1 to
                // swap in the next cue.
                for (int i = 0; i < 200 && next == first; i++)
                {
                    Thread.Sleep(20);
                    h.Frames();
                    next = (Cue)Harness.Field(h.Game, "musicMenu");
                }
                // The next segment is segment % 3 + 1: after 3 comes 1, after 1 comes 2.
                Assert.Equal("GameMusic-0" + (segment % 3 + 1), next.Name);
                Assert.True(next.IsPlaying);
                h.Options.optionData.musicOn = false;
                h.Frames();
                Assert.True(next.IsStopped);
                h.JoinPlayerOne();
                h.StartRound();
                Player p = h.Players[0];
                // A makes player 1 jump, so its Y velocity turns negative, upward on screen.
                h.Tap(0, Buttons.A);
                Assert.True(p.velocity.Y < 0);
                Pickup flag = new Pickup(h.Menu.plainTexture, new Rectangle(0, 0, 1280, 720), 500, new Random(1), h.Levels[0]);
                flag.position = p.position;
                h.Game.pickup.Add(flag);
                // A pickup on the player is taken in one frame: it leaves the list and adds one
                // race point.
                h.Frames();
                Assert.Empty(h.Game.pickup);
                Assert.Equal(1, p.raceScore);
            });
        }
    }
}
