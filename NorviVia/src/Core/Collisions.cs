using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace NorviVia.Core
{
    /// <summary>
    /// A set of simple collision detection methods.
    /// </summary>
    public static class Collisions
    {
        /// <summary>
        /// Converts a Texture2D to a 2D array of Colors.  Useful for color collision detection.
        /// </summary>
        /// <param name="texture">The texture to convert.</param>
        /// <returns>A 2D array representing the given texture.</returns>
        public static Color[,] TextureTo2DArray(Texture2D texture)
        {
            // GetData fills row by row, so pixel (x, y) sits at index x + y * Width; for a 4-wide
            // texture, (1, 2) is at index 9.
            Color[] colors1D = new Color[texture.Width * texture.Height];
            texture.GetData(colors1D);

            // The result is indexed [x, y], width first, which is the order TexturesCollide reads
            // with GetLength(0) and GetLength(1).
            Color[,] colors2D = new Color[texture.Width, texture.Height];
            for (int x = 0; x < texture.Width; x++)
                for (int y = 0; y < texture.Height; y++)
                    colors2D[x, y] = colors1D[x + y * texture.Width];

            return colors2D;
        }

        /// <summary>
        /// Determines whether and where a ray intersects with the bounds of a Rectangle
        /// </summary>
        /// <param name="rectangle">Rectangle to check.</param>
        /// <param name="ray">The ray to use as basis for checking.</param>
        /// <returns>A Nullable object representing the distance between the ray origin and intersection point;
        /// the Nullable object is null if there was no intersection.</returns>
        public static float? Intersects(Rectangle rectangle, Ray ray)
        {
            // Slab test: tnear and tfar narrow to the span of ray distances inside both the x and
            // y bounds, and any point where tnear passes tfar is a miss.
            float? output = null;
            // Starting tnear at 0 clamps hits behind the origin, so a ray starting inside the
            // rectangle returns 0.
            float tnear = 0f;       // nearest distance to target
            float tfar = float.MaxValue;    // furthest distance to target

            // first test all x bounds

            //// first handle glancing rays
            if (Math.Abs(ray.Direction.X) < 0.000001f)
            {
                // check to see if they're even close to a hit
                if (ray.Position.X < rectangle.Left || ray.Position.X > rectangle.Right)
                    return output;
            }
            else
            {
                // compute the intersections the x-bounds
                float l_denom = (1f / ray.Direction.X);
                // Multiplying by the reciprocal gives the distance to each x edge; a negative
                // direction makes the left edge the far one, hence the swap below.
                float l_tIsect = (rectangle.Left - ray.Position.X) * l_denom;
                float r_tIsect = (rectangle.Right - ray.Position.X) * l_denom;

                // make t0 the smallest and t1 the biggest
                if (l_tIsect > r_tIsect)
                {
                    float temp = l_tIsect;
                    l_tIsect = r_tIsect;
                    r_tIsect = temp;
                }

                // update tnear and tfar
                tnear = MathHelper.Max(l_tIsect, tnear);
                // Distances are compared along the direction vector, so they equal real distances
                // only when the direction has unit length.
                tfar = MathHelper.Min(r_tIsect, tfar);

                // check for a miss
                if (tnear > tfar)
                    return output;
            }

            // test all y bounds
            //// first, handle glancing rays
            if (Math.Abs(ray.Direction.Y) < 0.000001f)
            {
                // check for close miss
                if (ray.Position.Y < rectangle.Top || ray.Position.Y > rectangle.Bottom)
                    return output;
            }
            else
            {
                // compute the intersections the y-bounds
                float t_denom = (1f / ray.Direction.Y);
                // Same as the x slab, using Top and Bottom, which grow downward in screen space.
                float t_tIsect = (rectangle.Top - ray.Position.Y) * t_denom;
                float b_tIsect = (rectangle.Bottom - ray.Position.Y) * t_denom;

                // make t0 the smallest and t1 the biggest
                if (t_tIsect > b_tIsect)
                {
                    float temp = t_tIsect;
                    t_tIsect = b_tIsect;
                    b_tIsect = temp;
                }

                // update tnear and tfar
                tnear = MathHelper.Max(t_tIsect, tnear);
                tfar = MathHelper.Min(b_tIsect, tfar);

                // check for miss
                if (tnear > tfar)
                    return output;
            }

            // This is the entry distance along the ray, not a point; multiply by the direction and
            // add the position to get the hit point.
            return tnear;

        }

        /// <summary>
        /// Determines if two textures are colliding, given their respective 2D color array and matrix.
        /// </summary>
        /// <param name="tex1">The first texture's 2D color array.</param>
        /// <param name="mat1">The first transformation matrix.</param>
        /// <param name="tex2">The second texture's 2D color array.</param>
        /// <param name="mat2">The second transformation matrix.</param>
        /// <returns>A bool indicating whether or not the textures are colliding.</returns>
        public static bool TexturesCollide(Color[,] tex1, Matrix mat1, Color[,] tex2, Matrix mat2)
        {
            // Maps texture-1 pixel coordinates into texture-2 pixel space: through world space by
            // mat1, then back by the inverse of mat2. A singular mat2 gives no usable result.
            Matrix mat1to2 = mat1 * Matrix.Invert(mat2);
            int width1 = tex1.GetLength(0);
            int height1 = tex1.GetLength(1);
            int width2 = tex2.GetLength(0);
            int height2 = tex2.GetLength(1);

            // Tests every pixel of tex1, so the cost is width1 * height1 transforms even when the
            // sprites are far apart; it stops at the first overlapping pair.
            for (int x1 = 0; x1 < width1; x1++)
            {
                for (int y1 = 0; y1 < height1; y1++)
                {
                    Vector2 pos1 = new Vector2(x1, y1);
                    Vector2 pos2 = Vector2.Transform(pos1, mat1to2);

                    // The cast truncates toward zero, so values from -1 to 0 both land on column
                    // 0; the bounds check below only skips coordinates of -1 and lower.
                    int x2 = (int)pos2.X;
                    int y2 = (int)pos2.Y;
                    if ((x2 >= 0) && (x2 < width2))
                    {
                        if ((y2 >= 0) && (y2 < height2))
                        {
                            // Only pixels with nonzero alpha in both textures count, so
                            // transparent borders never collide.
                            if (tex1[x1, y1].A > 0)
                                if (tex2[x2, y2].A > 0)
                                    return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Returns the <see cref="Vector2"/> midpoint between the two provided vectors
        /// </summary>
        [Obsolete("Use RGSMath.MidPoint(Vector2, Vector2)")]
        public static Vector2 MidPoint(Vector2 vector1, Vector2 vector2)
        {
            Vector2 output = new Vector2();

            float x1 = vector1.X;
            float x2 = vector2.X;

            float y1 = vector1.Y;
            float y2 = vector2.Y;

            // Adding half the gap to the smaller value gives the same result as (x1 + x2) / 2; for
            // x1 = 2 and x2 = 8 it gives 5.
            if (x1 > x2)
                output.X = x2 + (x1 - x2) / 2;
            else
                output.X = x1 + (x2 - x1) / 2;

            if (y1 > y2)
                output.Y = y2 + (y1 - y2) / 2;
            else
                output.Y = y1 + (y2 - y1) / 2;

            return output;
        }

        /// <summary>Get the angle one Vector2 is facing to another Vector2
        /// </summary>
        /// <param name="vectorToFace">Vector to get FaceAngle for.</param>
        /// <returns>The angle to face the given vector.</returns>
        [Obsolete("Use RGSMath.TurnToFace(Vector2)")]
        public static float TurnToFace(Vector2 vectorToFace)
        {
            // The arguments are (X, Y), not the usual (Y, X), so 0 points along +Y; (1, 0) gives
            // pi/2.
            return (float)Math.Atan2(vectorToFace.X, vectorToFace.Y);
        }
    }
}
