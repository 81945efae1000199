using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
namespace Bibz
{
    public class Player
    {
        public int startLives = 5;
        public int delayImage;
        int cpuHorizontal = 0;
        Rectangle viewportRect;
        public int team;
        public Medals meds;
        public int score;
        public int raceScore;
        public int deaths;
        public int lives;
        public enum Powerup { speed, jump, invisible, invincible, none };
        public int health;
        public Powerup powerUpType = Powerup.none;
        public int powerUpTimer = 0;
        public int activeBullets;
        public int maxActiveBullets = 1;
        public bool CPU = false;
        public bool zombie = false;
        public Options.PlayerData playerData;
        public int height;
        public int width;
        public float rotation;
        public Vector2 center;
        public Vector2 velocity;
        public Vector2 position;
        public bool allowHit;
        public bool falling;
        public int jumpHeight;
        public int playerSpeed;
        public double gravity;
        public Color oldTint;
        public Color tint;
        public Texture2D flagT;
        public Texture2D sprite;
        public Outfit outfit;
        public int outfitInt;
        public int spriteInt;
        public int spriteReverse = 1;
        public bool allowHoriz;
        public int selected;
        public int quizAnswer = -1;
        public GamePadState PlayerState;
        public GamePadState LastPlayerState;
        public Vector2 drawFrom;
        public int controllerIndex;
        public bool[] achievmentsUnlocked;
        public bool[] achievmentsToShow;
        public int terminalVelocity;
        public Player(List<Texture2D> medalTexture, Texture2D flgT, Rectangle viewportRct, int controllerI, Outfit outfit)
        {
            CPU = false;
            meds = new Medals(medalTexture);
            rotation = 90.0f;
            position = Vector2.Zero;
            flagT = flgT;
            center = new Vector2(this.width / 2, this.height / 2);
            velocity = new Vector2(0, 0);
            falling = false;
            health = 3;
            drawFrom = new Vector2(0, 0);
            delayImage = 0;
            score = 0;
            deaths = 0;
            lives = startLives;
            tint = Color.White;
            spriteInt = 0;
            outfitInt = 0;
            this.outfit = outfit;
            height = outfit.texture.Height / 3;
            width = outfit.texture.Width / 3;
            allowHoriz = true;
            selected = 0;
            jumpHeight = 0;
            playerSpeed = 0;
            gravity = 0;
            allowHit = true;
            team = 0;
            activeBullets = 0;
            zombie = false;
            achievmentsUnlocked = new bool[Global.achievmentsCount];
            achievmentsToShow = new bool[Global.achievmentsCount];
            for (int i = 0; i < Global.achievmentsCount; i++)
            {
                achievmentsUnlocked[i] = false;
                achievmentsToShow[i] = false;
            }
            viewportRect = viewportRct;
            controllerIndex = controllerI;
        }
        //loads content for player, none needed
        public void loadContent(ContentManager Content)
        { 
        }
        //updates the status of the player
        public void update(level l, List<Player> p, int currentP, Options options)
        {
            //if the power up timer has ended reset player stats
            if (powerUpTimer == 0 && powerUpType != Player.Powerup.none)
            {
                resetPlayerTraits(options);
            }
            else if (powerUpTimer > 0)//if it is not the end of the power up timer
            {
                if (powerUpType == Player.Powerup.invincible)//if invincibility power up
                {
                    // Blue and green go up and down by 8 per frame in 40-frame halves, so the
                    // sprite pulses toward red. A byte that drifts past 0 or 255 wraps around.
                    if (powerUpTimer % 80 <= 40)
                    {
                        tint.B -= 8;
                        tint.G -= 8;
                    }
                    else
                    {
                        tint.B += 8;
                        tint.G += 8;
                    }
                }
                powerUpTimer--;
            }
            if (Math.Abs(velocity.Y) > terminalVelocity)//if the velocity exceeds the terminal velocity
            {
                if (CPU)
                {
                    terminalVelocity = height / 3;
                }
                // Clamps the magnitude while keeping the sign, so a speed of -30 with a terminal
                // velocity of 20 becomes -20. It divides by |velocity.Y|, which is safe because
                // this branch needs |velocity.Y| > terminalVelocity, and terminalVelocity is
                // assumed to be zero or more. A CPU player first has its cap reset to a third of
                // its sprite height.
                velocity.Y = terminalVelocity * (velocity.Y / Math.Abs(velocity.Y));
            }
            // Horizontal speed decays by 21% each frame. With no stick or d-pad input, a speed of
            // 10 drops to about 0.9 after 10 frames.
            velocity.X = velocity.X * .79f;
            int PositionSteps = 9;
            float PositionStepX = velocity.X / PositionSteps;
            float PositionStepY = velocity.Y / PositionSteps;
            // Gravity is also split over the substeps. A full frame therefore adds exactly the
            // gravity value to velocity.Y, however many substeps there are.
            double gravityStep = gravity / PositionSteps;
            // Each frame's movement is split into 9 substeps. The collision checks then run
            // against the in-between positions, so a fast player cannot pass through a thin box in
            // a single frame.
            for (int positionStep = 0; positionStep < PositionSteps; positionStep++)//needed to split into steps or we would not collide o well
            {
                // A dead player (health 0) stays frozen in place while its death animation plays.
                // The screen wrapping and collision checks below still run for it.
                if (health > 0)
                {
                    position.X += PositionStepX;
                    position.Y += PositionStepY;
                    velocity.Y += (float)gravityStep;
                }
                // Screen wrapping puts the player just past the opposite edge. The player then
                // slides back into view instead of flickering between both edges.
                if (position.X + width < options.optionData.safeViewRectangle.X)//if off screen make it slide to other side
                {
                    position.X = options.optionData.safeViewRectangle.Right;
                }
                else if (position.X > options.optionData.safeViewRectangle.Right)
                {
                    position.X = options.optionData.safeViewRectangle.X - width;
                }
                if (position.Y > options.optionData.safeViewRectangle.Bottom)//if off screen reset to other side
                {
                    // The 2-pixel overlap puts the wrapped player just inside the opposite edge.
                    // This stops the other branch firing right away on the next substep and
                    // bouncing the player back.
                    position.Y = options.optionData.safeViewRectangle.Y - height + 2;
                }
                else if (position.Y + height < options.optionData.safeViewRectangle.Y)
                {
                    position.Y = options.optionData.safeViewRectangle.Bottom - 2;
                }
                for (int i = 0; i < l.boxes.Count; i++)//for every box on the level check for collisions and deal accordingly
                {
                    if (l.boxes[i].hit)//if box has lethal bounds
                    {
                        // While the player holds down (allowHit false), boxes marked goDown are
                        // ignored entirely. This is what lets a player drop through them.
                        if(!allowHit && l.boxes[i].goDown)
                            continue;
                        Rectangle r = l.boxes[i].bounds;
                        if (l.boxes[i].useHitBounds)//check desired hit bounds instead of actual bounds
                        {
                            // hitBounds is an offset relative to the box's own position, not an
                            // absolute rectangle. That is why r.X and r.Y are added to it.
                            r = new Rectangle(r.X + l.boxes[i].hitBounds.X, r.Y + l.boxes[i].hitBounds.Y, l.boxes[i].hitBounds.Width, l.boxes[i].hitBounds.Height);
                        }
                        int s = collisionEnv(r);
                        if (l.boxes[i].movable)//if movable box, deal with conservation
                        {
                            if (s == 2 || s == 3)//if side collision then move
                            {
                                // Pushing a movable box from the side gives it five times the
                                // player's horizontal speed.
                                l.boxes[i].move.X = velocity.X * 5;
                            }
                        }
                        //if collided whith top of env
                        if (s == 1)
                        {
                            // When standing on a moving box, the player is carried along only if
                            // the box moves faster than the player. Otherwise the player's own
                            // speed wins.
                            if (l.boxes[i].move.X != 0 && Math.Abs(velocity.X) < Math.Abs(l.boxes[i].move.X))
                            {
                                velocity.X = l.boxes[i].move.X;
                            }
                            // The player only lands when moving downward in this substep. Jumping
                            // up through the top edge of a box therefore does not snap the player
                            // onto it.
                            if (PositionStepY > 0)
                            {
                                falling = false;
                                position.Y = r.Y - height;
                                velocity.Y = 0;
                                // The remaining vertical substeps are zeroed so the later substeps
                                // of this frame do not push the player back into the box.
                                PositionStepY = 0;
                            }
                        }
                        //if collided whith bottom of env, and cannot go up through it
                        else if (s == 4 && !l.boxes[i].goUp)
                        {
                            position.Y = r.Bottom;
                            velocity.Y = 0;
                            PositionStepY = 0;
                        }
                        //if env doesn't go up deal with collisions with sides
                        if (!l.boxes[i].goUp)
                        {
                            if (s == 2)
                            {
                                // Sides 2 and 3 are both handled by undoing this substep's
                                // horizontal move and stopping horizontal motion.
                                position.X -= PositionStepX;
                                velocity.X = 0;
                                PositionStepX = 0;
                            }
                            else if (s == 3)
                            {
                                position.X -= PositionStepX;
                                velocity.X = 0;
                                PositionStepX = 0;
                            }
                        }
                    }
                }
                for (int i = 0; i < p.Count; i++)//go through all players and check collisions
                {
                    // Players whose sprite row is the third (death) row are skipped as collision
                    // targets. The same test in collision() also skips collisions while this
                    // player itself is dying.
                    if (i != currentP && p[i].drawFrom.Y < 2 * (p[i].outfit.texture.Height / 3))//if not alive then no collisions
                    {
                        int t = collision(new Rectangle((int)p[i].position.X, (int)p[i].position.Y, p[i].width, p[i].height));
                        if (t > 0)
                        {
                            // Side pushes only apply when moving toward the other player. The
                            // mover is placed flush against them and loses 1 unit of speed.
                            if (t == 2 && velocity.X > 0)
                            {
                                position.X = p[i].position.X - width;
                                velocity.X -= 1;
                                PositionStepX = 0;
                            }
                            else if (t == 3 && velocity.X < 0)
                            {
                                position.X = p[i].position.X + p[i].width;
                                velocity.X += 1;
                                PositionStepX = 0;
                            }
                            if (t == 1)//if collide with top, deal with it
                            {
                                // A top contact means this player landed on player i. Bottom
                                // contact swaps the roles, so playersCollide always gets (top,
                                // bottom).
                                playersCollide(currentP, i, p, options);
                            }
                            if (t == 4)//if collide with bottom deal with it
                            {
                                playersCollide(i, currentP, p, options);
                            }
                        }
                    }
                }
            }
        }
        //function called when two players collide
        public void playersCollide(int indexOfTop, int indexOfBottom, List<Player> p, Options options)
        {
            // A stomp only counts if the top player is moving downward relative to the bottom one
            // and the bottom one is still alive. This stops a dead player from being killed twice.
            if (p[indexOfBottom].health > 0 && p[indexOfTop].velocity.Y - p[indexOfBottom].velocity.Y > 0)//if relative motion is downward check for conditions
            {
                // These are the bounce-only cases. Same nonzero team (team 0 means no team). The
                // bottom player is invincible. Or, in zombie mode, neither player is a zombie
                // (team 3), so only zombie-versus-human contact kills.
                if (((p[indexOfBottom].team == p[indexOfTop].team && p[indexOfBottom].team != 0))//if on the same team then just bounce off each other
                    || p[indexOfBottom].powerUpType == Player.Powerup.invincible//if the bottom player has the invincibility power up 
                    || ((p[indexOfBottom].team != 3 && p[indexOfTop].team != 3 && options.optionData.gameType == Options.gameTypes.Zombie)))//or if game type is zombie and neither player is zombie to avoid zombie v zombie
                {
                    // The top player bounces back with 80% of its downward speed reversed, plus
                    // the bottom player's vertical velocity. It is then placed exactly on top of
                    // the other player so they no longer overlap.
                    p[indexOfTop].velocity.Y = (float)(p[indexOfTop].velocity.Y * -.8 + p[indexOfBottom].velocity.Y);
                    p[indexOfTop].position.Y = p[indexOfBottom].position.Y - p[indexOfTop].height;
                }
                else//if not on the same team or given that one of the above conditions then kill bottom player
                {
                    p[indexOfTop].score += 1;
                    p[indexOfTop].velocity.Y = (float)(p[indexOfTop].velocity.Y * .8);
                    // SpreeCount counts kills since the last death. A medal total is only awarded
                    // the moment it reaches exactly 4, so kills 5 and on add nothing more.
                    p[indexOfTop].meds.SpreeCount += 1;
                    if (p[indexOfTop].meds.SpreeCount == 4)
                    {
                        p[indexOfTop].meds.totals[0] = p[indexOfTop].meds.totals[0] + 1;
                    }
                    // Each kill extends the multi-kill window by 120 frames. Reaching exactly 2 or
                    // 3 kills awards totals[1] or totals[2] once each.
                    p[indexOfTop].meds.mkTime += 120;
                    p[indexOfTop].meds.MultiKillCount += 1;
                    if (p[indexOfTop].meds.MultiKillCount == 3)
                    {
                        p[indexOfTop].meds.totals[2] = p[indexOfTop].meds.totals[2] + 1;
                    }
                    else if (p[indexOfTop].meds.MultiKillCount == 2)
                    {
                        p[indexOfTop].meds.totals[1] = p[indexOfTop].meds.totals[1] + 1;
                    }
                    p[indexOfBottom].health = 0;
                    // Moving the victim to the start of the third sprite row starts the death
                    // animation. updateImage later calls die() when that row finishes.
                    p[indexOfBottom].drawFrom.Y = (p[indexOfBottom].outfit.texture.Height / 3) * 2;
                    p[indexOfBottom].drawFrom.X = 0;
                    p[indexOfBottom].spriteReverse = 1;
                    //only vibrate controller if human and using controller
                    if (!p[indexOfBottom].CPU && p[indexOfBottom].controllerIndex != -1)
                    {
                        GamePad.SetVibration((PlayerIndex)p[indexOfBottom].controllerIndex, .2f, .2f);
                    }
                }
                p[indexOfTop].falling = false;
            }
        }
        //checks for button presses and then acts accordingly (jump and movement)
        public void input()
        {
            GamePadState input = GamePad.GetState((PlayerIndex)controllerIndex);
            // Either trigger or the A button jumps. jump() ignores it while already airborne, so
            // holding the button does not re-jump.
            if (input.Triggers.Left != 0 || input.Buttons.A == ButtonState.Pressed || input.Triggers.Right != 0)
            {
                jump();
            }
            if (input.ThumbSticks.Left.X != 0)
            {
                // Stick input scales speed by deflection. A d-pad press later in this method
                // overrides it with a fixed 95% of full speed.
                velocity.X = input.ThumbSticks.Left.X * playerSpeed;
                if (rotation > 180)
                {
                    if (input.ThumbSticks.Left.X > 0)
                    {
                        // rotation switches between two facing values by reflection around
                        // 180. Starting at 90, it toggles 90 ↔ 270, so 360 - r flips the
                        // facing only when the sign of input disagrees with it.
                        rotation = 360.0f - rotation;
                    }
                }
                if (rotation < 180)
                {
                    if (input.ThumbSticks.Left.X < 0)
                    {
                        rotation = 360.0f - rotation;
                    }
                }
            }
            if (input.DPad.Left != ButtonState.Released)
            {
                velocity.X = (float)(-.95 * playerSpeed);
                if (rotation < 180)
                {
                    rotation = 360.0f - rotation;
                }
            }
            if (input.DPad.Right != ButtonState.Released)
            {
                velocity.X = (float)(.95 * playerSpeed);
                if (rotation > 180)
                {
                    rotation = 360.0f - rotation;
                }
            }
            // Holding down (stick below -0.65 or d-pad down) turns off allowHit. That lets the
            // player drop through goDown boxes. It is only set when not already rising faster
            // than gravity.
            if (input.ThumbSticks.Left.Y < -.65 || input.DPad.Down == ButtonState.Pressed)
            {
                if (velocity.Y <= gravity)
                {
                    allowHit = false;
                }
            }
            else if (!allowHit)//check if y value of ls is still negative (never checked before)
            {
                if (input.ThumbSticks.Left.Y >= 0)
                {
                    if (input.DPad.Down != ButtonState.Pressed)
                    {
                        allowHit = true;
                    }
                }
            }
        } 
        //resets palyer powerups
        private void resetPlayerTraits(Options options)
        {
            //reset traits to options values after power up over
            jumpHeight = options.jump;
            playerSpeed = options.speed;
            gravity = options.gravity;
            // oldTint must be saved before a power-up changes tint. Otherwise the original colour
            // is lost here.
            tint = oldTint;
            powerUpType = Powerup.none;
        }
        //called upon player death
        public void die(Options options, List<Player> p, int currentP)
        {
            // Dying ends any kill streak counted for medals.
            meds.SpreeCount = 0;
            meds.MultiKillCount = 0;
            deaths += 1;
            //if zombie game type, then instead zombinify
            if (options.optionData.gameType == Options.gameTypes.Zombie)
            {
                if (!zombie)
                {
                    makeZombie();
                }
                // Zombie mode never spends lives. The player becomes a zombie (if not already one)
                // and is revived.
                health = 3;
            }
            else if (options.optionData.gameType == Options.gameTypes.Race)
            {
                // In race mode a death costs one point, floored at 0.
                raceScore = Math.Max(0, raceScore - 1);
            }
            else//decrease number of lives normally
            {
                lives -= 1;
            }
            health = 3;
            //stop vibrating player
            if (!CPU && controllerIndex != -1)
            {
                GamePad.SetVibration((PlayerIndex)controllerIndex, 0f, 0f);
            }
            //respawn player
            position = respawnLocation(p, currentP);
        }
        //determines new respawn location
        public Vector2 respawnLocation(List<Player> p, int currentP)
        {
            //initial x, and width 
            int x = 30;
            // The spawn X starts at 30 and moves right in 50-pixel steps while any other player is
            // within 300 pixels horizontally. For example, an opponent at X=100 pushes the spawn
            // to 80, 130 and so on, until the gap reaches 300.
            int w = 50;
            //min distance from player rect to another player rect
            int minHor = 300;
            for (int i = 0; i < p.Count; i++)//go through every player and check the horizontal distance
            {
                if (i != currentP)//don't check against a player's self 
                {
                    int hor = Math.Abs(x - (int)p[i].position.X);
                    // Distance is measured the short way around the wrapping screen. With width
                    // 1280, a gap of 1000 counts as 280.
                    if (viewportRect.Width - hor < hor)//add in sliding onto screen
                    {
                        hor = viewportRect.Width - hor;
                    }
                    if (hor < minHor)//if player too close, move new respawn location to nearby space (by width) 
                    {
                        x += w;
                        //if still on screen then restart loop to continue checking
                        if (x < viewportRect.Width)
                            i = -1;
                    }
                }
            }
            // The spawn height cycles through 10, 20 … 110 based on the frame counter. Otherwise
            // players dying together would stack at the same spot.
            return new Vector2(x, 10 * (delayImage % 11) + 10);
        }
        //turns player into a zombie
        public void makeZombie()
        {
            zombie = true;
            team = 3;
            tint = Color.White;
        }
        //updates image in sprite strip that is drawn
        public void updateImage(Options options, List<Player> p, int currentP)
        {
            // Animation frames only change on every 7th frame. The death row advances every 21st
            // frame, which is three times slower.
            if (delayImage % 7 == 0)//if time to update
            {
                // Rows are one third of the texture height. Being past the first third plus 1
                // pixel means drawFrom.Y is on the third, death row. The middle row is at exactly
                // one third, so it fails this test.
                if (drawFrom.Y > outfit.texture.Height / 3 + 1)//drawing dead
                {
                    if (delayImage % 21 == 0)//check if dead long enough to update
                    {
                        velocity.X = 0;
                        velocity.Y = 0;
                        drawFrom.Y = 2 * (outfit.texture.Height / 3);
                        drawFrom.X += outfit.texture.Width / 3;
                        // delayImage is wrapped only here, while dying, so it stays bounded. The
                        // modulo checks still hit a multiple of 21 after the reset to 0.
                        if (delayImage > 900)
                        {
                            delayImage = 0;
                        }
                    }
                }
                else if ((velocity.X > .05 || velocity.X < -.05))//check if player is moving
                {
                    if (!(drawFrom.Y > outfit.texture.Height / 3 + 1))//check if not dead
                    {
                        drawFrom.X += spriteReverse * (outfit.texture.Width / 3);
                    }
                }
                if (drawFrom.X <= 0 && spriteReverse < 0)//if come from the right, with no damage
                {
                    if (drawFrom.Y == 0)//if on the bottom row, return to normal walking picture
                    {
                        drawFrom.X = 0;
                        drawFrom.Y = 0;
                        spriteReverse = 1;
                    }
                    else if (drawFrom.Y > 1)//if in damage row, return to bottom row at left
                    {
                        drawFrom.Y = 0;
                        drawFrom.X = (outfit.texture.Width / 3) * 2;
                    }
                }
                // Passing the third column ends a row. On the death row this triggers die() and
                // resets to the first row. On the middle row the strip plays backwards
                // (spriteReverse -1). From the first row it moves down a row.
                if (drawFrom.X > outfit.texture.Width / 3 * 2 + 1 && spriteReverse == 1)//if at the right end, normal direction
                {
                    drawFrom.X = 0;
                    if (drawFrom.Y > outfit.texture.Height / 3 + 1)//if dead at end kill player
                    {
                        velocity.X = 0;
                        velocity.Y = 0;
                        die(options, p, currentP);
                        drawFrom.Y = 0;
                    }
                    else if (drawFrom.Y > 1)//if damage row then damage backwards
                    {
                        spriteReverse = -1;
                    }
                    else//if in bottom row then move down to damage
                    {
                        drawFrom.Y += outfit.texture.Height / 3;
                    }
                }
            }
            delayImage++;
        }
        public void Draw(SpriteBatch sb, int currentP, Texture2D healthT, Options options, SpriteFont fnt, List<Texture2D> powerUpTs)
        {
            if (options.optionData.gameType == Options.gameTypes.FreeForAll || options.optionData.gameType == Options.gameTypes.Team)//for ffa or team draw health
            {
                DrawStats(sb, currentP, healthT, options);
            }
            else if (options.optionData.gameType == Options.gameTypes.Race)//if race draw score
            {
                DrawStatsRace(sb, currentP, fnt, options);
            }
            if (zombie)//if zombie draw bit colder
            {
                // The final argument picks the outfit variant: 1 for zombies, 2 for teams 1 and 2,
                // and 0 otherwise.
                outfit.Draw(sb, position, drawFrom, center, width, height, rotation, tint, 1f, 1);
            }
            else if (team == 1 || team == 2)//if on team 1 or 2 then draw hight or light hat
            {
                outfit.Draw(sb, position, drawFrom, center, width, height, rotation, tint, 1f, 2);
            }
            else//draw normal
            {
                outfit.Draw(sb, position, drawFrom, center, width, height, rotation, tint, 1f, 0);
            }
            //draw current power up
            DrawPowerups(sb, powerUpTs, currentP, options);
        }
        public void Draw(SpriteBatch sb, int currentP, Options options, float scale = 1f)
        {
            if (options.optionData.gameType == Options.gameTypes.Team)
            {
                outfit.Draw(sb, position, drawFrom, center, width, height, 0f, tint, scale, 2);
            }
            else
            {
                outfit.Draw(sb, position, drawFrom, center, width, height, 0f, tint, scale, 0);
            }
        }
        public void DrawQuiz(SpriteBatch sb, int currentP, Options options, float scale)
        {
            outfit.Draw(sb, position, drawFrom, center, width, height, 0f, tint, scale, 0);
        }
        //draws race stats
        private void DrawStatsRace(SpriteBatch sb, int currentP, SpriteFont fnt, Options options)
        {
            if (zombie)
            {
                return;
            }
            //draw flag
            int borderLength = 5;
            // The HUD corner comes from the player index. Odd indices go on the right and indices
            // 2 and up go on the bottom, so players 0–3 take the four corners of the safe view
            // area.
            sb.Draw(flagT, new Vector2(options.optionData.safeViewRectangle.X + borderLength+ (currentP % 2) * (options.optionData.safeViewRectangle.Width - flagT.Width - 2 * borderLength), options.optionData.safeViewRectangle.Y + borderLength + ((currentP < 2) ? 0 : 1) * (options.optionData.safeViewRectangle.Height - flagT.Height - 2 * borderLength)), null, new Color(190, 190, 190), 0f, center, 1f, SpriteEffects.None, 0);
            sb.DrawString(fnt, raceScore.ToString(), new Vector2(options.optionData.safeViewRectangle.X + 14 + borderLength + (currentP % 2) * (options.optionData.safeViewRectangle.Width - flagT.Width - 2 * borderLength), options.optionData.safeViewRectangle.Y + 3 + borderLength + ((currentP < 2) ? 0 : 1) *(options.optionData.safeViewRectangle.Height - flagT.Height - 2 * borderLength)), Color.White);
        }
        //draws player lives
        private void DrawStats(SpriteBatch sb, int currentP, Texture2D healthT, Options options)
        {
            int dir = 1;
            if (currentP % 2 != 0)
            {
                dir = -1;
            }
            for (int i = 0; i < lives; i++)
            {
                // Life icons are 46 pixels apart and grow inward from the corner. Right-side
                // players draw leftward (dir -1).
                sb.Draw(healthT, new Vector2(options.optionData.safeViewRectangle.X + (46 * i * dir) + (currentP % 2) * (options.optionData.safeViewRectangle.Width - 40), options.optionData.safeViewRectangle.Y + ((currentP < 2) ? 0 :1 )  * (options.optionData.safeViewRectangle.Height - 40)), new Rectangle(0, 0, 40, 38), Color.White, 0f, center, 1f, SpriteEffects.None, 0f);
            }
        }
        //draws power ups
        private void DrawPowerups(SpriteBatch sb, List<Texture2D> powerUpTs, int currentP, Options options)
        {
            if (powerUpType != Powerup.none)
            {
                // The icon list is indexed by the Powerup enum value, so its order must match
                // speed, jump, invisible, invincible.
                sb.Draw(powerUpTs[(int)powerUpType], new Vector2(options.optionData.safeViewRectangle.X + (currentP % 2) * (options.optionData.safeViewRectangle.Width - powerUpTs[(int)powerUpType].Width), options.optionData.safeViewRectangle.Y + 40 + ((currentP < 2) ? 0 :1) * (options.optionData.safeViewRectangle.Height - 105)), null, new Color(250, 250, 250, 130), 0f, center, 1f, SpriteEffects.None, 0f);
            }
        }
        public void jump()
        {
            jump(1.0f);
        }
        //updates y value
        private void jump(float howMuch)
        {
            if (!falling)
            {
                // jumpHeight sets the upward launch speed. falling blocks another jump until a
                // landing clears it.
                velocity.Y = -1 * jumpHeight * howMuch;
                falling = true;
                //don't play jump noise for cpu player cause it would be annoying
                if (!CPU)
                {
                    Audio.PlayJump();
                }
            }

        }

