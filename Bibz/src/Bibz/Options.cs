/*
 * Holds the game's settings and movement physics, loads and saves them along with per-gamer player
 * statistics through the storage device in Global, writes level-editor layouts, and prepares the
 * player list before a match. Persistent settings live in the Optns struct and player progress in
 * PlayerData, both serialized as XML. load clears and then sets Global.failedGameLoad and
 * Global.failedPlayerLoad, and save reads those flags, so an empty or failed load keeps the
 * matching file from being written. applyOptions sets the number of CPU players, gives each CPU an
 * outfit and a team, and ends with applyPlayerTraits, which copies speed, jump and gravity onto
 * the players.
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
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Media;
using EasyStorage;
using System.Xml.Linq;
using System.Xml.Serialization;
using System.IO;

namespace Bibz
{
    public class Options
    {
        //options
        public enum gameTypes { FreeForAll, Team, Race, Zombie };
        public static gameTypes testGameType;
        public int speed, jump;
        public double gravity;
        //General 
        public int numberOfGameTypes = 5;
        /// <summary>
        /// Display names added by the constructor in enum order, so position n names the gameTypes
        /// value at position n.
        /// </summary>
        public List<String> gameTypeS;
        public string[] difficultyS;

        //Saved values.
        public struct Optns
        {
            /// <summary>
            /// These fields make up the options XML file; XmlSerializer matches elements by field
            /// name, so a renamed field is not read back from an older file and keeps its default.
            /// </summary>
            public gameTypes gameType;
            public bool crates;
            public int cpu;
            public int difficulty;
            public int questionDifficulty;
            public bool musicOn;
            public Rectangle safeViewRectangle;
            public float safeViewScale;
            public bool unlockFacebook1;
            public bool unlockContributor;
            public bool unlockDonation;
            public bool unlockExtra;
        }

        public Options.Optns optionData;

        //user data
        public struct PlayerData
        {
            /// <summary>
            /// Saved only for the first player, to a file whose name ends in the gamer tag; save
            /// refreshes the preferred fields from the current outfit just before each write.
            /// </summary>
            public string name;
            public int gamesPlayed, ffaWon, hardFFAWon, teamWon, zombieWon, raceWon, doubleMedals, tripleMedals, sprees, squishes, deaths;
            public int correctQuestions, questionAttempts, preferredCharacter, preferredFace, preferredBody, preferredFeet;
        }

        public Options()
        {
            difficultyS = new string[3];
            difficultyS[0] = "easy";
            difficultyS[1] = "medium";
            difficultyS[2] = "hard";
            optionData.crates = true;
            optionData.cpu = 1;
            optionData.difficulty = 0;
            optionData.questionDifficulty = 0;
            optionData.musicOn = true;
            // Default safe area: 1024x576 inset by 128 and 72 pixels, which centres it on a
            // 1280x720 screen (128+1024+128 = 1280, 72+576+72 = 720).
            optionData.safeViewRectangle = new Rectangle(128, 72, 1024, 576);
            speed = 4;
            jump = 15;
            gravity = .8;
            optionData.gameType = Options.gameTypes.FreeForAll;
            gameTypeS = new List<String>();
            gameTypeS.Add("Free-For-All");
            gameTypeS.Add("Team Fight");
            gameTypeS.Add("Race");
            gameTypeS.Add("Zombies");
        }

        public void load(Player player1, string gamerTag, Menu menu, List<level> allLevels)
        {
            // Both failure flags are cleared at the start of every load; save checks them to
            // decide whether each file may be written.
            Global.failedGameLoad = false;
            Global.failedPlayerLoad = false;
            // Without a storage device nothing is read; the else branch only refreshes
            // achievements, and the team change below is skipped.
            if (Global.SaveDevice != null)
            {
                #region options load

                if (Global.SaveDevice.FileExists(Global.containerName, Global.fileName_options))
                {
                    Global.SaveDevice.Load(
                            Global.containerName,
                            Global.fileName_options,
                            delegate(Stream stream)
                            {
                                XmlSerializer serializer = new XmlSerializer(typeof(Optns));

                                if (stream.Length > 0)
                                {
                                    optionData = (Optns)serializer.Deserialize(stream);
                                    // unlockExtra is forced off after every read that has data,
                                    // whatever the file held.
                                    optionData.unlockExtra = false;
                                }
                                else
                                {
                                    // An empty options file counts as a failed load, which makes
                                    // save skip the options file. Only the safe area is reset; the
                                    // other options keep their current values.
                                    Global.failedGameLoad = true;
                                    optionData.safeViewRectangle = new Rectangle(128, 72, 1024, 576);
                                }
                            });
                }
                #endregion

                #region player load

                if (Global.SaveDevice.FileExists(Global.containerName, Global.fileName_player + gamerTag))
                {
                    Global.SaveDevice.Load(
                        Global.containerName,
                        Global.fileName_player + gamerTag,
                        delegate(Stream stream)
                        {
                            // Any exception while reading or applying the player file sets
                            // failedPlayerLoad, so save will not write player data afterwards.
                            // Steps finished before the throw stay applied.
                            try
                            {
                                XmlSerializer serializer = new XmlSerializer(typeof(PlayerData));
                                player1.playerData = (PlayerData)serializer.Deserialize(stream);
                                
                                player1.updateAchievments(this, menu, allLevels);
                                player1.outfitInt = player1.playerData.preferredCharacter;
                                player1.spriteInt = player1.playerData.preferredCharacter;
                                // The modulo keeps a stored index inside the current outfit list;
                                // for example, preferredCharacter 7 with 5 outfits picks outfit 2,
                                // while outfitInt and spriteInt keep the raw 7.
                                player1.outfit = menu.allOutfits[player1.outfitInt % menu.allOutfits.Count];
                                // Each accessory index is wrapped by the size of its own list; a
                                // list with no entries makes the modulo throw, which lands in the
                                // catch below.
                                player1.outfit.selectedAccessory[0] = player1.playerData.preferredFace % player1.outfit.accessories[0].Count;
                                player1.outfit.selectedAccessory[1] = player1.playerData.preferredBody % player1.outfit.accessories[1].Count;
                                player1.outfit.selectedAccessory[2] = player1.playerData.preferredFeet % player1.outfit.accessories[2].Count;
                            }
                            catch
                            {
                                Global.failedPlayerLoad = true;
                            }
                        });
                }
                #endregion

                if (optionData.gameType == gameTypes.Team)
                {
                    // In team mode each load moves the player to the other team: team%2+1 turns 0
                    // or 2 into 1 and 1 into 2. Math.Max lifts results below 1, so a team of -1
                    // gives -1+1 = 0 and becomes 1.
                    player1.team = player1.team % 2 + 1;
                    player1.team = Math.Max(1, player1.team);
                    // Team 1 gets a reddish tint and team 2 a bluish one.
                    if (player1.team == 1)
                    {
                        player1.tint = new Color(245, 160, 160);
                    }
                    else
                    {
                        player1.tint = new Color(120, 125, 215);
                    }
                }
            }
            else
            {
                player1.updateAchievments(this, menu, allLevels);
            }

            // The physics values go back to their defaults at the end of every load, whichever
            // branch ran.
            speed = 4;
            jump = 15;
            gravity = .8;
        }

        public void save(List<Player> players, string gamerTag)
        {
            // Nothing is written in trial mode.
            if (Guide.IsTrialMode)
                return;

            if (Global.SaveDevice != null && Global.SaveDevice.IsReady)
            {

                #region options save

                if (!Global.failedGameLoad)
                {
                    Global.SaveDevice.SaveAsync(
                    Global.containerName,
                    Global.fileName_options,
                    delegate(Stream stream)
                    {
                        XmlSerializer serializer = new XmlSerializer(typeof(Optns));
                        serializer.Serialize(stream, optionData);
                    });
                }
                #endregion

                #region player save

                // Only the first player's record is saved, and only when a gamer tag gives the
                // file a name.
                if (!Global.failedPlayerLoad && players.Count > 0 && gamerTag != "")
                {
                    Global.SaveDevice.SaveAsync(
                    Global.containerName,
                    Global.fileName_player + gamerTag,
                    delegate(Stream stream)
                    {
                        XmlSerializer serializer = new XmlSerializer(typeof(PlayerData));
                        // These reads happen when the storage call runs the delegate, so they
                        // capture the player's outfit at write time, not at the moment save was
                        // called.
                        players[0].playerData.preferredCharacter = players[0].spriteInt;
                        players[0].playerData.preferredFace = players[0].outfit.selectedAccessory[0];
                        players[0].playerData.preferredBody = players[0].outfit.selectedAccessory[1];
                        players[0].playerData.preferredFeet = players[0].outfit.selectedAccessory[2];
                        serializer.Serialize(stream, players[0].playerData);
                    });
                }

                #endregion
            }
        }

        //Level editor xml.
        public struct LevelXML
        {           
            /// <summary>
            /// Holds the levelNum passed to saveLevel.
            /// </summary>
            public int levelImg;
            /// <summary>
            /// One entry per box, each stored as a line of C# call text rather than as separate
            /// numbers.
            /// </summary>
            public List<string> boxes;
        }

        public void saveLevel(level lvlsv, int levelNum)
        {
            if (Global.SaveDevice != null && Global.SaveDevice.IsReady)
            {
                // The file name is the level-file prefix plus the level's name, so two levels with
                // the same name write to the same file.
                Global.SaveDevice.SaveAsync(
                Global.containerName,
                Global.fileName_Level + lvlsv.name,
                delegate(Stream stream)
                {
                    LevelXML tmpXML = new LevelXML();
                    tmpXML.boxes = new List<string>();
                    for (int i = 0; i < lvlsv.boxes.Count; i++)
                    {
                        // Example: a box at (10, 20), 30 wide and 40 high, with goUp true and
                        // goDown false, becomes "allLevels[allLevels.Count-1].addBox(10,20,30 , 40
                        // , true,  false);". The booleans are lowercased so they read as C#
                        // literals.
                        tmpXML.boxes.Add("allLevels[allLevels.Count-1].addBox(" + lvlsv.boxes[i].bounds.X.ToString() + "," + lvlsv.boxes[i].bounds.Y.ToString() + "," + lvlsv.boxes[i].bounds.Width.ToString() + " , " + lvlsv.boxes[i].bounds.Height.ToString() + " , " + lvlsv.boxes[i].goUp.ToString().ToLower() + ",  " + lvlsv.boxes[i].goDown.ToString().ToLower() + ");");
                    }
                    tmpXML.levelImg = levelNum;
                    XmlSerializer serializer = new XmlSerializer(typeof(LevelXML));
                    serializer.Serialize(stream, tmpXML);
                });
            }
        }

        public void applyOptions(List<Player> pl, List<Texture2D> medalTexture, Texture2D ch, Random randClass, Rectangle vr, List<Outfit> allOutfits)
        {
            #region cpu store
            {
                int totalCPU = 0;
                // Balance of the human players: +1 for each on team 1 and -1 for each on team 2,
                // so 0 means even and a negative value means team 2 has more.
                int teamNo = 0;
                for (int i = 0; i < pl.Count; i++)
                {
                    if (pl[i].CPU)
                    {
                        totalCPU++;
                    }
                    else
                    {
                        if (pl[i].team == 1)
                        {
                            teamNo++;
                        }
                        if (pl[i].team == 2)
                        {
                            teamNo--;
                        }
                    }
                }

                if (totalCPU < optionData.cpu) // We need more cpu friends!
                {
                    for (int i = 0; i < optionData.cpu - totalCPU; i++)
                    {
                        // New CPU players go on the end of the list, each starting with the first
                        // outfit.
                        pl.Add(new Player(medalTexture, ch, vr, -1, allOutfits[0]));
                        pl[pl.Count - 1].CPU = true;
                    }

                }
                else
                {
                    for (int i = 0; i < totalCPU - optionData.cpu; i++)
                    {
                        // Surplus CPU players are taken off the end of the list, which relies on
                        // CPU entries having been appended after the humans, as the branch above
                        // does.
                        pl.RemoveAt(pl.Count - 1);
                    }
                }

                //Locate all cpu and change sprites
                for (int j = 0; j < pl.Count; j++)
                {
                    if (pl[j].CPU)
                    {
                        // z starts at outfit 0. Whenever another player already uses z, it moves
                        // to the next outfit (wrapping around) and the scan restarts by setting i
                        // to -1. For example, with humans on sprites 0 and 1, z goes 0, 1, then 2,
                        // which is free. After five moves only clashes with human players count,
                        // so CPUs may end up sharing an outfit.
                        int cpuChecks = 0;
                        int z = 0;
                        for (int i = 0; i < pl.Count; i++)
                        {
                            if (cpuChecks < 5)
                            {
                                if (z == pl[i].spriteInt && i != j)
                                {
                                    z = (z + 1) % allOutfits.Count;
                                    i = -1;
                                    cpuChecks++;
                                }
                            }
                            else
                            {
                                if (z == pl[i].spriteInt && i != j && !pl[i].CPU)
                                {
                                    z = (z + 1) % allOutfits.Count;
                                    i = -1;
                                    cpuChecks++;
                                }
                            }
                        }
                        pl[j].spriteInt = z;
                    }
                }
                //Now they need options. 

                for (int j = 0; j < pl.Count; j++)
                {
                    if (pl[j].CPU)
                    {
                        // Each CPU joins the side that is currently smaller and moves teamNo
                        // toward zero; ties go to team 2. Example: one human on team 1 gives
                        // teamNo 1, so the first CPU joins team 2 (0), the second also joins team
                        // 2 (-1), and the third joins team 1 (0).
                        if (teamNo < 0)
                        {
                            pl[j].team = 1;
                            teamNo++;
                        }
                        else
                        {
                            pl[j].team = 2;
                            teamNo--;
                        }
                    }
                }

                // In Zombie mode the teams set above are replaced, and everyone is put on team 1.
                applyPlayerTraits(pl, randClass);
            }
            #endregion
        }

        /// <summary>
        /// Applies only the physics and zombie setup; the player count, sprites and teams stay as
        /// they are.
        /// </summary>
        public void applyOptions(List<Player> pl, Random randClass)
        {
            applyPlayerTraits(pl, randClass);
        }

        private void applyPlayerTraits(List<Player> pl, Random randClass)
        {
            if (optionData.gameType == gameTypes.Zombie)
            {
                // Picks the first zombie: Next(99) gives 0 to 98 and the modulo maps that into the
                // list, so 57 with 4 players selects index 1. The list must not be empty, since a
                // count of zero makes the modulo throw.
                int ran = (randClass.Next(99) % pl.Count);

                for (int i = 0; i < pl.Count; i++)
                {
                    pl[i].playerSpeed = speed;
                    pl[i].jumpHeight = jump;
                    pl[i].gravity = gravity;
                    // Every player is first reset to a human on team 1, so zombies from an earlier
                    // round do not carry over.
                    pl[i].zombie = false;
                    pl[i].team = 1;

                    if (i == ran)
                    {
                        // makeZombie runs after this player's shared values are set, so whatever
                        // it changes is not overwritten in this loop.
                        pl[i].makeZombie();
                    }
                }
            }
            else
            {
                for (int i = 0; i < pl.Count; i++)
                {
                    // Outside Zombie mode only the physics values are copied; zombie state and
                    // teams are left alone.
                    pl[i].playerSpeed = speed;
                    pl[i].jumpHeight = jump;
                    pl[i].gravity = gravity;
                }
            }

        }
    }
}
