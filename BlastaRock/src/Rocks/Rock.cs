/*
 * Holds one asteroid's position, spin, velocity, hit points and scale, plus a square collision
 * rectangle kept centred on its position. A rock stays frozen until its immunity timer passes 120
 * updates, which lets RockManager hold new and respawned rocks in its spawn queue; after that,
 * each Update applies rotation and velocity. GetTranformMatrix supplies the pixel-collision
 * transform that pairs with the manager's per-texture color grids.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
namespace BlastaRock.Rocks
{
    public class Rock
    {

        /// <summary>
        /// Index of the asteroid texture, also used to look up its pixel grid in RockManager.
        /// </summary>
        public int RoidTexture;

        /// <summary>
        /// Color of the crystal dropped when the rock is destroyed.
        /// </summary>
        public Color CrystalColor;

        private Texture2D texture;

        private Vector2 position;
        public Vector2 Position
        {
            get { return position; }
            set { position = value; }
        }

        private float rotationSpeed;
        private float rotation;

        public Vector2 Velocity;
        public int HitPoints;
        public float Scale;

        public Rectangle CollisionRectangle;

        private RockManager parent;

        /// <summary>
        /// Side of the square collision rectangle: the larger texture side times scale. For a 128
        /// by 96 texture at scale 0.5 it is 64, so the rectangle starts 32 pixels left of and above
        /// the position.
        /// </summary>
        private int size;

        private int immunityTimer;
        public int ImmunityTimer
        {
            get { return immunityTimer; }
        }
        public Rock(Color crystalColor, Texture2D texture, Vector2 position, float rotationSpeed,
            float rotation, Vector2 velocity, int hitPoints, float scale, int roidTexture, RockManager parent)
            :this(crystalColor, texture, position, rotationSpeed,
            rotation, velocity, hitPoints, scale, roidTexture, parent, true)
        {

        }
        public Rock(Color crystalColor, Texture2D texture, Vector2 position, float rotationSpeed,
            float rotation, Vector2 velocity, int hitPoints, float scale, int roidTexture, RockManager parent, bool isImmune)
        {

            CrystalColor = crystalColor;

            this.texture = texture;
            this.position = position;

            this.rotation = rotation;
            this.rotationSpeed = rotationSpeed;

            Velocity = velocity;
            HitPoints = hitPoints;
            Scale = scale;
            this.parent = parent;

            if (texture.Width > texture.Height)
                size = (int)(texture.Width * scale);
            else
                size = (int)(texture.Height * scale);

            int x = (int)(Position.X - size / 2.0f);
            int y = (int)(Position.Y - size / 2.0f);

            CollisionRectangle = new Rectangle(x, y, size, size);
            // Immune rocks start at 0 and wait 121 updates; otherwise the timer starts at 150,
            // already past the threshold of 120, so the rock moves at once.
            if (isImmune)
            {
                immunityTimer = 0;
            }
            else
            {
                immunityTimer = 150;
            }
        }

        // One generator for all rocks, so rocks respawned in the same tick get different positions.
        static Random rand = new Random();

        //reuses the roid but resets position
        public void ReSpawn()
        {
            // Velocity, hit points and scale are kept, and the collision rectangle catches up on
            // the next Update.
            position.X = rand.Next(160, 2400);
            position.Y = rand.Next(160, 1280);
            immunityTimer = 0;
        }

        public void Update()
        {

            // Until the timer passes 120 the rock neither turns nor moves; it only counts.
            if (immunityTimer > 120)
            {
                rotation += rotationSpeed;
                position += Velocity;
            }
            else
            {
                immunityTimer++;
            }

            // Refreshed every update, so the rectangle follows the position even after ReSpawn
            // moves the rock.
            CollisionRectangle.X = (int)(Position.X - size / 2.0f);
            CollisionRectangle.Y = (int)(Position.Y - size / 2.0f);
        }

        private Vector3 transformMatrixPosition = new Vector3(0);
        private Vector3 absoluteTransformPosition = new Vector3(0);

        public void DrawFaded(SpriteBatch spriteBatch, Vector2 offset, float scale)
        {
           
            // White scaled by 0.5 draws the sprite at half opacity.
            spriteBatch.Draw(texture, Position * scale - offset, null, Color.White *.5f,
                rotation, new Vector2(texture.Width / 2f, texture.Height / 2f), Scale * scale,
                SpriteEffects.None, 0);
        }
        public void Draw(SpriteBatch spriteBatch, Vector2 offset, float scale)
        {
            spriteBatch.Draw(texture, Position * scale - offset, null, Color.White,
                rotation, new Vector2(texture.Width / 2f, texture.Height / 2f), Scale * scale,
                SpriteEffects.None, 0); 
        }


        /// <summary>
        /// Maps texture pixel coordinates to world space: shift by minus half the texture so its
        /// centre is the origin, scale, rotate, then move to the position. This order matches the
        /// centred sprite origin used in Draw.
        /// </summary>
        public Matrix GetTranformMatrix()
        {

            transformMatrixPosition.X = -texture.Width / 2f;
            transformMatrixPosition.Y = -texture.Height / 2f;

            absoluteTransformPosition.X = position.X;
            absoluteTransformPosition.Y = position.Y;

            Matrix currentMatrix = 
                Matrix.CreateTranslation(transformMatrixPosition) * Matrix.CreateScale(Scale)
                * Matrix.CreateRotationZ(rotation)
                * Matrix.CreateTranslation(absoluteTransformPosition);
            
            return currentMatrix;
        }
    }
}
