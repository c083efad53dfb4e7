/*
 * Supplies per-stage campaign data indexed by a zero-based level and stage: the voice-over clips
 * with subtitles, the player's start point, weapon charges, the background image and the opening
 * rock layout. Every member is static, and the only shared state is the subtitle table, so callers
 * can ask for each piece in any order. The level and stage passed must refer to the same entry
 * across calls. Levels 0 to 2 have four stages and level 3 has three, which is the shape of the
 * subtitle table and of most branches below.
 */
using System.Linq;
using Microsoft.Xna.Framework.Graphics;
using NorviVia.Text;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework;
using BlastaRock.Screens;
using Microsoft.Xna.Framework.Content;

namespace BlastaRock.Data
{
    public class Stage
    {
        /// <summary>
        /// Builds the same outro for every stage by pairing the campaign outro sound with a fixed
        /// subtitle box in MenuFont. Each call creates a fresh SoundEffectInstance and a fresh
        /// subtitle box.
        /// </summary>
        public static VoiceOver GetStageOutro(Game1 parent)
        {
            SpriteFont menuFont = parent.Content.Load<SpriteFont>("MenuFont");
            return new VoiceOver(parent.Content.Load<SoundEffect>("Voice\\CampaignOutro").CreateInstance(),
                FadeableBox.Parse("Stage Clear, Good work soldier", menuFont));
        }

        /// <summary>
        /// Intro subtitles indexed [level][stage]. Levels 0 to 2 hold four strings and level 3
        /// holds three, so GetStageIntro with level 3 and stage 3 throws IndexOutOfRangeException.
        /// Each string carries its own explicit line breaks.
        /// </summary>
        static string[][] introSubTitleStrings = { new string[] { "Welcome, corporal, to your first real Combat Mission. In front of you \n " +
"is a belt we need you to clear. We have provided four Timed Mines to \n " +
"help you. Use them sparingly, for you will not be able to charge more. \n " +
"To drop a mine, press [Y] . Take care to get clear of the blast area \n " +
"before the mine detonates.",

"Shields can be activated by pressing [X] , and charged by collecting \n " +
"blue crystals. Unfortunately these rocks do not contain the right \n " +
"crystal, so use these ones with care. When shielded, your ship will \n " +
"still take damage, minus the strength of the shield. With this particular \n " +
"shield you will be impervious only to the smallest of rocks.",

"Lasers can be fired by pressing [B] , and charged by collecting red \n " +
"crystals. The Pulse Laser Mk I that has been fitted to your ship for \n " +
"this mission is not the most powerful of weapons in the DSMC arsenal, \n " +
"but it will still be useful in certain scenarios.",

"Power weapons can be fired by pressing [A] , and charged using green \n " +
"crystals. They are amongst the most powerful weapons in the DSMC arsenal \n " +
"and unfortunately the crystals to charge them are rare. The weapon we \n " +
"given you for this mission is the devastator. This is an instant fire \n " +
"weapon that will do sufficient damage to destroy even the largest rocks \n " +
"within the explosion radius."},

new string[]
{
"Sergeant, now that you have been properly introduced to the different \n " +
"types of weapons we can issue, It is time you started work proper. \n " +
"For this mission you are instructed to strip mine the system for all \n " +
"you can. You have been given clearance for proximity mines, and your \n " +
"ship has also been equipped with a more powerful shield, that you will \n " +
"be able to charge.",

"The same rules apply sergeant, come back with the goods. We have \n " +
"provided an extra two charges to your shield to ensure this is the \n " +
"case. Do not let us down.",

"This will likely be the first time you have used a beam laser. The beam \n " +
"laser differs slightly from the pulse, in so much that it is an instant \n " +
"damage weapon. We have provided you a mk I version to try.",

"You have done good work here so far, sergeant, we just need you to clear \n " +
"the remaining rocks. The devastator we have provided should help with \n " +
"the task. Once you are done, report back for your next mission."
},

new string[]
{
"This will be your most dangerous assignment yet, Sergeant Major. \n " +
"In recognition of your performance so far, I have been able to procure \n " +
"weaponry above your pay-grade. I have loaded your ship with two charges \n " +
" of homing mine. The most powerful mine the DSMC has to offer. \n " +
"Although you will be able to charge more, I warn you not to waste them.",

"You are progressing well, I am pleased for you, Sergeant Major. \n " +
"To help you, I have charged your ship with an extra shield Mk 3. \n " +
"Keep up the good work, soldier.",

"Sergeant Major, the Pulse Laser Mk II that has been added to your ship \n " +
"for this round is one of our most powerful weapons. It will be able to \n " +
"split any rock it comes into contact with. Use it well.",

"This is the final area we need you to clear for this assignment. A \n " +
" devastator has been provided. Sergeant Major, you know the drill."
},

new string[]
{ "Lieutenant, we have a problem. One of our recon craft went missing in \n " +
" this area, just after reporting a large number of high-yield rocks. \n " +
"Whilst I have managed to secure the most powerful weapons in our arsenal, \n " +
"I regret that I am unable to provide large amounts of initial charges. \n " +
"Intelligence suggests you will be able to charge everything but power weapons.",

"The beam laser Mk II is a very powerful weapon in our arsenal. It has \n " +
"the capability to instantly split or destroy any rock in it's path. \n " +
"I have been able to get you one charge, but you should be able to charge \n " +
"more in this area.",

"For this final mission I have managed to secure you one charge of the \n " +
"Eliminator. It is the most powerful weapon in the DSMC armoury, and \n " +
"has the power to split every rock in the area. Just beware of your location, \n " +
"this is a weapon that has the potential to turn one dangerous falling \n " +
"object into many."
}};

