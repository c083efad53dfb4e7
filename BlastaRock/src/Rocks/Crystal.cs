/*
 * Holds a crystal's color, model and position, a 30 by 20 collision box centered on that position,
 * and a count of Update calls as its age.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

using NorviVia.Core;

using BlastaRock.Rocks;
using BlastaRock.Screens;

namespace BlastaRock.Rocks
{
    public class Crystal
    {
        public Color Color;

        public Vector2 Position;

        public Model Model;

        public int TimeAlive;

        public Rectangle CollisionRectangle = new Rectangle(0, 0, 30, 20);

        public Crystal(Vector2 position, Color color, Model model)
        {
            Initialize(position, color, model);
        }

        /// <summary>
        /// Resets every field so an existing object can be reused; for position (100, 50) the box
        /// becomes (85, 40, 30, 20).
        /// </summary>
        public void Initialize(Vector2 position, Color color, Model model)
        {
            Color = color;
            Position = position;
            Model = model;
            CollisionRectangle.X = (int)Position.X - 15;
            CollisionRectangle.Y = (int)Position.Y - 10;

            TimeAlive = 0;
        }

        /// <summary>
        /// Age grows by one per call with no upper limit here.
        /// </summary>
        public void Update()
        {
            TimeAlive++;
        }
    }
}
