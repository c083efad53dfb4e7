/*
 * Owns every asteroid and the crystals they leave behind. New rocks wait in a spawn queue, drawn
 * faded and skipped by player collisions, until their immunity timer passes 120 updates; then they
 * join the active list. Update moves everything, splits active rocks whose hit points reach zero
 * into smaller rocks plus a crystal, and respawns rocks that leave the boundary. Callers run the
 * player collision checks separately. Draw must be called inside an open sprite batch, which it
 * ends to render the crystals in 3D and then begins again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using NorviVia.Input;
using BlastaRock.Players;
using BlastaRock.Rocks;


namespace BlastaRock
{
    public class RockManager
    {
        /// <summary>
        /// Hit points of a full-scale rock; split pieces get a share scaled by their size.
        /// </summary>
        private const int baseHitpoints = 6;



        private Random random = new Random();

        /// <summary>
        /// Active rocks: updated, drawn solid, split, respawned and checked against players.
        /// </summary>
        private List<Rock> rocks;
        /// <summary>
        /// Newly spawned or respawned rocks still counting down their immunity.
        /// </summary>
        private List<Rock> spawnQueue;
        private List<Crystal> crystals;
        /// <summary>
        /// Counts queued rocks too, so a freshly spawned wave is counted before any of it becomes
        /// active.
        /// </summary>
        public int RockCount
        {
            get 
            {
                return rocks.Count + spawnQueue.Count;
            }
        }

        public List<Rock> Rocks
        {
            get { return rocks; }
        }
        /// <summary>
        /// Builds a new list on every read, so adding or removing entries in it does not touch the
        /// manager's lists, though the Rock objects are shared.
        /// </summary>
        public List<Rock> AllRocks
        {
            get 
            {
                List<Rock> allRocks = new List<Rock>();
                allRocks.AddRange(rocks);
                allRocks.AddRange(spawnQueue);
                
                return allRocks; 
            }
        }
        private Texture2D[] asteroidTextures = new Texture2D[6];
        private int timeSinceLastSpawn = 0;
        

        private Effect sparkleEffect;
        private Model crystalModel;

        private Matrix viewMatrix;
        /// <summary>
        /// Orthographic volume of 1280 by 720, the same size as the back buffer, used only for the
        /// crystal models.
        /// </summary>
        private Matrix projectionMatrix = Matrix.CreateOrthographic(1280f, 720f, 1f, 500f);
        /// <summary>
        /// Recomputed every Update to spin the light around the Y axis.
        /// </summary>
        private Vector3 lightDirection = new Vector3(0f, 0f, 1f);
        private float angleOfRotation = 0f;

        /// <summary>
        /// Per-texture pixel grids, indexed like asteroidTextures and by Rock.RoidTexture, for
        /// per-pixel collision against players.
        /// </summary>
        private Color[][,] rockTexColors;
        public Color[][,] RockTexureColors
        {
            get { return rockTexColors; }
        }


        /// <summary>
        /// Sums each rock's remaining hit points, including its future split pieces, over active
        /// and queued rocks. The total is floored at zero because a player collision can push a
        /// rock's hit points below zero.
        /// </summary>
        public int TotalHitPoints
        {
            get 
            {
                int hp = 0;
                for (int i = 0; i < rocks.Count; i++ )
                {
                    hp += GetRockHitPoints(rocks[i]);
                }
                for (int i = 0; i < spawnQueue.Count; i++)
                {
                    hp += GetRockHitPoints(spawnQueue[i]);
                }
                
                
                if (hp < 0)
                {
                    hp = 0;
                }
                return hp;
            }
        }

        public RockManager(ContentManager contentManager)
        {
            asteroidTextures[0] = contentManager.Load<Texture2D>("Asteroid1");
            asteroidTextures[1] = contentManager.Load<Texture2D>("Asteroid2");
            asteroidTextures[2] = contentManager.Load<Texture2D>("Asteroid3");
            asteroidTextures[3] = contentManager.Load<Texture2D>("Asteroid4");
            asteroidTextures[4] = contentManager.Load<Texture2D>("Asteroid5");
            asteroidTextures[5] = contentManager.Load<Texture2D>("Asteroid6");
            
            // Clear runs here to create the three lists before any rock can be added.
            Clear();
            // The sparkle effect must load before LoadModel, which clones it onto each mesh part.
            sparkleEffect = contentManager.Load<Effect>("Sparkle");
            crystalModel = LoadModel("diamond", contentManager);
            
            rockTexColors = new Color[6][,];
            for (int i = 0; i < rockTexColors.Length; i++)
                rockTexColors[i] = NorviVia.Core.Collisions.TextureTo2DArray(asteroidTextures[i]);
        }

       

        

        /// <summary>
        /// Gives every mesh part its own clone of the sparkle shader so Draw can set the Colored
        /// technique's parameters on it.
        /// </summary>
        private Model LoadModel(string assetName, ContentManager content)
        {
            Model newModel = content.Load<Model>(assetName);
            foreach (var mesh in newModel.Meshes)
                foreach (ModelMeshPart meshPart in mesh.MeshParts)
                    meshPart.Effect = sparkleEffect.Clone();
            return newModel;
        }

       

        public void NewRock()
        {
            NewRock(null);
        }
        public void NewRock(Color[] disallowedColors) 
        {
            // Random spawn point with X in 160..2399 and Y in 160..1279, and a random heading at
            // speed 2, 3 or 4, since Next excludes its upper bound.
            NewRock(disallowedColors, new Vector2(random.Next(160, 2400), random.Next(160, 1280)), Vector2.Transform(Vector2.UnitY, Matrix.CreateRotationZ((float)(random.NextDouble() * Math.PI * 2.0))) * (float)random.Next(2, 5));
        }
        /// <summary>
        /// The rock goes to the spawn queue with full hit points and scale 1. Its constructor
        /// starts the immunity timer at zero, so it stays still and cannot hit players for 121
        /// updates.
        /// </summary>
        public void NewRock(Color[] disallowedColors, Vector2 position, Vector2 velocity)
        {
                int roidIndex = random.Next(6);
                float rotationSpeed = (float)(random.NextDouble() / 10);
                float rotation = (float)(random.NextDouble()/10);

            spawnQueue.Add(new Rock(CrystalColor(disallowedColors), asteroidTextures[roidIndex], position, rotation, rotationSpeed, velocity, baseHitpoints, 1f, roidIndex, this));
        }

        
        /// <summary>
        /// Rocks above quarter scale split into four pieces of half the scale, flying out 90
        /// degrees apart from a random starting angle at speed 2 to 4. Hit points follow (int)(6 ×
        /// scale / 2): a full rock gives four pieces of 3 at scale 0.5, those give four of 1 at
        /// scale 0.25, and a quarter-scale rock leaves only its crystal.
        /// </summary>
        public void SplitRock(Rock rock, Color[] disallowedColors) 
        {
            if (rock.Scale > .25f)
            {
                float rotation = (float)random.NextDouble();

                for (int i = 0; i < 4; i++)
                {
                    int roidIndex = random.Next(6);
                    float rSpeed = (float)(random.NextDouble() / 10);
                    float r = (float)(random.NextDouble() / 10);
                    Vector2 vector = Vector2.Transform(Vector2.UnitY, Matrix.CreateRotationZ(rotation + MathHelper.PiOver2 * i));
                    vector *= random.Next(2, 5);
                    // Pieces are built with isImmune false, so they skip the spawn queue, go
                    // straight into rocks and move from their first update.
                    rocks.Add(new Rock(CrystalColor(disallowedColors), asteroidTextures[roidIndex], rock.Position, r, rSpeed, vector, (int)(baseHitpoints * rock.Scale / 2f), rock.Scale / 2, roidIndex, this, false));
                }
            }
            // Every destroyed rock drops a crystal in the color chosen when the rock was made.
            NewCrystal(rock.Position, rock.CrystalColor);
            // Removes from the list the caller is iterating over, which shifts the later rocks
            // down one index; the caller steps its index back.
            rocks.Remove(rock);
        }

        /// <summary>
        /// Picks a crystal color from a roll of 0..99: below 50 white, 50..74 yellow, 75..84 blue,
        /// 85..94 red, 95..99 green, giving 50, 25, 10, 10 and 5 percent. A disallowed color falls
        /// back to white; a roll of 80 gives blue, or white if blue is in disallowedColors. Null
        /// means every color is allowed.
        /// </summary>
        private Color CrystalColor(Color[] disallowedColors)
        {
            Color color;
            int selectionColor = random.Next(100);
            if (selectionColor < 50)
            {
                color = Color.White;
            }
            else if (selectionColor < 75)
            {
                color = Color.Yellow;
            }
            else if (selectionColor < 85)
            {
                color = Color.Blue;
            }
            else if (selectionColor < 95)
            {
                color = Color.Red;
            }
            else
            {
                color = Color.Green;
            }

            if (disallowedColors != null && disallowedColors.Contains(color))
            {
                color = Color.White;
            }
            return color;
        }

        /// <summary>
        /// Clamps the drop point into X 128..2432 and Y 72..1368, so a crystal from a rock past the
        /// edge still lands inside that range.
        /// </summary>
        private void NewCrystal(Vector2 position, Color color)
        {
            if (position.X < 128)
            {
                position.X = 128;
            }
            if (position.X > 2432)
            {
                position.X = 2432;
            }
            if (position.Y < 72)
            {
                position.Y = 72;
            }
            if (position.Y > 1368)
            {
                position.Y = 1368;
            }
            crystals.Add(new Crystal(position, color, crystalModel));

        }

        /// <summary>
        /// Puts the rock back in the spawn queue with a new random position and a reset immunity
        /// timer, keeping its hit points, scale and velocity. It also removes the rock from rocks,
        /// so callers looping over that list must step their index back, as Update does.
        /// </summary>
        public void ReSpawnRoid(Rock rock)
        {
            rock.ReSpawn();
            spawnQueue.Add(rock);
            rocks.Remove(rock);
        }
        /// <summary>
        /// Drops all rocks, queued rocks and crystals by replacing the lists, and resets the spawn
        /// counter.
        /// </summary>
        public void Clear()
        {
            rocks = new List<Rock>();
            timeSinceLastSpawn = 0;

            crystals = new List<Crystal>();
            spawnQueue = new List<Rock>();
        }
        /// <summary>
        /// Order within one call: update active rocks, update the queue and promote rocks past 120
        /// immunity updates, age the crystals and spin the light, split dead rocks, then respawn
        /// rocks that left the boundary. Pieces added by a split are also visited by the boundary
        /// loop in the same call.
        /// </summary>
        public void Update(Rectangle boundaryRectangle, Color[] disallowedColors)
        {
            for (int i = 0; i < rocks.Count; i++)
            {
                rocks[i].Update();
            }
            for (int i = 0; i < spawnQueue.Count; i++ )
            {
                spawnQueue[i].Update();
                // Rock.Update stops counting once the timer passes 120, so a rock is promoted on
                // its 121st update in the queue.
                if (spawnQueue[i].ImmunityTimer > 120)
                {
                    rocks.Add(spawnQueue[i]);
                    spawnQueue.Remove(spawnQueue[i]);
                }
            }

            timeSinceLastSpawn++;

            angleOfRotation += .05f;
            // The light turns 0.05 radians about Y per update, a full turn in about 126 updates.
            lightDirection = Vector3.Transform(Vector3.Forward, Matrix.CreateRotationY(angleOfRotation));
            lightDirection.Normalize();
            for (int i = 0; i < crystals.Count; i++)
            {
                crystals[i].Update();
                // A crystal is dropped once its TimeAlive passes 600.
                if (crystals[i].TimeAlive > 600)
                {
                    crystals.RemoveAt(i);
                }
            }
            for (int i = 0; i < rocks.Count; i++)
            {
                // Any rock at zero or below splits, including ones pushed negative by a player
                // collision.
                if (rocks[i].HitPoints <= 0
                    )
                {
                    SplitRock(rocks[i], disallowedColors);
                    i--;
                }
            }
            for (int i = 0; i < rocks.Count; i++)
            {
                
                // A rock partly outside the boundary is left alone; it respawns only when its
                // rectangle no longer touches the boundary at all.
                if (!boundaryRectangle.Contains(rocks[i].CollisionRectangle))
                {
                    if (!boundaryRectangle.Intersects(rocks[i].CollisionRectangle))
                    {
                        ReSpawnRoid(rocks[i]);
                        i--;
                    }
                }
                
            }
        }

        
      

        /// <summary>
        /// Sprites are drawn at Position × scale − offset; queued rocks are drawn at half opacity.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch, Vector2 offset, float scale)
        {
            for (int i = 0; i < rocks.Count; i++)
            {
                rocks[i].Draw(spriteBatch, offset, scale);
            }
            for (int i = 0; i < spawnQueue.Count; i++)
            {
                spawnQueue[i].DrawFaded(spriteBatch, offset, scale);
            }
            // The 3D camera sits at z 10 looking down at z 0, centred on offset plus half the 1280
            // by 720 screen. Y is negated because model space has Y up and screen space has Y
            // down, matching the negated Y in each crystal's translation.
            viewMatrix = Matrix.CreateLookAt(
                new Vector3(offset.X +640, -offset.Y -360, 10f),
                new Vector3(offset.X + 640, -offset.Y -360, 0),
                new Vector3(0f, 1f, 0f));
           
            // The sprite batch ends before the meshes draw and begins again at the end. Callers
            // must already be inside Begin, and any settings they passed to Begin are replaced by
            // the defaults for the rest of their batch.
            spriteBatch.End();

            for (int i = 0; i < crystals.Count; i++)
            {
                foreach (ModelMesh mesh in crystals[i].Model.Meshes)
                {
                    foreach (Effect effect in mesh.Effects)
                    {
                        effect.Parameters["xView"].SetValue(viewMatrix);
                        effect.Parameters["xProjection"].SetValue(projectionMatrix);
                        // Each crystal is scaled by 15 and by the view scale, turned a quarter
                        // turn about Y and then about Z, and moved to its position times scale,
                        // the same scaling the rock sprites use.
                        effect.Parameters["xWorld"].SetValue(Matrix.CreateScale(15f) *Matrix.CreateScale(scale)* Matrix.CreateRotationY(MathHelper.PiOver2) * Matrix.CreateRotationZ(MathHelper.PiOver2) * Matrix.CreateTranslation(new Vector3(crystals[i].Position.X, -crystals[i].Position.Y, 0f) * scale));
                        effect.Parameters["xColor"].SetValue(crystals[i].Color.ToVector4());
                        effect.Parameters["xEnableLighting"].SetValue(true);
                        effect.Parameters["xLightDirection"].SetValue(lightDirection);
                        // All crystals share one model, so each crystal rewrites these parameters
                        // before its mesh draws.
                        effect.Techniques["Colored"].Passes[0].Apply();

                    }

                    mesh.Draw();

                }
            }
            spriteBatch.Begin();
        }

        /// <summary>
        /// A player collects a crystal when the overlap of their rectangles exceeds 300 square
        /// pixels: a 20 by 16 overlap (320) collects, a 15 by 20 overlap (300) does not. The
        /// crystal's color picks the power slot to increment, and then the crystal is removed.
        /// </summary>
        public void CheckPlayerToCrystal(PlayerManager playerManager)
        {
            for (int i = 0; i < crystals.Count; i++)
            {
                for (int j = 0; j < playerManager.Players.Length; j++)
                {
                    if (playerManager.Players[j] != null)
                    {
                        // Needed because removing a crystal for an earlier player shrinks the
                        // list, which can leave index i past its end.
                        if (i < crystals.Count)
                        {
                            if (playerManager.Players[j].CollisionRectangle.Intersects(crystals[i].CollisionRectangle))
                            {
                                Rectangle intersection = Rectangle.Intersect(playerManager.Players[j].CollisionRectangle, crystals[i].CollisionRectangle);

                                if (intersection.Width * intersection.Height > 300)
                                {
                                    if (crystals[i].Color == Color.White)
                                    {
                                        playerManager.Players[j].IncrementPower(Slot.White);
                                    }
                                    else if (crystals[i].Color == Color.Green)
                                    {
                                        playerManager.Players[j].IncrementPower(Slot.Green);
                                    }
                                    else if (crystals[i].Color == Color.Yellow)
                                    {
                                        playerManager.Players[j].IncrementPower(Slot.Yellow);
                                    }
                                    else if (crystals[i].Color == Color.Red)
                                    {
                                        playerManager.Players[j].IncrementPower(Slot.Red);
                                    }
                                    else if (crystals[i].Color == Color.Blue)
                                    {
                                        playerManager.Players[j].IncrementPower(Slot.Blue);
                                    }
                                    crystals.Remove(crystals[i]);
                                }
                            }
                        }
                    }

                }
            }
        }

        /// <summary>
        /// A player and an active rock collide when their rectangles overlap and their texture
        /// pixels overlap under each one's transform. Queued rocks are never checked, and only
        /// living players and rocks with hit points not below zero count.
        /// </summary>
        public void CheckPlayerToRock(PlayerManager playerManager, InputManager input)
        {
            for (int i = 0; i < rocks.Count; i++)
            {
                for (int j = 0; j < playerManager.Players.Length; j++)
                {
                    if (playerManager.Players[j] != null)
                    {
                        if (rocks[i].CollisionRectangle.Intersects(playerManager.Players[j].CollisionRectangle)
                        || rocks[i].CollisionRectangle.Contains(playerManager.Players[j].CollisionRectangle))
                        {
                            if (playerManager.Players[j].Health > 0 && rocks[i].HitPoints >= 0)
                            {

                                if (NorviVia.Core.Collisions.TexturesCollide(
                                    playerManager.PlayerTexColors[j], playerManager.Players[j].GetTranformMatrix(),
                                    rockTexColors[rocks[i].RoidTexture], rocks[i].GetTranformMatrix()))
                                {
                                    // Controller j is taken to belong to player j.
                                    input.PlayerControllers[j].Vibrate(1);
                                    // The rock loses whatever the player's DealDamage returns for
                                    // the rock's current hit points. Once this reaches zero or
                                    // less, the next Update splits the rock.
                                    rocks[i].HitPoints -= playerManager.Players[j].DealDamage(rocks[i].HitPoints);
                                    // A rock pushed below zero while the player is still alive
                                    // with a shield up earns that player's award at index 7.
                                    if (rocks[i].HitPoints < 0 && playerManager.Players[j].Health > 0 && playerManager.Players[j].Shield != null)
                                    {
                                        playerManager.Players[j].Awards[7].Award();
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }


        

        //hp tiers of asteroids
        private int GetRockHitPoints(Rock rock)
        {
            // Adds the hit points of pieces still to come. A half-scale rock adds 4, four pieces of
            // 1; a full rock adds 28 for its splits. A quarter-scale rock is counted as is.
            if (rock.Scale <= .25f)
            {
                return rock.HitPoints;
            }
            else if (rock.Scale <= .5f)
            {
                return rock.HitPoints + 4;
            }
            else
            {
                return rock.HitPoints + 28;
            }
        }


        
    }
}