        //is called from shot box to test if player was hit
        public bool gotHit(int damage)
        {
            //reduce health by damage
            health -= damage;
            //check if dead and then the level will have to respawn
            if (health <= 0)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// The overlap is sorted by first checking whether the bottom edge is within half a sprite
        /// height of the other player's top. Top contact wins ties. Left or right comes from
        /// comparing the left edges.
        /// </summary>
        public int collision(Rectangle playerB)//checks for collisions between players 0=none,1 = top,2 =right,3 =left,4=bottom
        {
            Rectangle playerA = new Rectangle((int)position.X, (int)position.Y, width, height);
            // A player whose own sprite is on the death row never reports collisions.
            if (drawFrom.Y < 2 * (outfit.texture.Height / 3) && (playerA.Right > playerB.Left && playerA.Left < playerB.Right && playerA.Bottom > playerB.Top && playerA.Top < playerB.Bottom))
            {
                if ((Math.Abs(playerA.Bottom - playerB.Top)) <= height / 2)
                {
                    return 1;
                }
                if ((Math.Abs(playerB.Bottom - playerA.Top)) <= height / 2)
                {
                    return 4;
                }
                if (playerB.Left > playerA.Left)
                {
                    return 2;
                }
                return 3;
            }
            return 0;
        }
        public int collisionEnv(Rectangle r)//0=none,1 = top,2 =right,3 =left,4=bottom
        {
            float playerLeft = position.X;
            float playerTop = position.Y;
            float playerRight = position.X + width;
            float playerBottom = position.Y + height;
            float distLeft = 0;
            float distRight = 0;
            if (playerRight > r.Left && playerLeft < r.Right && playerBottom > r.Top && playerTop < r.Bottom)
            {
                // Top and bottom contact with level boxes use a fixed 5-pixel band. A larger
                // vertical overlap counts as a side hit. Side 2 means the player is nearer the
                // box's left edge.
                if ((Math.Abs(playerBottom - r.Top)) <= 5)
                {
                    return 1;
                }
                if ((Math.Abs(r.Bottom - playerTop)) <= 5)
                {
                    return 4;
                }
                distLeft = Math.Abs(playerLeft - r.Left);
                distRight = Math.Abs(playerLeft - r.Right);
                if (distRight > distLeft)
                {
                    return 2;
                }
                return 3;

            }
            return 0;
        }
        //full reset of player stats
        public void reset(int currPlayer, List<Player> players)
        {
            rotation = 90.0f;
            //move over based on what number useless
            position = new Vector2(position.X + 55 * spriteInt, 0);
            velocity = Vector2.Zero;
            falling = false;
            health = 3;
            drawFrom = new Vector2(0, 0);
            delayImage = 0;
            score = 0;
            deaths = 0;
            raceScore = 0;
            lives = startLives;
            allowHoriz = true;
            allowHit = true;
            activeBullets = 0;
            zombie = false;
            height = outfit.texture.Height / 3;
            width = outfit.texture.Width / 3;
            meds.reset();
        }
        //handles cpu movement
        public void cpuMovement(int seed, int currentP, Options options, List<Player> p, List<Pickup> pickups)
        {
            bool avoidOrAttack = false;
            // seed is expected in 0–99. Difficulty adds 10 per level, so harder CPUs pass the
            // threshold of 90 more often. An easiest CPU that is airborne loses 20, so it rarely
            // changes course mid-air.
            seed += 10 * options.optionData.difficulty;
            if (falling && options.optionData.difficulty == 0)
            {
                seed -= 10 * (2 - options.optionData.difficulty);
            }
            //if seed accepted allow fighting or running
            if (seed >= 90)
            {
                // Seed bands: 90 picks a random direction, 91 jumps, 92–93 pick a random
                // direction, and 94 and up search for a target.
                if (seed < 91)
                {
                    cpuHorizontal = seed % 2;
                    avoidOrAttack = true;
                }
                else if (seed < 92)
                {
                    jump();
                }
                else if (seed < 94)
                {
                    cpuHorizontal = seed % 2;
                    avoidOrAttack = true;
                }
                else
                {

                    Pickup racePoint = null;
                    for (int i = 0; i < pickups.Count; i++)
                    {
                        if (pickups[i].contains == Pickup.crate.racePoint)
                        {
                            racePoint = pickups[i];
                            break;
                        }
                    }
                    //if not race or race point is not found then continue as normal
                    for (int counter = 10; counter < 20 * 48; counter += 20)
                    {
                        if (racePoint == null)
                        {
                            for (int i = 0; i < p.Count; i++)
                            {
                                if (i != currentP && p[i].powerUpType != Player.Powerup.invisible)
                                {
                                    if (team != p[i].team || team == 0)//prevent attacking of same team
                                    {
                                        //get horizontal difference between two players
                                        float horiz = Math.Abs(position.X - p[i].position.X);
                                        allowHit = true;
                                        //determine direction
                                        int wrapCount = 0;
                                        // wrapCount counts how many axes wrap around the screen edge.
                                        // An odd count reverses the chosen direction, so the CPU
                                        // takes the shorter wrapped path.
                                        if (viewportRect.Width - horiz < horiz)
                                        {
                                            horiz = viewportRect.Width - horiz;
                                            wrapCount++;
                                        }
                                        //get vertical distance between two players
                                        float vert = Math.Abs(position.Y - p[i].position.Y);
                                        // This already makes vert the short-way distance, so the
                                        // following check can never be true and wrapCount is not
                                        // increased for vertical wrapping.
                                        vert = Math.Min(vert, viewportRect.Height - vert);
                                        if (viewportRect.Height - vert < vert)
                                        {
                                            vert = viewportRect.Height - vert;
                                            wrapCount++;
                                        }
                                        //determine overall distance
                                        if (Math.Sqrt(Math.Pow(horiz, 2) + Math.Pow(vert, 2)) < counter)
                                        {
                                            //death if close enough, could include direction if below where it would be more beneficial to hold
                                            if (counter < 45 && position.Y > p[i].position.Y && options.optionData.difficulty > 0)
                                            {
                                                //follow just underneath trying to get head
                                                if (position.X < p[i].position.X)
                                                    cpuHorizontal = wrapCount % 2;
                                                else
                                                    cpuHorizontal = (1 + wrapCount) % 2;
                                                avoidOrAttack = true;
                                                break;
                                            }
                                            else if (position.Y < p[i].position.Y)
                                            {
                                                if (position.X < p[i].position.X)
                                                    cpuHorizontal = (1 + wrapCount) % 2;
                                                else
                                                    cpuHorizontal = wrapCount % 2;
                                                //if not jumping allow them to jump on your head
                                                if (velocity.Y <= gravity)
                                                    allowHit = false;
                                                avoidOrAttack = true;
                                                break;
                                            }
                                            else
                                            {
                                                //if someone is on your head when close enough to another player jump
                                                jump();
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        //if race game type and there is a point box active, desire to get it over killing
                        if (racePoint != null)
                        {
                            //get horizontal difference between player and race point
                            float horiz = Math.Abs(position.X - racePoint.position.X);
                            //determine direction
                            int wrapCount = 0;
                            if (viewportRect.Width - horiz < horiz)
                            {
                                horiz = viewportRect.Width - horiz;
                                wrapCount++;
                            }
                            //get vertical distance between player and race point
                            float vert = Math.Abs(position.Y - racePoint.position.Y);
                            vert = Math.Min(vert, viewportRect.Height - vert);
                            //determine overall distance
                            if (Math.Sqrt(Math.Pow(horiz, 2) + Math.Pow(vert, 2)) < counter * 3)
                            {
                                if (position.X < racePoint.position.X)
                                {
                                    cpuHorizontal = (1 + wrapCount) % 2;
                                }
                                else
                                {
                                    cpuHorizontal = wrapCount % 2;
                                }
                                allowHit = true;
                                // Within 75 pixels horizontally, the CPU jumps if below the point
                                // or drops through if above it.
                                if (horiz < 75f)
                                {
                                    if (position.Y > racePoint.position.Y)
                                    {
                                        jump();
                                    }
                                    else if (velocity.Y <= gravity)
                                    {
                                        allowHit = false;
                                    }
                                }
                                avoidOrAttack = true;
                            }
                        }
                        if (avoidOrAttack)
                            break;
                    }
                }
            }
            //use choices to act accordingly

            if (cpuHorizontal == 0)
            {
                //move left
                velocity.X = (float)(-.95 * playerSpeed * (.2 * options.optionData.difficulty + .6));
                updateImage(options, p, currentP);
                if (rotation < 180)
                {
                    rotation = 360.0f - rotation;
                }
            }
            else if (cpuHorizontal == 1)
            {
                //move right
                velocity.X = (float)(.95 * playerSpeed * (.2 * options.optionData.difficulty + .6));
                updateImage(options, p, currentP);
                if (rotation > 180)
                {
                    rotation = 360.0f - rotation;
                }
            }
        }
        //applies the asked for power up type
        public void setPowerUp(Powerup pwrUp)
        {
            powerUpTimer = 290;
            //check passed in power up and act acordingly
            if (pwrUp == Powerup.speed)
            {
                // These multipliers compound if a power-up is picked up again before
                // resetPlayerTraits runs. Speed 10 becomes 14, then 19.
                playerSpeed = (int)(playerSpeed * (1.40));
                powerUpType = Powerup.speed;
            }
            else if (pwrUp == Powerup.jump)
            {
                jumpHeight = (int)(jumpHeight * 1.25);
                powerUpType = Powerup.jump;
            }
            else if (pwrUp == Powerup.invisible)
            {
                // An alpha of 0 hides the player. The CPU also ignores invisible targets when
                // choosing whom to attack.
                tint = new Color(20, 20, 50, 0);
                powerUpType = Powerup.invisible;
            }
            else if (pwrUp == Powerup.invincible)
            {
                powerUpType = Powerup.invincible;
                // Invincibility lasts 230 frames instead of 290. Its blink cycle runs on frames
                // mod 80.
                powerUpTimer = 230;
            }
        }
        private void updateToShow(int index)
        {
            // The achievement is marked to show only on the first call after it unlocks. Every
            // later call clears the flag.
            if (!achievmentsUnlocked[index])
            {
                achievmentsToShow[index] = true;
                achievmentsUnlocked[index] = true;
            }
            else
            {
                achievmentsToShow[index] = false;
            }
        }
        //checks achievemnts
        public void updateAchievments(Options opts, Menu menu, List<level> levels)
        {
            //win 5 ffs unlock level 16 and winston with 3 alt outfits
            menu.achievmentStrings[0] = "win 5 FFA games\n2 new levels & Winston";
            if (playerData.ffaWon >= 5)
            {
                updateToShow(0);
                levels[15].unlocked = true;
                menu.allOutfits[4].unlocked = true;
                menu.allOutfits[4].accessories[0][1].unlocked = true;
                menu.allOutfits[4].accessories[1][1].unlocked = true;
                menu.allOutfits[4].accessories[2][1].unlocked = true;
            }
            //win 10 ffs unlock level 23 and winston with 2 alt outfits
            menu.achievmentStrings[1] = "win 10 FFA games\nnew level & Winston Outfits";
            if (playerData.ffaWon >= 10)
            {
                updateToShow(1);
                levels[22].unlocked = true;
                menu.allOutfits[4].accessories[0][2].unlocked = true;
                menu.allOutfits[4].accessories[1][2].unlocked = true;
            }
            //answer 1 correct question unlock level 4
            menu.achievmentStrings[2] = "answer 1 question correctly\nnew level";
            if (playerData.correctQuestions >= 1)
            {
                updateToShow(2);
                levels[3].unlocked = true;
            }
            //answer 5 questions correctly to unlock level 5 and bibz alt outfit
            menu.achievmentStrings[3] = "answer 5 questions correctly\nnew level & Bibz Jacket";
            if (playerData.correctQuestions >= 5)
            {
                updateToShow(3);
                levels[4].unlocked = true;
                menu.allOutfits[0].accessories[1][3].unlocked = true;
            }
            //answer 10 questions correctly to unlock levels 6,7,8
            menu.achievmentStrings[4] = "answer 10 questions correctly\n3 new levels";
            if (playerData.correctQuestions >= 10)
            {
                updateToShow(4);
                levels[5].unlocked = true;
                levels[6].unlocked = true;
                levels[7].unlocked = true;
            }
            //answer 20 to unlock levels 9 and 17, and eugene
            menu.achievmentStrings[5] = "answer 20 questions correctly\n2 new levels & Eugene Outfits";
            if (playerData.correctQuestions >= 20)
            {
                updateToShow(5);
                levels[8].unlocked = true;
                levels[16].unlocked = true;
                menu.allOutfits[1].accessories[0][2].unlocked = true;
                menu.allOutfits[1].accessories[1][2].unlocked = true;
                menu.allOutfits[1].accessories[2][2].unlocked = true;
            }
            //30 answers unlocks levels 13,19, and 24
            menu.achievmentStrings[6] = "answer 30 questions correctly\n3 new levels";
            if (playerData.correctQuestions >= 30)
            {
                updateToShow(6);
                levels[12].unlocked = true;
                levels[18].unlocked = true;
                levels[23].unlocked = true;
            }
            //answer 40 unlock levels 20,21,22
            menu.achievmentStrings[7] = "answer 40 questions correctly\n3  new levels";
            if (playerData.correctQuestions >= 40)
            {
                updateToShow(7);
                levels[19].unlocked = true;
                levels[20].unlocked = true;
                levels[21].unlocked = true;
            }
            //unlock Kenneth and level 18
            menu.achievmentStrings[8] = "donate over $15\nnew Level & Kenneth Outfits";
            if (opts.optionData.unlockDonation)
            {
                updateToShow(8);
                levels[17].unlocked = true;
                menu.allOutfits[3].accessories[0][2].unlocked = true;
                menu.allOutfits[3].accessories[1][2].unlocked = true;
                menu.allOutfits[3].accessories[2][2].unlocked = true;
            }
            menu.achievmentStrings[9] = "contribute to Bibz's creation\nNinja Suit";
            if (opts.optionData.unlockContributor)
            {
                updateToShow(9);
                menu.allOutfits[0].accessories[1][2].unlocked = true;
            }
            //win 5 zombies to unlock level 13
            menu.achievmentStrings[10] = "Win 5 zombie games\nnew level";
            if (playerData.zombieWon >= 5)
            {
                updateToShow(10);
                levels[12].unlocked = true;
            }
            //unlock level 10 and and eyeball and it's alt outfits
            menu.achievmentStrings[11] = "Win 5 races\nnew level & Eyeball";
            if (playerData.raceWon >= 5)
            {
                updateToShow(11);
                levels[9].unlocked = true;
                menu.allOutfits[5].unlocked = true;
                menu.allOutfits[5].accessories[0][1].unlocked = true;
                menu.allOutfits[5].accessories[1][1].unlocked = true;
                menu.allOutfits[5].accessories[2][1].unlocked = true;
            }
            //unlock levels 11, and 12
            menu.achievmentStrings[12] = "Win 10 races\n2 new levels & EyeBall Outfits";
            if (playerData.raceWon >= 10)
            {
                updateToShow(12);
                levels[10].unlocked = true;
                levels[11].unlocked = true;
                menu.allOutfits[5].accessories[0][2].unlocked = true;
                menu.allOutfits[5].accessories[1][2].unlocked = true;
                menu.allOutfits[5].accessories[2][2].unlocked = true;
            }
            //unlock level 14 and flower girls alt outfits
            menu.achievmentStrings[13] = "Win 5 team games\nnew level & FlowerGirl Outfits";
            if (playerData.teamWon >= 5)
            {
                updateToShow(13);
                levels[13].unlocked = true;
                menu.allOutfits[2].accessories[0][2].unlocked = true;
                menu.allOutfits[2].accessories[0][3].unlocked = true;
                menu.allOutfits[2].accessories[1][2].unlocked = true;
                menu.allOutfits[2].accessories[2][2].unlocked = true;
            }
            //unlock levels 25,26,27
            menu.achievmentStrings[14] = "keep a 50% success rate for Questions,\n3 levels";
            // The ratio is only tested after 10 attempts. That avoids dividing by zero and stops a
            // single lucky answer from qualifying.
            if (playerData.questionAttempts >= 10 && ((float)playerData.correctQuestions / playerData.questionAttempts) > .5)
            {
                updateToShow(14);
                levels[26].unlocked = true;
                levels[25].unlocked = true;
                levels[24].unlocked = true;
            }
            //unlock level 15 and new player
            menu.achievmentStrings[15] = "become a fan on Facebook\nnew level & new player";
            if (opts.optionData.unlockFacebook1)
            {
                updateToShow(15);
                levels[14].unlocked = true;
                menu.allOutfits[6].unlocked = true;
            }
            //unlock everything if unlock extra
            if (opts.optionData.unlockExtra)
            {
                for (int i = 0; i < levels.Count; i++)
                {
                    levels[i].unlocked = true;
                }
                for (int i = 0; i < menu.allOutfits.Count; i++)
                {
                    menu.allOutfits[i].unlocked = true;
                    menu.allOutfits[i].accessories[0][1].unlocked = true;
                    menu.allOutfits[i].accessories[1][1].unlocked = true;
                    menu.allOutfits[i].accessories[2][1].unlocked = true;
                }
            }
        }
    }
}
