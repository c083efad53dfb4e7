/*
 * Extends a thin border with a horizontal and a vertical bar that bounce across the inner area one
 * pixel per Update call, and a small cross where they meet. Update moves the bars; Draw paints the
 * base border first and then the bars over it.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace NorviVia.BordersAndShapes
{
    public class ThinBorderWithGridPulse : ThinBorder
    {
        /// <summary>
        /// Row of the horizontal bar and column of the vertical bar, each stepped by one per
        /// Update.
        /// </summary>
        int ibarHorizontalY;
        int ibarVerticalX;
        bool left;
        bool down;

        public ThinBorderWithGridPulse(Vector2 topLeft, int boxHeight, int boxWidth, int borderWidth, Color color) :
            base(topLeft, boxHeight, boxWidth, borderWidth, color)
        {
            ibarHorizontalY = borders[2].Y;
            ibarVerticalX = borders[0].X;
        }

        public void Update()
        {
            // Both flags start false, so each bar first moves toward smaller coordinates; when
            // true, the vertical bar moves toward larger X.
            if (left)
            {
                ibarVerticalX++;
                // The turn happens BorderWidth short of the right edge, while the left turn
                // happens at the edge itself.
                if (ibarVerticalX >= InnerDimensions.Right - BorderWidth) left = false;
            }
            else
            {
                ibarVerticalX--;
                if (ibarVerticalX <= InnerDimensions.Left) left = true;
            }

            if (down)
            {
                ibarHorizontalY++;
                if (ibarHorizontalY >= InnerDimensions.Bottom - BorderWidth) down = false;
            }
            else
            {
                ibarHorizontalY--;
                if (ibarHorizontalY <= InnerDimensions.Top) down = true;
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            base.Draw(spriteBatch);
            // Bars are BorderWidth / 2 thick with integer division, so a BorderWidth of 5 gives
            // 2-pixel bars and a 2x2 cross.
            spriteBatch.Draw(BorderTexturePack.BorderIBarHorizontal, new Rectangle(InnerDimensions.Left, ibarHorizontalY, InnerDimensions.Width, BorderWidth / 2), color);
            spriteBatch.Draw(BorderTexturePack.BorderIBarVertical, new Rectangle(ibarVerticalX, InnerDimensions.Top, BorderWidth / 2, InnerDimensions.Height), color);

            spriteBatch.Draw(BorderTexturePack.BorderCross, new Rectangle(ibarVerticalX, ibarHorizontalY, BorderWidth / 2, BorderWidth / 2), color);
        }
    }
}
