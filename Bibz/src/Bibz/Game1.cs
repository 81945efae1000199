/*
 * Runs the whole game: Initialize builds every level and the Menu and Pause objects, and
 * LoadContent sets a 1280x720 screen and loads the textures, outfits and menu sprites. Each frame,
 * Update and Draw branch on menuVar.state. In the game state, players move, medal timers tick, the
 * level shifts and pickups spawn or expire, with isGameOver checked after each player. The editor,
 * pause and menu states pass input to lvlEditor, pause or menuVar instead. The player list,
 * pickups, options, levels and pause object are shared by reference with those objects, and
 * lastState records which screen a pause or game over came from.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using System.Collections.Generic;
using StorageLibraryUI;

namespace Bibz
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public class Game1 : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Shared with Menu, which gets the same instance in Initialize.
        /// </summary>
        public Pause pause;
        /// <summary>
        /// Created in the constructor and used in LoadContent to set and apply the back buffer
        /// size.
        /// </summary>
        GraphicsDeviceManager graphics;
        /// <summary>
        /// Filled in LoadContent, and the add order there is the outfit index. Menu receives the
        /// list in loadContent.
        /// </summary>
        List<Outfit> allOutfits;
        /// <summary>
        /// Holds one texture, loaded in LoadContent.
        /// </summary>
        List<Texture2D> playerTexture;
        /// <summary>
        /// Three medal textures in the order spree, double, triple. They are handed to the menu's
        /// input each frame.
        /// </summary>
        List<Texture2D> medalTexture;
        /// <summary>
        /// One generator is shared by the CPU rolls, crate and flag spawning, and the random level
        /// built once in LoadLevels.
        /// </summary>
        Random RandomClass = new Random();
        /// <summary>
        /// Its state field decides which branch Update and Draw take, and its lastState field
        /// records where a pause or game over came from.
        /// </summary>
        Menu menuVar;
        /// <summary>
        /// Built at the end of LoadContent. It gets the current level and index each frame while
        /// the editor state is active.
        /// </summary>
        levelEditor lvlEditor;
        /// <summary>
        /// Created in Initialize before Menu needs it. It is saved from both OnExiting and
        /// UnloadContent.
        /// </summary>
        Options options;
        Vector2 scoreDrawPoint = new Vector2(0.02f, 0.02f);
        /// <summary>
        /// Passed to every player's Draw call.
        /// </summary>
        Texture2D healthTexture;
        public List<Options.PlayerData> playerStats;
        /// <summary>
        /// Six crate textures. The index is the pickup type, and index 5 is the race flag.
        /// </summary>
        List<Texture2D> pickupBoxTexture;
        /// <summary>
        /// The five crates without the flag. It is passed to the menu's draw.
        /// </summary>
        List<Texture2D> pickupBoxLargeTexture;
        /// <summary>
        /// Also stored as pickupBoxTexture[5], so both references point to the same texture.
        /// </summary>
        Texture2D raceFlagT;
        Texture2D raceFlagCornerT;
        Texture2D levelTexture;
        /// <summary>
        /// The level textures below are loaded in LoadLevels, during Initialize, before LoadContent
        /// runs.
        /// </summary>
        Texture2D whaleTexture;
        Texture2D fish1Texture;
        Texture2D fish2Texture;
        Texture2D fish3Texture;
        Texture2D bubbleTexture;
        Texture2D blockTexture;
        Texture2D blockThroughTexture;
        Texture2D blockTextureGreen;
        /// <summary>
        /// Stays an empty rectangle until LoadContent sets it from the real viewport. Anything
        /// built in Initialize sees zero width and height.
        /// </summary>
        Rectangle viewportRect;
        /// <summary>
        /// Created in LoadContent. Draw wraps all drawing in one Begin/End pair on it.
        /// </summary>
        SpriteBatch spriteBatch;
        /// <summary>
        /// The same list object is passed to Menu's constructor, to the pause input and to every
        /// player call, so all of them work on one shared list.
        /// </summary>
        List<Player> player;
        /// <summary>
        /// Spawned and removed in updateCrates, drawn in Draw, and passed to CPU movement and the
        /// menu.
        /// </summary>
        public List<Pickup> pickup;
        /// <summary>
        /// The list index is the level number that the menu returns and the editor receives.
        /// </summary>
        List<level> allLevels;
        /// <summary>
        /// Defaults to the last level in LoadLevels and is reassigned from levelSelect every frame
        /// the menu branch runs.
        /// </summary>
        level currentLevel;
        /// <summary>
        /// Clamped to the last valid index after the menu returns it, then given to the editor as
        /// selectedLevel.
        /// </summary>
        int levelSelect; // The level we should be drawing

        /// <summary>
        /// Static so comboItem can reach the menu sprites through Game1.imageMap. It stays null
        /// until LoadContent fills it.
        /// </summary>
        public static Dictionary<string, Texture2D> imageMap;

        /// <summary>
        /// One font shared by the menu, the pause screen and the player drawing.
        /// </summary>
        SpriteFont font;

        /// <summary>
        /// The single music cue AudioUpdate manages. It is null until music first plays and is
        /// replaced when it stops or is disposed.
        /// </summary>
        Cue musicMenu;

        /// <summary>
        /// The back buffer size is applied later, in LoadContent.
        /// </summary>
        public Game1()
        {
            // The manager is created in the constructor so it exists before Initialize and
            // LoadContent use the device.
            graphics = new GraphicsDeviceManager(this);
            // Every asset path below, such as "Textures\\health", is relative to this folder.
            Content.RootDirectory = "Content";
        }

        /// <summary>
        /// options and menuVar exist only after Initialize has run. Settings are written after the
        /// base exit handling.
        /// </summary>
        protected override void OnExiting(Object sender, EventArgs args)
        {
            base.OnExiting(sender, args);
            // UnloadContent makes the same save call with the player list and the menu's gamertag.
            options.save(player, menuVar.gamerTag);
        }
        /// <summary>
        /// Order matters. LoadLevels must come before Menu, because Menu takes allLevels.
        /// viewportRect is still empty here, so levels are built with zero width and height.
        /// LoadContent patches their Right and Bottom later.
        /// </summary>
        protected override void Initialize()
        {
            // Guide.IsVisible in Update depends on the gamer services this component provides.
            Components.Add(new GamerServicesComponent(this));
            // Must run before the first Update, because AudioUpdate uses Audio.soundBank and
            // Audio.audioEngine every frame.
            Audio.Initialize();

            // Created before Menu's constructor so Menu holds this same list instance.
            player = new List<Player>();
            playerTexture = new List<Texture2D>();

            // Constructed before Menu and Pause receive it and before any save call can read it.
            options = new Options();
            LoadLevels();
            // Menu gets the empty viewportRect here. LoadContent later gives it the real size
            // through viewportRectangle.
            menuVar = new Menu(viewportRect, player, options, allLevels);
            // One Pause instance is held both here and by menuVar. Update and Draw then use the
            // same object that the menu sees.
            pause = new Pause();
            menuVar.pause = pause;
            // XNA's base Initialize calls LoadContent, so everything above is ready before assets
            // are loaded.
            base.Initialize();
        }

        protected override void LoadContent()
        {
            spriteBatch = new SpriteBatch(GraphicsDevice);

            // Starts empty here.
            playerStats = new List<Options.PlayerData>();
            // The drawing code assumes 1280x720: the safe-area shading in Draw and the random
            // level layout both hard-code these numbers.
            graphics.PreferredBackBufferHeight = 720;
            graphics.PreferredBackBufferWidth = 1280;
            // Applied now so the viewport read on the next line already has the new size.
            graphics.ApplyChanges();

            // Normally 1280x720 after the call above, with its origin at 0,0.
            viewportRect = new Rectangle(0, 0, graphics.GraphicsDevice.Viewport.Width, graphics.GraphicsDevice.Viewport.Height);
            // Rectangle is a struct, so Menu and Pause hold their own copies. Each copy has to be
            // assigned again here.
            menuVar.viewportRectangle = viewportRect;
            pause.viewportRectangle = viewportRect;

            // Corrects the size the levels got while viewportRect was still empty during
            // Initialize.
            foreach (level l in allLevels)
            {
                // With the origin at 0,0, Right becomes 1280 and Bottom becomes 720.
                l.Right = viewportRect.Width;
                l.Bottom = viewportRect.Bottom;
            }
            // The health texture is drawn for every player in Draw.
            healthTexture = Content.Load<Texture2D>("Textures\\health");
            raceFlagT = Content.Load<Texture2D>("Textures\\racePoint");
            raceFlagCornerT = Content.Load<Texture2D>("Textures\\racePointCorner");

            // A new list is built on each LoadContent call.
            pickupBoxTexture = new List<Texture2D>();

            // The list order is the crate index used by pickups and player drawing. Index 5 is the
            // race flag that updateCrates spawns.
            pickupBoxTexture.Add(Content.Load<Texture2D>("Textures\\crateSpeed"));  // Speed
            pickupBoxTexture.Add(Content.Load<Texture2D>("Textures\\crateJump"));   // Jump
            pickupBoxTexture.Add(Content.Load<Texture2D>("Textures\\crateInvisible"));  // Invisibility
            pickupBoxTexture.Add(Content.Load<Texture2D>("Textures\\crateInvincible")); // Invincibility
            pickupBoxTexture.Add(Content.Load<Texture2D>("Textures\\crateLife")); // Extra Life
            // The same Texture2D object as raceFlagT, not a second load.
            pickupBoxTexture.Add(raceFlagT);    // Race Flag
            pickupBoxLargeTexture = new List<Texture2D>();

            // This list has no race-flag entry, so it holds one fewer item than pickupBoxTexture.
            pickupBoxLargeTexture.Add(Content.Load<Texture2D>("Textures\\crateSpeedL"));  // Speed
            pickupBoxLargeTexture.Add(Content.Load<Texture2D>("Textures\\crateJumpL"));   // Jump
            pickupBoxLargeTexture.Add(Content.Load<Texture2D>("Textures\\crateInvisibleL"));  // Invisibility
            pickupBoxLargeTexture.Add(Content.Load<Texture2D>("Textures\\crateInvincibleL")); // Invincibility
            pickupBoxLargeTexture.Add(Content.Load<Texture2D>("Textures\\crateLifeL")); // Extra Life

            // Three medals, indexed 0 to 2 in the order loaded below.
            medalTexture = new List<Texture2D>();

            medalTexture.Add(Content.Load<Texture2D>("Medals\\spree"));
            medalTexture.Add(Content.Load<Texture2D>("Medals\\double"));
            medalTexture.Add(Content.Load<Texture2D>("Medals\\triple"));

            // Index 0 is Bibz, and the add order below continues from there.
            allOutfits = new List<Outfit>();

            // Outfit and accessory indices follow this order. Each outfit builds its own accessory
            // lists.
            allOutfits.Add(new Outfit(Content, "Bibz"));
            // The first four outfits start unlocked, each with accessory index 1 unlocked in all
            // three slots. This relies on every slot list holding at least two entries.
            allOutfits[allOutfits.Count - 1].unlocked = true;
            // Slot 0 index 1 is crown2, slot 1 index 1 is glasses and slot 2 index 1 is axe.
            // Outfit.Draw shows a slot only if its selected entry is unlocked. selectedAccessory
            // starts at 0 in each slot, and index 0 stays locked, so nothing is drawn until
            // another entry is selected.
            allOutfits[allOutfits.Count - 1].accessories[0][1].unlocked = true;
            allOutfits[allOutfits.Count - 1].accessories[1][1].unlocked = true;
            allOutfits[allOutfits.Count - 1].accessories[2][1].unlocked = true;

            // Outfit index 1, unlocked the same way as Bibz.
            allOutfits.Add(new Outfit(Content, "Eugene"));
            allOutfits[allOutfits.Count - 1].unlocked = true;
            allOutfits[allOutfits.Count - 1].accessories[0][1].unlocked = true;
            allOutfits[allOutfits.Count - 1].accessories[1][1].unlocked = true;
            allOutfits[allOutfits.Count - 1].accessories[2][1].unlocked = true;

            // Outfit index 2, same unlock pattern.
            allOutfits.Add(new Outfit(Content, "FlowerGirl"));
            allOutfits[allOutfits.Count - 1].unlocked = true;
            allOutfits[allOutfits.Count - 1].accessories[0][1].unlocked = true;
            allOutfits[allOutfits.Count - 1].accessories[1][1].unlocked = true;
            allOutfits[allOutfits.Count - 1].accessories[2][1].unlocked = true;

            // Outfit index 3, the last of the outfits unlocked at start.
            allOutfits.Add(new Outfit(Content, "Kenneth"));
            allOutfits[allOutfits.Count - 1].unlocked = true;
            allOutfits[allOutfits.Count - 1].accessories[0][1].unlocked = true;
            allOutfits[allOutfits.Count - 1].accessories[1][1].unlocked = true;
            allOutfits[allOutfits.Count - 1].accessories[2][1].unlocked = true;

            // Winston and Eye start fully locked. Anton gets its index-1 accessories unlocked, but
            // the outfit itself is not unlocked here.
            allOutfits.Add(new Outfit(Content, "Winston"));
            // Winston is index 4, Eye index 5 and Anton index 6.
            allOutfits.Add(new Outfit(Content, "Eye"));
            allOutfits.Add(new Outfit(Content, "Anton"));

            // Count - 1 now refers to Anton, because it was added last.
            allOutfits[allOutfits.Count - 1].accessories[0][1].unlocked = true;
            allOutfits[allOutfits.Count-1].accessories[1][1].unlocked = true;
            allOutfits[allOutfits.Count-1].accessories[2][1].unlocked = true;

            // The only character texture loaded.
            playerTexture.Add(Content.Load<Texture2D>("Characters\\character"));
            // Created here, so Update's game branch and updateCrates need LoadContent to have run.
            pickup = new List<Pickup>();

            imageMap = new Dictionary<string, Texture2D>();
            // comboItem reads the first eight keys. The indexer assignment means a repeated key
            // would replace the earlier texture instead of throwing.
            foreach (string key in new[] { "left", "leftHigh", "right", "rightHigh", "middle", "middleHigh", "endComboWheel", "endComboWheelHigh", "item", "itemHigh", "check" })
                imageMap[key] = Content.Load<Texture2D>("Menus\\" + key);
            // Passed to the menu and pause below, and to every player's Draw.
            font = Content.Load<SpriteFont>("Fonts\\GameFont");
            // Runs after allOutfits is complete, so the menu receives all seven outfits.
            menuVar.loadContent(Content, font, allOutfits);
            // The pause screen shares the same font as the menu.
            pause.loadContent(Content, font);
            // blockThroughTexture was loaded by LoadLevels during Initialize, so it is already set
            // here.
            lvlEditor = new levelEditor(allLevels,blockThroughTexture);
            base.LoadContent();
        }

        protected override void UnloadContent()
        {
            // Settings are saved here as well as in OnExiting.
            options.save(player, menuVar.gamerTag);
            base.UnloadContent();
        }
        /// <summary>
        /// Keeps one music cue going while the game controls the media player and music is on.
        /// Otherwise it stops the cue. The audio engine is updated every frame in both cases.
        /// </summary>
        void AudioUpdate()
        {
            // GameHasControl is false while another music source owns the media player. The cue is
            // then stopped like when music is switched off.
            if (MediaPlayer.GameHasControl == true && options.optionData.musicOn)
            {
                // The first call, with musicMenu still null, starts a cue here.
                if (musicMenu == null || musicMenu.IsDisposed)
                {
                    // Cycles the segment through 1, 2, 3: n % 3 + 1 maps 0 to 1, 1 to 2, 2 to 3,
                    // and 3 back to 1. This gives the cue names GameMusic-01 to GameMusic-03.
                    Audio.musicSegmentNum = Audio.musicSegmentNum % 3 + 1;
                    // GetCue returns a new cue, so the old one has to be disposed before musicMenu
                    // is pointed elsewhere.
                    musicMenu = Audio.soundBank.GetCue("GameMusic-0" + Audio.musicSegmentNum);
                    musicMenu.Play();
                }
                else if (musicMenu.IsPaused || musicMenu.IsStopped)
                {
                    // A cue that finished or was paused is disposed first, then the next segment
                    // starts. If musicSegmentNum starts at 0, the order is 01, 02, 03, then 01
                    // again.
                    musicMenu.Dispose();
                    Audio.musicSegmentNum = Audio.musicSegmentNum % 3 + 1;
                    musicMenu = Audio.soundBank.GetCue("GameMusic-0" + Audio.musicSegmentNum);
                    musicMenu.Play();
                }
            }
            else
            {
                if (musicMenu != null)
                {
                    // Only a cue that is still playing is stopped. A paused or stopped cue is left
                    // alone until music is allowed again, when the else-if branch above replaces
                    // it.
                    if (musicMenu.IsPlaying == true)
                    {
                        // After Stop and Dispose, the IsDisposed check above makes a fresh cue the
                        // next time music is allowed.
                        musicMenu.Stop(AudioStopOptions.Immediate);
                        musicMenu.Dispose();
                    }
                }
            }
            // Runs on every path, so cues keep advancing even while the music is off.
            Audio.audioEngine.Update();
        }

        /// <summary>
        /// Stores the current input as the pause screen's previous state. This keeps the Start or P
        /// press that opened the pause from being read again as a fresh press by the pause screen.
        /// </summary>
        void PauseGame(KeyboardState keyboardState, GamePadState gamePadState)
        {
            // lastState lets the pause screen resume into the right state. It also lets Draw keep
            // showing the game or editor under the overlay.
            menuVar.lastState = menuVar.state;
            menuVar.state = Menu.menuState.pauseScreen;
            // Flags the switch for whatever reads stateChanged on the menu side.
            menuVar.stateChanged = true;
            // Stops each human pad's rumble so it does not keep running through the pause.
            turnOffVibrations(player);

            pause.LastPlayer1State = gamePadState;
            pause.LastPlayer1StateKeyboard = keyboardState;
        }
        protected override void Update(GameTime gameTime)
        {
            // Starts as player one's pad and is replaced below by the first player's own
            // controller when any player exists.
            GamePadState gamePadState = GamePad.GetState(PlayerIndex.One);
            KeyboardState keyboardState = Keyboard.GetState();

            // Runs before the Guide check, so music keeps being managed while the Guide is open.
            AudioUpdate();
            // While the system Guide is open outside gameplay, all game input and state changes
            // are skipped. During gameplay, the game pauses instead.
            if (Guide.IsVisible && menuVar.state != Menu.menuState.game)
            {
                // base.Update still runs here, so registered components, such as gamer services,
                // keep updating while the rest of the frame is skipped.
                base.Update(gameTime);
                return;
            }
            if (Guide.IsVisible && menuVar.state == Menu.menuState.game)
            {
                // The stored state here is still PlayerIndex.One's pad, because the reassignment
                // below has not happened yet.
                PauseGame(keyboardState, gamePadState);
            }

            if (player.Count > 0)
            {
                // Only the first player's controller can pause. controllerIndex must be a valid
                // PlayerIndex (0 to 3) here, or the cast gives an undefined index.
                gamePadState = GamePad.GetState((PlayerIndex)player[0].controllerIndex);
                // Once the state is pauseScreen, including a pause made by the Guide check above,
                // this block is skipped and Start is left to the pause screen.
                if (menuVar.state != Menu.menuState.pauseScreen)
                {//pause on start press
                    // The previous state read on the next line is stored on menuVar, either in the
                    // game loop below or after a pause closes.
                    GamePadButtons buttons = gamePadState.Buttons;
                    // Edge-triggered: pausing needs a press this frame after a release last frame,
                    // so a held button pauses only once.
                    if ((buttons.Start == ButtonState.Pressed && menuVar.LastPlayer1State.Buttons.Start == ButtonState.Released) ||
                        (keyboardState.IsKeyDown(Keys.P) && menuVar.LastPlayer1StateKeyboard.IsKeyUp(Keys.P)))
                    {
                        // The pause happens before the state branch below, so the pause screen's
                        // input runs in this same frame.
                        PauseGame(keyboardState, gamePadState);
                    }
                }
            }

            if (menuVar.state == Menu.menuState.game)
            {
                for (int i = 0; i < player.Count; i++)
                {
                    // CPU players get a fresh roll from 0 to 99 each frame. Human players read
                    // input only when they have a controller.
                    if (player[i].CPU)
                    {
                        // The roll is passed along with the player's index, options, the player
                        // list and the pickups. A CPU player never reads input.
                        player[i].cpuMovement(RandomClass.Next(100),i,options,player,pickup);
                    }
                    else if (player[i].controllerIndex != -1)
                    {
                        // A controllerIndex of -1 skips input, so that player only gets the shared
                        // update steps below.
                        player[i].input();
                    }
                    // The medal streak count is kept only while mkTime counts down. When it
                    // reaches 0, MultiKillCount resets.
                    if (player[i].meds.mkTime > 0)
                    {
                        player[i].meds.mkTime--;
                    }
                    else
                    {
                        // While mkTime is 0, MultiKillCount is set back to 0 on every frame.
                        player[i].meds.MultiKillCount = 0;
                    }
                    // Each player is updated with the current level, the whole list and its own
                    // index, in list order.
                    player[i].update(currentLevel,player,i,options);
                    player[i].updateImage(options, player, i);
                    // isGameOver runs after each player's update, so the state can switch to
                    // gameOver partway through the loop. The remaining players are still updated
                    // this frame.
                    isGameOver();

                    // Get the last state of the FIRST player.
                    if (i == 0)
                        menuVar.LastPlayer1State = gamePadState;
                }
                // Runs once per frame, after every player has been updated.
                currentLevel.shift(viewportRect);
                // Crates are handled after the level shift, so spawns use the level as it is this
                // frame.
                updateCrates();
            }
            else if (menuVar.state == Menu.menuState.levelEditor)
            {
                // The editor gets the level and index each frame, so a level chosen in the menu is
                // the one being edited.
                lvlEditor.lvl = currentLevel;
                lvlEditor.selectedLevel = levelSelect;
                lvlEditor.input(menuVar, options);
            }
            else if (menuVar.state == Menu.menuState.pauseScreen)
            {
                // The pause screen returns 1 to resume into the state it interrupted and 2 to quit
                // to the menu. Any other value stays paused.
                int info = pause.input(options, player, menuVar.gamerTag, menuVar, allLevels);

                // Returning to lastState restores either the game or the editor, depending on
                // where the pause started.
                if (info == 1)
                {
                    menuVar.state = menuVar.lastState;
                    // lastState is set to pauseScreen so the next state knows it came from a
                    // pause.
                    menuVar.lastState = Menu.menuState.pauseScreen;
                    menuVar.stateChanged = true;
                    // The current input is stored as the previous state, so the button that closed
                    // the pause is not read again as a fresh press.
                    menuVar.LastPlayer1State = gamePadState;
                    menuVar.LastPlayer1StateKeyboard = keyboardState;
                }
                if (info == 2)
                {
                    // Quitting always goes to the menu state, whichever state was paused.
                    menuVar.state = Menu.menuState.menu;
                    menuVar.lastState = Menu.menuState.pauseScreen;
                    menuVar.stateChanged = true;
                    
                    // For the same reason as after a resume, the closing press is stored as the
                    // previous state.
                    menuVar.LastPlayer1State = gamePadState;
                    menuVar.LastPlayer1StateKeyboard = keyboardState;
                }
            }
            else
            {
                // The menu can return an index past the end. It is clamped to the last level, so
                // currentLevel is always a valid entry.
                levelSelect = menuVar.input(player,medalTexture,raceFlagCornerT,options,RandomClass,this,allLevels,gameTime,pickup,pause); // Returns the selected level
                if (levelSelect >= allLevels.Count)
                {
                    levelSelect = allLevels.Count - 1;
                }
                // There are 27 levels, indexed 0 to 26. If the menu returns 30, it is clamped to
                // 26, the random level.
                currentLevel = allLevels[levelSelect];
            }

            base.Update(gameTime);
        }

        protected override void Draw(GameTime gameTime)
        {
            // The whole screen is cleared before the batch starts, so every branch draws over a
            // plain colour.
            graphics.GraphicsDevice.Clear(Color.CornflowerBlue);
            // Deferred sorting draws sprites in call order, so the order of Draw calls below is
            // the layer order.
            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, null, null, null);
            // When paused from the editor, the editor stays visible under the pause overlay. The
            // same happens for gameplay in the next branch.
            if (menuVar.state == Menu.menuState.levelEditor || (menuVar.lastState == Menu.menuState.levelEditor && menuVar.state == Menu.menuState.pauseScreen))
            {
                // The editor draws itself using the viewport size.
                lvlEditor.draw(spriteBatch, viewportRect);
            }
            else if (menuVar.state == Menu.menuState.game || (menuVar.state == Menu.menuState.pauseScreen && menuVar.lastState == Menu.menuState.game))
            {
                    // Draw order, back to front: level, players and medals, pickups, then the
                    // level foreground over everything.
                    currentLevel.Draw(spriteBatch);
                    for (int i = 0; i < player.Count; i++)
                    {
                        // Each player gets its index, the health texture, options, the font and
                        // the crate textures, so it can draw the held crate.
                        player[i].Draw(spriteBatch, i, healthTexture, options, font, pickupBoxTexture);
                        // Medals are drawn right after their player, using the safe-view rectangle
                        // from options.
                        player[i].meds.update(spriteBatch,i,options.optionData.safeViewRectangle);
                    }
                    for (int i = 0; i < pickup.Count; i++)
                    {
                        // Pickups are drawn in list order, after all players.
                        pickup[i].Draw(spriteBatch);
                    }

                    // Drawn after players and pickups so it covers them.
                    currentLevel.DrawForeground(spriteBatch);
                    // While paused, this shading is skipped and the pause overlay is drawn
                    // instead.
                    if (menuVar.state == Menu.menuState.game)
                    {
                        // Shades the four bands outside the safe-view rectangle at alpha 200, only
                        // during live play. The widths assume a 1280x720 screen.
                        spriteBatch.Draw(menuVar.plainTexture, new Rectangle(0, 0, options.optionData.safeViewRectangle.X, 720), new Color(30, 30, 30, 200));
                        // Example: with a safe rectangle Right of 1216, this band starts at 1216
                        // and is 1280 - 1216 = 64 pixels wide.
                        spriteBatch.Draw(menuVar.plainTexture, new Rectangle(options.optionData.safeViewRectangle.Right, 0, 1280 - options.optionData.safeViewRectangle.Right, 720), new Color(30, 30, 30, 200));
                        // The top and bottom bands span the full width, so the corners are covered
                        // by two bands.
                        spriteBatch.Draw(menuVar.plainTexture, new Rectangle(0, 0, 1280, options.optionData.safeViewRectangle.Y), new Color(30, 30, 30, 200));
                        // The bottom band runs from the safe rectangle's Bottom down to 720.
                        spriteBatch.Draw(menuVar.plainTexture, new Rectangle(0, options.optionData.safeViewRectangle.Bottom, 1280, 720 - options.optionData.safeViewRectangle.Bottom), new Color(30, 30, 30, 200));
                    }
            }
            else
            {
                // Every other state ends up here, including gameOver and a pause started from the
                // menu. That is why the menu stays visible under that pause.
                menuVar.draw(spriteBatch,allLevels,player,options,pickupBoxLargeTexture,pause);
            }
            // Drawn last in the same batch, so the pause screen covers whichever scene was drawn
            // above.
            if(menuVar.state == Menu.menuState.pauseScreen){pause.draw(spriteBatch,options,player,menuVar.achievmentsTextures,menuVar.achievmentStrings,menuVar);}
            // The batch is ended once, after every branch.
            spriteBatch.End();

            base.Draw(gameTime);
        }

        /// <summary>
        /// Only human players with a controller have vibration cleared. CPU players have no pad to
        /// address.
        /// </summary>
        void turnOffVibrations(List<Player> player)
        {
            for (int i = 0; i < player.Count; i++)
            {
                // The test is the same one Update uses to decide whether a human player reads
                // input.
                if (player[i].CPU == false && player[i].controllerIndex != -1)
                {
                    // Zero on both motors stops the rumble for that pad.
                    GamePad.SetVibration((PlayerIndex)player[i].controllerIndex, 0, 0);
                }
            }
        }
        /// <summary>
        /// Updates pickups, drops those whose update returns true, then rolls for new spawns.
        /// </summary>
        public void updateCrates()
        {
            // Set during the update loop, so one pass both updates pickups and finds out whether a
            // flag exists.
            bool racePointExists = false;
            for (int i = 0; i < pickup.Count; i++)
            {
                // The flag check comes before update, so a flag removed this frame still counts
                // and blocks a new flag until the next frame.
                if (pickup[i].contains == Pickup.crate.racePoint)
                {
                    racePointExists = true;
                }
                if (pickup[i].update(player))
                {
                    // After RemoveAt, later items shift down by one, and i-- makes the loop
                    // revisit the same index. For example, removing index 2 of 4 moves the old
                    // index 3 to 2, which is then updated.
                    pickup.RemoveAt(i);
                    i--;
                }
            }
            // In Race mode with no flag present, a flag appears with a chance of 1 in 50 per
            // frame, which averages about one second at 60 frames per second.
            if (options.optionData.gameType == Options.gameTypes.Race && !racePointExists)
            {
                // Next(50) returns 0 to 49, so exactly one value of 50 spawns a flag.
                if (RandomClass.Next(50) == 0)
                {
                    // Uses the flag texture at index 5 with the viewport, the shared random
                    // generator and the current level.
                    pickup.Add(new Pickup(pickupBoxTexture[5],viewportRect,500,RandomClass,currentLevel));
                }
            }
            // A random crate needs crates enabled and no pickup at all on the field. The chance is
            // 1 in 620 per frame, roughly once every ten seconds at 60 frames per second.
            if (RandomClass.Next(620) == 0 && options.optionData.crates == true && pickup.Count == 0)
            {
                // Create a new crate at some random location
                pickup.Add(new Pickup(pickupBoxTexture, player, RandomClass, viewportRect,options,currentLevel));
            }
        }
        /// <summary>
        /// Ends the round as follows. In FreeForAll or Team, any player reaching 0 lives ends it.
        /// In Race, any player reaching a raceScore of 5 ends it. In Zombie, it ends only when
        /// every player is a zombie, and the first non-zombie stops the check. An empty player list
        /// never ends the round.
        /// </summary>
        public void isGameOver()
        {
            // Stays false unless a rule below sets it, so an empty player list never ends the
            // round.
            bool gameOver = false;
            for (int i = 0; i < player.Count; i++)
            {
                // Only exactly 0 lives counts, and the break ends the scan at the first such
                // player.
                if (player[i].lives == 0 && (options.optionData.gameType == Options.gameTypes.FreeForAll || options.optionData.gameType == Options.gameTypes.Team))
                {
                    gameOver = true;
                    break;
                }
                // Only a raceScore of exactly 5 counts.
                if (player[i].raceScore == 5 && options.optionData.gameType == Options.gameTypes.Race)
                {
                    gameOver = true;
                    break;
                }
                if(options.optionData.gameType == Options.gameTypes.Zombie)
                {
                    // Example: for players [zombie, human, zombie], i = 0 sets true, then i = 1
                    // sets false and breaks, so the round goes on.
                    if (!player[i].zombie)
                    {
                        gameOver = false;
                        break;
                    }
                    else
                    {
                        gameOver = true;
                    }
                }
                
            }
            if (gameOver)
            {
                // lastState keeps the state the round ended from, which was the game state when
                // called from Update.
                menuVar.lastState = menuVar.state;
                menuVar.state = Menu.menuState.gameOver;
                menuVar.stateChanged = true;
                // Stops the pads from rumbling on the game-over screen.
                turnOffVibrations(player);
            }
        }
        /// <summary>
        /// The order levels are added here is their index, which menu selection and the unlock
        /// flags use. It runs from Initialize, before viewportRect is set.
        /// </summary>
        void LoadLevels()
        {
            // Block textures

            blockTexture = Content.Load<Texture2D>("Levels\\block");
            // Also handed to the level editor in LoadContent, and used for the invisible moving
            // platforms and the random level's pass-through pairs.
            blockThroughTexture = Content.Load<Texture2D>("Levels\\blockThrough");
            blockTextureGreen = Content.Load<Texture2D>("Levels\\blockGreen");
            whaleTexture = Content.Load<Texture2D>("Levels\\whale");
            fish1Texture = Content.Load<Texture2D>("Levels\\fish_01");
            fish2Texture = Content.Load<Texture2D>("Levels\\fish_02");
            fish3Texture = Content.Load<Texture2D>("Levels\\fish_03");
            bubbleTexture = Content.Load<Texture2D>("Levels\\bubble");


            // A new list, so levels are numbered from 0 by the order of the Add calls below.
            allLevels = new List<level>();

            // Width and height are still 0 here, because viewportRect is set later. LoadContent
            // fixes Right and Bottom for every level.
            allLevels.Add(new level(viewportRect.Width, viewportRect.Height, "Level 1", "Levels\\background"));

            // Add all of the platforms for this level
            allLevels[allLevels.Count - 1].addBox(0, 561, 336, 22);
            // Each addBox appends to the newest level's boxes list. Later code reaches the box
            // just added through boxes[boxes.Count - 1].
            allLevels[allLevels.Count - 1].addBox(610, 561, 672, 22);
            allLevels[allLevels.Count - 1].addBox(308, 207, 328, 22, false);
            allLevels[allLevels.Count - 1].addBox(0, 432, 200, 22, true, true);
            allLevels[allLevels.Count - 1].addBox(862, 432, 420, 22, true, true);

            allLevels[allLevels.Count - 1].addBox(960, 293, 208, 22, true, true);
            
            // Only the first three levels start unlocked.
            allLevels[0].unlocked = true;

            allLevels.Add(new level(viewportRect.Width, viewportRect.Height, "Level 2", "Levels\\background2"));

            // Add boxes to the level
            allLevels[allLevels.Count - 1].addBox(0, 598, 1280, 20);
            allLevels[allLevels.Count - 1].addBox(262, 468, 192, 20, false);
            allLevels[allLevels.Count - 1].addBox(98, 272, 299, 20, false);
            allLevels[allLevels.Count - 1].addBox(500, 361, 299, 20, false);
            allLevels[allLevels.Count - 1].addBox(516, 143, 267, 20, false);
            allLevels[allLevels.Count - 1].addBox(844, 467, 193, 20, false);
            allLevels[allLevels.Count - 1].addBox(909, 270, 295, 20, false);
            allLevels[allLevels.Count - 1].addBox(-2, 133, 161, 24, false);
            allLevels[allLevels.Count - 1].addBox(1123, 133, 168, 20, false);
            // Uses the literal index 1, which is Level 2 only as long as nothing is added before
            // it.
            allLevels[1].unlocked = true;
            
            // Ocean Adventure
            allLevels.Add(new level(viewportRect.Width, viewportRect.Height, "Ocean Adventure", "Levels\\background10", "Levels\\level10OceanF"));

            allLevels[allLevels.Count - 1].addBox(0, 703, 121, 40);
            allLevels[allLevels.Count - 1].addBox(297, 703, 626, 40);
            allLevels[allLevels.Count - 1].addBox(1101, 703, 203, 40);
            // The literal index 2 is Ocean Adventure. Inserting a level earlier would unlock a
            // different level.
            allLevels[2].unlocked = true;

            // The Ocean level is the first level that passes a velocity and a texture to addBox.
            allLevels[allLevels.Count - 1].addBox(11, 132, 525, 60, new Vector2(-1,0), whaleTexture);
            allLevels[allLevels.Count - 1].addBox(401, 500, 254, 30, new Vector2(-1, 0), fish1Texture);
            // Each bubble box gets its own upward velocity, -1.4, -1 or -1.9, so they do not move
            // in step.
            allLevels[allLevels.Count - 1].addBox(180, 702, 54, 67, new Vector2(0, -1.4f), bubbleTexture);
            allLevels[allLevels.Count - 1].addBox(210, 102, 54, 67, new Vector2(0, -1), bubbleTexture);
            allLevels[allLevels.Count - 1].addBox(801, 302, 254, 30, new Vector2(-1.5f, 0), fish2Texture);
            allLevels[allLevels.Count - 1].addBox(970, 322, 54, 67, new Vector2(0, -1.9f), bubbleTexture);
            allLevels[allLevels.Count - 1].addBox(1, 402, 254, 30, new Vector2(1, 0), fish3Texture);
            allLevels[allLevels.Count - 1].addBox(126, 402, 54, 67, new Vector2(0, -1), bubbleTexture);
            allLevels[allLevels.Count - 1].addBox(1040, 722, 54, 67, new Vector2(0, -1), bubbleTexture);
            allLevels[allLevels.Count - 1].addBox(930, 22, 54, 67, new Vector2(0, -1), bubbleTexture);
            // Sets goUp on every box in the Ocean level, the static floor pieces included.
            for(int i = 0; i < allLevels[allLevels.Count-1].boxes.Count; i++)
            {
                // Only boxes added before this loop are affected. A box added to Ocean after it
                // would keep its default goUp.
                allLevels[allLevels.Count-1].boxes[i].goUp = true;
            }
            allLevels.Add(new level(viewportRect.Width, viewportRect.Height, "Jungle", "Levels\\level12Jungle", "Levels\\level12JungleF"));

            // The Jungle level has only fixed boxes: no velocity or texture is passed to any of
            // them.
            allLevels[allLevels.Count - 1].addBox(0, 703, 676, 40);
            allLevels[allLevels.Count - 1].addBox(763, 703, 517, 12);
            allLevels[allLevels.Count - 1].addBox(-14, 385, 353, 18);
            allLevels[allLevels.Count - 1].addBox(487, 375, 586, 23);
            allLevels[allLevels.Count - 1].addBox(750, 581, 13, 145, false);
            allLevels[allLevels.Count - 1].addBox(675, 583, 9, 145, false);
            allLevels[allLevels.Count - 1].addBox(636, 654, 44, 100, false);
            allLevels[allLevels.Count - 1].addBox(753, 645, 47, 100, false);
            allLevels[allLevels.Count - 1].addBox(1048, 627, 84, 13, true,true);
            allLevels[allLevels.Count - 1].addBox(1059, 579, 71, 12, true,true);
            allLevels[allLevels.Count - 1].addBox(1065, 525, 63, 12, true,true);
            allLevels[allLevels.Count - 1].addBox(1070, 487, 56, 13, true,true);
            allLevels[allLevels.Count - 1].addBox(1068, 431, 55, 12, true,true);
            allLevels[allLevels.Count - 1].addBox(1074, 376, 69, 19, true,true);
            allLevels[allLevels.Count - 1].addBox(121, 570, 76, 5);
            allLevels[allLevels.Count - 1].addBox(121, 457, 76, 5);
            allLevels[allLevels.Count - 1].addBox(984, 154, 85, 15);
            allLevels[allLevels.Count - 1].addBox(1165, 289, 66, 25);
            allLevels[allLevels.Count - 1].addBox(1138, 340, 25, 14);
            allLevels[allLevels.Count - 1].addBox(1093, 135, 17, 16);
            allLevels[allLevels.Count - 1].addBox(1001, 248, 22, 17);

            // Panic Titanic
            allLevels.Add(new level(viewportRect.Width, viewportRect.Height, "PanicTanic", "Levels\\levelPanicTanic", "Levels\\levelPanicTanicF"));
            // Only this level sets levelDelay.
            allLevels[allLevels.Count - 1].levelDelay = 3;

// Six static boxes, all given the same two true flags.
allLevels[allLevels.Count-1].addBox(407, 88, 51, 20,true,true);
allLevels[allLevels.Count-1].addBox(407, 175, 41, 20,true,true);
allLevels[allLevels.Count-1].addBox(526, 81, 84, 20,true,true);
allLevels[allLevels.Count-1].addBox(644, 67, 78, 14,true,true);
allLevels[allLevels.Count-1].addBox(637, 155, 50, 14,true,true);
allLevels[allLevels.Count-1].addBox(387, 235, 316, 20,true,true);
            // Shared height for the ship's movement bounds and those of its invisible riders, so
            // they all bounce through the same vertical range.
            int boundEnd = 380;
            // The texture is loaded inline. ContentManager caches by asset name, so later loads of
            // the same path return the same texture.
            allLevels[allLevels.Count - 1].addBox(47, 260, 644, 15, true, false,new Vector2(0,1), Content.Load<Texture2D>("Levels\\ship"));
            // The collision area is set apart from the drawn size, because the ship texture is
            // larger than its walkable deck.
            allLevels[allLevels.Count - 1].boxes[allLevels[allLevels.Count - 1].boxes.Count - 1].setHitBounds(new Rectangle(50, 175, 900, 15));
            // The bounds' Y matches the starting y of 260, and boundEnd sets the height.
            allLevels[allLevels.Count - 1].boxes[allLevels[allLevels.Count - 1].boxes.Count-1].movementBounds = new Rectangle(10, 260, 560, boundEnd);
// Bouncing is turned on after the bounds are set. Every moving box in this level that sets bounds
// also sets bounce.
allLevels[allLevels.Count - 1].boxes[allLevels[allLevels.Count - 1].boxes.Count - 1].bounce = true;
            
            // Invisible pass-through platforms with the same velocity, bound height and bounce as
            // the ship, so they move with it as extra footholds.
            allLevels[allLevels.Count - 1].addBox(257, 290,130,15, true, true, new Vector2(0,1), blockThroughTexture);
            // Hidden, so only its collision matters.
            allLevels[allLevels.Count - 1].boxes[allLevels[allLevels.Count - 1].boxes.Count - 1].visible = false;
            allLevels[allLevels.Count - 1].boxes[allLevels[allLevels.Count - 1].boxes.Count - 1].movementBounds = new Rectangle(213, 290, 560, boundEnd);
allLevels[allLevels.Count - 1].boxes[allLevels[allLevels.Count - 1].boxes.Count - 1].bounce = true;

            // Each rider's bounds Y matches its own starting y (387 here), while the X, width and
            // height stay shared.
            allLevels[allLevels.Count - 1].addBox(305,387,40,15, true, true, new Vector2(0,1), blockThroughTexture);
            allLevels[allLevels.Count - 1].boxes[allLevels[allLevels.Count - 1].boxes.Count - 1].visible = false;
            allLevels[allLevels.Count - 1].boxes[allLevels[allLevels.Count - 1].boxes.Count - 1].movementBounds = new Rectangle(213, 387, 560, boundEnd);
allLevels[allLevels.Count - 1].boxes[allLevels[allLevels.Count - 1].boxes.Count - 1].bounce = true;
            
            allLevels[allLevels.Count - 1].addBox(574,280, 115, 15, true, true, new Vector2(0,1), blockThroughTexture);
            allLevels[allLevels.Count - 1].boxes[allLevels[allLevels.Count - 1].boxes.Count - 1].visible = false;
            allLevels[allLevels.Count - 1].boxes[allLevels[allLevels.Count - 1].boxes.Count - 1].movementBounds = new Rectangle(213, 280, 560, boundEnd);
allLevels[allLevels.Count - 1].boxes[allLevels[allLevels.Count - 1].boxes.Count - 1].bounce = true;
            
            allLevels[allLevels.Count - 1].addBox(604, 390, 60, 15, true, true, new Vector2(0,1), blockThroughTexture);
            allLevels[allLevels.Count - 1].boxes[allLevels[allLevels.Count - 1].boxes.Count - 1].visible = false;
            allLevels[allLevels.Count - 1].boxes[allLevels[allLevels.Count - 1].boxes.Count - 1].movementBounds = new Rectangle(213, 390, 560, boundEnd);
allLevels[allLevels.Count - 1].boxes[allLevels[allLevels.Count - 1].boxes.Count - 1].bounce = true;
            
            allLevels[allLevels.Count - 1].addBox(906,333, 120, 15, true, true, new Vector2(0,1), blockThroughTexture);
            allLevels[allLevels.Count - 1].boxes[allLevels[allLevels.Count - 1].boxes.Count - 1].visible = false;
            // This rider alone uses 228 instead of 213 as its bounds X.
            allLevels[allLevels.Count - 1].boxes[allLevels[allLevels.Count - 1].boxes.Count - 1].movementBounds = new Rectangle(228, 333, 560, boundEnd);
allLevels[allLevels.Count - 1].boxes[allLevels[allLevels.Count - 1].boxes.Count - 1].bounce = true;

            // An iceberg moving sideways, with a hit area smaller than its texture.
            allLevels[allLevels.Count - 1].addBox(0, 628, 644, 15, true, false, new Vector2(1, 0), Content.Load<Texture2D>("Levels\\iceburgs"));

            allLevels[allLevels.Count - 1].boxes[allLevels[allLevels.Count - 1].boxes.Count - 1].setHitBounds(new Rectangle(2, 4, 498, 15));
            // Loads the same asset as the level's second path. The content cache returns the same
            // texture for it.
            allLevels[allLevels.Count - 1].addBox(0,0, 644, 15, true, true, new Vector2(1, 0), Content.Load<Texture2D>("Levels\\levelPanicTanicF"));  // foreground
            // Decorative foreground layer: hit is turned off, so it does not collide.
            allLevels[allLevels.Count - 1].boxes[allLevels[allLevels.Count - 1].boxes.Count - 1].hit = false;
            // A small 40 by 40 bounding area, so the layer only sways slightly.
            allLevels[allLevels.Count - 1].boxes[allLevels[allLevels.Count - 1].boxes.Count - 1].movementBounds = new Rectangle(-5, 5, 40, 40);
allLevels[allLevels.Count - 1].boxes[allLevels[allLevels.Count - 1].boxes.Count - 1].bounce = true;

            // A second iceberg, this one moving with velocity (0, 1) inside its own bounds.
            allLevels[allLevels.Count - 1].addBox(900, 628, 644, 15, true, false, new Vector2(0, 1), Content.Load<Texture2D>("Levels\\iceburgs"));

            allLevels[allLevels.Count - 1].boxes[allLevels[allLevels.Count - 1].boxes.Count - 1].setHitBounds(new Rectangle(2, 4, 498, 15));
            allLevels[allLevels.Count - 1].boxes[allLevels[allLevels.Count - 1].boxes.Count - 1].movementBounds = new Rectangle(10, 615, 560, 30);
allLevels[allLevels.Count - 1].boxes[allLevels[allLevels.Count - 1].boxes.Count - 1].bounce = true;

            // The piranha layer gets velocity and hit off, but no movement bounds or bounce here.
            allLevels[allLevels.Count - 1].addBox(0, 655, 644, 15, true, false, new Vector2(-1, 0), Content.Load<Texture2D>("Levels\\pirahnas"));  // foreground
            allLevels[allLevels.Count - 1].boxes[allLevels[allLevels.Count - 1].boxes.Count - 1].hit = false;

            //Space Level
            allLevels.Add(new level(viewportRect.Width, viewportRect.Height, "Space Level", "Levels\\levelSpace"));

// Two fixed ledges, with both flags false.
allLevels[allLevels.Count-1].addBox(629, 157, 653, 15, false,false);
allLevels[allLevels.Count-1].addBox(0, 586, 630, 17, false,false);
// The rocket moves sideways without bounds or bounce being set here.
allLevels[allLevels.Count-1].addBox(100, 327, 354, 15, true, true, new Vector2(1,0), Content.Load<Texture2D>("Levels\\rocket"));
allLevels[allLevels.Count-1].addBox(752,584,170,21, true, true, new Vector2(1,0), Content.Load<Texture2D>("Levels\\meteor"));
// The meteor's bounds start at x 628, so it bounces between its bounds while moving right.
allLevels[allLevels.Count - 1].boxes[allLevels[allLevels.Count - 1].boxes.Count - 1].movementBounds = new Rectangle(628,672,590,218);
allLevels[allLevels.Count - 1].boxes[allLevels[allLevels.Count - 1].boxes.Count - 1].bounce = true;


            // City Kids
            allLevels.Add(new level(viewportRect.Width, viewportRect.Height, "CityKids", "Levels\\levelCity", "Levels\\levelCityF"));

// The city's static geometry, all with both flags false except the box at 819, 125.
allLevels[allLevels.Count-1].addBox(1137, 184, 143, 20, false, false);
allLevels[allLevels.Count-1].addBox(-1, 181, 149, 20, false,false);
allLevels[allLevels.Count-1].addBox(767, 261, 142, 117, false,false);
allLevels[allLevels.Count-1].addBox(327, 322, 134, 50, false, false);
allLevels[allLevels.Count-1].addBox(819, 125, 87, 18, true,true);
allLevels[allLevels.Count-1].addBox(462, 380, 300, 16,false,false);
allLevels[allLevels.Count-1].addBox(0, 688, 31, 26,false,false);
allLevels[allLevels.Count-1].addBox(95, 688, 1090, 24,false,false);
allLevels[allLevels.Count-1].addBox(1249, 688, 34, 20,false,false);
            allLevels[allLevels.Count - 1].addBox(70, 521, 274, 15, true, true, new Vector2(1, 0), Content.Load<Texture2D>("Levels\\cityCar1"));
            // The width is 1500 + 500 + 200 = 2200, so the bounds run from x -500 to 1700, wider
            // than the screen.
            allLevels[allLevels.Count - 1].boxes[allLevels[allLevels.Count - 1].boxes.Count - 1].movementBounds = new Rectangle(-500, 522, 1500 + 500 + 200, 28);
            // The second car gets no movement bounds of its own here.
            allLevels[allLevels.Count - 1].addBox(670, 572, 260, 15, true, true, new Vector2(1, 0), Content.Load<Texture2D>("Levels\\cityCar2"));
            allLevels[allLevels.Count - 1].addBox(0, 599, 288, 15, true, true, new Vector2(-1, 0), Content.Load<Texture2D>("Levels\\cityCar3"));
            // Spans x -400 to 1350.
            allLevels[allLevels.Count - 1].boxes[allLevels[allLevels.Count - 1].boxes.Count - 1].movementBounds = new Rectangle(-400, 601, 1750, 28);
            allLevels[allLevels.Count - 1].addBox(900, 618, 120, 15, true, true, new Vector2(-2, 0), Content.Load<Texture2D>("Levels\\cityCar4"));
            // Moves at speed 2, twice the other cars, within x 0 to 1500.
            allLevels[allLevels.Count - 1].boxes[allLevels[allLevels.Count - 1].boxes.Count - 1].movementBounds = new Rectangle(0, 561, 1500, 28);

            //Desert Storm
            allLevels.Add(new level(viewportRect.Width, viewportRect.Height, "Desert Storm", "Levels\\background6"));
            // Vector2 is a struct, so each addBox call below receives its own copy of this
            // velocity.
            Vector2 up = new Vector2(0,-1);
            // The Desert level's fixed boxes, with mixed flag arguments.
            allLevels[allLevels.Count-1].addBox(500,629,278,35);
            allLevels[allLevels.Count-1].addBox(113,609,115,84,false);
            allLevels[allLevels.Count-1].addBox(1165,651,119,57);
            allLevels[allLevels.Count-1].addBox(1047,610,123,102,false);
            allLevels[allLevels.Count-1].addBox(-5,651,123,35);
            allLevels[allLevels.Count-1].addBox(-65,590,60,35);
            allLevels[allLevels.Count-1].addBox(0,123,112,30, true, true);
            allLevels[allLevels.Count-1].addBox(0,218,188,30);
            allLevels[allLevels.Count-1].addBox(586,169,113,30, true, true);
            allLevels[allLevels.Count-1].addBox(1174,123,104,30, true, true);
            allLevels[allLevels.Count-1].addBox(1092,219,189,30);
            allLevels[allLevels.Count-1].addBox(504,259,275,30);
            // Three boxes 90 wide placed 80 apart, so neighbours overlap by 10. For example, 238 +
            // 90 = 328 passes the next box's 318.
            allLevels[allLevels.Count - 1].addBox(238, 122, 90, 30,up,blockTexture);
            allLevels[allLevels.Count - 1].addBox(318, 122, 90, 30,up,blockTexture);
            allLevels[allLevels.Count - 1].addBox(398, 122, 90, 30,up,blockTexture);

            // The same three-box row repeated lower, at y 492.
            allLevels[allLevels.Count - 1].addBox(238, 492, 90, 30,up,blockTexture);
            allLevels[allLevels.Count - 1].addBox(318, 492, 90, 30,up,blockTexture);
            allLevels[allLevels.Count - 1].addBox(398, 492, 90, 30,up,blockTexture);

            // Rows of three, placed further right.
            allLevels[allLevels.Count - 1].addBox(788, 322, 90, 30,up,blockTexture);
            allLevels[allLevels.Count - 1].addBox(868, 322, 90, 30,up,blockTexture);
            allLevels[allLevels.Count - 1].addBox(948, 322, 90, 30,up,blockTexture);

            allLevels[allLevels.Count - 1].addBox(788,688, 90, 30,up,blockTexture);
            allLevels[allLevels.Count - 1].addBox(868,688, 90, 30,up,blockTexture);
            allLevels[allLevels.Count - 1].addBox(948,688, 90, 30,up,blockTexture);

            //HoverCars
            allLevels.Add(new level(viewportRect.Width, viewportRect.Height, "HoverCars", "Levels\\levelHoverCar", "Levels\\levelHoverCarF"));
            
            // Four static boxes with the first flag true and the second false.
            allLevels[allLevels.Count - 1].addBox(845, 59, 118, 20, true, false);
            allLevels[allLevels.Count-1].addBox(221,311,119,20,true,false);
            allLevels[allLevels.Count-1].addBox(1093,311,105,20,true,false);
            allLevels[allLevels.Count-1].addBox(582,594,115,20,true,false);
            // The car is drawn at its full addBox size, but setHitBounds limits its collision to a
            // 550-wide strip.
            allLevels[allLevels.Count - 1].addBox(770, 0, 644, 15, true, false, new Vector2(-1, 0), Content.Load<Texture2D>("Levels\\hoverCar1"));
            allLevels[allLevels.Count - 1].boxes[allLevels[allLevels.Count - 1].boxes.Count - 1].setHitBounds(new Rectangle(125, 135, 550, 15));
            // The width is 484 + 200 = 684.
            allLevels[allLevels.Count - 1].addBox(0, 295, 484 + 200, 15, true, false, new Vector2(1, 0), Content.Load<Texture2D>("Levels\\hoverCar2"));
            allLevels[allLevels.Count - 1].boxes[allLevels[allLevels.Count - 1].boxes.Count - 1].setHitBounds(new Rectangle(78, 82, 585, 15));
            // The width is 124 + 480 + 40 = 644, and the hit width is 70 + 320 = 390.
            allLevels[allLevels.Count - 1].addBox(620, 255, 124 + 480 + 40, 15, true, false, new Vector2(1, 0), Content.Load<Texture2D>("Levels\\hoverCar3"));
            allLevels[allLevels.Count - 1].boxes[allLevels[allLevels.Count - 1].boxes.Count - 1].setHitBounds(new Rectangle(55, 90, 70 + 320, 15));
            // The fastest hover car, at velocity (2, 0), with a hit width of 80 + 300 = 380.
            allLevels[allLevels.Count - 1].addBox(990, 295, 684, 15, true, false, new Vector2(2, 0), Content.Load<Texture2D>("Levels\\hoverCar4"));
            allLevels[allLevels.Count - 1].boxes[allLevels[allLevels.Count - 1].boxes.Count - 1].setHitBounds(new Rectangle(60, 50, 80 + 300, 15));
            // Moves left at speed 2, with a hit width of 65 + 170 = 235.
            allLevels[allLevels.Count - 1].addBox(70, 485, 644, 15, true, false, new Vector2(-2, 0), Content.Load<Texture2D>("Levels\\hoverCar5"));
            allLevels[allLevels.Count - 1].boxes[allLevels[allLevels.Count - 1].boxes.Count - 1].setHitBounds(new Rectangle(120, 125, 65 + 170, 15));

            //CrayonBoxes
            allLevels.Add(new level(viewportRect.Width, viewportRect.Height, "CrayonBoxes", "Levels\\levelCrayonBoxes"));
            
            // Static crayon boxes, with mixed flags.
            allLevels[allLevels.Count-1].addBox(-1, 316, 143, 20, true, false);
            allLevels[allLevels.Count-1].addBox(190, 662, 135, 20, false, false);
            allLevels[allLevels.Count-1].addBox(1149, 316, 131, 20, false, false);
            allLevels[allLevels.Count-1].addBox(798, 507, 127, 20, true, false);
            allLevels[allLevels.Count-1].addBox(1039, 668, 143, 20, false, false);
            allLevels[allLevels.Count-1].addBox(356, 506, 161, 20, true, false);
            allLevels[allLevels.Count-1].addBox(263, 225, 156, 20, false, false);
            allLevels[allLevels.Count-1].addBox(867, 230, 123, 22, false, false);
            allLevels[allLevels.Count-1].addBox(582, 659, 185, 21, false, false);
            // The only moving crayon box, with a hit strip 180 wide.
            allLevels[allLevels.Count - 1].addBox(770, 175, 162, 15, true, false, new Vector2(-1,0), Content.Load<Texture2D>("Levels\\bockCrayon1"));
            allLevels[allLevels.Count - 1].boxes[allLevels[allLevels.Count - 1].boxes.Count - 1].setHitBounds(new Rectangle(9, 45, 180, 15));
            
            //Sky Level
            allLevels.Add(new level(viewportRect.Width,viewportRect.Height,"Sky Level","Levels\\background4"));

            // Shared by every Sky box below, and copied into each call because Vector2 is a
            // struct.
            Vector2 left = new Vector2(-1, 0);
            // Boxes 90 wide placed 90 apart touch end to end. This row covers x 11 to 371.
            allLevels[allLevels.Count - 1].addBox(11, 422, 90, 30, left, blockTexture);
            allLevels[allLevels.Count - 1].addBox(101, 422, 90, 30, left, blockTexture);
            allLevels[allLevels.Count - 1].addBox(191, 422, 90, 30, left, blockTexture);
            allLevels[allLevels.Count - 1].addBox(281, 422, 90, 30, left, blockTexture);

            allLevels[allLevels.Count - 1].addBox(321, 112, 90, 30, left, blockTexture);
            allLevels[allLevels.Count - 1].addBox(411, 112, 90, 30, left, blockTexture);
            allLevels[allLevels.Count - 1].addBox(501, 112, 90, 30, left, blockTexture);

            allLevels[allLevels.Count - 1].addBox(501, 692, 90, 30, left, blockTexture);
            allLevels[allLevels.Count - 1].addBox(591, 692, 90, 30, left, blockTexture);
            allLevels[allLevels.Count - 1].addBox(681,692, 90, 30, left, blockTexture);
            allLevels[allLevels.Count - 1].addBox(771,692, 90, 30, left, blockTexture);

            allLevels[allLevels.Count - 1].addBox(401, 300, 90, 30, left, blockTexture);
            allLevels[allLevels.Count - 1].addBox(491, 300, 90, 30, left, blockTexture);
            allLevels[allLevels.Count - 1].addBox(581, 300, 90, 30, left, blockTexture);
            allLevels[allLevels.Count - 1].addBox(671, 300, 90, 30, left, blockTexture);

            allLevels[allLevels.Count - 1].addBox(801, 150, 90, 30, left, blockTexture);
            allLevels[allLevels.Count - 1].addBox(891, 150, 90, 30, left, blockTexture);
            allLevels[allLevels.Count - 1].addBox(981, 150, 90, 30, left, blockTexture);

            allLevels[allLevels.Count - 1].addBox(811, 600, 90, 30, left, blockTexture);
            allLevels[allLevels.Count - 1].addBox(901, 600, 90, 30, left, blockTexture);
            allLevels[allLevels.Count - 1].addBox(991, 600, 90, 30, left, blockTexture);
            allLevels[allLevels.Count - 1].addBox(1081, 600, 90, 30, left, blockTexture);

            allLevels[allLevels.Count - 1].addBox(1081, 322, 90, 30, left, blockTexture);
            allLevels[allLevels.Count - 1].addBox(1171, 322, 90, 30, left, blockTexture);
            allLevels[allLevels.Count - 1].addBox(1261, 322, 90, 30, left, blockTexture);

            // The first box starts at -90, fully left of the screen.
            allLevels[allLevels.Count - 1].addBox(-90,112,90,30,left, blockTexture);
            allLevels[allLevels.Count - 1].addBox(0, 112, 90, 30, left, blockTexture);
            allLevels[allLevels.Count - 1].addBox(90, 112, 90, 30, left, blockTexture);
            
            //Crane
            allLevels.Add(new level(viewportRect.Width,viewportRect.Height,"Crane","Levels\\levelCrane","Levels\\levelCraneF"));
            
            // Crane geometry: two floor slabs, girders and posts.
            allLevels[allLevels.Count-1].addBox(270,624,151,60, true, false);
            allLevels[allLevels.Count-1].addBox(513,627,657,60, true, false);
            allLevels[allLevels.Count-1].addBox(506,276,395,9,false,false);
            allLevels[allLevels.Count-1].addBox(502,294,13,234,false,false);
            allLevels[allLevels.Count-1].addBox(421,300,14,229,false,false);
            allLevels[allLevels.Count-1].addBox(514,198,358,7,false,false);
            allLevels[allLevels.Count-1].addBox(395,130,70,80,false,false);
            allLevels[allLevels.Count-1].addBox(462,171,69,32, true, false);
            allLevels[allLevels.Count-1].addBox(296,178,102,110,false,false);
            allLevels[allLevels.Count-1].addBox(728,543,191,20, true,true);
            allLevels[allLevels.Count-1].addBox(860,401,142,22, true,true);
            allLevels[allLevels.Count-1].addBox(-1,402,109,15, true,true);
            allLevels[allLevels.Count-1].addBox(1167,546,125,180,false,false);
            allLevels[allLevels.Count-1].addBox(1116,401,167,17, true,true);
            // A single 3 by 12 box placed before the curve built by the loop below.
            allLevels[allLevels.Count-1].addBox(458,133,3,12,false,false);
            allLevels[allLevels.Count-1].addBox(-4,544,272,176,false,false);

            // A curved row of small blocks at x = 456 + 2i and y = 133 + i²/20. For i = 35, that
            // is x = 526 and y = 133 + 61 = 194.
            for(int i = 0; i < 36; i++)
            {
                allLevels[allLevels.Count-1].addBox(456+i*2,133+(int)(Math.Pow(i,2)/20),3,12,false);
            }
            
            //Big Balls
            allLevels.Add(new level(viewportRect.Width,viewportRect.Height,"BigBalls","Levels\\levelBigBalls"));
            // The ball is drawn and bounces between its bounds, but hit is off. The invisible
            // platform after it carries the collision.
            allLevels[allLevels.Count-1].addBox(420,20,182 * 2 - 10,15,true,true,new Vector2(0,1), Content.Load<Texture2D>("Levels\\bigBall"));
            // The ball's bounds start at its own y of 20. The ball's width is 182 * 2 - 10 = 354.
            allLevels[allLevels.Count - 1].boxes[allLevels[allLevels.Count - 1].boxes.Count - 1].movementBounds = new Rectangle(440, 20, 580, 318);
allLevels[allLevels.Count - 1].boxes[allLevels[allLevels.Count - 1].boxes.Count - 1].bounce = true;
            // With hit off, the ball does not collide.
            allLevels[allLevels.Count - 1].boxes[allLevels[allLevels.Count - 1].boxes.Count - 1].hit = false;
            
            // The width is 227 * 2 = 454. It shares the ball's X, width, height and velocity, so
            // the two move together.
            allLevels[allLevels.Count-1].addBox(449,270,227 * 2,15, true, false, new Vector2(0,1), blockThroughTexture);
            allLevels[allLevels.Count - 1].boxes[allLevels[allLevels.Count - 1].boxes.Count - 1].visible = false;
            // The bounds Y matches this platform's starting y of 270, as the ball's did with 20.
            allLevels[allLevels.Count - 1].boxes[allLevels[allLevels.Count - 1].boxes.Count - 1].movementBounds = new Rectangle(440, 270, 580, 318);
allLevels[allLevels.Count - 1].boxes[allLevels[allLevels.Count - 1].boxes.Count - 1].bounce = true;

            // Four static ledges around the moving pair.
            allLevels[allLevels.Count-1].addBox(1117,438,172,20,false,false);
            allLevels[allLevels.Count-1].addBox(-4,434,262,20,false,false);
            allLevels[allLevels.Count-1].addBox(919,488,169,20,false,false);
            allLevels[allLevels.Count-1].addBox(267,505,163,20,false,false);

// Orange Wallpaper
allLevels.Add(new level(viewportRect.Width,viewportRect.Height,"OrangeWallpaper","Levels\\levelOrangeWallpaper", "Levels\\levelOrangeWallpaperF"));

// Orange Wallpaper has only fixed boxes, with both flags false.
allLevels[allLevels.Count-1].addBox(-1,306,222,20, false,false);
allLevels[allLevels.Count-1].addBox(537,441,494,20,false,false);
allLevels[allLevels.Count-1].addBox(1174,309,110,20,false,false);
allLevels[allLevels.Count-1].addBox(343,177,518,20,false,false);
allLevels[allLevels.Count-1].addBox(187,474,253,33,false,false);
allLevels[allLevels.Count-1].addBox(-1,635,436,28,false,false);
allLevels[allLevels.Count-1].addBox(1141,512,45,208,false,false);
allLevels[allLevels.Count-1].addBox(513,209,24,432,false,false);
allLevels[allLevels.Count-1].addBox(968,634,309,28,false,false);

//Ethiopia
allLevels.Add(new level(viewportRect.Width,viewportRect.Height,"Ethiopia","Levels\\levelEthiopia", "Levels\\levelEthiopiaF"));

// The three highest Ethiopia boxes have both flags true.
allLevels[allLevels.Count-1].addBox(338,183,718,20, true,true);
allLevels[allLevels.Count-1].addBox(278,258,810,11, true,true);
allLevels[allLevels.Count-1].addBox(785,517,347,20, true,true);
allLevels[allLevels.Count-1].addBox(215,342,920,20,false,false);
allLevels[allLevels.Count-1].addBox(0,660,625,20,false,false);
allLevels[allLevels.Count-1].addBox(713,559,40,98,false,false);
allLevels[allLevels.Count-1].addBox(614,559,32,99,false,false);
allLevels[allLevels.Count-1].addBox(723,657,579,24,false,false);
allLevels[allLevels.Count-1].addBox(221,528,347,13, true,true);

//BW Whimsy
allLevels.Add(new level(viewportRect.Width,viewportRect.Height,"BW Whimsy","Levels\\background19"));

// BW Whimsy uses only the four-argument addBox form.
allLevels[allLevels.Count-1].addBox(88,260,260,20);
allLevels[allLevels.Count-1].addBox(598,198,138,16);
allLevels[allLevels.Count-1].addBox(440,260,108,14);
allLevels[allLevels.Count-1].addBox(-8,394,434,10);
allLevels[allLevels.Count-1].addBox(-4,616,384,12);
allLevels[allLevels.Count-1].addBox(206,694,344,38);
allLevels[allLevels.Count-1].addBox(518,386,140,24);
allLevels[allLevels.Count-1].addBox(812,222,190,22);
allLevels[allLevels.Count-1].addBox(632,694,168,22);
allLevels[allLevels.Count-1].addBox(786,702,126,18);
allLevels[allLevels.Count-1].addBox(1064,318,132,18);
allLevels[allLevels.Count-1].addBox(1060,436,222,16);
allLevels[allLevels.Count-1].addBox(922,634,234,12);

//Dungeon Maze
allLevels.Add(new level(viewportRect.Width,viewportRect.Height,"Dungeon Maze","Levels\\level14Dungeon"));

// Most Dungeon boxes pass a single false flag, and the two at x 570 pass true, true.
allLevels[allLevels.Count-1].addBox(0,672,270,56,false);
allLevels[allLevels.Count-1].addBox(887,673,198,100,false);
allLevels[allLevels.Count-1].addBox(367,669,400,67,false);
allLevels[allLevels.Count-1].addBox(-4,442,420,13,false);
allLevels[allLevels.Count-1].addBox(848,367,445,13,false);
allLevels[allLevels.Count-1].addBox(1074,160,225,10,false);
allLevels[allLevels.Count-1].addBox(-24,245,331,23,false);
allLevels[allLevels.Count-1].addBox(570,560,190,5,true,true);
allLevels[allLevels.Count-1].addBox(570,425,190,5,true,true);
allLevels[allLevels.Count-1].addBox(713,115,140,7,false);
allLevels[allLevels.Count-1].addBox(1174,673,111,51,false);

//Cactus Down
allLevels.Add(new level(viewportRect.Width,viewportRect.Height,"Cactus Down","Levels\\background13"));

// The floor and five pillars come first. The moving green blocks are added after them.
allLevels[allLevels.Count-1].addBox(0,620,1291,80,false);
allLevels[allLevels.Count-1].addBox(0,229,59,396,false);
allLevels[allLevels.Count-1].addBox(279,353,67,274,false);
allLevels[allLevels.Count-1].addBox(575,471,120,158,false);
allLevels[allLevels.Count-1].addBox(935,353,70,273,false);
allLevels[allLevels.Count-1].addBox(1223,226,58,400,false);
// Each green block bounces inside its own bounds, which in this case are 200 wide and 220 - 2 =
// 218 high.
allLevels[allLevels.Count - 1].addBox(60, 400, 108, 58, new Vector2(0,- 1), blockTextureGreen);
allLevels[allLevels.Count - 1].boxes[allLevels[allLevels.Count - 1].boxes.Count - 1].movementBounds = new Rectangle(-10, 269, 200, 220-2);
allLevels[allLevels.Count - 1].boxes[allLevels[allLevels.Count - 1].boxes.Count - 1].bounce = true;
allLevels[allLevels.Count-1].addBox(168,400,108,58,new Vector2(0,-1),blockTextureGreen);
allLevels[allLevels.Count - 1].boxes[allLevels[allLevels.Count - 1].boxes.Count - 1].movementBounds = new Rectangle(-10, 269, 200, 220-2);
allLevels[allLevels.Count - 1].boxes[allLevels[allLevels.Count - 1].boxes.Count - 1].bounce = true;
allLevels[allLevels.Count-1].addBox(356,490,108,58,new Vector2(0,-1),blockTextureGreen);
// The middle blocks use a shorter bounds height of 130, starting at y 390.
allLevels[allLevels.Count - 1].boxes[allLevels[allLevels.Count - 1].boxes.Count - 1].movementBounds = new Rectangle(68, 390, 200, 130);
allLevels[allLevels.Count - 1].boxes[allLevels[allLevels.Count - 1].boxes.Count - 1].bounce = true;
allLevels[allLevels.Count-1].addBox(466,490,108,58,new Vector2(0,-1),blockTextureGreen);
allLevels[allLevels.Count - 1].boxes[allLevels[allLevels.Count - 1].boxes.Count - 1].movementBounds = new Rectangle(68, 390, 200, 130);
allLevels[allLevels.Count - 1].boxes[allLevels[allLevels.Count - 1].boxes.Count - 1].bounce = true;
allLevels[allLevels.Count-1].addBox(701,490,108,58,new Vector2(0,-1),blockTextureGreen);
allLevels[allLevels.Count - 1].boxes[allLevels[allLevels.Count - 1].boxes.Count - 1].movementBounds = new Rectangle(-10, 390, 200, 130);
allLevels[allLevels.Count - 1].boxes[allLevels[allLevels.Count - 1].boxes.Count - 1].bounce = true;
allLevels[allLevels.Count-1].addBox(809,490,108,58,new Vector2(0,-1),blockTextureGreen);
allLevels[allLevels.Count - 1].boxes[allLevels[allLevels.Count - 1].boxes.Count - 1].movementBounds = new Rectangle(-10, 390, 200, 130);
allLevels[allLevels.Count - 1].boxes[allLevels[allLevels.Count - 1].boxes.Count - 1].bounce = true;
allLevels[allLevels.Count - 1].addBox(1007, 400, 108, 58, new Vector2(0,-1), blockTextureGreen);
allLevels[allLevels.Count - 1].boxes[allLevels[allLevels.Count - 1].boxes.Count - 1].movementBounds = new Rectangle(68, 269, 200, 220-2);
allLevels[allLevels.Count - 1].boxes[allLevels[allLevels.Count - 1].boxes.Count - 1].bounce = true;
allLevels[allLevels.Count-1].addBox(1115,400,108,58,new Vector2(0,-1),blockTextureGreen);
allLevels[allLevels.Count - 1].boxes[allLevels[allLevels.Count - 1].boxes.Count - 1].movementBounds = new Rectangle(68, 269, 200, 220-2);
allLevels[allLevels.Count - 1].boxes[allLevels[allLevels.Count - 1].boxes.Count - 1].bounce = true;
            // Clears goUp on every box in this level except the last one added.
            for (int i = 0; i < allLevels[allLevels.Count - 1].boxes.Count - 1; i++)
            {
                allLevels[allLevels.Count - 1].boxes[i].goUp = false;
            }
            //Tractor
            allLevels.Add(new level(viewportRect.Width,viewportRect.Height,"Tractor","Levels\\background16", "Levels\\background16F"));

            // Eight fixed boxes, all later given goUp false by the loop below.
            allLevels[allLevels.Count-1].addBox(0,626,340,100);
            allLevels[allLevels.Count-1].addBox(544,623,183,100);
            allLevels[allLevels.Count-1].addBox(899,627,388,100);
            allLevels[allLevels.Count-1].addBox(291,157,647,95);
            allLevels[allLevels.Count-1].addBox(289,370,282,74);
            allLevels[allLevels.Count-1].addBox(711,370,230,77);
            allLevels[allLevels.Count-1].addBox(1119,339,168,52);
            allLevels[allLevels.Count-1].addBox(0,339,161,48);

            // Clears goUp on every box in the Tractor level.
            for (int i = 0; i < allLevels[allLevels.Count - 1].boxes.Count; i++)
            {
                allLevels[allLevels.Count - 1].boxes[i].goUp = false;
            }
            //Winter Wonderland
            allLevels.Add(new level(viewportRect.Width,viewportRect.Height,"Winter Wonderland","Levels\\background8"));

// Winter Wonderland's boxes use only the four-argument form.
allLevels[allLevels.Count-1].addBox(202,130,148,20);
allLevels[allLevels.Count-1].addBox(0,494,156,20);
allLevels[allLevels.Count-1].addBox(440,606,127,20);
allLevels[allLevels.Count-1].addBox(0,208,463,20);
allLevels[allLevels.Count-1].addBox(554,209,457,20);
allLevels[allLevels.Count-1].addBox(0,697,212,20);
allLevels[allLevels.Count-1].addBox(865,616,422,20);
allLevels[allLevels.Count-1].addBox(313,698,409,28);
allLevels[allLevels.Count-1].addBox(1097,209,188,22);
allLevels[allLevels.Count-1].addBox(856,132,106,21);
allLevels[allLevels.Count-1].addBox(1038,498,244,20);

//Haloweeny
allLevels.Add(new level(viewportRect.Width,viewportRect.Height,"Haloweeny","Levels\\background3"));

// Haloweeny's boxes, three of them with the flag false.
allLevels[allLevels.Count-1].addBox(-3,175,548,18);
allLevels[allLevels.Count-1].addBox(666,145,293,20);
allLevels[allLevels.Count-1].addBox(-8,355,300,15);
allLevels[allLevels.Count-1].addBox(1147,358,137,20);
allLevels[allLevels.Count-1].addBox(631,507,245,20);
allLevels[allLevels.Count-1].addBox(237,501,219,20);
allLevels[allLevels.Count-1].addBox(90,619,206,104,false);
allLevels[allLevels.Count-1].addBox(426,618,266,36);
allLevels[allLevels.Count-1].addBox(1044,680,237,27);
allLevels[allLevels.Count-1].addBox(0,680,97,20);
allLevels[allLevels.Count-1].addBox(1072,176,210,22);
allLevels[allLevels.Count-1].addBox(1052,439,206,19);
allLevels[allLevels.Count-1].addBox(841,619,206,108,false);
allLevels[allLevels.Count-1].addBox(1179,374,103,65,false);

//up n down
allLevels.Add(new level(viewportRect.Width,viewportRect.Height,"up n down","Levels\\background11"));

// Four columns 320 px wide, each split into boxes of 106 + 108 + 106 = 320 px, in rows at y 250
// and 610. Even columns get (0, -1) and odd columns get (0, 1), so neighbouring columns move in
// opposite directions.
for(int i = 0;i < 4;i++)
{
	for(int j = 0; j < 2; j++)
	{
		// Example: for i = 1, the three boxes sit at x 320, 426 and 534, and the velocity is (0,
		// -1 + 2) = (0, 1), so they move down.
		allLevels[allLevels.Count-1].addBox(i * 320, 250 + 360 * j,106,24,new Vector2(0,-1 + 2 * (i%2)), blockTexture);
		// The j loop repeats each column at y 250 and 250 + 360 = 610.
		allLevels[allLevels.Count-1].addBox(106 + i * 320, 250 + 360 * j,108,24,new Vector2(0,-1 + 2 * (i%2)), blockTexture);
		allLevels[allLevels.Count-1].addBox(214 + i * 320, 250 + 360 * j,106,24,new Vector2(0,-1 + 2 * (i%2)), blockTexture);
	}
}


            //Pillars Of Autumn
            allLevels.Add(new level(viewportRect.Width, viewportRect.Height, "Pillars of Autumn", "Levels\\background5"));

// Three columns of ledges, each ledge about 150 pixels above the next.
allLevels[allLevels.Count-1].addBox(475,69,313,10);
allLevels[allLevels.Count-1].addBox(47,118,301,10);
allLevels[allLevels.Count-1].addBox(927,120,301,10);
allLevels[allLevels.Count-1].addBox(475,222,309,10);
allLevels[allLevels.Count-1].addBox(48,270,296,10);
allLevels[allLevels.Count-1].addBox(929,271,299,10);
allLevels[allLevels.Count-1].addBox(476,371,308,10);
allLevels[allLevels.Count-1].addBox(47,422,299,10);
allLevels[allLevels.Count-1].addBox(928,421,304,10);
allLevels[allLevels.Count-1].addBox(474,519,315,10);
allLevels[allLevels.Count-1].addBox(49,569,296,10);
allLevels[allLevels.Count-1].addBox(931,569,300,10);
// These two start at y 860 and 810, below the 720-pixel screen height.
allLevels[allLevels.Count-1].addBox(55,860,390,10);
allLevels[allLevels.Count-1].addBox(975,810,390,10);
allLevels[allLevels.Count-1].addBox(0,650,71,27);
allLevels[allLevels.Count-1].addBox(779,652,149,22);
allLevels[allLevels.Count-1].addBox(1213,653,68,23);
allLevels[allLevels.Count-1].addBox(335,651,150,26);

//CTF
allLevels.Add(new level(viewportRect.Width,viewportRect.Height,"CTF","Levels\\background9"));

// The CTF boxes are mirrored left and right, and the inner ones have both flags true.
allLevels[allLevels.Count-1].addBox(785,109,222,20);
allLevels[allLevels.Count-1].addBox(177,111,290,20);
allLevels[allLevels.Count-1].addBox(0,437,799,20, true,true);
allLevels[allLevels.Count-1].addBox(426,234,448,20, true,true);
allLevels[allLevels.Count-1].addBox(0,545,249,20, true,true);
allLevels[allLevels.Count-1].addBox(551,546,250,20, true,true);
allLevels[allLevels.Count-1].addBox(0,230,205,20, true,true);
allLevels[allLevels.Count-1].addBox(1083,228,203,17, true,true);
allLevels[allLevels.Count-1].addBox(969,438,311,20, true,true);
allLevels[allLevels.Count-1].addBox(1050,544,232,17, true,true);
allLevels[allLevels.Count-1].addBox(939,634,342,22);
allLevels[allLevels.Count-1].addBox(0,634,800,20);

//GreenBox
allLevels.Add(new level(viewportRect.Width,viewportRect.Height,"GreenBox","Levels\\levelGreenArt"));

// Two green boxes moving up, both loading the same asset, which the content cache returns as one
// texture.
allLevels[allLevels.Count - 1].addBox(542, 427, 205, 15, true, false, new Vector2(0, -1), Content.Load<Texture2D>("Levels\\greenBox"));
allLevels[allLevels.Count-1].addBox(542,47,205,15,true,false,new Vector2(0,-1), Content.Load<Texture2D>("Levels\\greenBox"));

allLevels[allLevels.Count-1].addBox(1040,193,10,132,false,false);
allLevels[allLevels.Count-1].addBox(1050,193,20,132,false,false);
allLevels[allLevels.Count-1].addBox(1070,193,207,132,false,false);
allLevels[allLevels.Count-1].addBox(60,194,206,133,false,false);
allLevels[allLevels.Count-1].addBox(30,194,30,133,false,false);
allLevels[allLevels.Count-1].addBox(0,194,30,133,false,false);
allLevels[allLevels.Count-1].addBox(761,318,293,147,false,false);
allLevels[allLevels.Count-1].addBox(235,318,305,159,false,false);
allLevels[allLevels.Count-1].addBox(989,467,89,176,false,false);
allLevels[allLevels.Count-1].addBox(235,476,100,161,false,false);
// A 249-wide box at 244 is followed by five 50-wide boxes covering the same span, 244 to 494.
allLevels[allLevels.Count-1].addBox(244,642,249,80,false,false);
allLevels[allLevels.Count-1].addBox(244,642,50,80,false,false);
allLevels[allLevels.Count-1].addBox(294,642,50,80,false,false);
allLevels[allLevels.Count-1].addBox(344,642,50,80,false,false);
allLevels[allLevels.Count-1].addBox(394,642,50,80,false,false);
allLevels[allLevels.Count-1].addBox(444,642,50,80,false,false);
// Like the left side, a wide box followed by five 50-wide boxes from 876 to 1126.
allLevels[allLevels.Count-1].addBox(826,646,251,87,false,false);
allLevels[allLevels.Count-1].addBox(876,646,50,87,false,false);
allLevels[allLevels.Count-1].addBox(926,646,50,87,false,false);
allLevels[allLevels.Count-1].addBox(976,646,50,87,false,false);
allLevels[allLevels.Count-1].addBox(1026,646,50,87,false,false);
allLevels[allLevels.Count-1].addBox(1076,646,50,87,false,false);



//SailBoat
allLevels.Add(new level(viewportRect.Width,viewportRect.Height,"SailBoat","Levels\\levelSailBoat"));

// The sailboat only shows and moves; hit is off. The invisible platform that follows it provides
// the collision.
allLevels[allLevels.Count-1].addBox(210,463,354,15,false,false,new Vector2(1,0), Content.Load<Texture2D>("Levels\\sailBoat"));
// Both boats share these bounds, and each is followed by its own invisible rider.
allLevels[allLevels.Count-1].boxes[allLevels[allLevels.Count-1].boxes.Count-1].movementBounds = new Rectangle(208,510,560,318);
allLevels[allLevels.Count-1].boxes[allLevels[allLevels.Count-1].boxes.Count-1].bounce = true;
allLevels[allLevels.Count-1].boxes[allLevels[allLevels.Count-1].boxes.Count-1].hit = false;

// The rider moves with the same velocity as the boat and has its own bounds starting at y 580.
allLevels[allLevels.Count-1].addBox(219,675,210,15,false,false,new Vector2(1,0), blockThroughTexture);
allLevels[allLevels.Count-1].boxes[allLevels[allLevels.Count-1].boxes.Count-1].visible = false;
allLevels[allLevels.Count-1].boxes[allLevels[allLevels.Count-1].boxes.Count-1].movementBounds = new Rectangle(213,580,560,318);
allLevels[allLevels.Count-1].boxes[allLevels[allLevels.Count-1].boxes.Count-1].bounce = true;

// The second boat repeats the first boat's settings at a different starting x.
allLevels[allLevels.Count-1].addBox(570,465,354,15,false,false,new Vector2(1,0), Content.Load<Texture2D>("Levels\\sailBoat"));
allLevels[allLevels.Count-1].boxes[allLevels[allLevels.Count-1].boxes.Count-1].movementBounds = new Rectangle(208,510,560,318);
allLevels[allLevels.Count-1].boxes[allLevels[allLevels.Count-1].boxes.Count-1].bounce = true;
allLevels[allLevels.Count-1].boxes[allLevels[allLevels.Count-1].boxes.Count-1].hit = false;

allLevels[allLevels.Count-1].addBox(579,677,210,15,false,false,new Vector2(1,0), blockThroughTexture);
allLevels[allLevels.Count-1].boxes[allLevels[allLevels.Count-1].boxes.Count-1].visible = false;
allLevels[allLevels.Count-1].boxes[allLevels[allLevels.Count-1].boxes.Count-1].movementBounds = new Rectangle(213,580,560,318);
allLevels[allLevels.Count-1].boxes[allLevels[allLevels.Count-1].boxes.Count-1].bounce = true;

// The fixed ledges, added after the moving boats.
allLevels[allLevels.Count-1].addBox(406,132,874,20,true,false);
allLevels[allLevels.Count-1].addBox(0,677,223,20,true,false);
allLevels[allLevels.Count-1].addBox(1054,677,222,14,true,false);
            
//?Random Level?
allLevels.Add(new level(viewportRect.Width,viewportRect.Height,"?Random Level?","Levels\\background7"));
// boxNum indexes this level's own box list, which starts empty, so it matches the index of each
// box just added.
int boxNum = 0;
// Hard-coded because viewportRect is still empty while LoadLevels runs.
int screenWidth = 1280;
// 4 * 1280 / 90 = 56 slots in integer maths, with 1280 / 90 = 14 per row. Slot i sits in column i
// % 14 and row i / 14, at y = 120, 300, 480 or 660.
for(int i = 0; i < 4*screenWidth/90; i++)
{
    // The roll runs from 0 to 18. When it is not a multiple of 5, a pair of boxes fills two slots.
    // A multiple of 5 (0, 5, 10, 15) leaves two slots empty.
    int roll = RandomClass.Next(19);
    if(roll % 5 != 0)
    {
        // Example: for i = 16, the column is 2 and the row 1, so the first box sits at x 190, y
        // 300 and the second at x 280.
        allLevels[allLevels.Count-1].addBox((i%(screenWidth/90))*90+10,(i/(screenWidth/90))*180+120,90,30,new Vector2(0,0), blockTexture);
        // Each goUp is cleared right after its box is added, using boxNum as the index.
        allLevels[allLevels.Count-1].boxes[boxNum].goUp = false;
        // With the for loop's own increment and the i++ in each branch, i takes only even values 0
        // to 54. That gives 28 pair positions.
        boxNum++;
        allLevels[allLevels.Count-1].addBox((i%(screenWidth/90))*90+10+90,(i/(screenWidth/90))*180+120,90,30,new Vector2(0,0), blockTexture);
        allLevels[allLevels.Count-1].boxes[boxNum].goUp = false;
        // The pair used two slots, so the extra increment keeps the next pair from overlapping.
        i++;
        // Rolls 6, 12 and 18 turn the pair into pass-through boxes with goDown set. Roll 0 never
        // gets here because it takes the empty branch.
        if(roll % 6 == 0)
        {
            // boxNum - 1 is the pair's first box and boxNum the second, because the increment for
            // the second box has not happened yet.
            allLevels[allLevels.Count-1].boxes[boxNum-1].goDown = true;
            allLevels[allLevels.Count-1].boxes[boxNum-1].texture = blockThroughTexture;
            allLevels[allLevels.Count-1].boxes[boxNum].goDown = true;
            allLevels[allLevels.Count-1].boxes[boxNum].texture = blockThroughTexture; 
        }
        // After this, boxNum equals the level's box count again, ready for the next pair.
        boxNum++;
    }
    else
    {
        // The empty branch also skips two slots, so pairs stay aligned to even columns.
        i++;
    }
}
// A fixed block hanging half off the right edge, placed after the random grid.
allLevels[allLevels.Count-1].addBox(screenWidth-45,475,90,30,new Vector2(0,0), blockTexture);
            // Textures are loaded only after every level is defined.
            for (int i = 0; i < allLevels.Count; i++)
            {
                // Each level loads its own textures from the paths it was given.
                allLevels[i].loadContent(Content);
            }
            // The default level is the last one added, which is the random layout. That layout is
            // built once per run.
            currentLevel = allLevels[allLevels.Count - 1];
        }
    }
}