        /// <summary>
        /// Pairs the stage's intro recording with its subtitle. The asset name uses one-based
        /// numbers while the subtitle lookup uses the zero-based indices directly. For example,
        /// level 0 stage 2 loads Voice\Lvl1Stg3Intro together with introSubTitleStrings[0][2].
        /// </summary>
        public static VoiceOver GetStageIntro(Game1 parent, int level, int stage)
        {
            SpriteFont menuFont = parent.Content.Load<SpriteFont>("MenuFont");
            return new VoiceOver(parent.Content.Load<SoundEffect>
                ("Voice\\Lvl" + (level + 1) + "Stg" + (stage + 1) + "Intro").CreateInstance(),
                FadeableBox.Parse(introSubTitleStrings[level][stage], menuFont));
        }

        /// <summary>
        /// Gives the ship's start point in the same coordinates SetRockPositions uses for rocks, so
        /// each start pairs with that stage's layout. Level 0 varies by stage, and level 3 stage 2
        /// has its own point. Every other level or stage, including unknown ones, falls back to
        /// (150, 100).
        /// </summary>
        public static Vector2 PlayerStartLocation(int level, int stage)
        {
            if (level == 0)
            {
                if (stage == 0)
                {
                    // Sits left of the vertical column of rocks that level 0 stage 0 places at x
                    // 1280.
                    return new Vector2(150, 720);
                }
                else if (stage == 1)
                {
                    // Sits below the row of rocks at y 720 that stage 1 sets moving with velocity
                    // (0, -3).
                    return new Vector2(1280, 1060);
                }
                else if (stage == 2)
                {
                    // Stage 2's row starts at x 360, so this point is 230 to the left of its first
                    // rock.
                    return new Vector2(130, 720);
                }
                else
                {
                    // Centre of the ten-rock ring that stage 3 spawns around (1280, 720) and sends
                    // outward.
                    return new Vector2(1280, 720);
                }
            }
            else if (level == 3)
            {
                if (stage == 2)
                {
                    // Centre of the twenty-rock ring of level 3 stage 2, whose rocks move toward
                    // this point.
                    return new Vector2(1280, 720);
                }
                else
                {
                    return new Vector2(150, 100);
                }
            }
            else
            {
                return new Vector2(150, 100);
            }
        }

