/*
 * Runs the game's front-end screens as a state machine over menuState. Each frame the game calls
 * input, which polls pads and keyboard, moves the shared cursor, runs the handler for the current
 * state and then stores this frame's input as the last state, so every handler can react only to
 * fresh presses; draw picks the matching screen. Players join on the main menu and pass through
 * level select and the quiz, and startGame switches to the game state; gameOver leads back to the
 * menu, straight into another quiz, or to trialOver in trial mode. The players list, Options and
 * allOutfits are shared with the rest of the game, and changeChar and updateChar keep each human
 * on an unlocked outfit no other human holds. loadContent must run before input or draw, because
 * both rely on the textures, fonts, quiz questions and outfits it supplies.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using StorageLibrary;

namespace Bibz
{
    /// <summary>
    /// Holds the cursor, paging, quiz and sign-in state for every screen outside gameplay, and
    /// reads and writes the shared player list and Options directly.
    /// </summary>
    public class Menu
    {
        /// <summary>
        /// Player 1's cursor row. On the main menu row 0 is play and rows 1 to 3 are game type, CPU
        /// count and difficulty; in edit mode rows 0 to 2 are accessory slots and row 3 is the
        /// outfit. In level select it is the grid row. When a player exists, input copies it into
        /// player[0].selected each frame.
        /// </summary>
        public int selected;
        /// <summary>
        /// Index into the level list, recomputed at the end of inputLevelSelect as row * 3 + column
        /// + 9 * page and returned by input to the caller.
        /// </summary>
        public int levelSelect;
        public int levelSelectCol;
        /// <summary>
        /// Level select is a 3 by 3 grid, which matches the nine cells per page used in the paging
        /// arithmetic.
        /// </summary>
        private int levelSelectNumCols = 3;
        private int levelSelectNumRows = 3;
        /// <summary>
        /// Nine-level page shown in level select. trialOver reuses it as the index of its two
        /// message pages, which is why gameOver sets it to 0 before switching there.
        /// </summary>
        private int levelSelectPage;
        /// <summary>
        /// Set from the level list in drawLevelSelect and read by inputLevelSelect to cap paging,
        /// so it stays 0 until level select has been drawn once.
        /// </summary>
        public int numLevels;

        public enum menuState { menu, game, gameOver, pauseScreen, levelSelect, options, levelEditor, quiz, trialOver }
        /// <summary>
        /// Current screen; input and draw branch on it, and the handlers change it directly.
        /// </summary>
        public menuState state;
        public menuState lastState;
        private Options options;
        public Pause pause;

        /// <summary>
        /// Set on most of the state switches made here, so that a handler can do one-time work on
        /// its first frame: inputMenu prompts for storage, inputGameOver records stats,
        /// inputTrialOver just clears it.
        /// </summary>
        public bool stateChanged;

        public Rectangle viewportRectangle;
        /// <summary>
        /// Maps each of the four pad indices to the index of the player it controls, or -1 for a
        /// pad that has not joined. inputMenu fills it when Start is pressed and inputQuiz reads it
        /// to route answers.
        /// </summary>
        public int[] controllerToPlayerMapping = new int[4] { -1, -1, -1, -1 };

        /// <summary>
        /// Player 1's pad and keyboard state from the previous frame, compared with the current
        /// state so a held button or key acts only once. inputQuiz borrows LastPlayer1State for
        /// each player in turn and sets it to player 1's own last state afterwards.
        /// </summary>
        public GamePadState LastPlayer1State;
        public KeyboardState LastPlayer1StateKeyboard;

        private List<Player> players;
        private List<level> levels;
        /// <summary>
        /// Pad index of the first player to join; SetGamerTag and the sign-in handler look for the
        /// signed-in gamer on this pad.
        /// </summary>
        public int player0ControllerIndex = 0;
        private KeyboardState keyboardState;
        /// <summary>
        /// Working pad state for the handlers. input sets it to player 1's state, but inputMenu and
        /// inputQuiz overwrite it while scanning other pads and then re-read player 1's pad when
        /// there is one.
        /// </summary>
        public GamePadState gamePadState;
        public Texture2D hintsTexture;
        Texture2D lockedTexture;
        Texture2D starTexture;
        Texture2D menuTexture;
        public Texture2D plainTexture;
        List<Texture2D> trialTextures;
        Texture2D gameOverTexture;
        Texture2D scoreTexture;
        Texture2D pressStartTexture;
        Texture2D pressWTexture;
        Texture2D frame, frameOff;
        public Texture2D arrowTexture, arrowTriggers;
        Texture2D levelSelectTexture, characterEditorbgTexture, editPlatformTexture, editButton, buyQuitTexture;
        Texture2D quizbgTexture;
        List<Texture2D> playerTextures;
        public List<Outfit> allOutfits;
        private Color fontColour = new Color(30, 30, 40,255); 
        SpriteFont font;
        SpriteFont quizFont;
        public List<Question> QuizQuestions;
        /// <summary>
        /// Index of the question on screen and the answer slot 0 to 3 where its correct answer is
        /// drawn; setuptQuiz picks both.
        /// </summary>
        int currentQuizQ;
        int correctQuizA;
        /// <summary>
        /// True once every human has answered; it greys the wrong answers, shows the star and lets
        /// A start the game.
        /// </summary>
        bool quizComplete = false;
        /// <summary>
        /// True while player 1 edits their own outfit. Toggled with X or M, and while it is set
        /// player 1 can neither start the game nor change settings.
        /// </summary>
        bool editingPlayer;
        /// <summary>
        /// Colour of the three wrong answers; drawQuiz dims it once the quiz is complete and
        /// setuptQuiz restores the normal font colour.
        /// </summary>
        private Color wrongFontColour = new Color(30, 30, 40, 255); 
        /// <summary>
        /// Winner flag per player. updateGlobalStats replaces it with an array the size of the
        /// player list, which is why drawGameOver checks its length before reading it.
        /// </summary>
        public bool[] winningPlayers = new bool[4];
        SignedInGamer gamer;
        public string gamerTag = "";
        EasyStorage.IAsyncSaveDevice saveDevice;

        /// <summary>
        /// Frame counter, wrapped at 6283 in input, that feeds a sine to make the menu prompts
        /// pulse.
        /// </summary>
        int intAnimate;

        /// <summary>
        /// One icon per achievement, filled in loadContent; drawGameOver shows those a player has
        /// flagged in achievmentsToShow.
        /// </summary>
        public Texture2D[] achievmentsTextures;
        public string[] achievmentStrings;
        /// <summary>
        /// Keeps the shared players, options and level list for SetGamerTag and the sign-in
        /// handler. stateChanged starts true so that the first inputMenu frame with no players
        /// prompts for a storage device.
        /// </summary>
        public Menu(Rectangle vr, List<Player> playersTmp, Options optionsTmp, List<level> levelsTmp)
        {
            levelSelect = 1;
            selected = 0;
            state = menuState.menu;
            lastState = menuState.gameOver;
            stateChanged = true;
            viewportRectangle = vr;
            players = playersTmp;
            options = optionsTmp;
            levels = levelsTmp;
        }
        /// <summary>
        /// Loads all menu art, the quiz question list and the quiz font, and keeps the shared
        /// outfit list and main font. It must run before input or draw.
        /// </summary>
        public void loadContent(ContentManager Content, SpriteFont fnt, List<Outfit> outfits)
        {
            plainTexture = Content.Load<Texture2D>(@"Menus\plain_bg");
            trialTextures = new List<Texture2D>();
            trialTextures.Add(Content.Load<Texture2D>(@"Menus\Trial1"));
            trialTextures.Add(Content.Load<Texture2D>(@"Menus\Trial2"));
            gameOverTexture = Content.Load<Texture2D>(@"Menus\gameOver");
            scoreTexture = Content.Load<Texture2D>(@"Menus\score");
            pressStartTexture = Content.Load<Texture2D>(@"Menus\pressStart");
            arrowTexture = Content.Load<Texture2D>(@"Menus\arrow");
            levelSelectTexture = Content.Load<Texture2D>(@"Menus\levelSelectTxt");
            characterEditorbgTexture = Content.Load<Texture2D>(@"Menus\characterEditorbg");
            frame = Content.Load<Texture2D>(@"Menus\frameOn");
            frameOff = Content.Load<Texture2D>(@"Menus\frameOff");
            editButton = Content.Load<Texture2D>(@"Menus\editBtn");
            quizbgTexture = Content.Load<Texture2D>(@"Menus\quiz1");
            arrowTriggers = Content.Load<Texture2D>(@"Menus\arrowTriggers");
            menuTexture = Content.Load<Texture2D>(@"Menus\menu_bg");
            hintsTexture = Content.Load<Texture2D>(@"Menus\Hints");
            buyQuitTexture = Content.Load<Texture2D>(@"Menus\BuyQuit");
            lockedTexture = Content.Load<Texture2D>(@"Levels\locked");
            editPlatformTexture = Content.Load<Texture2D>(@"Menus\editPlatform");
            allOutfits = outfits;
            QuizQuestions = Content.Load<List<Question>>(@"Menus\quiz");
            quizFont = Content.Load<SpriteFont>(@"Fonts\QuizFont");
            starTexture = Content.Load<Texture2D>(@"Menus\star");
            achievmentStrings = new string[Global.achievmentsCount];
            achievmentsTextures = new Texture2D[Global.achievmentsCount];
            for (int a = 0; a < Global.achievmentsCount; a++)
            {
                // Icon names are two digits counted from 1: index 0 loads achievments_01 and index
                // 9 loads achievments_10.
                achievmentsTextures[a] = Content.Load<Texture2D>((a + 1 < 10 ? @"Achievments\achievments_0" : @"Achievments\achievments_") + (a + 1).ToString());
                achievmentStrings[a] = "";
            }
            font = fnt;
        }
        /// <summary>
        /// Steps one player's outfit one place forward or back. In Team mode each outfit is visited
        /// twice, once per team: going forward, team 1 becomes team 2 on the same outfit, and any
        /// other team moves to the next outfit on team 1; going back mirrors this. If the result is
        /// taken by another human or locked, the method calls itself again in the same direction,
        /// so it keeps stepping until an outfit passes both checks, and updateChar then applies it.
        /// </summary>
        private void changeChar(bool incr, List<Player> player, int curPl, Options options)
        {
            if (options.optionData.gameType == Options.gameTypes.Team)
            {
                if (incr)
                {
                    if (player[curPl].team == 1) player[curPl].team = 2;
                    else
                    {
                        player[curPl].spriteInt++;
                        player[curPl].team = 1;
                    }
                }
                else
                {
                    if (player[curPl].team == 2)
                        player[curPl].team = 1;
                    else
                    {
                        player[curPl].spriteInt--;
                        player[curPl].team = 2;
                    }
                }
            }
            else if (incr)
                player[curPl].spriteInt++;
            else
                player[curPl].spriteInt--;
            // make sure the incremented number is valid
            player[curPl].spriteInt = (player[curPl].spriteInt + allOutfits.Count) % allOutfits.Count;
            // make sure other player doesnt have the char we just selected
            bool canHaveChar = true;
            // The wrap above turns -1 into 4 and 5 into 0 when there are five outfits. Only other
            // human players count as a clash, so a human may share a CPU player's outfit.
            for (int a = 0; a < player.Count; a++)
            {
                // dont assign this character to another player
                if (player[a].spriteInt == player[curPl].spriteInt && a != curPl && !player[a].CPU)
                {
                    canHaveChar = false;
                    break;
                }
            }
            // dont let a player use an outfit that is currently locked
            if (!(allOutfits[player[curPl].spriteInt % allOutfits.Count].unlocked))
            {
                canHaveChar = false;
            }
            // if the assigned char is valid, then keep going, else change char
            if (!canHaveChar)
            {
                // Each level of this recursion ends in its own updateChar call.
                changeChar(incr, player, curPl, options);
            }
            updateChar(player, curPl, options);
        }

        // this updates the characters abilities and stats on options change
        // or sprite change
        public void updateChar(List<Player> player, int curPl, Options options)
        {
            player[curPl].jumpHeight = options.jump;
            player[curPl].terminalVelocity = player[curPl].height/2;
            player[curPl].playerSpeed = options.speed;
            player[curPl].gravity = options.gravity;

            // update team
            if (options.optionData.gameType == Options.gameTypes.FreeForAll ||
                    (options.optionData.gameType == Options.gameTypes.Zombie && !player[curPl].zombie) ||
                    options.optionData.gameType == Options.gameTypes.Race)
            {
                player[curPl].team = 0;
                player[curPl].tint = Color.White;
            }
            else if (options.optionData.gameType == Options.gameTypes.Team)
            {
                // Team 0 carried over from another game type becomes 1, so switching into Team
                // mode puts everyone on team 1 until they change it; team 1 is tinted reddish and
                // team 2 bluish.
                player[curPl].team = Math.Max(1, player[curPl].team);
                if (player[curPl].team == 1)
                {
                    player[curPl].tint = new Color(245, 160, 160);
                }
                else if (player[curPl].team == 2)
                {
                    player[curPl].tint = new Color(120, 125, 215);
                }
            }

            // update sprite int/colour (make sure char isnt unlocked, or already selected)
            player[curPl].spriteInt = (player[curPl].spriteInt + allOutfits.Count) % allOutfits.Count;
            bool canHaveChar = true;
            for (int a = 0; a < player.Count; a++)
            {
                // dont assign this character to another player
                if (player[a].spriteInt == player[curPl].spriteInt && a != curPl && !player[a].CPU)
                {
                    canHaveChar = false;
                    break;
                }
            }
            // dont let a player use an outfit that is currently locked
            if (!(allOutfits[player[curPl].spriteInt % allOutfits.Count].unlocked))
            {
                canHaveChar = false;
            }

            // cpu start char is random
            if (!canHaveChar && !player[curPl].CPU)
            {
                // changeChar finishes by calling updateChar, so the rest of this method has
                // already run for the new outfit before the outer call reaches the lines below.
                changeChar(true, player, curPl, options);
            }

            player[curPl].outfit = allOutfits[player[curPl].spriteInt % allOutfits.Count];
            player[curPl].position = player[curPl].respawnLocation(player, curPl);
        }

        /// <summary>
        /// Per-frame entry point for every screen that is not gameplay; it returns levelSelect so
        /// the caller learns which level is chosen. The order matters: pads are polled and cursors
        /// moved first, the state handler runs on those values, and only then are this frame's
        /// states saved as last states, which is what makes every pressed-now-but-not-before test
        /// work.
        /// </summary>
        public int input(List<Player> player, List<Texture2D> mT, Texture2D raceFlagCornerT, Options options, Random randClass, Game game1, List<level> levels, GameTime gameTime, List<Pickup> pickups, Pause pause)
        {
            intAnimate = (intAnimate + 1) % 6283;
            keyboardState = Keyboard.GetState();
            #region input menu and cpu handling
            for (int a = 0; a < player.Count; a++)
            {
                // dont let a player press the A button
                if (!player[a].CPU)
                {
                    // A player without a pad (controllerIndex -1) reads pad one instead.
                    player[a].PlayerState = GamePad.GetState((player[a].controllerIndex > -1 ? (PlayerIndex)player[a].controllerIndex : PlayerIndex.One));
                    // Players after the first move their own cursor over their outfit rows,
                    // clamped to 0 to 3; player 1's cursor is the shared selected field handled
                    // below.
                    if (a > 0)
                    {
                        // move down menu with left thumb, or DPad
                        if ((player[a].PlayerState.ThumbSticks.Left.Y > Global.controllerDeadZone) && (player[a].LastPlayerState.ThumbSticks.Left.Y <= Global.controllerDeadZone) || 
                            ((player[a].PlayerState.DPad.Up == ButtonState.Pressed) && (player[a].LastPlayerState.DPad.Up != ButtonState.Pressed)))
                        {
                            player[a].selected -= 1;
                            if (player[a].selected == -1) player[a].selected = 0;
                        }
                        if ((player[a].PlayerState.ThumbSticks.Left.Y < -Global.controllerDeadZone) && (player[a].LastPlayerState.ThumbSticks.Left.Y >= -Global.controllerDeadZone) ||
                            ((player[a].PlayerState.DPad.Down == ButtonState.Pressed) && (player[a].LastPlayerState.DPad.Down != ButtonState.Pressed)))
                        {
                            player[a].selected = Math.Min(3, player[a].selected+1);
                        }
                    }
                }
            }
            if (player.Count > 0)
            {
                // Player 1's stick counts as a fresh move only when last frame's Y was inside the
                // dead zone in either direction, so pushing straight from up to down without
                // passing the centre does not move the cursor.
                gamePadState = player[0].PlayerState;
                // player 1 moves selected item up with left stick/ up arrow
                if (gamePadState.ThumbSticks.Left.Y > Global.controllerDeadZone && Math.Abs(LastPlayer1State.ThumbSticks.Left.Y) <= Global.controllerDeadZone ||
                    gamePadState.DPad.Up == ButtonState.Pressed && LastPlayer1State.DPad.Up != ButtonState.Pressed ||
                   (keyboardState.IsKeyDown(Keys.Up) &&  LastPlayer1StateKeyboard.IsKeyUp(Keys.Up)))
                {
                    selected -= 1;
                    sanitizeSelected();
                }

                // player 1 moves selected item down with left stick/ down arrow
                if (gamePadState.ThumbSticks.Left.Y < -Global.controllerDeadZone && Math.Abs(LastPlayer1State.ThumbSticks.Left.Y) <= Global.controllerDeadZone ||
                    gamePadState.DPad.Down == ButtonState.Pressed && LastPlayer1State.DPad.Down != ButtonState.Pressed ||
                (keyboardState.IsKeyDown(Keys.Down) &&  LastPlayer1StateKeyboard.IsKeyUp(Keys.Down)))
                {
                    selected += 1;
                    sanitizeSelected();
                }
            }
            // No handler runs here for the game, pause, options and level editor states, although
            // the cursor above still moves.
            if (state == menuState.menu) inputMenu(player, mT, raceFlagCornerT, options, randClass, game1, levels, pause);
            else if (state == menuState.levelSelect) inputLevelSelect(player, mT, raceFlagCornerT, options, randClass, levels);
            else if (state == menuState.gameOver) inputGameOver(player, mT, raceFlagCornerT, options, randClass, levels);
            else if (state == menuState.quiz) inputQuiz(player, mT, raceFlagCornerT, options, randClass, pickups, pause);
            else if (state == menuState.trialOver) inputTrialOver(player, randClass, options, game1);

            if (player.Count > 0)
            {
                // Mirrors the shared cursor to player 1 so drawEditPlayers and the outfit loop in
                // inputMenu can read every player's row the same way.
                player[0].selected = selected;
            }
            #region store last input state
            // Saved only after the handlers, so they could compare this frame's input against the
            // previous frame.
            LastPlayer1State = gamePadState;
            LastPlayer1StateKeyboard = keyboardState;
            for (int a = 0; a < player.Count; a++)
            {
                if (!player[a].CPU)
                {
                    player[a].LastPlayerState = player[a].PlayerState;
                }
            }
            #endregion
            #endregion
            return levelSelect;
        }
        /// <summary>
        /// Handles the main menu: joining on Start, starting with A or Enter, toggling outfit
        /// editing, stepping outfits and accessories, and changing game type, CPU count and
        /// difficulty. It always returns 1.
        /// </summary>
        private int inputMenu(List<Player> player, List<Texture2D> mT, Texture2D raceFlagCornerT, Options options, Random randClass, Game game1, List<level> levels, Pause pause)
        {
            // Prompts for a storage device on the first frame of an empty menu; the flag is
            // cleared here only when no one has joined.
            if (stateChanged && player.Count == 0)
            {
                PromptMe(game1);
                stateChanged = false;
            }
            bool secretJoin = false;
            // Only pads that are not yet mapped are scanned, so holding Start after joining does
            // nothing more. A new pad takes over the first CPU player if there is one; otherwise a
            // new Player is appended.
            for (int a = 0; a < 4; a++)
            {
                if (controllerToPlayerMapping[a] != -1) continue;
                gamePadState = GamePad.GetState((PlayerIndex)a);
                #region add character on start press, character select
                if (gamePadState.Buttons.Start == ButtonState.Pressed || (secretJoin && player.Count == 0 && Global.SaveDevice != null))
                {
                    for (int b = 0; b < player.Count; b++)
                    {
                        if (player[b].CPU)
                        {
                            player[b].CPU = false;
                            player[b].controllerIndex = a;
                            controllerToPlayerMapping[a] = b;
                            break;
                        }
                    }
                    if (controllerToPlayerMapping[a] == -1)
                    {
                        player.Add(new Player(mT, raceFlagCornerT, viewportRectangle, a, allOutfits[0]));
                        controllerToPlayerMapping[a] = player.Count - 1;
                        // Slots are spaced 290 px apart by pad index, so pad 2's player is placed
                        // at x 770.
                        player[player.Count - 1].position = new Vector2(190 + 290 * a, 217 - player[0].height);
                    }
                    // The first player to join sets player0ControllerIndex and looks up the gamer
                    // tag. If that player has no recorded quiz attempts, the game switches to the
                    // pause screen with its selection fields preset and this frame's pad state
                    // given as its last state.
                    if (player.Count == 1)
                    {
                        player0ControllerIndex = a;
                        SetGamerTag(options, player, pause);

                        if (player[0].playerData.questionAttempts < 1)
                        {
                            lastState = state;
                            state = menuState.pauseScreen;
                            stateChanged = true;
                            pause.selectedState = 1;
                            pause.horizSelected = 2;
                            pause.inRegionSettor = true;
                            pause.LastPlayer1State = gamePadState;

                        }
                    }
                    // This runs for the player just joined, appended or in the CPU slot taken over.
                    updateChar(player, controllerToPlayerMapping[a], options);
                }
                #endregion
            }
            if (player.Count > 0)
            {
                // Re-reads player 1's pad, because the join loop left gamePadState holding the
                // last pad it scanned.
                gamePadState = GamePad.GetState((PlayerIndex)player[0].controllerIndex);
                ///////////////////////////
                ///player 1 presses A or enter, play the game with those players
                ///
                if (((gamePadState.Buttons.A == ButtonState.Pressed && LastPlayer1State.Buttons.A != ButtonState.Pressed) 
                    || ((keyboardState.IsKeyDown(Keys.Enter) && LastPlayer1StateKeyboard.IsKeyUp(Keys.Enter)))))
                {
                    // The game can only be started from row 0 outside edit mode. Options are saved
                    // under the current gamer tag and every player is reset before level select
                    // opens at row 0.
                    if (selected == 0 && !editingPlayer)
                    {
                        options.save(player, gamerTag);
                        reset(player, randClass, options);
                        lastState = state;
                        state = menuState.levelSelect;
                        stateChanged = true;
                        selected = 0;
                    }
                }


                #region input edit mode and character select
                if ((gamePadState.Buttons.X == ButtonState.Pressed && LastPlayer1State.Buttons.X == ButtonState.Released) ||
                    (keyboardState.IsKeyDown(Keys.M) && LastPlayer1StateKeyboard.IsKeyUp(Keys.M)))
                {
                    // The cursor jumps to row 3, the outfit row, on entering edit mode and back to
                    // the play row on leaving; both are inside the 0 to 3 range sanitizeSelected
                    // allows.
                    editingPlayer = !editingPlayer;
                    selected = 0;
                    if (editingPlayer) selected = 3;
                }
                
                    // player x moves themself through outfit options with left stick
                    for (int a = 0; a < player.Count; a++)
                    {
                        // Players after the first may always edit their outfit, but player 1 only
                        // in edit mode, because otherwise player 1's left and right change the
                        // settings.
                        if (a > 0 || (a == 0 && editingPlayer))
                        {
                            // Acts only if last frame's stick and d-pad were neutral, so holding a
                            // direction steps once.
                            if (Math.Abs(player[a].LastPlayerState.ThumbSticks.Left.X) < Global.controllerDeadZone && 
                                player[a].LastPlayerState.DPad.Left == ButtonState.Released && 
                                player[a].LastPlayerState.DPad.Right == ButtonState.Released)
                            {
                                if (player[a].PlayerState.ThumbSticks.Left.X < -Global.controllerDeadZone || player[a].PlayerState.DPad.Left == ButtonState.Pressed)
                                {
                                    if (player[a].selected >= 0 && player[a].selected < 3)
                                    {
                                        // Rows 0 to 2 pick an accessory slot. Stepping back adds
                                        // Count - 1 instead of subtracting 1 so the index never
                                        // goes negative: with 4 accessories, 0 becomes 3. The loop
                                        // then keeps stepping the same way past locked entries.
                                        player[a].outfit.selectedAccessory[player[a].selected] = (player[a].outfit.selectedAccessory[player[a].selected] + player[a].outfit.accessories[player[a].selected].Count - 1) % player[a].outfit.accessories[player[a].selected].Count;
                                        // keep going and find a valid accessory
                                        while (!(player[a].outfit.accessories[player[a].selected][player[a].outfit.selectedAccessory[player[a].selected]].unlocked))
                                        {
                                            player[a].outfit.selectedAccessory[player[a].selected] = (player[a].outfit.selectedAccessory[player[a].selected] + player[a].outfit.accessories[player[a].selected].Count - 1) % player[a].outfit.accessories[player[a].selected].Count;
                                        }
                                    }
                                    else if (player[a].selected == 3)
                                    {
                                        changeChar(false, player, a, options);
                                    }
                                }
                                else if (player[a].PlayerState.ThumbSticks.Left.X > Global.controllerDeadZone || player[a].PlayerState.DPad.Right == ButtonState.Pressed)
                                {
                                    if (player[a].selected >= 0 && player[a].selected < 3)
                                    {
                                        // The forward step wraps the same way: with 4 accessories,
                                        // 3 becomes 0, and locked entries are then skipped.
                                        player[a].outfit.selectedAccessory[player[a].selected] = (player[a].outfit.selectedAccessory[player[a].selected] + 1) % player[a].outfit.accessories[player[a].selected].Count;
                                        while (!(player[a].outfit.accessories[player[a].selected][player[a].outfit.selectedAccessory[player[a].selected]].unlocked))
                                        {
                                            player[a].outfit.selectedAccessory[player[a].selected] = (player[a].outfit.selectedAccessory[player[a].selected] + 1) % player[a].outfit.accessories[player[a].selected].Count;
                                        }
                                    }
                                    else if (player[a].selected == 3)
                                    {
                                        changeChar(true, player, a, options);
                                    }
                                }
                            }
                        }
                    }
                
                    #region input settings change
                // Outside edit mode player 1's left or right changes the setting on the current
                // row; row 0, the play row, has no setting to change.
                if (!editingPlayer)
                {
                    // only react to a fresh press of left or right
                    if ((keyboardState.IsKeyDown(Keys.Left) && LastPlayer1StateKeyboard.IsKeyUp(Keys.Left)) ||
                        (keyboardState.IsKeyDown(Keys.Right) && LastPlayer1StateKeyboard.IsKeyUp(Keys.Right)) ||
                        (Math.Abs(player[0].PlayerState.ThumbSticks.Left.X) > Global.controllerDeadZone && Math.Abs(player[0].LastPlayerState.ThumbSticks.Left.X) < Global.controllerDeadZone) ||
                        (player[0].PlayerState.DPad.Right == ButtonState.Pressed && player[0].LastPlayerState.DPad.Right != ButtonState.Pressed) ||
                        (player[0].PlayerState.DPad.Left == ButtonState.Pressed && player[0].LastPlayerState.DPad.Left != ButtonState.Pressed))
                    {
                        // The direction is read from the current state, because the fresh-press
                        // test above has already filtered out held input. Game type wraps between
                        // FreeForAll and Zombie as the ends of its cycle, the CPU count wraps
                        // within 0 to 3 and difficulty within 0 to 2, so raising the CPU count
                        // from 3 gives 0.
                        if ((player[0].PlayerState.ThumbSticks.Left.X < -Global.controllerDeadZone) || player[0].PlayerState.DPad.Left == ButtonState.Pressed ||
                            keyboardState.IsKeyDown(Keys.Left))
                        {
                            if (selected == 1)
                            {
                                if (options.optionData.gameType == Options.gameTypes.FreeForAll)
                                {
                                    options.optionData.gameType = Options.gameTypes.Zombie;
                                }
                                else
                                {
                                    // Other game types move by one through the enum's numeric
                                    // values.
                                    options.optionData.gameType = (Options.gameTypes)((int)options.optionData.gameType - 1);
                                }
                            }
                            else if (selected == 2)
                            {
                                options.optionData.cpu--;
                                if (options.optionData.cpu < 0) options.optionData.cpu = 3;
                            }
                            else if (selected == 3)
                            {
                                options.optionData.difficulty--;
                                if (options.optionData.difficulty < 0) options.optionData.difficulty = 2;
                            }
                        }
                        if (keyboardState.IsKeyDown(Keys.Right) ||
                            player[0].PlayerState.ThumbSticks.Left.X > Global.controllerDeadZone ||
                            player[0].PlayerState.DPad.Right == ButtonState.Pressed)
                        {
                            if (selected == 1)
                            {
                                if (options.optionData.gameType == Options.gameTypes.Zombie)
                                {
                                    options.optionData.gameType = Options.gameTypes.FreeForAll;
                                }
                                else
                                {
                                    options.optionData.gameType = (Options.gameTypes)((int)options.optionData.gameType + 1);
                                }
                            }
                            else if (selected == 2)
                            {
                                options.optionData.cpu++;
                                if (options.optionData.cpu > 3) options.optionData.cpu = 0;
                            }
                            else if (selected == 3)
                            {
                                options.optionData.difficulty++;
                                if (options.optionData.difficulty > 2) options.optionData.difficulty = 0;
                            }
                        }
                        // needed to update team if gametype changes
                        if (selected == 1)
                        {
                            for (int i = 0; i < player.Count; i++)
                            {
                                updateChar(player, i, options);
                            }
                        }
                    }
                }
                    #endregion
                #endregion
            }

            return 1;
        }
        /// <summary>
        /// Moves the column, turns pages and chooses a level on a 3 by 3 grid. The row comes from
        /// selected, which input moves and sanitizeSelected wraps within 0 to 2. levelSelect is
        /// recomputed only at the end, so an A press in the same frame as a cursor move uses the
        /// previous cell.
        /// </summary>
        private int inputLevelSelect(List<Player> player, List<Texture2D> mT, Texture2D raceFlagT, Options options, Random randClass, List<level> levels)
        {
            // Column moves need a neutral stick and d-pad on the previous frame; the keyboard test
            // inside carries its own fresh-press check.
            if (Math.Abs(LastPlayer1State.ThumbSticks.Left.X) <= Global.controllerDeadZone && (LastPlayer1State.DPad.Left == ButtonState.Released && LastPlayer1State.DPad.Right == ButtonState.Released))
            {
                if (gamePadState.ThumbSticks.Left.X > Global.controllerDeadZone || gamePadState.DPad.Right == ButtonState.Pressed || (keyboardState.IsKeyDown(Keys.Right) && LastPlayer1StateKeyboard.IsKeyUp(Keys.Right)))
                {
                    levelSelectCol++;
                    // Columns wrap: moving right from column 2 goes to column 0.
                    if (levelSelectCol > levelSelectNumCols - 1) levelSelectCol = 0;
                }
                if (gamePadState.ThumbSticks.Left.X < -Global.controllerDeadZone || gamePadState.DPad.Left == ButtonState.Pressed || (keyboardState.IsKeyDown(Keys.Left) && LastPlayer1StateKeyboard.IsKeyUp(Keys.Left)))
                {
                    levelSelectCol--;
                    if (levelSelectCol < 0) levelSelectCol = levelSelectNumCols - 1;
                }
            }
            #region return to options on back button
            // Only the pad can go back from here; no key is checked.
            if (gamePadState.Buttons.Back == ButtonState.Pressed && LastPlayer1State.Buttons.Back != ButtonState.Pressed ||
                gamePadState.Buttons.B == ButtonState.Pressed && LastPlayer1State.Buttons.B != ButtonState.Pressed)
            {
                lastState = state;
                state = menuState.menu;
                stateChanged = true;
                selected = 0;
            }
            if (((gamePadState.Buttons.A == ButtonState.Pressed && LastPlayer1State.Buttons.A != ButtonState.Pressed) ||
                 (keyboardState.IsKeyDown(Keys.Enter) && LastPlayer1StateKeyboard.IsKeyUp(Keys.Enter))))
            {
                // On the last page cells past the end of the list can be highlighted, so the index
                // is checked before the lock flag. An accepted level goes straight to the quiz.
                if (levelSelect < levels.Count && levels[levelSelect].unlocked)
                {
                    setuptQuiz(player, randClass, options);
                }
            }
            #endregion
            if ((gamePadState.Triggers.Right > 0.1 && LastPlayer1State.Triggers.Right <= 0.1)
                || (keyboardState.IsKeyDown(Keys.RightShift) && LastPlayer1StateKeyboard.IsKeyUp(Keys.RightShift)))
            {
                levelSelectPage++;
                // The last page is (numLevels - 1) / 9, so 20 levels give pages 0 to 2. Before the
                // first draw numLevels is 0, and -1 / 9 truncates to 0, so paging stays on page 0.
                levelSelectPage = Math.Min(levelSelectPage, (numLevels - 1) / 9);
            }
            if ((gamePadState.Triggers.Left > 0.1 && LastPlayer1State.Triggers.Left <= 0.1)
               || (keyboardState.IsKeyDown(Keys.LeftShift) && LastPlayer1StateKeyboard.IsKeyUp(Keys.LeftShift)))
            {
                levelSelectPage--;
                levelSelectPage = Math.Max(levelSelectPage, 0);
            }
            // F2 opens the level editor directly without setting stateChanged.
            if (keyboardState.IsKeyDown(Keys.F2) && LastPlayer1StateKeyboard.IsKeyUp(Keys.F2)) state = menuState.levelEditor;
            // For example, row 1, column 2 on page 1 gives 1 * 3 + 2 + 9 = 14.
            levelSelect = selected * levelSelectNumCols + levelSelectCol + 9 * levelSelectPage;
            return 1;
        }
        /// <summary>
        /// Results screen. On the first frame after a switch here it records lifetime stats and
        /// updates achievements for each human. Back, B or Backspace resets the players and goes
        /// straight into a new quiz, keeping levelSelect; A or Enter resets them and returns to the
        /// menu.
        /// </summary>
        private int inputGameOver(List<Player> player, List<Texture2D> mT, Texture2D raceFlagT, Options options, Random randClass, List<level> levels)
        {
            if (stateChanged)
            {
                updateGlobalStats(player, options);
                for(int a = 0; a < player.Count; a++)
                {
                    if (!player[a].CPU) player[a].updateAchievments(options, this, levels);
                }
                stateChanged = false;
            }

            if (gamePadState.Buttons.Back == ButtonState.Pressed && LastPlayer1State.Buttons.Back != ButtonState.Pressed ||
                gamePadState.Buttons.B == ButtonState.Pressed && LastPlayer1State.Buttons.B != ButtonState.Pressed ||
                (keyboardState.IsKeyDown(Keys.Back) && LastPlayer1StateKeyboard.IsKeyUp(Keys.Back)))
            {
                reset(player, randClass, options);
                setuptQuiz(player, randClass, options);
            }
            if (gamePadState.Buttons.A == ButtonState.Pressed && LastPlayer1State.Buttons.A != ButtonState.Pressed ||
               (keyboardState.IsKeyDown(Keys.Enter) && LastPlayer1StateKeyboard.IsKeyUp(Keys.Enter)))
            {
                lastState = state;
                state = menuState.menu;
                stateChanged = true;
                selected = 0;
                reset(player, randClass, options);
            }
            // Checked only once this screen is being left. In trial mode, when player 1 has more
            // than two games recorded (gamesPlayed is raised in updateGlobalStats), trialOver
            // replaces the screen just chosen and starts on message page 0.
            if (state != menuState.gameOver && Guide.IsTrialMode && player[0].playerData.gamesPlayed > 2)
            {
                lastState = state;
                state = menuState.trialOver;
                stateChanged = true;
                levelSelectPage = 0;
            }
            return 1;
        }
        /// <summary>
        /// Shows a two-page trial message, using levelSelectPage as the page. A turns page 0 into
        /// page 1. On page 1, A opens the marketplace when player 1's signed-in gamer may buy
        /// content, and Back, B or Backspace exits the game. As soon as trial mode ends, the menu
        /// comes back with the players reset.
        /// </summary>
        private void inputTrialOver(List<Player> player, Random randClass, Options options, Game game1)
        {
            if (stateChanged)
            {
                stateChanged = false;
            }
            // change to second page of message
            if (levelSelectPage == 0)
            {
                if ((gamePadState.Buttons.A == ButtonState.Pressed && LastPlayer1State.Buttons.A != ButtonState.Pressed) ||
                     (keyboardState.IsKeyDown(Keys.Enter) && LastPlayer1StateKeyboard.IsKeyUp(Keys.Enter)))
                {
                    levelSelectPage = 1;
                }
            }
            // change to buy game screen
            else
            {
                if ((gamePadState.Buttons.A == ButtonState.Pressed && LastPlayer1State.Buttons.A != ButtonState.Pressed) ||
                   (keyboardState.IsKeyDown(Keys.Enter) && LastPlayer1StateKeyboard.IsKeyUp(Keys.Enter)))
                {
                    if (Guide.IsTrialMode &&
                        player.Count > 0 &&
                        Gamer.SignedInGamers[(PlayerIndex)player[0].controllerIndex] != null &&
                        Gamer.SignedInGamers[(PlayerIndex)player[0].controllerIndex].Privileges.AllowPurchaseContent)
                    {
                        // Any exception from opening the marketplace is ignored, so the screen
                        // stays as it was.
                        try
                        {
                            Guide.ShowMarketplace((PlayerIndex)player[0].controllerIndex);
                        }
                        catch (Exception) { }
                    }
                }

                // quit the game
                if (gamePadState.Buttons.Back == ButtonState.Pressed && LastPlayer1State.Buttons.Back != ButtonState.Pressed ||
                    (gamePadState.Buttons.B == ButtonState.Pressed && LastPlayer1State.Buttons.B != ButtonState.Pressed) ||
                    (keyboardState.IsKeyDown(Keys.Back) && LastPlayer1StateKeyboard.IsKeyUp(Keys.Back)))
                {
                    game1.Exit();
                }
            }
            if (!Guide.IsTrialMode)
            {
                state = menuState.menu;
                selected = 0;
                reset(player, randClass, options);
            }
        }
        /// <summary>
        /// Collects one answer per joined pad and starts the game once every human has answered.
        /// The start check runs before this frame's answers are read, and quizComplete is
        /// recomputed only at the end, so the A press that gives the last answer does not also
        /// start the game; a fresh A press is needed on a later frame.
        /// </summary>
        private int inputQuiz(List<Player> player, List<Texture2D> mT, Texture2D raceFlagT, Options options, Random randClass, List<Pickup> pickups, Pause pause)
        {
            if ((gamePadState.Buttons.A == ButtonState.Pressed && LastPlayer1State.Buttons.A != ButtonState.Pressed) ||
                     (keyboardState.IsKeyDown(Keys.Enter) && LastPlayer1StateKeyboard.IsKeyUp(Keys.Enter)))
            {
                if (quizComplete)
                {
                    startGame(player, mT, raceFlagT, options, randClass, pickups, pause);
                }
            }
            if (!quizComplete)
            {
                // Answers can be changed until the quiz is complete. A, B, X and Y on a pad give
                // answers 0 to 3. The keyboard's A to D keys are tested inside the per-pad loop,
                // so one key press sets the same answer for every joined pad.
                for (int a = 0; a < 4; a++)
                {
                    if (controllerToPlayerMapping[a] == -1) continue;
                    gamePadState = GamePad.GetState((PlayerIndex)a);
                    // Each pad is compared with its own player's last state, so fresh presses are
                    // judged per player.
                    LastPlayer1State = player[controllerToPlayerMapping[a]].LastPlayerState;

                    if ((gamePadState.Buttons.A == ButtonState.Pressed && LastPlayer1State.Buttons.A != ButtonState.Pressed) ||
                    (keyboardState.IsKeyDown(Keys.A) && LastPlayer1StateKeyboard.IsKeyUp(Keys.A)))
                    {
                        player[controllerToPlayerMapping[a]].quizAnswer = 0;
                    }
                    else if ((gamePadState.Buttons.B == ButtonState.Pressed && LastPlayer1State.Buttons.B != ButtonState.Pressed) ||
                        (keyboardState.IsKeyDown(Keys.B) && LastPlayer1StateKeyboard.IsKeyUp(Keys.B)))
                    {
                        player[controllerToPlayerMapping[a]].quizAnswer = 1;
                    }
                    else if ((gamePadState.Buttons.X == ButtonState.Pressed && LastPlayer1State.Buttons.X != ButtonState.Pressed) ||
                        (keyboardState.IsKeyDown(Keys.C) && LastPlayer1StateKeyboard.IsKeyUp(Keys.C)))
                    {
                        player[controllerToPlayerMapping[a]].quizAnswer = 2;
                    }
                    else if ((gamePadState.Buttons.Y == ButtonState.Pressed && LastPlayer1State.Buttons.Y != ButtonState.Pressed) ||
                         (keyboardState.IsKeyDown(Keys.D) && LastPlayer1StateKeyboard.IsKeyUp(Keys.D)))
                    {
                        player[controllerToPlayerMapping[a]].quizAnswer = 3;
                    }
                }
            }

            // Restores player 1's pad state so that input saves player 1's state as the last
            // state.
            gamePadState = GamePad.GetState((PlayerIndex)player[0].controllerIndex);
            LastPlayer1State = player[0].LastPlayerState;
            quizComplete = true;
            // CPU players never answer, so they do not hold the quiz open.
            for (int b = 0; b < player.Count; b++)
            {
                if (!player[b].CPU && player[b].quizAnswer == -1)
                {
                    quizComplete = false;
                    break;
                }
            }

            return 1;
        }

        /// <summary>
        /// Draws the plain background and then the current screen; states without a screen here get
        /// only the background.
        /// </summary>
        public void draw(SpriteBatch sb, List<level> lvls, List<Player> pl, Options options, List<Texture2D> crateTextures, Pause pause)
        {
            sb.Draw(plainTexture, new Vector2(0, 0), Color.White);
            if (state == menuState.menu)
            {
                drawMainMenu(sb, pl, options, pause);
            }
            else if (state == menuState.gameOver)
            {
                drawGameOver(sb, pl, options);
            }
            else if (state == menuState.levelSelect)
            {
                drawLevelSelect(sb, lvls, font);
            }
            else if (state == menuState.quiz)
            {
                drawQuiz(sb, pl, options, crateTextures);
            }
            else if (state == menuState.trialOver)
            {
                drawTrialOver(sb, pl, options);
            }
        }
        private void drawMainMenu(SpriteBatch sb, List<Player> pl, Options options, Pause pause)
        {
            // Pulse factor: 0.96 + sin / 24 runs from about 0.918 to 1.0017, and Min caps it at 1,
            // so the prompts shrink below full size and rest at full size around the peak.
            float scaleFactor = (float)Math.Min(1f, 0.96 + Math.Sin((double)intAnimate / 12.566370614359172f) / 24f);
            sb.Draw(menuTexture, viewportRectangle, Color.White);
            #region imagePositions
            Vector2 initialOptionPosition = new Vector2(500, 517);
            Vector2 optionColuoumnPosition = new Vector2(802, 555);
            int optionRowHeight = 31;
            // Values are centred 60 px left of the column position, one 31 px row apart: game
            // type, CPU count, then difficulty.
            sb.DrawString(font, options.optionData.gameType.ToString(), new Vector2(optionColuoumnPosition.X - font.MeasureString(options.optionData.gameType.ToString()).X / 2 - 60, optionColuoumnPosition.Y), fontColour);
            sb.DrawString(font, options.optionData.cpu.ToString(), new Vector2(optionColuoumnPosition.X - font.MeasureString(options.optionData.cpu.ToString()).X / 2 - 60, optionColuoumnPosition.Y + optionRowHeight), fontColour);
            sb.DrawString(font, options.difficultyS[options.optionData.difficulty], new Vector2(optionColuoumnPosition.X - font.MeasureString(options.difficultyS[options.optionData.difficulty]).X / 2 - 60, optionColuoumnPosition.Y + 2 * optionRowHeight), fontColour);

            drawEditPlayers(sb, pl, options);
            // The hints texture holds three strips stacked vertically; the menu draws the top
            // strip and the results screen the bottom one.
            sb.Draw(hintsTexture, new Vector2(options.optionData.safeViewRectangle.Left, options.optionData.safeViewRectangle.Bottom - hintsTexture.Height / 3), new Rectangle(0, 0, hintsTexture.Width, hintsTexture.Height / 3), Color.White);

            if (!editingPlayer)
            {
                if (pl.Count > 0)
                {
                    // The top half of editButton is drawn pulsing outside edit mode; the bottom
                    // half is drawn at a fixed size while editing.
                    sb.Draw(editButton, new Vector2(118 - 8 * scaleFactor, 390), new Rectangle(0, 0, editButton.Width, editButton.Height / 2), Color.White, 0, new Vector2(0, 0), scaleFactor, SpriteEffects.None, 0);
                    if (selected == 0)
                    {
                        // Row 0 shows an A icon beside the play row; the other rows get arrows on
                        // both sides of their value.
                        sb.Draw(pause.aButtonTexture, new Vector2(initialOptionPosition.X + 278, initialOptionPosition.Y + optionRowHeight * selected - 21), new Rectangle(0, 0, pause.aButtonTexture.Width, pause.aButtonTexture.Height), Color.White, 0, new Vector2(0, 0), 0.6f, SpriteEffects.None, 0);
                    }
                    else
                    {
                        // option arrow selecter
                        sb.Draw(arrowTexture, new Vector2(optionColuoumnPosition.X - 60 - 72, initialOptionPosition.Y + optionRowHeight * selected + 2 + (selected > 0 ? 5 : 0)), null, Color.White, 0.0f, new Vector2(0, 0), 1, SpriteEffects.FlipHorizontally, 0);
                        sb.Draw(arrowTexture, new Vector2(optionColuoumnPosition.X - 60 + 60, initialOptionPosition.Y + optionRowHeight * selected + 2 + (selected > 0 ? 5 : 0)), null, Color.White, 0.0f, new Vector2(0, 0), 1, SpriteEffects.None, 0);
                    }
                }
            }
            else
            {
                sb.Draw(editButton, new Vector2(215, 390), new Rectangle(0, editButton.Height / 2, editButton.Width, editButton.Height / 2), Color.White);
            }
            // draw characters
            int numPlayers = 0;
            // Only the first four players are drawn, and CPU players are skipped; numPlayers
            // counts the humans for the prompts below.
            for (int charInt = 0; charInt < Math.Min(4, pl.Count); charInt++)
            {
                if (pl[charInt].CPU) continue;
                numPlayers++;
                pl[charInt].position = new Vector2(charInt * (284) + 223 - pl[charInt].outfit.texture.Width/6, 317 - pl[charInt].outfit.texture.Height/3);
                pl[charInt].drawFrom = Vector2.Zero;
                pl[charInt].Draw(sb, charInt, options);
            }
            // draw press start prompts for the free slots
            int pressStartSetX = 1037;
            int pressStartSetY = 283;
            // One prompt per free slot, filled from the right: with one human, charInt runs 2, 1,
            // 0 and the prompts sit near x 469, 753 and 1037.
            for (int charInt = 3 - numPlayers; charInt >= 0; charInt--)
            {
                sb.Draw(pressStartTexture, new Vector2(pressStartSetX - charInt * 284 - 18 * scaleFactor, pressStartSetY - 5 * scaleFactor), null, Color.White, 0.0f, new Vector2(0, 0), scaleFactor, SpriteEffects.None, 0);
            }
            #endregion
        }
        /// <summary>
        /// Draws each human's outfit editor: a platform, four rows of arrows with the current row
        /// in white, and the name of the current accessory or outfit. Player 1's panel appears only
        /// in edit mode.
        /// </summary>
        private void drawEditPlayers(SpriteBatch sb, List<Player> pl, Options options)
        {
            int startingI = editingPlayer ? 0 : 1;
            for (int a = startingI; a < Math.Min(4, pl.Count); a++)
            {
                if (pl[a].CPU) continue;
                Color editColor = new Color(200, 200, 220, 190);
                // highlight current item we are editing
                if (pl[a].selected == 3)
                {
                    editColor = Color.White;
                }
                // char select platform
                sb.Draw(editPlatformTexture, new Vector2(172 + 284 * a, 310), null, editColor);
                // left/right selecter for each row
                for (int b = 0; b < 4; b++)
                {
                    editColor = new Color(200, 200, 220, 100);
                    // highlight current item we are editing
                    if (pl[a].selected == b)
                    {
                        editColor = Color.White;
                    }
                    // Row 3's arrows are full size and pushed outward; the accessory rows use 0.6
                    // scale and sit 22 px apart.
                    sb.Draw(arrowTexture, new Vector2(175 + 284 * a - (b == 3 ? 26 : 0), 253 + b * 22 - (b == 3 ? 5 : 0)), null, editColor, 0.0f, new Vector2(0, 0), (b == 3 ? 1f : 0.6f), SpriteEffects.FlipHorizontally, 0);
                    sb.Draw(arrowTexture, new Vector2(254 + 284 * a + (b == 3 ? 22 : 0), 253 + b * 22 - (b == 3 ? 5 : 0)), null, editColor, 0.0f, new Vector2(0, 0), (b == 3 ? 1f : 0.6f), SpriteEffects.None, 0);
                }
                // draw text 
                Vector2 stringOffset = new Vector2(218 + 284 * a, 350);

                if (pl[a].selected != 3)
                {
                    // Accessory index 0 draws no name, and an index outside the list is skipped
                    // instead of read.
                    if (pl[a].outfit.selectedAccessory[pl[a].selected] > 0 && pl[a].outfit.selectedAccessory[pl[a].selected] < pl[a].outfit.accessories[pl[a].selected].Count)
                    {
                        string hatName = pl[a].outfit.accessories[pl[a].selected][pl[a].outfit.selectedAccessory[pl[a].selected]].name;
                        sb.DrawString(font, hatName, new Vector2(stringOffset.X - font.MeasureString(hatName).X / 2, stringOffset.Y), fontColour);
                    }
                }
                else
                {
                    sb.DrawString(font, pl[a].outfit.name, new Vector2(stringOffset.X - font.MeasureString(pl[a].outfit.name).X / 2, stringOffset.Y), fontColour);
                }
            }
        }
        /// <summary>
        /// Draws the current page of up to nine level thumbnails with lock icons, page arrows and
        /// the selection frame. It also stores the level count in numLevels for inputLevelSelect.
        /// </summary>
        private void drawLevelSelect(SpriteBatch sb, List<level> lvls, SpriteFont font)
        {
            float scaleFactor = (float)Math.Min(1f, 0.97 + Math.Sin((double)intAnimate / 12.566370614359172f) / 33f);
            numLevels = lvls.Count;
            sb.Draw(levelSelectTexture, new Vector2(viewportRectangle.Width /2 - levelSelectTexture.Width/2, 0), null, Color.White, 0, new Vector2(0, 0), 1f, SpriteEffects.None, 0);
            int levelLeft = 199;
            int rowHeight = 165;
            int columnLength = 299;
            if (levelSelectPage > 0)
            {
                sb.Draw(arrowTriggers, new Vector2(130 - 20 * scaleFactor, 60 - 8 * scaleFactor), new Rectangle(0, 0, arrowTriggers.Width, arrowTriggers.Height / 2), Color.White, 0, new Vector2(0, 0), scaleFactor, SpriteEffects.None, 0);
            }
            // The right arrow shows while later pages remain: with 20 levels, pages 0 and 1 show
            // it and page 2 does not.
            if (levelSelectPage < (numLevels-1) / 9)
            {
                sb.Draw(arrowTriggers, new Vector2(1000 - 20 * scaleFactor, 60 - 8 * scaleFactor), new Rectangle(0, arrowTriggers.Height / 2, arrowTriggers.Width, arrowTriggers.Height / 2), Color.White, 0, new Vector2(0, 0), scaleFactor, SpriteEffects.None, 0);
            }
            // Cell i sits at column i % 3 and row i / 3, at x = 199 + 299 * column and y = 170 +
            // 165 * row.
            for (int i = 0; i < 9; i++)
            {
                // stop after the last level
                if (9 * levelSelectPage + i >= numLevels) break;
                sb.Draw(frameOff, new Vector2(levelLeft + (i % levelSelectNumCols) * columnLength - 4, 170 + (i / levelSelectNumCols) * rowHeight - 4), Color.White);
                sb.Draw(lvls[i + 9 * levelSelectPage].backgroundTexture, new Vector2(levelLeft + (i % levelSelectNumCols) * columnLength, 170 + (i / levelSelectNumCols) * rowHeight), null, Color.White, 0.0f, new Vector2(0, 0), 0.2f, SpriteEffects.None, 0);
                if (!lvls[i + 9 * levelSelectPage].unlocked)
                {
                    sb.Draw(lockedTexture, new Vector2(levelLeft + (i % levelSelectNumCols) * columnLength, 170 + (i / levelSelectNumCols) * rowHeight), null, Color.White, 0.0f, new Vector2(0, 0), 0.4f, SpriteEffects.None, 0);
                }
            }
            // The frame is placed from the index within the page: levelSelect 14 on page 1 is cell
            // 5, column 2, row 1, at (797, 335).
            sb.Draw(frame, new Vector2(levelLeft + ((levelSelect - 9 * levelSelectPage) % levelSelectNumCols) * columnLength, 170 + ((levelSelect - 9 * levelSelectPage) / levelSelectNumCols) * rowHeight), Color.White);
        }
        /// <summary>
        /// Draws one results panel per player, for up to four players, with the character, score,
        /// lives or race score, medals, a star for winners and any earned achievement icons.
        /// </summary>
        private void drawGameOver(SpriteBatch sb, List<Player> pl, Options options)
        {
            sb.Draw(gameOverTexture, new Vector2(viewportRectangle.Width / 2, 20), null, Color.White, 0.0f, new Vector2(gameOverTexture.Width / 2, 0), 1f, SpriteEffects.None, 0);
            for (int a = 0; a < Math.Min(4, pl.Count); a++)
            {
                int panelSetX = (viewportRectangle.Width - 246) / 4 * a + (128 + scoreTexture.Width / 4);
                Rectangle scoreTextureSourceRect = new Rectangle(0, 0, scoreTexture.Width / 2, scoreTexture.Height);
                // The right half of scoreTexture is the Race panel and the left half is used for
                // the other modes.
                if (options.optionData.gameType == Options.gameTypes.Race) scoreTextureSourceRect.X = scoreTexture.Width / 2;

                // Restores the tint that startGame saved before the match.
                pl[a].tint = pl[a].oldTint;
                sb.Draw(scoreTexture, new Vector2(panelSetX - scoreTexture.Width / 4, 171), scoreTextureSourceRect, pl[a].tint);
                pl[a].position = new Vector2(panelSetX + 4 - pl[a].outfit.texture.Height / 9, 243 - pl[a].outfit.texture.Height / 3);
                pl[a].Draw(sb, a, options);

                sb.DrawString(font, pl[a].score.ToString(), new Vector2(panelSetX, 295), Color.White);
                if (options.optionData.gameType == Options.gameTypes.Race)
                {
                    sb.DrawString(font, pl[a].raceScore.ToString(), new Vector2(panelSetX, 425), Color.White);
                }
                else
                {
                    // Zombie games show no lives and use the score alone as the total. The other
                    // modes except Race show score plus lives, the sum updateGlobalStats uses for
                    // FreeForAll and Team.
                    sb.DrawString(font, (options.optionData.gameType == Options.gameTypes.Zombie ? " " : pl[a].lives.ToString()), new Vector2(panelSetX, 356), Color.White);
                    sb.DrawString(font, (options.optionData.gameType == Options.gameTypes.Zombie ? pl[a].score.ToString() : (pl[a].score + pl[a].lives).ToString()), new Vector2(panelSetX, 440), Color.White);
                }
                int medalsPanelSetX = panelSetX - scoreTexture.Width / 4 + 27;
                pl[a].meds.DrawFinal(sb, a, medalsPanelSetX, font);

                // Winners get a star, and their velocity is set and updateImage is called on each
                // frame this screen is drawn.
                if (a < winningPlayers.Length && winningPlayers[a])
                {
                    sb.Draw(starTexture, new Vector2(panelSetX - 82, 160), null, Color.White, 0.0f, new Vector2(0, 0), 1f, SpriteEffects.None, 0);
                    pl[a].velocity = new Vector2(5, 0);
                    pl[a].updateImage(options, pl, a);
                }
                // Drawn once per panel, always at the same place.
                sb.Draw(hintsTexture, new Vector2(options.optionData.safeViewRectangle.Left, options.optionData.safeViewRectangle.Bottom - hintsTexture.Height / 3), new Rectangle(0, 2 * hintsTexture.Height / 3, hintsTexture.Width, hintsTexture.Height / 3), Color.White);
                
                // achievment icons in a row under the panel
                int achSize = 0;
                // Earned icons line up left to right from the panel's left edge, 60 px apart, each
                // cut as a square as wide as its texture is tall.
                for (int curAch = 0; curAch < Global.achievmentsCount; curAch++)
                {
                    if (pl[a].achievmentsToShow[curAch])
                    {
                        sb.Draw(achievmentsTextures[curAch], new Vector2(panelSetX - scoreTexture.Width / 4 + achSize*60, options.optionData.safeViewRectangle.Height - achievmentsTextures[curAch].Height), new Rectangle(0, 0, achievmentsTextures[curAch].Height, achievmentsTextures[curAch].Height), Color.White, 0, Vector2.Zero, 1f, SpriteEffects.None, 0);
                        achSize++;
                    }
                }
            }
        }
        /// <summary>
        /// Draws the question, the four answers, each human's sprite beside the answer they picked
        /// and, once the quiz is complete, a star at the correct answer.
        /// </summary>
        private void drawQuiz(SpriteBatch sb, List<Player> pl, Options ops, List<Texture2D> crateTextures)
        {
            sb.Draw(quizbgTexture, new Vector2(0, 0), Color.White);
            string text = QuizQuestions[currentQuizQ].text;
            // Questions wider than 700 px are split into two lines. The split point is estimated
            // by scaling the length: a 90-character question measuring 1050 px gives 60, then the
            // first space at or after index 59 is used and the second line starts at that space.
            // With no such space, all the text goes on the first line and the second is empty.
            if (quizFont.MeasureString(text).X > 700)
            {
                int stringLength = (int)(text.Length / (quizFont.MeasureString(text).X / 700));
                stringLength = (text.IndexOf(" ", stringLength - 1));
                stringLength = (stringLength >= 0 ? stringLength : text.Length);
                sb.DrawString(quizFont, text.Substring(0, stringLength), new Vector2(250, 173), fontColour);
                sb.DrawString(quizFont, text.Substring(stringLength), new Vector2(250, 173 + quizFont.MeasureString(text).Y + 10), fontColour);
            }
            else
            {
                sb.DrawString(quizFont, text, new Vector2(250, 173), fontColour);
            }


            // The crate image uses the same question index modulo 4 that picks the power-up in
            // startGame.
            sb.Draw(crateTextures[currentQuizQ % 4], new Vector2(1078, 568), Color.White);

            Vector2 answerPos = new Vector2(400, 327);
            int format = 83;
            int offset = 1;
            // The correct answer takes slot correctQuizA. Each wrong answer n keeps slot n unless
            // the correct answer holds it, in which case it moves to slot 0. With correctQuizA 2:
            // the correct answer is in slot 2, wrongAnswer1 in slot 1, wrongAnswer2 in slot 0 and
            // wrongAnswer3 in slot 3.
            sb.DrawString(quizFont, QuizQuestions[currentQuizQ].correctAnswer, new Vector2(answerPos.X, answerPos.Y + format * correctQuizA), fontColour);
            if (quizComplete) wrongFontColour = new Color(50, 50, 70, 160);
            if (correctQuizA == 1) offset = 0;
            sb.DrawString(quizFont, QuizQuestions[currentQuizQ].wrongAnswer1, new Vector2(answerPos.X, answerPos.Y + format * offset), wrongFontColour);
            offset = 1;
            if (correctQuizA == 2) offset = 0;
            sb.DrawString(quizFont, QuizQuestions[currentQuizQ].wrongAnswer2, new Vector2(answerPos.X, answerPos.Y + format * offset * 2), wrongFontColour);
            offset = 1;
            if (correctQuizA == 3) offset = 0;
            sb.DrawString(quizFont, QuizQuestions[currentQuizQ].wrongAnswer3, new Vector2(answerPos.X, answerPos.Y + format * offset * 3), wrongFontColour);

            for (int a = 0; a < Math.Min(4, pl.Count); a++)
            {
                if (pl[a].CPU || pl[a].quizAnswer == -1) continue;
                // Sprites are stacked leftward, 60 px per player index, beside the chosen slot.
                pl[a].position = new Vector2(answerPos.X - 150 - 60 * a, answerPos.Y + format * pl[a].quizAnswer);
                pl[a].Draw(sb, a, ops);
            }

            if (quizComplete) sb.Draw(starTexture, new Vector2(answerPos.X - 97, answerPos.Y + format * correctQuizA), Color.White);
        }
        /// <summary>
        /// Draws the current trial page and, on the second page, the buy and quit strip. When
        /// buying is allowed, the whole buyQuitTexture is drawn (x 0, full width); otherwise only
        /// its right half (x and width both half the texture width).
        /// </summary>
        private void drawTrialOver(SpriteBatch sb, List<Player> player, Options options)
        {
            sb.Draw(trialTextures[levelSelectPage], new Vector2(0, 0), null, Color.White, 0, new Vector2(0, 0), 1f, SpriteEffects.None, 0);
            if (levelSelectPage > 0)
            {
                int velueVertically = 1;
                if (Guide.IsTrialMode &&
                       player.Count > 0 &&
                       Gamer.SignedInGamers[(PlayerIndex)player[0].controllerIndex] != null && 
                       Gamer.SignedInGamers[(PlayerIndex)player[0].controllerIndex].Privileges.AllowPurchaseContent)
                {
                    velueVertically = 0;
                }
                sb.Draw(buyQuitTexture, new Vector2(862, 55), new Rectangle(velueVertically*buyQuitTexture.Width/2, 0, buyQuitTexture.Width/(1+velueVertically), buyQuitTexture.Height), Color.White);
            }
        }
        /// <summary>
        /// Resets every player before updating any of them, so that updateChar's outfit clash check
        /// sees the other players after their reset; options are then applied with the random
        /// source.
        /// </summary>
        private void reset(List<Player> players, Random randClass, Options options)
        {
            for (int i = 0; i < players.Count; i++)
            {
                players[i].reset(i, players);
            }
            for (int i = 0; i < players.Count; i++)
            {
                this.updateChar(players, i, options);
            }
            options.applyOptions(players, randClass);
        }

        /// <summary>
        /// Clamps or wraps selected after a cursor move. It is capped at 3 on the main menu in both
        /// modes and at 2 in options and pause, wraps within 0 to 2 in level select (-1 becomes 2
        /// and 3 becomes 0), and is kept at 0 or above everywhere else. Screens not listed here
        /// have no upper cap.
        /// </summary>
        private void sanitizeSelected()
        {
            if (state == menuState.menu)
            {
                if (editingPlayer)
                {
                    selected = Math.Min(3, selected);
                }
                else
                {
                    selected = Math.Min(3, selected);
                }
            }
            else if (state == menuState.options)
            {
                selected = Math.Min(2, selected);
            }
            else if (state == menuState.pauseScreen)
            {
                selected = Math.Min(2, selected);
            }
            if (state == menuState.levelSelect)
            {
                if (selected < 0) selected = levelSelectNumRows - 1;
                else if (selected > levelSelectNumRows - 1) selected = 0;
            }
            else
            {
                selected = Math.Max(0, selected);
            }
        }

        #region called from menu/quiz
        /// <summary>
        /// called from menu/quiz
        /// </summary>
        private void startGame(List<Player> player, List<Texture2D> mT, Texture2D raceFlagT, Options options, Random randClass, List<Pickup> pickups, Pause pause)
        {
            // Applies options to build the match. Then, for each player, it counts a question
            // attempt, refreshes stats and outfit, saves the tint for the results screen, and
            // gives those who answered correctly the power-up chosen by question index modulo 4.
            // CPU players never answer, so their quizAnswer stays at the -1 that setuptQuiz gave
            // them and never matches a slot from 0 to 3.
            options.applyOptions(player, mT, raceFlagT, randClass, this.viewportRectangle, allOutfits);
            for (int i = 0; i < player.Count; i++)
            {
                // CPU players count attempts too; inputMenu sends a first-joining player with no
                // attempts to the pause screen.
                player[i].playerData.questionAttempts++;
                this.updateChar(player, i, options);
                player[i].oldTint = player[i].tint;
                if (player[i].quizAnswer == correctQuizA)
                {
                    player[i].playerData.correctQuestions++;
                    // gives the player the power up the quiz asked for
                    if (currentQuizQ % 4 == 0) player[i].setPowerUp(Player.Powerup.speed);
                    else if (currentQuizQ % 4 == 1) player[i].setPowerUp(Player.Powerup.jump);
                    else if (currentQuizQ % 4 == 2) player[i].setPowerUp(Player.Powerup.invisible);
                    else if (currentQuizQ % 4 == 3) player[i].setPowerUp(Player.Powerup.invincible);
                }
            }
            // remove any bonus powerups still on the screen
            pickups.Clear();
            state = menuState.game;
        }

        /// <summary>
        /// Adds the match's deaths, score, medal totals and one played game to each player's
        /// lifetime data, then picks the winners. In FreeForAll and Zombie every player tied on the
        /// highest score plus lives wins, and a new higher total clears earlier flags, so totals 3,
        /// 5, 5 make players 1 and 2 the winners. In Race a race score of exactly 5 wins. In Team
        /// each team sums score plus lives from the same -100 start, and team 1 wins only if
        /// strictly ahead, so a tie goes to team 2.
        /// </summary>
        private void updateGlobalStats(List<Player> player, Options options)
        {
            int maxScore = -100;
            int teamOneScore = -100;
            int teamTwoScore = -100;
            // Sized to the current player list, replacing the four-slot array.
            winningPlayers = new bool[player.Count];
            for (int i = 0; i < player.Count; i++)
            {
                winningPlayers[i] = false;
                player[i].playerData.gamesPlayed++;
                player[i].playerData.deaths += player[i].deaths;
                player[i].playerData.squishes += player[i].score;
                player[i].playerData.sprees += player[i].meds.totals[0];
                player[i].playerData.doubleMedals += player[i].meds.totals[1];
                player[i].playerData.tripleMedals += player[i].meds.totals[2];
                // for the stats that involve winning and losing, i.e. only way to win is to finish
                if (options.optionData.gameType == Options.gameTypes.FreeForAll || options.optionData.gameType == Options.gameTypes.Zombie)
                {
                    // zombies and ffa
                    if (player[i].score + player[i].lives >= maxScore)
                    {
                        if (player[i].score + player[i].lives > maxScore)
                        {
                            for (int j = 0; j < i; j++) winningPlayers[j] = false;
                        }
                        maxScore = player[i].score + player[i].lives;
                        winningPlayers[i] = true;
                    }
                }
                else if (options.optionData.gameType == Options.gameTypes.Race)
                {
                    if (player[i].raceScore == 5)
                    {
                        winningPlayers[i] = true;
                    }
                }
                else if (options.optionData.gameType == Options.gameTypes.Team)
                {
                    if (player[i].team == 1) teamOneScore += player[i].score + player[i].lives;
                    if (player[i].team == 2) teamTwoScore += player[i].score + player[i].lives;
                }
            }

            // assign winning player points, and check specific achievments
            if (options.optionData.gameType == Options.gameTypes.FreeForAll)
            {
                // FreeForAll wins are credited only to the first four players; a hard win also
                // needs difficulty 2 and at least one CPU.
                for (int i = 0; i < Math.Min(4, player.Count); i++)
                {
                    if (winningPlayers[i])
                    {
                        player[i].playerData.ffaWon++;
                        // 10. hard FFA victory
                        if (options.optionData.difficulty == 2 && options.optionData.cpu > 0) player[i].playerData.hardFFAWon++;
                    }
                }
            }
            else if (options.optionData.gameType == Options.gameTypes.Race)
            {
                for (int i = 0; i < player.Count; i++)
                {
                    if (winningPlayers[i])
                    {
                        player[i].playerData.raceWon++;
                    }
                }
            }
            else if (options.optionData.gameType == Options.gameTypes.Team)
            {
                // 7. team victories
                for (int i = 0; i < player.Count; i++)
                {
                    // The winning team is 1 when its total is strictly higher, otherwise 2; its
                    // players are counted and flagged here, not in the first pass.
                    if (player[i].team == (teamOneScore > teamTwoScore ? 1 : 2))
                    {
                        player[i].playerData.teamWon++;
                        winningPlayers[i] = true;
                    }
                }
            }
            else if (options.optionData.gameType == Options.gameTypes.Zombie)
            {
                for (int i = 0; i < player.Count; i++)
                {
                    // 11. zombie victories
                    if (winningPlayers[i])
                    {
                        player[i].playerData.zombieWon++;
                    }
                }
            }
        }
        /// <summary>
        /// Switches to the quiz and picks a random question. With question difficulty 0 only the
        /// first half of the list can be picked, with 1 all of it, so 40 questions give 0 to 19 or
        /// 0 to 39. A question whose correct answer is "all of the above." always puts it in the
        /// last slot; otherwise the slot is random from 0 to 3. The answers of up to four players
        /// are cleared to -1 and the wrong-answer colour is restored.
        /// </summary>
        private void setuptQuiz(List<Player> player, Random randClass, Options option)
        {
            state = menuState.quiz;
            // question difficulty limits how many of the questions can be picked
            currentQuizQ = randClass.Next(0, QuizQuestions.Count / (2 - option.optionData.questionDifficulty));
            if (QuizQuestions[currentQuizQ].correctAnswer == "all of the above.") correctQuizA = 3;

            else correctQuizA = randClass.Next(0, 4);
            for (int i = 0; i < Math.Min(4, player.Count); i++)
            {
                player[i].quizAnswer = -1;
            }
            quizComplete = false;
            wrongFontColour = fontColour;
        }
        #endregion
        // get user data from their gamerTag and load a player
        private void SetGamerTag(Options options, List<Player> player, Pause pause)
        {
            // Subscribes to the static sign-in and sign-out events, then looks for the gamer
            // signed in on player 1's pad. If one is found, a full game passes the tag to
            // options.load for player 1 and refreshes the outfit, while a trial game only updates
            // achievements. If none is found, the sign-in guide is shown for one pane and any
            // exception is ignored; the SignedIn handler then finishes the work later.
            SignedInGamer.SignedOut += new EventHandler<SignedOutEventArgs>(SignedInGamer_SignedOut);
            SignedInGamer.SignedIn += new EventHandler<SignedInEventArgs>(SignedInGamer_SignedIn);
            bool success = false;
            foreach (SignedInGamer gamer in Gamer.SignedInGamers)
            {
                if ((int)gamer.PlayerIndex == player0ControllerIndex)
                {
                    gamerTag = gamer.Gamertag;
                    success = true;
                }
            }
            if(success)
            {
                if (!Guide.IsTrialMode)
                {
                    options.load(player[0], gamerTag, this, levels);
                    updateChar(player, 0, options);
                }
                else player[0].updateAchievments(options, this, levels);
                return;
            }
            else
            {
                try
                {
                    Guide.ShowSignIn(1, false);
                }
                catch{}
            }
            return;
        }
        /// <summary>
        /// Repeats SetGamerTag's lookup on any sign-in, using the players list and options kept
        /// from the constructor; nothing happens unless a gamer is signed in on player 1's pad.
        /// </summary>
        void SignedInGamer_SignedIn(object sender, SignedInEventArgs e)
        {
            bool success = false;
            foreach (SignedInGamer gamer in Gamer.SignedInGamers)
            {
                if ((int)gamer.PlayerIndex == player0ControllerIndex)
                {
                    gamerTag = gamer.Gamertag;
                    success = true;
                }
            }
            if (success)
            {
                if (!Guide.IsTrialMode)
                {
                    options.load(players[0], gamerTag, this, levels);
                    updateChar(players, 0, options);
                }
                else players[0].updateAchievments(options, this, levels);
            }
        }
        /// <summary>
        /// Any sign-out clears the tag, whichever pad signed out.
        /// </summary>
        void SignedInGamer_SignedOut(object sender, SignedOutEventArgs e)
        {
            gamerTag = "";
        }
        /// <summary>
        /// Creates a shared save device, adds it to the game's components and asks the user to
        /// choose storage. Cancelling the selector prompts again, and a disconnect forces a new
        /// choice. A selected device is published as Global.SaveDevice, which the join test in
        /// inputMenu reads.
        /// </summary>
        private void PromptMe(Game game1)
        {
            var saveDevice = new EasyStorage.SharedSaveDevice();
            game1.Components.Add(saveDevice);
            this.saveDevice = saveDevice;
            saveDevice.DeviceSelectorCanceled += (s, e) => 
                                                        {
                                                            e.Response = EasyStorage.SaveDeviceEventResponse.Prompt;
                                                            return; 
                                                        };
            // force the user to select a new storage device when the current one is disconnected
            saveDevice.DeviceDisconnected += (s,e) => 
                                                        {
                                                            e.Response = EasyStorage.SaveDeviceEventResponse.Force;
                                                            return; 
                                                        };
            // Prompt for a device on Xbox 360; on Windows, this just returns true and triggers
            // the DeviceSelected event
            saveDevice.PromptForDevice();
            saveDevice.DeviceSelected += (s, e) =>
            {
                Global.SaveDevice = (s as EasyStorage.SaveDevice);
            };
        }
    }
}
