/*
 * Runs a pause screen: a vertical list of sections (awards, controls, help, bto, credits) plus an
 * unlock section reachable only from awards, each drawn as a panel with one or more overlay pages.
 * loadContent must run before input or draw, because both index into the overlay page lists it
 * builds. Each frame the caller runs input, which reads player one's gamepad and the keyboard,
 * compares them with the states saved at the end of the previous call to detect fresh presses, and
 * updates the shared selection fields; draw then renders from those same fields. Sub-handlers
 * toggle music and question difficulty, resize the safe view rectangle, and check a six-press
 * button code against fixed codes and codes derived from the gamer tag.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Bibz
{
    public class Pause
    {
        /// <summary>
        /// The declaration order matters: each value's integer is used as the index into
        /// overlayTextures, as the value of selectedState and as the row of the highlight bar in
        /// draw.
        /// </summary>
        public enum pauseState { awards, controls, help, bto, credits, unlock}
        /// <summary>
        /// Must equal the number of pauseState values, since it sizes overlayTextures. It also
        /// sizes the unlock code arrays, which makes every code six presses long.
        /// </summary>
        private const int numStates = 6;
        
        /// <summary>
        /// Current-frame input, read once at the start of input and shared with the sub-handlers so
        /// they all see the same snapshot.
        /// </summary>
        private GamePadState gamePadState;
        private KeyboardState keyboardState;
        /// <summary>
        /// Previous-frame states. Every "pressed now and released before" test compares against
        /// these, so they must be refreshed on every exit path of input, or a held button would
        /// fire again next frame.
        /// </summary>
        public GamePadState LastPlayer1State;
        public KeyboardState LastPlayer1StateKeyboard;
        /// <summary>
        /// selectedState is the highlighted section (a pauseState as int), selectedPage the overlay
        /// page within it, and horizSelected the edited settings row, where -1 means not editing
        /// and 0 to 2 are the music, difficulty and safe-area rows.
        /// </summary>
        public int selectedState, selectedPage, horizSelected;
        public pauseState state, lastState;
        /// <summary>
        /// True while the safe-area resize mode is open; input then routes everything to
        /// inputInRegionSettor.
        /// </summary>
        public bool inRegionSettor;

        /// <summary>
        /// unlockIndex counts presses entered so far (0 to 6). topAchievment is the index of the
        /// first visible achievement in the scrolling list.
        /// </summary>
        private int unlockIndex, topAchievment, achievmentDelay;
        /// <summary>
        /// Drives the pulsing alpha of the settings hints; it only advances while drawSettings
        /// runs.
        /// </summary>
        private float animCounter;
        public Rectangle viewportRectangle;
        private Texture2D bgTexture, panelTexture, selectedTexture, bButtonTexture;
        public Texture2D unlockButtonsTexture, aButtonTexture;
        /// <summary>
        /// One list of page textures per pauseState, indexed by the enum value. Sections with more
        /// than one page can be flipped with the triggers or shift keys.
        /// </summary>
        private List<Texture2D>[] overlayTextures;
        private SpriteFont font, achievmentFont;

        /// <summary>
        /// The presses entered so far, each a button number from 0 to 5 that also selects a
        /// 90-pixel-wide cell of unlockButtonsTexture when drawn.
        /// </summary>
        private int[] unlockAttempt = new int[numStates];
        /// <summary>
        /// Fixed codes compared as whole sequences against unlockAttempt.
        /// </summary>
        private int[] unlockFacebook1 = {0,1,2,2,1,4};
        private int[] unlockContributor = { 5, 0, 1, 2, 3, 0 };
        /// <summary>
        /// Per-gamer-tag codes, filled by calculateUnlockCodes each time a full attempt is
        /// validated.
        /// </summary>
        private int[] unlockDonation = new int[numStates], unlockExtra = new int[numStates];
        /// <summary>
        /// The text shown above the entered presses; it is replaced by the result of each
        /// validation.
        /// </summary>
        private string unlockMessage = "Please enter your unlock code";

        /// <summary>
        /// Scroll offset of the achievements list. Only Y is used, and input keeps it in the range
        /// from -achievmentHeight to 0.
        /// </summary>
        private Vector2 achievmentPosn = new Vector2(0, 0);
        /// <summary>
        /// Only X, Y and Height are read. Height decides how many boxes drawAchievments draws.
        /// </summary>
        private Rectangle achievmentBoxBounds = new Rectangle(320, 150, 0, 460);
        /// <summary>
        /// Pixel pitch between achievement boxes, and the distance scrolled before the list moves
        /// on by one entry.
        /// </summary>
        private int achievmentHeight = 76;
        private Color fontColour = new Color(30, 30, 40, 255);

        /// <summary>
        /// selectedState is left at its default 0, so the screen opens on awards.
        /// </summary>
        public Pause(){
            state = pauseState.awards;
            selectedPage = 0;
            horizSelected = -1;
            inRegionSettor = false;
        }

        /// <summary>
        /// Must be called before input or draw: sanitizeSelectedPage and draw both read
        /// overlayTextures, which stays null until here.
        /// </summary>
        public void loadContent(ContentManager Content, SpriteFont fnt)
        {
            bgTexture = Content.Load<Texture2D>("Pause\\base");
            panelTexture = Content.Load<Texture2D>("Pause\\panel");
            selectedTexture = Content.Load<Texture2D>("Pause\\selected");
            unlockButtonsTexture = Content.Load<Texture2D>("Buttons\\unlock");
            aButtonTexture = Content.Load<Texture2D>("Buttons\\buttonA");
            bButtonTexture = Content.Load<Texture2D>("Buttons\\buttonB");

            // Every list is created empty first so that each section can simply append its pages
            // below.
            overlayTextures = new List<Texture2D>[numStates];
            for (int i = 0; i < numStates; i++)
            {
                overlayTextures[i] = new List<Texture2D>();
            }

            // Resulting page counts are awards 1, controls 1, help 5, bto 1, credits 4 and unlock
            // 1. sanitizeSelectedPage clamps against these counts, and draw uses them to show the
            // page arrows.
            overlayTextures[(int)pauseState.awards].Add(Content.Load<Texture2D>("Pause\\awards"));
            overlayTextures[(int)pauseState.controls].Add( Content.Load<Texture2D>("Pause\\controls"));
            overlayTextures[(int)pauseState.help].Add(Content.Load<Texture2D>("Pause\\help"));
                overlayTextures[(int)pauseState.help].Add(Content.Load<Texture2D>("Pause\\helpffa"));
                overlayTextures[(int)pauseState.help].Add(Content.Load<Texture2D>("Pause\\helpteam"));
                overlayTextures[(int)pauseState.help].Add(Content.Load<Texture2D>("Pause\\helprace"));
                overlayTextures[(int)pauseState.help].Add(Content.Load<Texture2D>("Pause\\helpzombie"));
            overlayTextures[(int)pauseState.bto].Add(Content.Load<Texture2D>("Pause\\bto"));
            overlayTextures[(int)pauseState.credits].Add(Content.Load<Texture2D>("Pause\\credits0"));
                overlayTextures[(int)pauseState.credits].Add(Content.Load<Texture2D>("Pause\\credits1"));
                overlayTextures[(int)pauseState.credits].Add(Content.Load<Texture2D>("Pause\\credits2"));
                overlayTextures[(int)pauseState.credits].Add(Content.Load<Texture2D>("Pause\\credits3"));
            overlayTextures[(int)pauseState.unlock].Add(Content.Load<Texture2D>("Pause\\unlock"));

            achievmentFont = Content.Load<SpriteFont>("Fonts\\achievmentFont");
            
            font = fnt;
        }

        /// <summary>
        /// Returns 1 when Start or P is freshly pressed and 2 for Back or Escape, having first
        /// saved the previous states and left the settings and resize modes; otherwise it returns
        /// 0. What 1 and 2 mean is up to the caller.
        /// </summary>
        public int input(Options options, List<Player> players, string gamerTag, Menu menu, List<level> levels)
        {
            keyboardState = Keyboard.GetState();
            // With no players the gamepad state is not read, so it keeps the last snapshot (or the
            // default state), while the keyboard is still polled.
            if (players.Count > 0)
            {
                gamePadState = GamePad.GetState((PlayerIndex)players[0].controllerIndex);
            }

            // Only one navigation mode handles movement per frame: the resize mode, then the
            // settings editor, then section and page navigation. This stops a stick push from both
            // moving the settings row and changing section.
            if (inRegionSettor)
            {
                inputInRegionSettor(options, players, menu);
            }
            else if (selectedState == 1 && horizSelected > -1)
            {
                inputInSettings(options, players, menu, keyboardState);
            }
            else
            if (selectedState != (int)pauseState.unlock)
            {
                // Up counts only on the frame the stick first leaves the dead zone, or when the
                // D-pad or key goes from released to pressed. Holding a direction therefore moves
                // the selection once.
                if (gamePadState.ThumbSticks.Left.Y > Global.controllerDeadZone && Math.Abs(LastPlayer1State.ThumbSticks.Left.Y) <= Global.controllerDeadZone ||
                    gamePadState.DPad.Up == ButtonState.Pressed && LastPlayer1State.DPad.Up == ButtonState.Released ||
                    keyboardState.IsKeyDown(Keys.Up) && LastPlayer1StateKeyboard.IsKeyUp(Keys.Up))
                {
                    selectedState--;
                    // The clamp keeps selectedState between 0 and numStates-2, so up/down can
                    // never reach unlock, and it resets the page and settings row for the new
                    // section.
                    sanitizeSelected();
                }

                if (gamePadState.ThumbSticks.Left.Y < -Global.controllerDeadZone && Math.Abs(LastPlayer1State.ThumbSticks.Left.Y) <= Global.controllerDeadZone ||
                    gamePadState.DPad.Down == ButtonState.Pressed && LastPlayer1State.DPad.Down == ButtonState.Released ||
                    keyboardState.IsKeyDown(Keys.Down) && LastPlayer1StateKeyboard.IsKeyUp(Keys.Down))
                {
                    selectedState++;
                    sanitizeSelected();
                }

                // Page flipping uses a 0.1 trigger threshold with the same fresh-press test. The
                // else stops both triggers from flipping in one frame.
                if (gamePadState.Triggers.Right > 0.1 && LastPlayer1State.Triggers.Right < 0.1 ||
                    keyboardState.IsKeyDown(Keys.RightShift) && LastPlayer1StateKeyboard.IsKeyUp(Keys.RightShift))
                {
                    selectedPage++;
                    sanitizeSelectedPage();
                }
                else
                    if (gamePadState.Triggers.Left > 0.1 && LastPlayer1State.Triggers.Left < 0.1 ||
                    keyboardState.IsKeyDown(Keys.LeftShift) && LastPlayer1StateKeyboard.IsKeyUp(Keys.LeftShift))
                {
                    selectedPage--;
                    sanitizeSelectedPage();
                }
            }

            // Index 1 is pauseState.controls. A or Enter there opens the settings editor on the
            // music row. If the editor is already open this does nothing, because inputInSettings
            // handled the frame.
            if (selectedState == 1)
            {
                if (gamePadState.Buttons.A == ButtonState.Pressed && LastPlayer1State.Buttons.A == ButtonState.Released ||
                    keyboardState.IsKeyDown(Keys.Enter) && LastPlayer1StateKeyboard.IsKeyUp(Keys.Enter))
                {
                    if (horizSelected == -1)
                        horizSelected = 0;
                }
            }
            

            if (gamePadState.Buttons.Start == ButtonState.Pressed && LastPlayer1State.Buttons.Start == ButtonState.Released ||
                keyboardState.IsKeyDown(Keys.P) && LastPlayer1StateKeyboard.IsKeyUp(Keys.P))
            {
                // The previous states are saved before the early return; without this the same
                // Start press would be seen as new on the next call.
                LastPlayer1State = gamePadState;
                LastPlayer1StateKeyboard = keyboardState;
                horizSelected = -1;
                inRegionSettor = false;
                return 1;
            }
            if (gamePadState.Buttons.Back == ButtonState.Pressed && LastPlayer1State.Buttons.Back == ButtonState.Released ||
                keyboardState.IsKeyDown(Keys.Escape) && LastPlayer1StateKeyboard.IsKeyUp(Keys.Escape))
            {
                LastPlayer1State = gamePadState;
                LastPlayer1StateKeyboard = keyboardState;
                horizSelected = -1;
                inRegionSettor = false;
                return 2;
            }
            // X switches between awards and unlock only. It sets state and selectedState together,
            // bypassing the clamp that keeps up/down out of unlock. unlockIndex is reset so a new
            // code starts empty; leaving unlock does not clear the presses entered so far.
            if (gamePadState.Buttons.X == ButtonState.Pressed && LastPlayer1State.Buttons.X == ButtonState.Released)
            {
                if (selectedState == (int)pauseState.awards)
                {
                    state = pauseState.unlock;
                    selectedState = (int)state;
                    unlockIndex = 0;
                }
                else if (selectedState == (int)pauseState.unlock)
                {
                    state = pauseState.awards;
                    selectedState = (int)state;
                }
            }

            // DISPLAY ACHIEVMENTS
            if (selectedState == (int)pauseState.awards)
            {
                // Each trigger scrolls 3 pixels per frame for as long as it is held. Otherwise the
                // list drifts up by 0.2 pixels per frame, so with a 76-pixel pitch one entry
                // passes every 380 frames.
                if (gamePadState.Triggers.Right > 0.1)
                {
                    achievmentPosn.Y -= 3;
                }
                else if (gamePadState.Triggers.Left > 0.1)
                {
                    achievmentPosn.Y += 3;
                }
                else
                {
                    achievmentPosn.Y -= 0.2f;
                }

                // This wraps the offset so it stays within one box height while topAchievment
                // moves through the list. Scrolling past a whole box resets Y to 0 and moves on to
                // the next entry.
                if (achievmentPosn.Y <= -achievmentHeight)
                {
                    achievmentPosn.Y = 0;
                    topAchievment++;
                    topAchievment %= Global.achievmentsCount;
                }
                else
                    if (achievmentPosn.Y > 0)
                    {
                        // Scrolling backwards sets Y to -76 and steps back one entry. Adding
                        // count-1 and taking the modulo avoids a negative index: with 10
                        // achievements and top 0 this gives 9.
                        achievmentPosn.Y = -achievmentHeight;
                        topAchievment += Global.achievmentsCount - 1;
                        topAchievment %= Global.achievmentsCount;
                    }

            }

            // This runs after the X handling, so it also runs in the frame unlock is entered. X is
            // not a code button, so nothing is recorded then.
            if (selectedState == (int)pauseState.unlock)
            {
                inputInUnlock(options, players, gamerTag, menu, levels, keyboardState);
            }
            
            
            LastPlayer1State = gamePadState;
            LastPlayer1StateKeyboard = keyboardState;
            return 0;
        }

        /// <summary>
        /// Both the safe-area size and the clamping act directly on the shared option data, which
        /// draw later uses for the hints position and the shaded overlay.
        /// </summary>
        public void inputInRegionSettor(Options options, List<Player> players, Menu menu)
        {
            // B closes the mode, but the clamps below still run this frame. inputInSettings is not
            // called, so the same B does not also close the settings editor.
            if (gamePadState.Buttons.B == ButtonState.Pressed && LastPlayer1State.Buttons.B == ButtonState.Released)
            {
                inRegionSettor = false;
            }

            if (Math.Abs(gamePadState.ThumbSticks.Left.Y) > Global.controllerDeadZone)
            {
                // The stick value is doubled and truncated, so full tilt moves 2 pixels per frame
                // and tilts below 0.5 give 0. Pushing up lowers Y, which enlarges the rectangle.
                int delta = (int)(gamePadState.ThumbSticks.Left.Y * 2);
                options.optionData.safeViewRectangle.Y -= delta;
                // X follows Y at a 16:9 ratio, and the width and height are taken off both sides
                // of 1280x720, so the rectangle stays centred.
                options.optionData.safeViewRectangle.X = (int)(options.optionData.safeViewRectangle.Y * 1.7777777777777777777777777777778f);
                options.optionData.safeViewRectangle.Height = 720 - 2 * options.optionData.safeViewRectangle.Y;
                options.optionData.safeViewRectangle.Width = 1280 - 2 * options.optionData.safeViewRectangle.X;
            }
            // These clamps run every frame, whether or not the stick moved. Example: Y=74 gives
            // X=(int)131.55=131 and width 1018, which clamp to X=130 and width 1020 (1280-2*130).
            // Height is then 720-148=572, so the limits agree with each other.
            options.optionData.safeViewRectangle.X = Math.Max(0, options.optionData.safeViewRectangle.X);
            options.optionData.safeViewRectangle.Y = Math.Max(0, options.optionData.safeViewRectangle.Y);
            options.optionData.safeViewRectangle.X = Math.Min(130, options.optionData.safeViewRectangle.X);
            options.optionData.safeViewRectangle.Y = Math.Min(74, options.optionData.safeViewRectangle.Y);
            options.optionData.safeViewRectangle.Width = Math.Max(1020, options.optionData.safeViewRectangle.Width);
            options.optionData.safeViewRectangle.Height = Math.Max(572, options.optionData.safeViewRectangle.Height);
            options.optionData.safeViewRectangle.Width = Math.Min(1280, options.optionData.safeViewRectangle.Width);
            options.optionData.safeViewRectangle.Height = Math.Min(720, options.optionData.safeViewRectangle.Height);
        }

        /// <summary>
        /// horizSelected rows are 0 for music, 1 for question difficulty and 2 for the safe-area
        /// entry. Up and down move between them without wrapping.
        /// </summary>
        public void inputInSettings(Options options, List<Player> players, Menu menu, KeyboardState keyboardState)
        {
            if (gamePadState.ThumbSticks.Left.Y > Global.controllerDeadZone && Math.Abs(LastPlayer1State.ThumbSticks.Left.Y) <= Global.controllerDeadZone ||
                gamePadState.DPad.Up == ButtonState.Pressed && LastPlayer1State.DPad.Up == ButtonState.Released ||
                keyboardState.IsKeyDown(Keys.Up) && LastPlayer1StateKeyboard.IsKeyUp(Keys.Up))
            {
                if(horizSelected > 0)
                    horizSelected--;
            }
            if (gamePadState.ThumbSticks.Left.Y < -Global.controllerDeadZone && Math.Abs(LastPlayer1State.ThumbSticks.Left.Y) <= Global.controllerDeadZone ||
                gamePadState.DPad.Down == ButtonState.Pressed && LastPlayer1State.DPad.Down == ButtonState.Released  ||
                keyboardState.IsKeyDown(Keys.Down) && LastPlayer1StateKeyboard.IsKeyUp(Keys.Down))
            {
                if(horizSelected<2)
                    horizSelected++;
            }
            // Backspace is the keyboard equivalent of B here; Escape is left for input's own exit.
            if (gamePadState.Buttons.B == ButtonState.Pressed && LastPlayer1State.Buttons.B == ButtonState.Released ||
                keyboardState.IsKeyDown(Keys.Back) && LastPlayer1StateKeyboard.IsKeyUp(Keys.Back))
            {
                horizSelected = -1;
            }
            // The outer test needs a fresh left or right press. The inner tests only check the
            // current direction, because both options have two values and either direction flips
            // them.
            if (keyboardState.IsKeyDown(Keys.Left) && LastPlayer1StateKeyboard.IsKeyUp(Keys.Left) ||
                keyboardState.IsKeyDown(Keys.Right) && LastPlayer1StateKeyboard.IsKeyUp(Keys.Right) ||
                Math.Abs(gamePadState.ThumbSticks.Left.X) > Global.controllerDeadZone && Math.Abs(LastPlayer1State.ThumbSticks.Left.X) < Global.controllerDeadZone ||
                gamePadState.DPad.Right == ButtonState.Pressed && LastPlayer1State.DPad.Right != ButtonState.Pressed ||
                gamePadState.DPad.Left == ButtonState.Pressed && LastPlayer1State.DPad.Left != ButtonState.Pressed)
            {
                if (keyboardState.IsKeyDown(Keys.Left) ||
                    (gamePadState.ThumbSticks.Left.X < -Global.controllerDeadZone) ||
                    (gamePadState.DPad.Left == ButtonState.Pressed))
                {
                    if (horizSelected == 0)
                        options.optionData.musicOn = !options.optionData.musicOn;
                    else if (horizSelected == 1)
                        options.optionData.questionDifficulty = (options.optionData.questionDifficulty == 0 ) ? 1 : 0;
                }
                if (keyboardState.IsKeyDown(Keys.Right) ||
                    (gamePadState.ThumbSticks.Left.X > Global.controllerDeadZone) ||
                    (gamePadState.DPad.Right == ButtonState.Pressed))
                {
                    if (horizSelected == 0)
                        options.optionData.musicOn = !options.optionData.musicOn;
                    else if (horizSelected == 1)
                        options.optionData.questionDifficulty = (options.optionData.questionDifficulty == 0 ) ? 1 : 0;
                }
            }
            if (gamePadState.Buttons.A == ButtonState.Pressed && LastPlayer1State.Buttons.A == ButtonState.Released ||
                keyboardState.IsKeyDown(Keys.Enter) && LastPlayer1StateKeyboard.IsKeyUp(Keys.Enter))
            {
                // A or Enter on row 2 opens the resize mode. From the next frame input sends all
                // input to inputInRegionSettor until B is pressed.
                if (horizSelected == 2)
                {
                    inRegionSettor = true;
                }
            }
        }

        /// <summary>
        /// The else chain records at most one press per frame. A, Y, LB, RB, LT and RT enter 0 to 5
        /// in that order.
        /// </summary>
        public void inputInUnlock(Options options, List<Player> players, string gamerTag, Menu menu, List<level> levels,KeyboardState keyboardState)
        {
            if (gamePadState.Buttons.A == ButtonState.Pressed && LastPlayer1State.Buttons.A == ButtonState.Released)
            {
                unlockAttempt[unlockIndex]  = 0;
                unlockIndex++;
            }
            else
            if (gamePadState.Buttons.Y == ButtonState.Pressed && LastPlayer1State.Buttons.Y == ButtonState.Released)
            {
                unlockAttempt[unlockIndex] = 1;
                unlockIndex++;
            }
            else
            if (gamePadState.Buttons.LeftShoulder == ButtonState.Pressed && LastPlayer1State.Buttons.LeftShoulder == ButtonState.Released)
            {
                unlockAttempt[unlockIndex] = 2;
                unlockIndex++;
            }
            else
            if (gamePadState.Buttons.RightShoulder == ButtonState.Pressed && LastPlayer1State.Buttons.RightShoulder == ButtonState.Released)
            {
                unlockAttempt[unlockIndex] = 3;
                unlockIndex++;
            }
            else
            if (gamePadState.Triggers.Left > 0.1 && LastPlayer1State.Triggers.Left == 0)
            {
                unlockAttempt[unlockIndex] = 4;
                unlockIndex++;
            }
            else
            if (gamePadState.Triggers.Right > 0.1 && LastPlayer1State.Triggers.Right == 0)
            {
                unlockAttempt[unlockIndex] = 5;
                unlockIndex++;
            }

            // After six presses the attempt is checked and the counter resets, so the next press
            // starts a new code. Achievements for the first player are recomputed at once, since
            // the unlock flags may have changed.
            if (unlockIndex == unlockAttempt.Length)
            {
                unlockMessage = validateUnlock(options, gamerTag);
                players[0].updateAchievments(options, menu, levels);
                unlockIndex = 0;
            }
        }

        /// <summary>
        /// Draw order sets the layering: background, highlight bar, panel, scrolling achievements,
        /// overlay page, hints strip, page arrows, and then the section-specific text on top.
        /// </summary>
        public void draw(SpriteBatch sb, Options options, List<Player> players, Texture2D[] achievmentTextures, string[] achievmentStrings, Menu menu)
        {
            Vector2 posn = new Vector2(165, 108);
            
            sb.Draw(bgTexture, viewportRectangle, Color.White);
            
            // Unlock has no row of its own in the list, so it is highlighted on the awards row.
            // Rows are 103 pixels apart.
            int modState = selectedState;
            if (selectedState == (int)pauseState.unlock)
                modState = (int)pauseState.awards;
            sb.Draw(selectedTexture, new Vector2(posn.X - 30, posn.Y - 20 + 103 * modState), Color.White);
            sb.Draw(panelTexture, posn, Color.White); 
            if (selectedState == (int)pauseState.awards)
            {
                drawAchievments(sb, options, players[0], achievmentTextures, achievmentStrings);
            }
            // selectedPage must be valid for the section. Navigation resets it to 0 on every
            // section change and clamps it on page flips.
            sb.Draw(overlayTextures[selectedState][selectedPage], new Vector2(posn.X + panelTexture.Width+29, 0), Color.White);

            // Draws only the middle third of hintsTexture, sitting on the bottom-left of the safe
            // view rectangle, so resizing the safe area moves the hints.
            sb.Draw(menu.hintsTexture,
                new Vector2(options.optionData.safeViewRectangle.Left, options.optionData.safeViewRectangle.Bottom - menu.hintsTexture.Height / 3), //position
                new Rectangle(0, menu.hintsTexture.Height / 3, menu.hintsTexture.Width, menu.hintsTexture.Height / 3),
                Color.White, 0, new Vector2(0, 0), 1, SpriteEffects.None, 0);


            if (overlayTextures[selectedState].Count > 0)
            {
                // The arrow texture holds two frames stacked vertically: the top half is drawn
                // when an earlier page exists and the bottom half when a later page exists.
                if (selectedPage > 0)
                    sb.Draw(menu.arrowTriggers, new Vector2(200, 584),
                    new Rectangle(0, 0, menu.arrowTriggers.Width, menu.arrowTriggers.Height / 2), Color.White,
                    0, new Vector2(0, 0), 1, SpriteEffects.None, 0);
                if (selectedPage < overlayTextures[selectedState].Count - 1)
                    sb.Draw(menu.arrowTriggers, new Vector2(980, 584),
                    new Rectangle(0, menu.arrowTriggers.Height / 2, menu.arrowTriggers.Width, menu.arrowTriggers.Height / 2), Color.White,
                    0, new Vector2(0, 0), 1, SpriteEffects.None, 0);
            }


            // draw player1stats
            if (selectedState == (int)pauseState.awards)
            {
                drawStats(sb, options, players[0]);
            }

            // if settings menu open, draw settings
            if (selectedState == (int)pauseState.controls)
            {
                drawSettings(sb, options, menu);
            }

            // draw the unlock keys
            if (selectedState == (int)pauseState.unlock)
            {
                Vector2 unlockPosn = new Vector2(380, 230);
                // The message is centred on x=700 by subtracting half its measured width.
                sb.DrawString(font, unlockMessage, new Vector2(700 - font.MeasureString(unlockMessage).X / 2, 400), fontColour);
                for (int i = 0; i < unlockIndex; i++)
                {
                    // Each entered press is drawn as the 90x110 cell at 90 times its button
                    // number, with the presses 125 pixels apart.
                    sb.Draw(unlockButtonsTexture, new Vector2(unlockPosn.X + 125 * i, unlockPosn.Y),
                        new Rectangle(90 * unlockAttempt[i], 0, 90, 110), Color.White);
                }
            }
        }

        private void drawSettings(SpriteBatch sb, Options options, Menu menu)
        {   
            // startX and startY are the top-left of the value column; rows are 34 pixels apart.
            int startX = 377 + 65, startY = 170 + 116,  increment = 34;

            sb.DrawString(font,
                (options.optionData.musicOn) ? "On" : "Off",
                new Vector2(startX, startY), fontColour);
            sb.DrawString(font,
                (options.optionData.questionDifficulty == 0) ? "8-13" : "13+",
                new Vector2(startX + 71, startY + increment), fontColour);
           
            // animCounter runs from 0 up to 40 and wraps. |animCounter-20| therefore goes 20 down
            // to 0 and back, and the hint alpha pulses between 210 and 230.
            animCounter += 0.7f;
            animCounter %= 40;

            if (horizSelected == -1)
            {
                // While not editing, a 5x5 patch of the background texture is stretched over the
                // settings area as a translucent cover with an "A to Edit" prompt.
                sb.Draw(bgTexture, new Rectangle(310, 220, 340, 270), new Rectangle(320, 220, 5,5), new Color(205, 205, 205, 205));
                sb.Draw(aButtonTexture, new Vector2(512, 220), new Rectangle(0, 0, aButtonTexture.Width, aButtonTexture.Height), new Color(255, 255, 255, (int)(210+Math.Abs(animCounter-20f))), 0.0f, Vector2.Zero, 0.6f, SpriteEffects.None, 0.0f);
                sb.DrawString(font, "to Edit", new Vector2(566, 235), new Color(5, 3, 0, (int)(210 + Math.Abs(animCounter - 20f))));
            }
            else
            {
                sb.Draw(bButtonTexture, new Vector2(515, 223), null, new Color(255, 255, 255, (int)(210 + Math.Abs(animCounter - 20f))), 0.0f, Vector2.Zero, 0.6f, SpriteEffects.None, 0.0f);
                sb.DrawString(font, "back", new Vector2(566, 235), new Color(5, 3, 0, (int)(210 + Math.Abs(animCounter - 20f))));

                if (horizSelected < 2)
                {                    
                    // For rows 0 and 1 the two arrows bracket the value, using horizontal steps of
                    // 70 and 77 because the difficulty value sits further right than the music
                    // one.
                    sb.Draw(menu.arrowTexture, new Vector2(startX - 18 + horizSelected*70, startY + 4 + increment * horizSelected), null, Color.White, 0.0f, Vector2.Zero, 1.0f, SpriteEffects.FlipHorizontally, 0.0f);
                    sb.Draw(menu.arrowTexture, new Vector2(startX + 41 + horizSelected * 77, startY + 4 + increment * horizSelected), null, Color.White, 0.0f, Vector2.Zero, 1.0f, SpriteEffects.None, 0.0f);
                
                }
                
                if (horizSelected == 2)
                {
                    sb.Draw(aButtonTexture, new Vector2(startX + 115, startY + increment * horizSelected-10), new Rectangle(0, 0, aButtonTexture.Width, aButtonTexture.Height), Color.White, 0.0f, Vector2.Zero, 0.5f, SpriteEffects.None, 0.0f);
                }
            }

            if (inRegionSettor)
            {
                // In resize mode the whole safe view rectangle is shaded, so the player sees the
                // area being sized, and the instructions are placed near its centre.
                sb.Draw(bgTexture, options.optionData.safeViewRectangle, new Rectangle(300, 220, 5, 5), new Color(30, 30, 30, 200));
                sb.DrawString(font, "Use the Left Analog stick to resize the shaded area so it fills your TV screen.\n\n                    Push B when you're done.", new Vector2(options.optionData.safeViewRectangle.Center.X-230, options.optionData.safeViewRectangle.Center.Y-50), Color.White);
            }
        }

        /// <summary>
        /// Draws a rolling window of boxes starting at topAchievment and shifted up by
        /// achievmentPosn.Y. The first box is cropped from the top and the last one shows only the
        /// part that has scrolled in.
        /// </summary>
        private void drawAchievments(SpriteBatch sb, Options options, Player pl, Texture2D[] achievmentTextures, string[] achievmentStrings)
        {
            int alpha = 0;
            // Height 460 over pitch 76 is 6 by integer division, plus 1 for the partly visible
            // box, giving 7 boxes.
            int maxNumBoxes = achievmentBoxBounds.Height / achievmentHeight+1;
            for (int i = 0; i < maxNumBoxes; i++)
            {
                // Entries wrap round to the start of the list, so it scrolls endlessly.
                int index = (i + topAchievment) % Global.achievmentsCount;
                // Unlocked entries are tinted 255 and locked ones 115, so locked entries look
                // dimmed. Their text alpha changes the same way.
                alpha = (pl.achievmentsUnlocked[index]) ? 140 : 0;
                if (i == 0)
                {
                    // The first box stays at the top edge and drops the top |Y| pixels of its
                    // texture, which hides the part that has scrolled above the window.
                    sb.Draw(achievmentTextures[index],
                        new Vector2(achievmentBoxBounds.X, achievmentBoxBounds.Y), //position
                        new Rectangle(0, (int)Math.Abs(achievmentPosn.Y), achievmentTextures[index].Width, (int)(achievmentTextures[index].Height - Math.Abs(achievmentPosn.Y))),
                        new Color(115 + alpha, 115 + alpha, 115 + alpha, 255));
                    // Text on the top box is drawn only while less than half of it has scrolled
                    // off (Y above -38), so it does not spill above the window.
                    if (achievmentPosn.Y > -(achievmentHeight / 2))
                    {
                        sb.DrawString(achievmentFont, achievmentStrings[index], new Vector2(achievmentBoxBounds.X + 93, achievmentBoxBounds.Y + achievmentPosn.Y + 32 + i * achievmentHeight),
                            new Color(fontColour.R, fontColour.G, fontColour.B, 115 + alpha));
                    }
                }
                else
                    if (i == maxNumBoxes - 1)
                    {
                        // The last box shows only the top |Y| pixels of its texture, the part that
                        // has scrolled into the window.
                        sb.Draw(achievmentTextures[index],
                            new Vector2(achievmentBoxBounds.X, achievmentBoxBounds.Y + achievmentPosn.Y + i * achievmentHeight),
                            new Rectangle(0, 0, achievmentTextures[index].Width, (int)Math.Abs(achievmentPosn.Y)),
                            new Color(115 + alpha, 115 + alpha, 115 + alpha, 255));
                        // -76*2/3 is -50 by integer division, so the last box gets text only once
                        // it is more than 50 pixels into view.
                        if (achievmentPosn.Y < -achievmentHeight * 2 / 3)
                        {
                            sb.DrawString(achievmentFont, achievmentStrings[index], new Vector2(achievmentBoxBounds.X + 93, achievmentBoxBounds.Y + achievmentPosn.Y + 32 + i * achievmentHeight),
                                new Color(fontColour.R, fontColour.G, fontColour.B, 115 + alpha));
                        }
                    }
                    else
                    {
                        sb.Draw(achievmentTextures[index],
                            new Vector2(achievmentBoxBounds.X, achievmentBoxBounds.Y + achievmentPosn.Y + i * achievmentHeight),
                            new Color(115 + alpha, 115 + alpha, 115 + alpha, 255));
                        sb.DrawString(achievmentFont, achievmentStrings[index], new Vector2(achievmentBoxBounds.X + 93, achievmentBoxBounds.Y + achievmentPosn.Y + 32 + i * achievmentHeight),
                            new Color(fontColour.R, fontColour.G, fontColour.B, 115 + alpha));
                    }
            }
        }

        /// <summary>
        /// Each value is right-aligned on x=1060 by subtracting its measured width, in eleven rows
        /// 33 pixels apart.
        /// </summary>
        private void drawStats(SpriteBatch sb, Options options, Player pl)
        {
            int startX = 1060, startY = 186, increment = 33;
            sb.DrawString(font, (pl.playerData.correctQuestions).ToString()+" / "+(pl.playerData.questionAttempts).ToString(), new Vector2(startX - font.MeasureString((pl.playerData.correctQuestions).ToString()+" / "+(pl.playerData.questionAttempts).ToString()).X, startY), fontColour);
            sb.DrawString(font, (pl.playerData.ffaWon).ToString(), new Vector2(startX - font.MeasureString((pl.playerData.ffaWon).ToString()).X, startY + increment), fontColour);
            sb.DrawString(font, (pl.playerData.teamWon).ToString(), new Vector2(startX - font.MeasureString((pl.playerData.teamWon).ToString()).X, startY + increment*2), fontColour);
            sb.DrawString(font, (pl.playerData.raceWon).ToString(), new Vector2(startX - font.MeasureString((pl.playerData.raceWon).ToString()).X, startY + increment*3), fontColour);
            sb.DrawString(font, (pl.playerData.zombieWon).ToString(), new Vector2(startX - font.MeasureString((pl.playerData.zombieWon).ToString()).X, startY + increment*4), fontColour);
            sb.DrawString(font, (pl.playerData.gamesPlayed).ToString(), new Vector2(startX - font.MeasureString((pl.playerData.gamesPlayed).ToString()).X, startY + increment*5), fontColour);
            sb.DrawString(font, (pl.playerData.squishes).ToString(), new Vector2(startX - font.MeasureString((pl.playerData.squishes).ToString()).X, startY + increment*6), fontColour);
            sb.DrawString(font, (pl.playerData.deaths).ToString(), new Vector2(startX - font.MeasureString((pl.playerData.deaths).ToString()).X, startY + increment*7), fontColour);
            sb.DrawString(font, (pl.playerData.doubleMedals).ToString(), new Vector2(startX - font.MeasureString((pl.playerData.doubleMedals).ToString()).X, startY + increment*8), fontColour);
            sb.DrawString(font, (pl.playerData.tripleMedals).ToString(), new Vector2(startX - font.MeasureString((pl.playerData.tripleMedals).ToString()).X, startY + increment*9), fontColour);
            sb.DrawString(font, (pl.playerData.sprees).ToString(), new Vector2(startX - font.MeasureString((pl.playerData.sprees).ToString()).X, startY + increment*10), fontColour);
        }

        /// <summary>
        /// The codes are recomputed from the gamer tag before comparing. Each matching code sets
        /// its own option flag and adds its text, so an attempt matching several codes unlocks all
        /// of them with joined messages.
        /// </summary>
        private string validateUnlock(Options ops, string gamerTag)
        {
            string message = "";
            calculateUnlockCodes(gamerTag);

            if (compareArray(unlockAttempt, unlockFacebook1))
            {
                ops.optionData.unlockFacebook1 = true;
                message += "Facebook unlock code. New Level Unlocked";
            }
            if (compareArray(unlockAttempt, unlockContributor))
            {
                ops.optionData.unlockContributor = true;
                message += "Thank you Bibz contributor! Ninja Outfit Unlocked";
            }
            if (compareArray(unlockAttempt,unlockDonation ))
            {
                ops.optionData.unlockDonation = true;
                message += "Thank you for your donation! New Level & Kenneth Accessories Unlocked";
            }
            if (compareArray(unlockAttempt, unlockExtra))
            {
                ops.optionData.unlockExtra = true;
                message += "100% Unlock code activated";
            }

            if (message == "")
            {
                message = "Sorry invalid unlock code, please try again.";
            }

            return message;
        }

        /// <summary>
        /// Order matters: reference equality first, then null, then length, then element by element
        /// with the default equality comparer.
        /// </summary>
        private bool compareArray<T>(T[] a1, T[] a2)
        {
            if (ReferenceEquals(a1, a2))
                return true;

            if (a1 == null || a2 == null)
                return false;

            if (a1.Length != a2.Length)
                return false;

            EqualityComparer<T> comparer = EqualityComparer<T>.Default;
            for (int i = 0; i < a1.Length; i++)
            {
                if (!comparer.Equals(a1[i], a2[i])) return false;
            }
            return true;
        }

        /// <summary>
        /// Fills the tag-based codes with values from 0 to 5. For a null tag both arrays are left
        /// as they were.
        /// </summary>
        private void calculateUnlockCodes(string gameTag)
        {
            if (gameTag != null)
            {
                if (gameTag.Length < 6)
                {
                    // Short tags are wrapped in a fixed word. Example: "abcd" becomes
                    // "abcdPaddingaabcd" with length 16, so unlockDonation[0]=16%6=4 and
                    // [1]=33%6=3.
                    gameTag = gameTag + "Paddinga" + gameTag;
                }
                unlockDonation[0] = (gameTag.Length % 6);
                unlockDonation[1] = ((gameTag.Length + gameTag.Length + 1) % 6);
                // LastIndexOf returns -1 for a missing letter, so the sum can fall as low as -3.
                // Adding 6 keeps it non-negative before the modulo. For "abcdPaddingaabcd":
                // 6+12+8-1=25, which gives 1.
                unlockDonation[2] = (6 + gameTag.ToLower().LastIndexOf('a') + gameTag.ToLower().LastIndexOf('i') + gameTag.ToLower().LastIndexOf('e')) % 6;
                unlockDonation[3] = (unlockDonation[0] + gameTag.Length) % 6;
                unlockDonation[4] = (unlockDonation[1] + gameTag.Length) % 6;
                unlockDonation[5] = (unlockDonation[2] + unlockDonation[0]) % 6;
                for (int i = 0; i < unlockExtra.Length; i++)
                {
                    // Each extra digit adds the tag length and its own position to the matching
                    // donation digit. With length 16, index 0 gives (4+16+0)%6=2.
                    unlockExtra[i] = (unlockDonation[i] + gameTag.Length + i) % 6;
                }
            }
        }

        /// <summary>
        /// Called after every section move, so a new section always opens on its first page with
        /// the settings editor closed.
        /// </summary>
        private void sanitizeSelected()
        {
            selectedPage = 0;
            horizSelected = -1;
            selectedState = Math.Max(0, selectedState);
            // The upper bound numStates-2 is bto... credits (index 4), which leaves unlock
            // reachable only through the X toggle.
            selectedState = Math.Min(numStates - 2, selectedState);
        }

        /// <summary>
        /// Lower clamp first, then upper. This relies on every section having at least one page,
        /// which loadContent provides.
        /// </summary>
        private void sanitizeSelectedPage()
        {
            selectedPage = Math.Max(0, selectedPage);
            selectedPage = Math.Min(overlayTextures[selectedState].Count - 1, selectedPage);
        }
    }
}