        /// <summary>
        /// Returns weapon charges by slot, writing only slots 1 to 4 and never touching slot 0.
        /// Stage 0 of each level assigns all four slots. Each later stage sets or raises one slot
        /// and zeroes every slot above it, so lower slots keep what the previous stage left. An
        /// unknown level or stage returns the array unchanged.
        /// </summary>
        public static int[] GetCharges(int level, int stage, int[] currentCharges)
        {
            int[] charges;
            // A non-null array is changed in place and returned, so the caller's array and the
            // result are the same object; otherwise a new five-element array starts at all zeros.
            if (currentCharges != null)
                charges = currentCharges;
            else
                charges = new int[5];

            if (level == 0)
            {
                if (stage == 0)
                {
                    charges[1] = 4;
                    charges[2] = 0;
                    charges[3] = 0;
                    charges[4] = 0;
                }
                else if (stage == 1)
                {
                    charges[2] = 3;
                    charges[3] = 0;
                    charges[4] = 0;
                }
                else if (stage == 2)
                {
                    charges[3] = 2;
                    charges[4] = 0;
                }
                else if (stage == 3)
                {
                    charges[4] = 1;
                }
            }
            else if (level == 1)
            {
                if (stage == 0)
                {
                    charges[1] = 2;
                    charges[2] = 0;
                    charges[3] = 0;
                    charges[4] = 0;
                }
                else if (stage == 1)
                {
                    // Adds rather than sets, so leftover slot 2 charges survive: with 1 in slot 2
                    // on entry, the slot ends at 3.
                    charges[2] += 2;
                    charges[3] = 0;
                    charges[4] = 0;
                }
                else if (stage == 2)
                {
                    charges[3] = 1;
                    charges[4] = 0;
                }
                else if (stage == 3)
                {
                    charges[4] = 1;
                }
            }
            else if (level == 2)
            {
                if (stage == 0)
                {
                    charges[1] = 2;
                    charges[2] = 0;
                    charges[3] = 0;
                    charges[4] = 0;
                }
                else if (stage == 1)
                {
                    // Increments instead of assigning, so slot 2 grows from whatever was left; 0
                    // on entry gives 1.
                    charges[2]++;
                    charges[3] = 0;
                    charges[4] = 0;
                }
                else if (stage == 2)
                {
                    // Slot 3 likewise grows by one from its leftover value.
                    charges[3]++;
                    charges[4] = 0;
                }
                else if (stage == 3)
                {
                    charges[4] = 1;
                }
            }
            else if (level == 3)
            {
                if (stage == 0)
                {
                    // Level 3 opens with slot 1 empty and one charge in slot 2, while levels 0 to
                    // 2 open with slot 1 at 4 or 2.
                    charges[1] = 0;
                    charges[2] = 1;
                    charges[3] = 0;
                    charges[4] = 0;
                }
                else if (stage == 1)
                {
                    charges[3] = 1;
                    charges[4] = 0;
                }
                else if (stage == 2)
                {
                    charges[4] = 1;
                }
            }

            // Levels or stages outside the branches above reach here with every slot as it came
            // in.
            return charges;

        }

        /// <summary>
        /// Picks the background by level and stage. Levels 0 to 2 give stages 0, 1 and 2 their own
        /// image and send any other stage to a fourth. Any level other than 0 to 2 uses the
        /// lemon_lime set, whose last branch covers every stage from 2 up.
        /// </summary>
        public static Texture2D GetBackgroundTexture(int level, int stage, ContentManager content)
        {
            if (level == 0)
            {
                if (stage == 0)
                {
                    return content.Load<Texture2D>("BackGrounds\\solar_bloom_0");
                }
                else if (stage == 1)
                {
                    return content.Load<Texture2D>("BackGrounds\\solar_bloom_180");
                }
                else if (stage == 2)
                {
                    return content.Load<Texture2D>("BackGrounds\\solar_bloom_270");
                }
                else
                {
                    return content.Load<Texture2D>("BackGrounds\\solar_bloom_top");
                }
            }
            else if (level == 1)
            {
                if (stage == 0)
                {
                    return content.Load<Texture2D>("BackGrounds\\ice_field_0");
                }
                else if (stage == 1)
                {
                    return content.Load<Texture2D>("BackGrounds\\ice_field_180");
                }
                else if (stage == 2)
                {
                    return content.Load<Texture2D>("BackGrounds\\ice_field_90");
                }
                else
                {
                    return content.Load<Texture2D>("BackGrounds\\ice_field_bottom");
                }
            }
            else if (level == 2)
            {
                if (stage == 0)
                {
                    return content.Load<Texture2D>("BackGrounds\\easter_0");
                }
                else if (stage == 1)
                {
                    return content.Load<Texture2D>("BackGrounds\\easter_180");
                }
                else if (stage == 2)
                {
                    return content.Load<Texture2D>("BackGrounds\\easter_270");
                }
                else
                {
                    return content.Load<Texture2D>("BackGrounds\\easter_top");
                }
            }
            else
            {
                // Every level other than 0, 1 and 2 reaches this branch, including negative or
                // out-of-range values.
                if (stage == 0)
                {
                    return content.Load<Texture2D>("BackGrounds\\lemon_lime_0");
                }
                else if (stage == 1)
                {
                    return content.Load<Texture2D>("BackGrounds\\lemon_lime_270");
                }
                else 
                {
                    return content.Load<Texture2D>("BackGrounds\\lemon_lime_bottom");
                }
            }
        }

