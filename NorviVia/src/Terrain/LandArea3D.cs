using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace NorviVia.Terrain
{
    /// <summary>
    /// A flat 3D land area made of textured quads.
    /// </summary>
    public class LandArea3D
    {
        /// <summary>
        /// Vertices of the land area
        /// </summary>
        private VertexPositionTexture[] vertices;

        /// <summary>
        /// Creates a LandArea3D
        /// </summary>
        /// <param name="quadSize">Size of each quad</param>
        /// <param name="xSize">Number of quads along X</param>
        /// <param name="zSize">Number of quads along Z</param>
        public LandArea3D(float quadSize, int xSize, int zSize)
        {
        }

        /// <summary>
        /// Does nothing.
        /// </summary>
        public void Draw()
        {
        }
    }
}
