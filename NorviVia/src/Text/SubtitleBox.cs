/*
 * Shows a block of fadeable text one wrapped line at a time: each line fades in, then fades out,
 * and only then does the next line start. The constructor lets one FadeableBox wrap all the items
 * into lines inside the rectangle, then gives each line its own horizontally centered FadeableBox
 * with FadeStyle.All. Update moves the per-line fade flags forward on each call, Draw draws every
 * line box, and IsComplete becomes true once the last line has faded out.
 */
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using NorviVia.Core;

namespace NorviVia.Text
{
    public class SubtitleBox
    {
        //one subtitle box on the screen
        //constructor: with list of strings, main bounding rectangle
        //methods: fade-in fade-out 1 time each
        private FadeableBox[] lines;
        /// <summary>
        /// These arrays run parallel to lines: hasFadedIn[i] and hasFadedOut[i] record the phase of
        /// line i, and a line starts fading out only after its fade-in flag is set.
        /// </summary>
        private bool[] hasFadedIn;
        private bool[] hasFadedOut;

        public bool IsComplete
        {
            get
            {
                // With zero lines, both flag arrays are empty and this index throws
                // IndexOutOfRangeException; Box likewise fails on lines[0].
                bool completed = hasFadedOut[hasFadedOut.Length - 1];
                return completed;
            }
        }

        public Rectangle Box { get { return lines[0].Rectangle; } }

        public SubtitleBox(Rectangle rectangle, GraphicsDevice device)
            : this(new IFadeable[0], rectangle, device)
        {
        }
        public SubtitleBox(IFadeable[] data, Rectangle rectangle, GraphicsDevice device)
        {
            // The items in data are changed in place: each one's alpha is set to 0 and it is
            // marked IsFadeIn before layout.
            for (int i = 0; i < data.Length; i++)
            {
                Color x = data[i].Color;
                x.A = 0;
                data[i].Color = x;
                data[i].IsFadeIn = true;
            }

            // This box is used only to wrap the items into lines. The items of each of its Lines
            // are copied into a separate per-line box below.
            FadeableBox firstLine = new FadeableBox(rectangle, device);
            firstLine.Append(data);

            lines = new FadeableBox[firstLine.LineCount];

            for (int i = 0; i < lines.Length; i++)
            {
                lines[i] = new FadeableBox(rectangle, device, FadeStyle.All);
                lines[i].Append(firstLine.Lines[i].GetDataAsList().ToArray());
                lines[i].HorizontalJState = HorizontalJustify.Center;
            }

            hasFadedIn = new bool[lines.Length];
            hasFadedOut = new bool[lines.Length];
        }
        public void Update()
        {
            if (lines.Length > 0)
            {
                if (!hasFadedIn[0])
                {
                    lines[0].FadeIn(FadeSpeed.Slow);
                    if (lines[0].IsFadeInComplete)
                    {
                        hasFadedIn[0] = true;
                    }
                }
                else
                {
                    lines[0].FadeOut(FadeSpeed.Slow);
                    if (lines[0].IsFadeOutComplete)
                    {
                        hasFadedOut[0]= true;
                    }
                }

                // Line i acts only once line i-1 has faded out, so with three lines the order is 0
                // in, 0 out, 1 in, 1 out, 2 in, 2 out. The frame on which one line finishes fading
                // out already starts the next line's fade-in.
                if (hasFadedOut[0])
                {
                    for (int i = 1; i < lines.Length; i++)
                    {
                        if (hasFadedOut[i-1])
                        {
                            if (!hasFadedIn[i])
                            {
                                lines[i].FadeIn(FadeSpeed.Slow);
                                if (lines[i].IsFadeInComplete)
                                {
                                    hasFadedIn[i] = true;
                                }
                            }
                            else
                            {
                                lines[i].FadeOut(FadeSpeed.Slow);
                                if (lines[i].IsFadeOutComplete)
                                {
                                    hasFadedOut[i] = true;
                                }
                            }
                        }
                    }
                }
            }
        }
        public void Draw(SpriteBatch spriteBatch)
        {
            for (int i = 0; i < lines.Length; i++)
            {
                lines[i].Draw(spriteBatch);
            }
        }
    }
}
