/*
 * Exercises the game's rules through xUnit facts: moving level boxes, combo-box entries, player
 * collisions and stomps, death, round end, crates, power-ups, option application, game-over
 * scoring, achievements and respawn placement. Facts that need only plain objects build them
 * directly. Facts that need a graphics device, content, menu or players run their body inside
 * Harness.Run, which hands over a harness exposing the game, menu, options, players and levels.
 * Several facts wrap the arrange-and-act steps in a local lambda, so each case starts from fresh
 * objects and differs only in game type or one setup action. The expected numbers are tied to
 * exact speeds, thresholds and positions in the game code, so changing one of those changes the
 * matching assertion.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using StorageLibraryUI;
using Xunit;

namespace Bibz.Tests
{
    /// <summary>The rules the jobs rest on.</summary>
    public class RulesTests
    {
        /// <summary>
        /// Screen bounds of 1280 by 720, passed as the screen to box shifting, combo boxes, crates
        /// and option application.
        /// </summary>
        static readonly Rectangle screen = new Rectangle(0, 0, 1280, 720);

        [Fact]
        public void MovingBoxesBounceOrWrapAtTheirBoundsStillOnesStayAndLevelDelaySlowsThem()
        {
            level l = new level(1280, 720, "test", "bg");
            l.addBox(0, 0, 10, 10);
            l.addBox(100, 50, 10, 10);
            l.addBox(100, 50, 10, 10);
            // boxes keeps insertion order, so index 0 is the first box added.
            box still = l.boxes[0], bouncer = l.boxes[1], wrapper = l.boxes[2];
            bouncer.move = new Vector2(5, 0);
            bouncer.bounce = true;
            // The bouncer may travel between X 90 and X 110, the bounds' left edge plus its width.
            bouncer.movementBounds = new Rectangle(90, 0, 20, 100);
            wrapper.move = new Vector2(0, -30);
            wrapper.movementBounds = new Rectangle(0, 0, 100, 100);
            // Two shifts move the bouncer 100→105→110, reaching the right edge. The wrapper goes
            // 50→20→-10, leaves the top of its bounds and comes back at Y 100, the bottom of its
            // 0–100 range.
            l.shift(screen);
            l.shift(screen);
            Assert.Equal(new Point(110, 50), bouncer.bounds.Location);
            Assert.Equal(100, wrapper.bounds.Y);
            // At X 110 the bouncer is at the edge, so this shift flips move to -5 instead of
            // moving it. The wrapper goes on 100→70, and the box with no move stays put.
            l.shift(screen);
            Assert.Equal(110, bouncer.bounds.X);
            Assert.Equal(-5, bouncer.move.X);
            Assert.Equal(70, wrapper.bounds.Y);
            Assert.Equal(new Rectangle(0, 0, 10, 10), still.bounds);
            // With levelDelay 3 the next two shifts leave the bouncer at 110, and the third moves
            // it by its reversed speed to 105.
            l.levelDelay = 3;
            l.shift(screen);
            l.shift(screen);
            Assert.Equal(110, bouncer.bounds.X);
            l.shift(screen);
            Assert.Equal(105, bouncer.bounds.X);
        }

        [Fact]
        public void ComboBoxEntriesTakeTheirOwnSlotsTurnOnceUntilChangedIsClearedAndWrapOnlyAtTheTop()
        {
            // Each of the three entries gets the slot equal to its index.
            comboBox c = new comboBox(screen, screen, new List<string> { "a", "b", "c" }, new Rectangle(0, 0, 60, 60), "t", 0);
            Assert.Equal(new[] { 0, 1, 2 }, c.content.Select(i => i.position));
            // The first call turns every slot up by one, with 2 becoming 3 and wrapping to 0. The
            // second call does nothing because changed is still set from the first.
            c.direction(1);
            c.direction(1);
            Assert.Equal(new[] { 1, 2, 0 }, c.content.Select(i => i.position));
            // Clearing changed lets the box turn again, and direction(0) is no turn, so it must
            // leave the flag clear.
            c.changed = false;
            c.direction(0);
            Assert.False(c.changed);
            // Turning down gives 1→0, 2→1 and 0→-1, so the bottom does not wrap.
            c.direction(-1);
            Assert.Equal(new[] { 0, 1, -1 }, c.content.Select(i => i.position));
        }

        [Fact]
        public void AComboEntryHoldingTheGamertagIsCentredLikeAnyOther()
        {
            // The same item is rendered with no profile and with a profile whose gamertag equals
            // the entry text. The pixels must be identical, so the gamertag case gets no different
            // placement.
            Harness.Run(h =>
            {
                GraphicsDevice device = h.Game.GraphicsDevice;
                SpriteBatch batch = new SpriteBatch(device);
                SpriteFont font = h.Game.Content.Load<SpriteFont>("Fonts\\GameFont");
                comboItem item = new comboItem(new Rectangle(300, 100, 60, 60), "Gamertag Tester", 0);
                Func<GamerProfile, Color[]> render = profile =>
                {
                    // A fresh target per render, cleared to white, keeps the two frames
                    // independent.
                    RenderTarget2D target = new RenderTarget2D(device, 600, 300);
                    device.SetRenderTarget(target);
                    device.Clear(Color.White);
                    batch.Begin();
                    item.draw(batch, 1, font, profile);
                    batch.End();
                    // The target is unbound before its pixels are read back.
                    device.SetRenderTarget(null);
                    Color[] pixels = new Color[600 * 300];
                    target.GetData(pixels);
                    return pixels;
                };
                Assert.True(render(null).SequenceEqual(render(new GamerProfile { Gamertag = "Gamertag Tester" })));
            });
        }

        [Fact]
        public void CollisionsReportTheSideThatWasHit()
        {
            Harness.Run(h =>
            {
                // The assertions below take the player to span X 100 to 150 and Y 100 to 180.
                Player a = h.NewPlayer(100, 100);
                Assert.Equal(new Point(50, 80), new Point(a.width, a.height));
                // Side codes are 1 bottom, 4 top, 2 right, 3 left and 0 none. Y 178 reaches 2 px
                // above the feet, Y 80 with height 22 reaches 2 px below the head, X 140 covers
                // the right 10 px, and X 40 with width 70 covers the left 10 px.
                Assert.Equal(1, a.collisionEnv(new Rectangle(90, 178, 100, 20)));
                Assert.Equal(4, a.collisionEnv(new Rectangle(90, 80, 100, 22)));
                Assert.Equal(2, a.collisionEnv(new Rectangle(140, 120, 100, 20)));
                Assert.Equal(3, a.collisionEnv(new Rectangle(40, 120, 70, 20)));
                Assert.Equal(0, a.collisionEnv(new Rectangle(300, 300, 10, 10)));
                // collision takes another player's 50 by 80 rectangle and uses the same codes,
                // here offset 70 px vertically or 30 px horizontally.
                Assert.Equal(1, a.collision(new Rectangle(100, 170, 50, 80)));
                Assert.Equal(4, a.collision(new Rectangle(100, 30, 50, 80)));
                Assert.Equal(2, a.collision(new Rectangle(130, 100, 50, 80)));
                Assert.Equal(3, a.collision(new Rectangle(70, 100, 50, 80)));
                // Setting drawFrom.Y to two heights, the row a stomped player is given below,
                // makes collision report nothing even for an overlapping rectangle.
                a.drawFrom.Y = 2 * a.height;
                Assert.Equal(0, a.collision(new Rectangle(100, 170, 50, 80)));
            });
        }

        [Fact]
        public void AStompKillsOnlyAnUnprotectedOpponent()
        {
            Harness.Run(h =>
            {
                // stomp stands a player at Y 20 directly on one at Y 100 (20 plus height 80) and
                // gives the top one a downward velocity of 5. It then applies setup, checks player
                // 0 against player 1 and returns the lower player.
                Func<Options.gameTypes, Action<Player, Player>, Player> stomp = (type, setup) =>
                {
                    Options o = new Options();
                    o.optionData.gameType = type;
                    Player top = h.NewPlayer(100, 20), bottom = h.NewPlayer(100, 100);
                    top.velocity.Y = 5;
                    setup(top, bottom);
                    top.playersCollide(0, 1, new List<Player> { top, bottom }, o);
                    return bottom;
                };
                Player killed = stomp(Options.gameTypes.FreeForAll, (t, b) => { });
                Assert.Equal(0, killed.health);
                // The opponent starts at health 3; a kill leaves health 0 and shows the sprite row
                // two heights down.
                Assert.Equal(2 * killed.height, killed.drawFrom.Y);
                // Team games spare team-mates, invincibility spares anyone, zombie games need a
                // zombie stomper, and a stomper with velocity 0 kills nobody.
                Assert.Equal(3, stomp(Options.gameTypes.Team, (t, b) => { t.team = 1; b.team = 1; }).health);
                Assert.Equal(0, stomp(Options.gameTypes.Team, (t, b) => { t.team = 1; b.team = 2; }).health);
                Assert.Equal(3, stomp(Options.gameTypes.FreeForAll, (t, b) => b.powerUpType = Player.Powerup.invincible).health);
                Assert.Equal(3, stomp(Options.gameTypes.Zombie, (t, b) => { }).health);
                Assert.Equal(0, stomp(Options.gameTypes.Zombie, (t, b) => t.makeZombie()).health);
                Assert.Equal(3, stomp(Options.gameTypes.FreeForAll, (t, b) => t.velocity.Y = 0).health);

                Options ffa = new Options();
                Player stomper = h.NewPlayer(100, 20);
                List<Player> all = new List<Player> { stomper, h.NewPlayer(100, 100), h.NewPlayer(100, 100) };
                // Velocity is set before each stomp so both start falling at 5.
                stomper.velocity.Y = 5;
                stomper.playersCollide(0, 1, all, ffa);
                stomper.velocity.Y = 5;
                stomper.playersCollide(0, 2, all, ffa);
                // Two kills give score 2, and the medal totals must then read 0, 1, 0.
                Assert.Equal(2, stomper.score);
                Assert.Equal(new[] { 0, 1, 0 }, stomper.meds.totals);
                // Two players on the same team, with options left at their defaults: the stomper
                // bounces, its velocity becomes -4, and it is placed flush on top of the lower
                // player.
                Player bouncer = h.NewPlayer(100, 20), under = h.NewPlayer(100, 100);
                bouncer.velocity.Y = 5;
                bouncer.team = under.team = 2;
                bouncer.playersCollide(0, 1, new List<Player> { bouncer, under }, ffa);
                Assert.Equal(-4, bouncer.velocity.Y, 3);
                Assert.Equal(under.position.Y - bouncer.height, bouncer.position.Y);
            });
        }

        [Fact]
        public void DyingCostsALifeARacePointOrTurnsToZombieByGameType()
        {
            Harness.Run(h =>
            {
                // die sets up a player at 500,500 with a spree of 3 and no health, then runs die
                // with itself as the only player. It checks what every game type shares: one
                // death, health back to 3, spree reset and respawn at 30,10.
                Func<Options.gameTypes, Action<Player>, Player> die = (type, setup) =>
                {
                    Options o = new Options();
                    o.optionData.gameType = type;
                    Player p = h.NewPlayer(500, 500);
                    p.meds.SpreeCount = 3;
                    p.health = 0;
                    setup(p);
                    p.die(o, new List<Player> { p }, 0);
                    Assert.Equal(1, p.deaths);
                    Assert.Equal(3, p.health);
                    Assert.Equal(0, p.meds.SpreeCount);
                    Assert.Equal(new Vector2(30, 10), p.position);
                    return p;
                };
                Player ffa = die(Options.gameTypes.FreeForAll, p => { });
                // Free-for-all costs a life, 5 down to 4.
                Assert.Equal(4, ffa.lives);
                // Race costs a race point instead of a life, 2 down to 1 with lives still 5, and a
                // score of 0 stays at 0 rather than going negative.
                Player race = die(Options.gameTypes.Race, p => p.raceScore = 2);
                Assert.Equal(new[] { 1, 5 }, new[] { race.raceScore, race.lives });
                Assert.Equal(0, die(Options.gameTypes.Race, p => { }).raceScore);
                // In zombie games the player becomes a zombie on team 3 and keeps all 5 lives.
                Player zombie = die(Options.gameTypes.Zombie, p => { });
                Assert.True(zombie.zombie);
                Assert.Equal(new[] { 3, 5 }, new[] { zombie.team, zombie.lives });
            });
        }

        [Fact]
        public void OnlyTheGameTypesOwnConditionEndsTheRound()
        {
            Harness.Run(h =>
            {
                // After these calls the round has at least two players, as p[1] is used below.
                h.JoinPlayerOne();
                h.StartRound();
                Action<Options.gameTypes, Action<List<Player>>> notOver = (type, setup) =>
                {
                    h.Options.optionData.gameType = type;
                    // The shared players are reset to 5 lives, no race points and no zombies
                    // before each case, so one case's setup cannot leak into the next.
                    foreach (Player p in h.Players) { p.lives = 5; p.raceScore = 0; p.zombie = false; }
                    setup(h.Players);
                    h.Game.isGameOver();
                    // The menu staying in the game state means the round was not ended.
                    Assert.Equal(Menu.menuState.game, h.Menu.state);
                };
                // Each setup must leave the round running: 0 lives in a race, race points in
                // free-for-all, one zombie out of two players either way round, and 6 race points
                // on the second player in a race.
                notOver(Options.gameTypes.Race, p => p[1].lives = 0);
                notOver(Options.gameTypes.FreeForAll, p => p[1].raceScore = 5);
                notOver(Options.gameTypes.Zombie, p => p[1].zombie = true);
                notOver(Options.gameTypes.Zombie, p => p[0].zombie = true);
                notOver(Options.gameTypes.Race, p => p[1].raceScore = 6);
            });
        }

        [Fact]
        public void CratesGiveTheirEffectToTheFirstPlayerTouchingThemAndExpire()
        {
            Harness.Run(h =>
            {
                // Every crate uses the same texture, the harness screen, a Random seeded with 1
                // and the first level.
                Texture2D tex = h.Menu.plainTexture;
                Player p = h.NewPlayer(200, 200), other = h.NewPlayer(200, 200);
                List<Player> both = new List<Player> { p, other };
                // take drops a new crate of the given kind on p's position and updates it against
                // both players. p and other share that spot, and p, first in the list, is the one
                // that gets it.
                Func<Pickup.crate, bool> take = kind =>
                {
                    Pickup c = new Pickup(tex, screen, 500, new Random(1), h.Levels[0]);
                    c.contains = kind;
                    c.position = p.position;
                    return c.update(both);
                };
                p.lives = 5;
                // At 5 lives a life crate is still taken and update returns true, but lives do not
                // rise past 5.
                Assert.True(take(Pickup.crate.life));
                Assert.Equal(5, p.lives);
                // At 3 lives the crate gives one, 3 to 4, and other, listed second, keeps its 5.
                p.lives = 3;
                take(Pickup.crate.life);
                Assert.Equal(4, p.lives);
                Assert.Equal(5, other.lives);
                take(Pickup.crate.racePoint);
                Assert.Equal(1, p.raceScore);
                take(Pickup.crate.invisible);
                Assert.Equal(Player.Powerup.invisible, p.powerUpType);
                take(Pickup.crate.jump);
                Assert.Equal(Player.Powerup.jump, p.powerUpType);

                // A crate made with 10 instead of 500 and placed away from both players stays
                // untaken for 10 updates. Once moved onto p it reports true, yet p's race points
                // stay at 1.
                Pickup old = new Pickup(tex, screen, 10, new Random(1), h.Levels[0]);
                old.position = new Vector2(900, 600);
                for (int i = 0; i < 10; i++) Assert.False(old.update(both));
                old.position = p.position;
                Assert.True(old.update(both));
                Assert.Equal(1, p.raceScore);
            });
        }

        [Fact]
        public void PowerUpsChangeTheirTraitAndEndWithTheTimer()
        {
            Harness.Run(h =>
            {
                Options o = new Options();
                Player p = h.NewPlayer(600, 0);
                p.playerSpeed = 10;
                p.jumpHeight = 20;
                p.oldTint = p.tint = Color.Red;
                // The speed power-up turns 10 into 14 and sets the timer to 290; jump then turns
                // 20 into 25.
                p.setPowerUp(Player.Powerup.speed);
                Assert.Equal(new[] { 14, 290 }, new[] { p.playerSpeed, p.powerUpTimer });
                p.setPowerUp(Player.Powerup.jump);
                Assert.Equal(25, p.jumpHeight);
                // Invisibility clears the tint's alpha, and invincibility sets the timer to 230.
                p.setPowerUp(Player.Powerup.invisible);
                Assert.Equal(0, p.tint.A);
                p.setPowerUp(Player.Powerup.invincible);
                Assert.Equal(230, p.powerUpTimer);
                // A level with no boxes added.
                level empty = new level(1280, 720, "empty", "bg");
                // With the timer at 1, the power-up survives one update and ends on the next.
                p.powerUpTimer = 1;
                p.update(empty, new List<Player> { p }, 0, o);
                Assert.Equal(Player.Powerup.invincible, p.powerUpType);
                p.update(empty, new List<Player> { p }, 0, o);
                Assert.Equal(Player.Powerup.none, p.powerUpType);
                // On expiry, speed and jump return to the option values, not to the 10 and 20 set
                // above, and the tint returns to oldTint.
                Assert.Equal(new[] { o.speed, o.jump }, new[] { p.playerSpeed, p.jumpHeight });
                Assert.Equal(Color.Red, p.tint);
            });
        }

        [Fact]
        public void ApplyOptionsAddsAndRemovesCpusBalancesTeamsAndMakesOneZombie()
        {
            Harness.Run(h =>
            {
                h.JoinPlayerOne();
                List<Player> pl = h.Players;
                Options o = h.Options;
                // medalTexture is read off the game by reflection through Harness.Field.
                List<Texture2D> medals = (List<Texture2D>)Harness.Field(h.Game, "medalTexture");
                // apply reruns applyOptions on the same list, so each call adds or removes players
                // in place.
                Action apply = () => o.applyOptions(pl, medals, null, new Random(2), screen, h.Menu.allOutfits);
                pl[0].team = 1;
                o.optionData.cpu = 2;
                apply();
                // Two CPUs follow the human. Sprites follow list order, and both CPUs go to team 2
                // against the human on team 1.
                Assert.Equal(new[] { false, true, true }, pl.Select(p => p.CPU));
                Assert.Equal(new[] { 0, 1, 2 }, pl.Select(p => p.spriteInt));
                Assert.Equal(new[] { 1, 2, 2 }, pl.Select(p => p.team));
                o.optionData.cpu = 0;
                // With zero CPUs the list shrinks back to the human alone.
                apply();
                Assert.Single(pl);
                o.optionData.cpu = 3;
                o.optionData.gameType = Options.gameTypes.Zombie;
                // Zombie mode with three CPUs gives four players: exactly one is a zombie on team
                // 3 and the other three are on team 1.
                apply();
                Assert.Equal(4, pl.Count);
                Assert.Single(pl, p => p.zombie && p.team == 3);
                Assert.Equal(3, pl.Count(p => !p.zombie && p.team == 1));
            });
        }

        [Fact]
        public void GameOverPicksTheWinnersOfEachGameType()
        {
            Harness.Run(h =>
            {
                h.JoinPlayerOne();
                h.StartRound();
                Player human = h.Players[0], cpu = h.Players[1];
                // end sets the game type and gives each player one number as both score and race
                // points, plus the given lives. It then flags the game-over state and runs frames
                // so the menu decides the winners.
                Action<Options.gameTypes, int, int, int, int> end = (type, humanScore, humanLives, cpuScore, cpuLives) =>
                {
                    h.Options.optionData.gameType = type;
                    human.score = humanScore; human.lives = humanLives; human.raceScore = humanScore;
                    cpu.score = cpuScore; cpu.lives = cpuLives; cpu.raceScore = cpuScore;
                    h.Menu.state = Menu.menuState.gameOver;
                    h.Menu.stateChanged = true;
                    h.Frames();
                };
                // Difficulty 2 is what makes the first free-for-all win also count in hardFFAWon.
                h.Options.optionData.difficulty = 2;
                // The human's 2 points and 3 lives against the CPU's 1 point and 4 lives marks
                // both as winners; with the CPU at 5 lives, only the CPU wins.
                end(Options.gameTypes.FreeForAll, 2, 3, 1, 4);
                Assert.Equal(new[] { true, true }, h.Menu.winningPlayers);
                Assert.Equal(new[] { 1, 1 }, new[] { human.playerData.ffaWon, human.playerData.hardFFAWon });
                end(Options.gameTypes.FreeForAll, 2, 3, 1, 5);
                Assert.Equal(new[] { false, true }, h.Menu.winningPlayers);
                // In a race, 5 race points beat 4.
                end(Options.gameTypes.Race, 5, 1, 4, 5);
                Assert.Equal(new[] { true, false }, h.Menu.winningPlayers);
                human.team = 1; cpu.team = 2;
                // In team play, 3 points and 2 lives against 1 and 1 gives team 1, while an
                // all-ones tie gives team 2.
                end(Options.gameTypes.Team, 3, 2, 1, 1);
                Assert.Equal(new[] { true, false }, h.Menu.winningPlayers);
                end(Options.gameTypes.Team, 1, 1, 1, 1);
                Assert.Equal(new[] { false, true }, h.Menu.winningPlayers);
                // In zombie mode, the human with 5 lives and no points beats the CPU with 3 points
                // and 1 life.
                end(Options.gameTypes.Zombie, 0, 5, 3, 1);
                Assert.Equal(new[] { true, false }, h.Menu.winningPlayers);
                // Each of the six ends adds one to gamesPlayed, and the CPU's free-for-all count
                // is 2 because it won both of those.
                Assert.Equal(new[] { 1, 1, 1, 1, 6 }, new[] { human.playerData.ffaWon, human.playerData.raceWon, human.playerData.teamWon, human.playerData.zombieWon, human.playerData.gamesPlayed });
                Assert.Equal(new[] { 2, 0, 1, 0 }, new[] { cpu.playerData.ffaWon, cpu.playerData.raceWon, cpu.playerData.teamWon, cpu.playerData.zombieWon });
            });
        }

        [Fact]
        public void AchievementsUnlockLevelsAndOutfitsAtTheirThresholds()
        {
            Harness.Run(h =>
            {
                Player p = h.NewPlayer();
                Action update = () => p.updateAchievments(h.Options, h.Menu, h.Levels);
                // These counts sit one below the thresholds checked here: 4 free-for-all wins, 4
                // zombie wins and 5 right answers out of 10.
                p.playerData.ffaWon = 4;
                p.playerData.zombieWon = 4;
                p.playerData.questionAttempts = 10;
                p.playerData.correctQuestions = 5;
                update();
                Assert.False(p.achievmentsUnlocked[0] || p.achievmentsUnlocked[10] || p.achievmentsUnlocked[14]);
                Assert.False(h.Levels[15].unlocked || h.Levels[12].unlocked || h.Levels[24].unlocked);
                // Achievement 3 and level 4 already unlock at these counts.
                Assert.True(p.achievmentsUnlocked[3] && h.Levels[4].unlocked);
                Assert.False(h.Menu.allOutfits[4].unlocked);
                // Raising each count by one crosses the thresholds. Achievement 0 unlocks level 15
                // and outfit 4, achievement 10 unlocks level 12, and achievement 14 unlocks levels
                // 24 and 26.
                p.playerData.ffaWon = 5;
                p.playerData.zombieWon = 5;
                p.playerData.correctQuestions = 6;
                update();
                Assert.True(p.achievmentsUnlocked[0] && p.achievmentsToShow[0] && h.Levels[15].unlocked && h.Menu.allOutfits[4].unlocked);
                Assert.True(p.achievmentsUnlocked[10] && h.Levels[12].unlocked);
                Assert.StartsWith("Win 5 zombie games", h.Menu.achievmentStrings[10]);
                Assert.True(p.achievmentsUnlocked[14] && h.Levels[24].unlocked && h.Levels[26].unlocked);
                // A second update with nothing new clears the show flag while the achievement
                // stays unlocked, so only the unlocking update sets the flag.
                update();
                Assert.False(p.achievmentsToShow[0]);
                Assert.True(p.achievmentsUnlocked[0]);
            });
        }

        [Fact]
        public void RespawnKeepsAwayFromOtherPlayersAcrossTheScreensWrap()
        {
            Harness.Run(h =>
            {
                Player p = h.NewPlayer();
                p.delayImage = 3;
                // Alone, the player respawns at X 30, and near someone at X 100 it moves 330 px
                // right to 430. Near X 1100 it picks 130, which is 310 px away across the
                // 1280-wide wrap (1280 − 1100 + 130), not 970.
                Assert.Equal(new Vector2(430, 40), p.respawnLocation(new List<Player> { p, h.NewPlayer(100, 0) }, 0));
                Assert.Equal(new Vector2(130, 40), p.respawnLocation(new List<Player> { p, h.NewPlayer(1100, 0) }, 0));
                Assert.Equal(new Vector2(30, 40), p.respawnLocation(new List<Player> { p }, 0));
            });
        }
    }
}
