/*
 * Tracks one player's killing-spree and multi-kill counts and draws the matching medal images,
 * both live during play and as end-of-match totals. The medal texture list and the totals array
 * share one index per medal kind: 0 goes with a spree count of 4, 1 with a multi-kill count of 2,
 * and 2 with a multi-kill count of 3. reset clears every counter, and update draws the current
 * medal and then records the counts it saw in lastsprC and lastmkC.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Media;

namespace Bibz
{
    public class Medals
    {
        public int SpreeCount; 
        public int lastsprC;
        public int MultiKillCount;
        public int lastmkC;
        public int mkTime;
        /// <summary>
        /// Per-medal totals read by DrawFinal and indexed like the texture list; reset replaces it
        /// with a fresh three-slot array.
        /// </summary>
        public int[] totals;
        public Texture2D DoubleMedalTexture;
        public Texture2D SpreeMedalTexture;
        List<Texture2D> medalTexture;

        public Medals(List<Texture2D> mt)
        {
            reset();
            medalTexture = mt;
        }

        public void reset()
        {
            SpreeCount = 0;
            lastsprC = 0;
            MultiKillCount = 0;
            lastmkC = 0;
            mkTime = 0;
            totals = new int[3];
            totals[0] = 0;
            totals[1] = 0;
            totals[2] = 0;     
        }

        public void DrawFinal(SpriteBatch sb, int pN, int lft, SpriteFont fnt)
        {
            for (int i = 0; i < 3; i++)
            {
                if (totals[i] > 0)
                {
                    // Medals sit in two columns 90 pixels apart and two rows 50 apart: index 0 at
                    // (lft+6, 509), index 1 at (lft+96, 509) and index 2 at (lft+6, 559), drawn at
                    // 80% scale, with each count placed 52 pixels right and 9 down from its medal.
                    sb.Draw(medalTexture[i], new Vector2(lft + 6+(i%2)*90, 509 + 50 * (i<2?0:1)), null, Color.White, 0, new Vector2(0, 0), .8f, SpriteEffects.None, 0);
                    sb.DrawString(fnt, totals[i].ToString(), new Vector2(lft+58 + (i % 2) * 90, 518 + 50 * (i < 2 ? 0 : 1)), Color.White);
                }
            }
        }

        public void update(SpriteBatch sb, int pN, Rectangle viewportRect)
        {
            Vector2 change;

            // Puts the medal in the player's screen corner: an even pN hugs the left edge and an
            // odd one the right edge, and floor((pN+1)/3) gives row 0 for players 0 and 1 and row
            // 1 for players 2 and 3; for example pN 2 gives floor(1) = 1, which moves the medal
            // down by Height - 85 - texture height.
            change = new Vector2(viewportRect.X + (pN % 2) * (viewportRect.Width - medalTexture[0].Width), (((int)Math.Floor((pN + 1) / 3d)) * (viewportRect.Height - 85 - medalTexture[0].Height)) + viewportRect.Y + 50);

            if (SpreeCount == 4)
            { sb.Draw(medalTexture[0], change, null, Color.White, 0, new Vector2(0, 0), 1.0f, SpriteEffects.None, 0); }

            // A spree medal and a multi-kill medal share the same position, so both can be drawn
            // on top of each other in the same frame.
            if (MultiKillCount == 3)
            { sb.Draw(medalTexture[2], change, null, Color.White, 0, new Vector2(0, 0), 1.0f, SpriteEffects.None, 0); }
            else
            {
                if (MultiKillCount == 2)
                { sb.Draw(medalTexture[1], change, null, Color.White, 0, new Vector2(0, 0), 1.0f, SpriteEffects.None, 0); }
            }
            lastsprC = SpreeCount;
            lastmkC = MultiKillCount;
        }
    }
}
