using Microsoft.Xna.Framework;
using System;
using System.Collections.Generic;

namespace NorviVia.Core
{
    /// <summary>
    /// A simple class for storing Math functions used VoidThruster, for the purpose of readable Code.
    /// </summary>
    public static class RGSMath
    {
        /// <summary>
        /// identifies the point right in the middle of two points
        /// </summary>
        /// <param name="vector1">Start</param>
        /// <param name="vector2">End</param>
        /// <returns>A new vector where X and Y are the avarage of the other 2</returns>
        public static Vector2 MidPoint(Vector2 vector1, Vector2 vector2)
        {
            Vector2 tempVector = new Vector2();

            float x1 = vector1.X,
                x2 = vector2.X,
                y1 = vector1.Y,
                y2 = vector2.Y;
            // Adding half the gap to the smaller value gives the average, e.g. x1 = 10, x2 = 4
            // gives 4 + 3 = 7.
            if (x1 > x2)
                tempVector.X = x2 + ((x1 - x2) / 2);
            else
                tempVector.X = x1 + ((x2 - x1) / 2);

            if (y1 > y2)
                tempVector.Y = y2 + ((y1 - y2) / 2);
            else
                tempVector.Y = y1 + ((y2 - y1) / 2);

            return tempVector;
        }

        /// <summary>
        /// Atan2 takes X before Y here, so the angle is measured from the +Y axis, e.g. (1, 0)
        /// gives pi/2 and (0, 1) gives 0.
        /// </summary>
        public static float TurnToFace(Vector2 vectorToFace)
        {
            return (float)Math.Atan2(vectorToFace.X, vectorToFace.Y);
        }

        /// <returns>The distance between point1 and point2</returns>
        public static float DistanceBetween(Point point1, Point point2)
        {
            Vector2 vector = new Vector2(point1.X - point2.X, point1.Y - point2.Y);
            return vector.Length();
        }

        /// <returns>The squared distance between point1 and point2</returns>
        public static float DistanceBetweenSquared(Point point1, Point point2)
        {
            Vector2 vector = new Vector2(point1.X - point2.X, point1.Y - point2.Y);
            return vector.LengthSquared();
        }

        /// <returns>The index of the point in the array closest to point</returns>
        /// <exception cref="System.InvalidOperationException">Zero array length</exception>
        /// <exception cref="System.NullReferenceException">point/points is null</exception>
        public static int NearestTo(Point point, Point[] points)
        {
            if (points != null)
            {
                if (points.Length > 0)
                {
                    int index = 0;
                    float shortestDist = DistanceBetweenSquared(point, points[0]);

                    // Strict less-than keeps the earliest index when distances tie.
                    for (int i = 1; i < points.Length; i++)
                    {
                        if (DistanceBetweenSquared(point, points[i]) < shortestDist)
                        {
                            shortestDist = DistanceBetweenSquared(point, points[i]);
                            index = i;
                        }
                    }
                    return index;
                }
                else
                    throw new InvalidOperationException("Zero array length");
            }
            else
                throw new NullReferenceException("point or points is null");
        }

        /// <summary>
        /// Returns the key with the smallest value, or (-1, -1) when the dictionary is empty; the
        /// values are not checked to be distances.
        /// </summary>
        public static Point NearestPoint(Dictionary<Point, float> points)
        {
            Point nearest = new Point(-1, -1);
            float shortestDist = float.MaxValue;
            foreach (var item in points.Keys)
            {
                if (points[item] < shortestDist)
                {
                    nearest = item;
                    shortestDist = points[item];
                }
            }
            return nearest;
        }
    }
}
