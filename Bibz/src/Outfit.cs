/*
 * Bundles an outfit body texture with three slots of accessories and draws them together. The
 * constructor loads the body texture and fills the slots in a fixed order, with seven entries in
 * slot 0 and four each in slots 1 and 2. Draw then uses selectedAccessory to pick one accessory
 * per slot and layers it over the body frame with the same origin, scale and flip. Accessories
 * start with unlocked false, so only the body appears until something sets that flag.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

    public class Outfit
    {
        public Texture2D texture;
        public addSomething crowns;
        public addSomething glasses;
        public addSomething axes;
        public Keys triggerKey;
        public Buttons triggerButton;
        public bool unlocked;
        public List<List<Accessory>> accessories;
        public bool swapping;
        public int justSwapped;
        public string name;
        /// <summary>
        /// Holds one index per slot into accessories. All start at 0, and each must stay below its
        /// slot's count (7, 4, 4) or Draw throws.
        /// </summary>
        public int[] selectedAccessory = new int[3];

        public Outfit(ContentManager Content, string str)
        {
            texture = Content.Load<Texture2D>("Outfits\\" + str);
            name = str;
            crowns = new addSomething("Accessories\\crown", Content);
            glasses = new addSomething("Accessories\\glasses", Content);
            axes = new addSomething("Accessories\\axe", Content);
            accessories = new List<List<Accessory>>();
            justSwapped = 0;
            swapping = false;
            // The three lists built below must line up with the three entries of
            // selectedAccessory, because Draw reads one index for every slot in accessories.
            accessories.Add(new List<Accessory>());
            accessories[0].Add(new Accessory(Content, "crown", 0));
            accessories[0].Add(new Accessory(Content, "crown2", 100));
            accessories[0].Add(new Accessory(Content, "crown3", 150));
            accessories[0].Add(new Accessory(Content, "Afro", 200));
            accessories[0].Add(new Accessory(Content, "santaHat", 300));
            accessories[0].Add(new Accessory(Content, "leaf", 400));
            accessories[0].Add(new Accessory(Content, "halo", 700));

            accessories.Add(new List<Accessory>());
            accessories[1].Add(new Accessory(Content, "glasses_b", 0));
            accessories[1].Add(new Accessory(Content, "glasses", 100));
            accessories[1].Add(new Accessory(Content, "3ds", 150));
            accessories[1].Add(new Accessory(Content, "jacket", 200));
            
            accessories.Add(new List<Accessory>());
            accessories[2].Add(new Accessory(Content, "axe_a", 300));
            accessories[2].Add(new Accessory(Content, "axe", 300));
            accessories[2].Add(new Accessory(Content, "doubleBlaster", 900));
            accessories[2].Add(new Accessory(Content, "flowerGun2", 600));
        }

        /// <summary>
        /// Draws the width x height frame at drawFrom, mirrored when facing left (rotation over
        /// 180), then each slot's selected accessory where it is unlocked. Variant 1 (zombie) is
        /// drawn colder; variant 2 (team) gives the accessories the team tint.
        /// </summary>
        public void Draw(SpriteBatch sb, Vector2 position, Vector2 drawFrom, Vector2 center, int width, int height, float rotation, Color tint, float scale, int variant)
        {
            SpriteEffects facing = rotation > 180 ? SpriteEffects.FlipHorizontally : SpriteEffects.None;
            // Outside the team variant, accessories keep their own colors and take only the tint's
            // alpha. For example, tint.A 128 gives White scaled by about 0.5.
            Color accessoryTint = variant == 2 ? tint : Color.White * (tint.A / 255f);
            if (variant == 1)
            {
                // Scales red by 0.6 and green by 0.8, so white becomes (0.6, 0.8, 1, 1), a bluish
                // cast applied to both body and accessories.
                tint = new Color(tint.ToVector4() * new Vector4(0.6f, 0.8f, 1f, 1f));
                accessoryTint = new Color(accessoryTint.ToVector4() * new Vector4(0.6f, 0.8f, 1f, 1f));
            }
            sb.Draw(texture, position, new Rectangle((int)drawFrom.X, (int)drawFrom.Y, width, height), tint, 0f, center, scale, facing, 0f);
            for (int slot = 0; slot < accessories.Count; slot++)
            {
                Accessory accessory = accessories[slot][selectedAccessory[slot]];
                if (accessory.unlocked)
                {
                    // Accessories use their whole texture (null source) but share the body's
                    // origin and scale, so offset is the only per-accessory placement.
                    sb.Draw(accessory.texture, position + accessory.offset, null, accessoryTint, 0f, center, scale, facing, 0f);
                }
            }
        }
    }
