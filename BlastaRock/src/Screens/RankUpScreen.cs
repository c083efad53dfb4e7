/*
 * Builds and shows a promotion screen for the rank the player has just reached. The constructor
 * switches on player.Rank. Each case loads insignia textures and places them below a "PROMOTION!"
 * title. It then stacks a rank caption, a survival-mode unlock header, unlock icons and their
 * captions, each placed from the bottom edge of the item above it. All layout is fixed at
 * construction. Draw walks the parallel texture and rectangle arrays and then the text boxes.
 * Update passes control on through the inherited callback when the first controller presses A or
 * B.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using NorviVia.Core;
using NorviVia.Input;
using NorviVia.Text;
using Microsoft.Xna.Framework.Input;

namespace BlastaRock.Screens
{
    public class RankUpScreen : GameScreen
    {
        /// <summary>
        /// Where each insignia image is drawn. Draw loops over this array's length and indexes
        /// insigniaTextures with the same index, so every case sizes both arrays the same.
        /// </summary>
        Rectangle[] insigniaRectangles;
        /// <summary>
        /// Screen positions of the unlock icons, index-aligned with unlockTextures and with the
        /// caption boxes in unlocks; empty for Corporal so Draw's loop runs zero times.
        /// </summary>
        Rectangle[] unlockRectangles;
        /// <summary>
        /// Insignia images, one per entry of insigniaRectangles; the same asset is loaded once per
        /// slot, so repeated chevrons or slashes each get their own element.
        /// </summary>
        Texture2D[] insigniaTextures;
        /// <summary>
        /// Unlock icon images; the order must match both unlockRectangles and the caption text
        /// appended to unlocks, or a caption will sit under the wrong picture.
        /// </summary>
        Texture2D[] unlockTextures;
        /// <summary>
        /// promotion is the title box fixed at y=100, and its Height is the base offset for every
        /// insignia row; rank captions the insignia, and its Rectangle.Bottom is where the unlock
        /// header starts.
        /// </summary>
        FadeableBox promotion, rank;
        /// <summary>
        /// One caption box per unlock icon. Draw loops over this array's own length, so every case
        /// sizes it the same as unlockRectangles.
        /// </summary>
        FadeableBox[] unlocks;
        /// <summary>
        /// Header above the unlock icons. Every case assigns it, including Corporal, where it is an
        /// untitled box over TitleSafeRectangle, because Draw calls unlock.Draw without a null
        /// check.
        /// </summary>
        FadeableBox unlock;

        /// <summary>
        /// All content is loaded and all layout is computed here from player.Rank. Nothing is
        /// recomputed later, so a screen built for one rank always shows that rank's layout.
        /// </summary>
        public RankUpScreen(IPlayer player, Game1 parent, CallbackAction callBack): base(callBack)
        {
            // Three fonts: title for the "PROMOTION!" banner, headder for the rank name and the
            // unlock header, and unlockText for the small captions under each unlock icon.
            SpriteFont title = parent.Content.Load<SpriteFont>("Intro\\SplashFont"); ;
            SpriteFont headder = parent.Content.Load<SpriteFont>("Intro\\SplashFontSmall");
            SpriteFont unlockText = parent.Content.Load<SpriteFont>("MenuFont");

            // The title spans the full title-safe width starting at y=100. Whatever
            // promotion.Height reports after the text is appended is added to every insignia Y
            // below, so all insignia layouts shift with the title.
            promotion = new FadeableBox(new Rectangle(TitleSafeRectangle.X, 100, TitleSafeRectangle.Width, 200), parent.GraphicsDevice);
            promotion.HorizontalJState = HorizontalJustify.Center;
            promotion.Append(FadeableBox.Parse("PROMOTION!", title));

            // Every case must assign all four arrays and the rank, unlock and unlocks boxes,
            // because Draw dereferences each of them. Any rank value not listed falls to default.
            switch (player.Rank)
            {
                //congrats screen for corporal
                case Rank.Corporal:
                    {
                        // Corporal: two chevrons at x=590, 100 pixels square, whose tops differ by
                        // 25 pixels so they overlap. For example, if promotion.Height is 200, the
                        // chevrons span y 300–400 and 325–425.
                        insigniaRectangles = new Rectangle[2];
                        insigniaTextures = new Texture2D[2];

                        //two chevrons
                        insigniaTextures[0] = parent.Content.Load<Texture2D>("ChevronLarge");
                        insigniaTextures[1] = parent.Content.Load<Texture2D>("ChevronLarge");
                        insigniaRectangles[0] = new Rectangle(590, (int)promotion.Height + 100, 100, 100);
                        insigniaRectangles[1] = new Rectangle(590, (int)promotion.Height + 125, 100, 100);

                        //add rank
                        rank = new FadeableBox(new Microsoft.Xna.Framework.Rectangle(TitleSafeRectangle.X, insigniaRectangles[1].Bottom + 5, TitleSafeRectangle.Width, 200), parent.GraphicsDevice);
                        rank.HorizontalJState = HorizontalJustify.Center;
                        rank.Append(FadeableBox.Parse("Corporal", headder));
                        rank.TrimExcess();

                        //no unlocks
                        unlockRectangles = new Rectangle[0];

                        // Corporal shows no unlocks. The header box gets no text but stays
                        // non-null, and the three empty arrays make Draw's unlock loops skip
                        // entirely.
                        unlock = new FadeableBox(TitleSafeRectangle, parent.GraphicsDevice);
                        unlockTextures = new Texture2D[0];
                        unlocks = new FadeableBox[0];
                        break;
                    }
                //congrats screen for sargeant
                case Rank.Sargeant:
                    {
                        // Sargeant: three overlapping chevrons with the same 25-pixel step, so the
                        // stack ends 50 pixels lower than Corporal's and the caption anchors on
                        // index 2.
                        insigniaRectangles = new Rectangle[3];
                        insigniaTextures = new Texture2D[3];

                        insigniaTextures[0] = parent.Content.Load<Texture2D>("ChevronLarge");
                        insigniaTextures[1] = parent.Content.Load<Texture2D>("ChevronLarge");
                        insigniaTextures[2] = parent.Content.Load<Texture2D>("ChevronLarge");
                        insigniaRectangles[0] = new Rectangle(590, (int)promotion.Height + 100, 100, 100);
                        insigniaRectangles[1] = new Rectangle(590, (int)promotion.Height + 125, 100, 100);
                        insigniaRectangles[2] = new Rectangle(590, (int)promotion.Height + 150, 100, 100);

                        rank = new FadeableBox(new Microsoft.Xna.Framework.Rectangle(TitleSafeRectangle.X, insigniaRectangles[2].Bottom + 5, TitleSafeRectangle.Width, 200), parent.GraphicsDevice);
                        rank.HorizontalJState = HorizontalJustify.Center;
                        rank.Append(FadeableBox.Parse("Sargeant", headder));
                        rank.TrimExcess();


                        // The unlock header starts exactly at the rank caption's bottom, with no
                        // gap, unlike the 5-pixel gap used between the insignia and the caption.
                        unlock = new FadeableBox(new Microsoft.Xna.Framework.Rectangle(TitleSafeRectangle.X, rank.Rectangle.Bottom, TitleSafeRectangle.Width, 200), parent.GraphicsDevice);
                        unlock.HorizontalJState = HorizontalJustify.Center;
                        unlock.Append(FadeableBox.Parse("Unlocked In Survival Mode:", headder));
                        unlock.TrimExcess();

                        // Two 75-pixel icons at x=390 and x=740, 5 pixels below the header. Both
                        // share one Y, so the row sits flat.
                        unlockRectangles = new Rectangle[2];
                        unlockRectangles[0] = new Rectangle(390, unlock.Rectangle.Bottom + 5, 75, 75);
                        unlockRectangles[1] = new Rectangle(740, unlock.Rectangle.Bottom + 5, 75, 75);

                        unlockTextures = new Texture2D[2];
                        unlockTextures[0] = parent.Content.Load<Texture2D>("mine");
                        unlockTextures[1] = parent.Content.Load<Texture2D>("shieldTex");
                        unlocks = new FadeableBox[2];
                        // Each caption box is 200 by 200, left-aligned with its icon's X and
                        // starting 5 pixels below the icon. With x=390, the caption for the first
                        // icon starts at x=390, y = icon bottom + 5.
                        for (int i = 0; i < unlocks.Length; i++)
                        {
                        unlocks[i] = new FadeableBox(new Microsoft.Xna.Framework.Rectangle(unlockRectangles[i].X, unlockRectangles[i].Bottom + 5, 200, 200), parent.GraphicsDevice);
                        unlocks[i].HorizontalJState = HorizontalJustify.Center;
                        }

                        // Captions are appended by fixed index after the loop; index 0 pairs with
                        // the "mine" texture and index 1 with "shieldTex".
                        unlocks[0].Append(FadeableBox.Parse("Timed Mine", unlockText));
                        unlocks[1].Append(FadeableBox.Parse("Shield Mk I", unlockText));
                        break;
                    }
                //congrats screen for sargeant major
                case Rank.SargeantMajor:
                    {
                        // Sargeant Major: three 200-pixel chevrons stepped 50 pixels apart at
                        // x=540, plus a 100-pixel star centred on the same 640 column (590+50) and
                        // drawn after the chevrons, so it sits on top of them.
                        insigniaRectangles = new Rectangle[4];
                        insigniaTextures = new Texture2D[4];

                        insigniaTextures[0] = parent.Content.Load<Texture2D>("ChevronLarge");
                        insigniaTextures[1] = parent.Content.Load<Texture2D>("ChevronLarge");
                        insigniaTextures[2] = parent.Content.Load<Texture2D>("ChevronLarge");
                        insigniaTextures[3] = parent.Content.Load<Texture2D>("StarLarge");


                        insigniaRectangles[0] = new Rectangle(540, (int)promotion.Height + 150, 200, 200);
                        insigniaRectangles[1] = new Rectangle(540, (int)promotion.Height + 200, 200, 200);
                        insigniaRectangles[2] = new Rectangle(540, (int)promotion.Height + 250, 200, 200);
                        // The star's bottom equals the third chevron's bottom. With
                        // promotion.Height 200, both end at y=650, so anchoring the caption on
                        // index 2 clears the star as well.
                        insigniaRectangles[3] = new Rectangle(590, (int)promotion.Height + 350, 100, 100);

                        rank = new FadeableBox(new Microsoft.Xna.Framework.Rectangle(TitleSafeRectangle.X, insigniaRectangles[2].Bottom + 5, TitleSafeRectangle.Width, 200), parent.GraphicsDevice);
                        rank.HorizontalJState = HorizontalJustify.Center;
                        rank.Append(FadeableBox.Parse("Sargeant Major", headder));
                        rank.TrimExcess();


                        unlock = new FadeableBox(new Microsoft.Xna.Framework.Rectangle(TitleSafeRectangle.X, rank.Rectangle.Bottom, TitleSafeRectangle.Width, 200), parent.GraphicsDevice);
                        unlock.HorizontalJState = HorizontalJustify.Center;
                        unlock.Append(FadeableBox.Parse("Unlocked In Survival Mode:", headder));
                        unlock.TrimExcess();

                        // Three 150-pixel icons at x 215, 565 and 915, each 350 pixels apart,
                        // starting 100 pixels below the header. This gives more room than the
                        // two-icon row's 5-pixel gap.
                        unlockRectangles = new Rectangle[3];
                        unlockRectangles[0] = new Rectangle(215, unlock.Rectangle.Bottom + 100, 150, 150);
                        unlockRectangles[1] = new Rectangle(565, unlock.Rectangle.Bottom + 100, 150, 150);
                        unlockRectangles[2] = new Rectangle(915, unlock.Rectangle.Bottom + 100, 150, 150);

                        unlockTextures = new Texture2D[3];
                        unlockTextures[0] = parent.Content.Load<Texture2D>("mine");
                        unlockTextures[1] = parent.Content.Load<Texture2D>("shieldTex");
                        unlockTextures[2] = parent.Content.Load<Texture2D>("laserTex");
                        unlocks = new FadeableBox[3];
                        for (int i = 0; i < unlocks.Length; i++)
                        {
                            // Same caption rule as the other cases: a 200-pixel box at the icon's
                            // X, 5 pixels under its bottom.
                            unlocks[i] = new FadeableBox(new Microsoft.Xna.Framework.Rectangle(unlockRectangles[i].X, unlockRectangles[i].Bottom + 5, 200, 200), parent.GraphicsDevice);
                            unlocks[i].HorizontalJState = HorizontalJustify.Center;
                        }

                        // Text order must match unlockTextures: mine, shield, laser.
                        unlocks[0].Append(FadeableBox.Parse("Proximity Mine", unlockText));
                        unlocks[1].Append(FadeableBox.Parse("Shield Mk II", unlockText));
                        unlocks[2].Append(FadeableBox.Parse("Pulse Laser Mk I", unlockText));
                        break;
                    }
                //congrats screen for lieutenant
                case Rank.Lieutenant:
                    {
                        // Lieutenant: a single 200-pixel slash at x=540, so its centre lines up
                        // with the chevron column used by the higher enlisted layouts.
                        insigniaRectangles = new Rectangle[1];
                        insigniaTextures = new Texture2D[1];

                        insigniaTextures[0] = parent.Content.Load<Texture2D>("SlashLarge");

                        insigniaRectangles[0] = new Rectangle(540, (int)promotion.Height + 150, 200, 200);

                        // With one insignia, the caption anchors on index 0.
                        rank = new FadeableBox(new Microsoft.Xna.Framework.Rectangle(TitleSafeRectangle.X, insigniaRectangles[0].Bottom + 5, TitleSafeRectangle.Width, 200), parent.GraphicsDevice);
                        rank.HorizontalJState = HorizontalJustify.Center;
                        rank.Append(FadeableBox.Parse("Lieutenant", headder));
                        rank.TrimExcess();


                        // Header directly under the rank caption, as in every case except
                        // Corporal.
                        unlock = new FadeableBox(new Microsoft.Xna.Framework.Rectangle(TitleSafeRectangle.X, rank.Rectangle.Bottom, TitleSafeRectangle.Width, 200), parent.GraphicsDevice);
                        unlock.HorizontalJState = HorizontalJustify.Center;
                        unlock.Append(FadeableBox.Parse("Unlocked In Survival Mode:", headder));
                        unlock.TrimExcess();

                        // The same three-column icon row as Sargeant Major, with different
                        // captions.
                        unlockRectangles = new Rectangle[3];
                        unlockRectangles[0] = new Rectangle(215, unlock.Rectangle.Bottom + 100, 150, 150);
                        unlockRectangles[1] = new Rectangle(565, unlock.Rectangle.Bottom + 100, 150, 150);
                        unlockRectangles[2] = new Rectangle(915, unlock.Rectangle.Bottom + 100, 150, 150);

                        unlockTextures = new Texture2D[3];
                        unlockTextures[0] = parent.Content.Load<Texture2D>("mine");
                        unlockTextures[1] = parent.Content.Load<Texture2D>("shieldTex");
                        unlockTextures[2] = parent.Content.Load<Texture2D>("laserTex");
                        unlocks = new FadeableBox[3];
                        for (int i = 0; i < unlocks.Length; i++)
                        {
                            unlocks[i] = new FadeableBox(new Microsoft.Xna.Framework.Rectangle(unlockRectangles[i].X, unlockRectangles[i].Bottom + 5, 200, 200), parent.GraphicsDevice);
                            unlocks[i].HorizontalJState = HorizontalJustify.Center;
                        }

                        // Captions pair with mine, shieldTex and laserTex in that order.
                        unlocks[0].Append(FadeableBox.Parse("Homing Mine", unlockText));
                        unlocks[1].Append(FadeableBox.Parse("Shield Mk III", unlockText));
                        unlocks[2].Append(FadeableBox.Parse("Beam Laser Mk I", unlockText));
                        break;
                    }
                //congrats screen for captain
                case Rank.Captain:
                    {
                        // Captain: two 200-pixel slashes at the same height, offset 50 pixels
                        // sideways (x 515 and 565), so they overlap into a pair.
                        insigniaRectangles = new Rectangle[2];
                        insigniaTextures = new Texture2D[2];

                        insigniaTextures[0] = parent.Content.Load<Texture2D>("SlashLarge");
                        insigniaTextures[1] = parent.Content.Load<Texture2D>("SlashLarge");

                        insigniaRectangles[0] = new Rectangle(515, (int)promotion.Height + 150, 200, 200);
                        insigniaRectangles[1] = new Rectangle(565, (int)promotion.Height + 150, 200, 200);

                        // Both slashes share one top, so anchoring on index 1 gives the same Y as
                        // index 0 would.
                        rank = new FadeableBox(new Microsoft.Xna.Framework.Rectangle(TitleSafeRectangle.X, insigniaRectangles[1].Bottom + 5, TitleSafeRectangle.Width, 200), parent.GraphicsDevice);
                        rank.HorizontalJState = HorizontalJustify.Center;
                        rank.Append(FadeableBox.Parse("Captain", headder));
                        rank.TrimExcess();


                        unlock = new FadeableBox(new Microsoft.Xna.Framework.Rectangle(TitleSafeRectangle.X, rank.Rectangle.Bottom, TitleSafeRectangle.Width, 200), parent.GraphicsDevice);
                        unlock.HorizontalJState = HorizontalJustify.Center;
                        unlock.Append(FadeableBox.Parse("Unlocked In Survival Mode:", headder));
                        unlock.TrimExcess();

                        // The three-column row again, now carrying shield, laser and "PowerWeapon"
                        // textures.
                        unlockRectangles = new Rectangle[3];
                        unlockRectangles[0] = new Rectangle(215, unlock.Rectangle.Bottom + 100, 150, 150);
                        unlockRectangles[1] = new Rectangle(565, unlock.Rectangle.Bottom + 100, 150, 150);
                        unlockRectangles[2] = new Rectangle(915, unlock.Rectangle.Bottom + 100, 150, 150);

                        unlockTextures = new Texture2D[3];
                        unlockTextures[0] = parent.Content.Load<Texture2D>("shieldTex");
                        unlockTextures[1] = parent.Content.Load<Texture2D>("laserTex");
                        unlockTextures[2] = parent.Content.Load<Texture2D>("PowerWeapon");
                        unlocks = new FadeableBox[3];
                        for (int i = 0; i < unlocks.Length; i++)
                        {
                            unlocks[i] = new FadeableBox(new Microsoft.Xna.Framework.Rectangle(unlockRectangles[i].X, unlockRectangles[i].Bottom + 5, 200, 200), parent.GraphicsDevice);
                            unlocks[i].HorizontalJState = HorizontalJustify.Center;
                        }

                        // Text order matches unlockTextures: shield, laser, PowerWeapon.
                        unlocks[0].Append(FadeableBox.Parse("Shield Mk IV", unlockText));
                        unlocks[1].Append(FadeableBox.Parse("Pulse Laser Mk II", unlockText));
                        unlocks[2].Append(FadeableBox.Parse("Devastator", unlockText));
                        break;
                    }
                //congrats screen for major
                case Rank.Major:
                    {
                        // Major: three slashes on one row at x 490, 540 and 590, each shifted 50
                        // pixels right, spanning x 490–790.
                        insigniaRectangles = new Rectangle[3];
                        insigniaTextures = new Texture2D[3];

                        insigniaTextures[0] = parent.Content.Load<Texture2D>("SlashLarge");
                        insigniaTextures[1] = parent.Content.Load<Texture2D>("SlashLarge");
                        insigniaTextures[2] = parent.Content.Load<Texture2D>("SlashLarge");

                        insigniaRectangles[0] = new Rectangle(490, (int)promotion.Height + 150, 200, 200);
                        insigniaRectangles[1] = new Rectangle(540, (int)promotion.Height + 150, 200, 200);
                        insigniaRectangles[2] = new Rectangle(590, (int)promotion.Height + 150, 200, 200);

                        // All three slashes end at the same Y; the caption anchors on the last.
                        rank = new FadeableBox(new Microsoft.Xna.Framework.Rectangle(TitleSafeRectangle.X, insigniaRectangles[2].Bottom + 5, TitleSafeRectangle.Width, 200), parent.GraphicsDevice);
                        rank.HorizontalJState = HorizontalJustify.Center;
                        rank.Append(FadeableBox.Parse("Major", headder));
                        rank.TrimExcess();


                        unlock = new FadeableBox(new Microsoft.Xna.Framework.Rectangle(TitleSafeRectangle.X, rank.Rectangle.Bottom, TitleSafeRectangle.Width, 200), parent.GraphicsDevice);
                        unlock.HorizontalJState = HorizontalJustify.Center;
                        unlock.Append(FadeableBox.Parse("Unlocked In Survival Mode:", headder));
                        unlock.TrimExcess();

                        // A single icon at x=565, the middle column of the three-icon layout.
                        unlockRectangles = new Rectangle[1];
                        unlockRectangles[0] = new Rectangle(565, unlock.Rectangle.Bottom + 100, 150, 150);

                        unlockTextures = new Texture2D[1];
                        unlockTextures[0] = parent.Content.Load<Texture2D>("laserTex");

                        // The loop runs once here; it is kept in the same shape as the other
                        // cases.
                        unlocks = new FadeableBox[1];
                        for (int i = 0; i < unlocks.Length; i++)
                        {
                            unlocks[i] = new FadeableBox(new Microsoft.Xna.Framework.Rectangle(unlockRectangles[i].X, unlockRectangles[i].Bottom + 5, 200, 200), parent.GraphicsDevice);
                            unlocks[i].HorizontalJState = HorizontalJustify.Center;
                        }

                        // The single caption pairs with the laserTex icon.
                        unlocks[0].Append(FadeableBox.Parse("Beam Laser Mk II", unlockText));
                        break;
                    }
                //congrats screen for general
                default:
                    {
                        // Default: five insignia, three slashes plus two stars. Any rank not
                        // matched above, including General, lands here.
                        insigniaRectangles = new Rectangle[5];
                        insigniaTextures = new Texture2D[5];

                        insigniaTextures[0] = parent.Content.Load<Texture2D>("SlashLarge");
                        insigniaTextures[1] = parent.Content.Load<Texture2D>("SlashLarge");
                        insigniaTextures[2] = parent.Content.Load<Texture2D>("SlashLarge");
                        insigniaTextures[3] = parent.Content.Load<Texture2D>("StarLarge");
                        insigniaTextures[4] = parent.Content.Load<Texture2D>("StarLarge");

                        // The same three-slash row as Major, spanning x 490–790.
                        insigniaRectangles[0] = new Rectangle(490, (int)promotion.Height + 150, 200, 200);
                        insigniaRectangles[1] = new Rectangle(540, (int)promotion.Height + 150, 200, 200);
                        insigniaRectangles[2] = new Rectangle(590, (int)promotion.Height + 150, 200, 200);
                        // The stars flank the slashes. The left star spans x 440–540 and the right
                        // spans 740–840, both starting 50 pixels below the slash row's top. Their
                        // bottom (top + 150) stays above the slashes' bottom (top + 200).
                        insigniaRectangles[3] = new Rectangle(440, insigniaRectangles[2].Top + 50, 100, 100);
                        insigniaRectangles[4] = new Rectangle(740, insigniaRectangles[2].Top + 50, 100, 100);

                        // The caption anchors on slash index 2, whose bottom is lower than either
                        // star's, so the stars never overlap the text.
                        rank = new FadeableBox(new Microsoft.Xna.Framework.Rectangle(TitleSafeRectangle.X, insigniaRectangles[2].Bottom + 5, TitleSafeRectangle.Width, 200), parent.GraphicsDevice);
                        rank.HorizontalJState = HorizontalJustify.Center;
                        // The caption text for the default case is fixed, so every rank that
                        // reaches default shows this same title.
                        rank.Append(FadeableBox.Parse("Lieutenant Colonel", headder));
                        rank.TrimExcess();


                        // Same header placement as the other unlock layouts.
                        unlock = new FadeableBox(new Microsoft.Xna.Framework.Rectangle(TitleSafeRectangle.X, rank.Rectangle.Bottom, TitleSafeRectangle.Width, 200), parent.GraphicsDevice);
                        unlock.HorizontalJState = HorizontalJustify.Center;
                        unlock.Append(FadeableBox.Parse("Unlocked In Survival Mode:", headder));
                        unlock.TrimExcess();

                        // A single centred icon, as in the Major case.
                        unlockRectangles = new Rectangle[1];
                        unlockRectangles[0] = new Rectangle(565, unlock.Rectangle.Bottom + 100, 150, 150);

                        unlockTextures = new Texture2D[1];
                        unlockTextures[0] = parent.Content.Load<Texture2D>("PowerWeapon");

                        // A single caption box under the one icon.
                        unlocks = new FadeableBox[1];
                        for (int i = 0; i < unlocks.Length; i++)
                        {
                            unlocks[i] = new FadeableBox(new Microsoft.Xna.Framework.Rectangle(unlockRectangles[i].X, unlockRectangles[i].Bottom + 5, 200, 200), parent.GraphicsDevice);
                            unlocks[i].HorizontalJState = HorizontalJustify.Center;
                        }

                        // The caption pairs with the PowerWeapon texture.
                        unlocks[0].Append(FadeableBox.Parse("Eliminator", unlockText));
                        break;
                    }
            }

        }

        /// <summary>
        /// Left empty because the constructor already loads every texture and font through
        /// parent.Content.
        /// </summary>
        public override void LoadContent(Game parent)
        {            
        }

        /// <summary>
        /// Reads only the first controller. The inherited callbackAction is called with an empty
        /// string array, which carries no arguments back to whoever handles the callback.
        /// </summary>
        public override void Update(InputManager input)
        {
            // The non-short-circuit | evaluates both IsPressed calls every frame; either button
            // alone is enough to fire the callback.
            if (input.PlayerControllers[0].IsPressed(Buttons.A) | input.PlayerControllers[0].IsPressed(Buttons.B))
            {
                callbackAction(new string[0]);
            }
        }

        /// <summary>
        /// Draws with the caller's SpriteBatch and calls no Begin or End here, so the caller must
        /// have the batch begun. Images go first and text last, so in the default deferred order
        /// the text is drawn over any overlapping image.
        /// </summary>
        public override void Draw(SpriteBatch spritebatch)
        {
            // The bound comes from the rectangle array, and the same index reads insigniaTextures,
            // so the texture array must be at least as long.
            for (int i = 0; i < insigniaRectangles.Length; i++)
            {
                // A white tint draws each texture in its own colours, scaled to fill its
                // rectangle.
                spritebatch.Draw(insigniaTextures[i], insigniaRectangles[i], Color.White);
            }

            // Zero-length for Corporal, so no unlock icons are drawn there.
            for (int i = 0; i < unlockRectangles.Length; i++)
            {
                spritebatch.Draw(unlockTextures[i], unlockRectangles[i], Color.White);
            }

            // Text boxes are drawn in layout order: title, rank, header. None of them is null in
            // any case.
            promotion.Draw(spritebatch);
            rank.Draw(spritebatch);
            unlock.Draw(spritebatch);
            // Caption boxes are looped by their own array's length, which every case keeps equal
            // to the icon count.
            for (int i = 0; i < unlocks.Length; i++)
            {
                unlocks[i].Draw(spritebatch);
            }
        }
    }
}