        /// <summary>
        /// Fills the rock manager with the stage's opening layout and passes the level's disallowed
        /// colours to every new rock. Level 0 and level 3 stage 2 place rocks by hand with set
        /// velocities. Levels 1 and 2, and the other level 3 stages, use the NewRock overload that
        /// takes only the colours. An unknown level, or a level 0 stage outside 0 to 3, leaves the
        /// manager empty.
        /// </summary>
        public static void SetRockPositions(int level, int stage, RockManager rockManager,
            LevelInformation levelInfo)
        {
            // Clearing first keeps rocks from the previous stage out of the new layout.
            rockManager.Clear();
            if (level == 0)
            {
                if (stage == 0)
                {
                    // Builds a vertical column at x 1280, with y running from 75 to 75 + 9 × 129 =
                    // 1236 and every rock given velocity (0, 3).
                    for (int i = 0; i < 10; i++)
                    {
                        rockManager.NewRock(levelInfo.DisallowedColors,
                            new Vector2(1280, 75) + new Vector2(0, i * 129),
                            Vector2.UnitY * 3);
                    }
                }
                else if (stage == 1)
                {
                    // Builds a horizontal row at y 720, from x 130 to 130 + 9 × 230 = 2200, with
                    // velocity (0, -3).
                    for (int i = 0; i < 10; i++)
                    {
                        rockManager.NewRock(levelInfo.DisallowedColors,
                            new Vector2(130, 720) + new Vector2(i * 230, 0),
                            Vector2.UnitY * -3);
                    }
                }
                else if (stage == 2)
                {
                    // Builds a row from x 360 to 360 + 9 × 207 = 2223. Even i get velocity (0, 3)
                    // and odd i get (0, -3), so neighbouring rocks move in opposite directions.
                    for (int i = 0; i < 10; i++)
                    {
                        if (i % 2 == 0)
                        {
                            rockManager.NewRock(levelInfo.DisallowedColors,
                                new Vector2(360, 720) + new Vector2(i * 207, 0),
                                Vector2.UnitY * 3);
                        }
                        else
                        {
                            rockManager.NewRock(levelInfo.DisallowedColors,
                                new Vector2(360, 720) + new Vector2(i * 207, 0),
                                Vector2.UnitY * -3);
                        }
                    }
                }
                else if (stage == 3)
                {
                    // Places ten rocks on a circle of radius 200 around (1280, 720), each turned a
                    // further pi/5 so ten steps close the circle. Velocity is the same unit vector
                    // times 3, so each rock moves straight out from the centre. For i = 0 the
                    // vector is (0, 1), giving position (1280, 920) and velocity (0, 3).
                    for (int i = 0; i < 10; i++)
                    {
                        rockManager.NewRock(levelInfo.DisallowedColors,
                            Vector2.Transform(Vector2.UnitY, Matrix.CreateRotationZ(i * (MathHelper.Pi / 5))) * 200 + new Vector2(1280, 720),
                            Vector2.Transform(Vector2.UnitY, Matrix.CreateRotationZ(i * (MathHelper.Pi / 5))) * 3);
                    }
                }
            }
            else if (level == 1)
            {
                // Levels 1 and 2 ignore the stage and spawn 10 and 15 rocks respectively through
                // the colour-only overload.
                for (int i = 0; i < 10; i++)
                {
                    rockManager.NewRock(levelInfo.DisallowedColors);
                }
            }
            else if (level == 2)
            {
                for (int i = 0; i < 15; i++)
                {
                    rockManager.NewRock(levelInfo.DisallowedColors);
                }
            }
            else if (level == 3)
            {
                if (stage == 2)
                {
                    // Places twenty rocks at radius 400 around (1280, 720), spaced pi/10 apart to
                    // close the circle. Velocity is the outward unit vector times -2, so every
                    // rock heads for the centre, where PlayerStartLocation puts the player.
                    for (int i = 0; i < 20; i++)
                    {
                        rockManager.NewRock(levelInfo.DisallowedColors,
                            Vector2.Transform(Vector2.UnitY, Matrix.CreateRotationZ(i * (MathHelper.Pi / 10))) * 400 + new Vector2(1280, 720),
                            Vector2.Transform(Vector2.UnitY, Matrix.CreateRotationZ(i * (MathHelper.Pi / 10))) * -2);
                    }
                }
                else
                {
                    // Level 3 stages other than 2 spawn 20 rocks through the colour-only overload.
                    for (int i = 0; i < 20; i++)
                    {
                        rockManager.NewRock(levelInfo.DisallowedColors);
                    }
                }
            }
        }
    }
}
