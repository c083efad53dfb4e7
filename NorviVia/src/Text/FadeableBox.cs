/*
 * Lays out fading text and button icons in a box and drives their fade in or out, either all at
 * once or as a cascade by line, word or character. Parse turns space-separated markup into text
 * pieces, controller and keyboard icons and line breaks; Append adds them, matching each new piece
 * to the box's current alpha and direction. FadeIn or FadeOut sets every character's direction,
 * and each UpdateFade call then steps the characters allowed to move under the current FadeStyle.
 * The whole box's direction is read from the first character of the first word of the first line.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using NorviVia.Core;

namespace NorviVia.Text
{
    public class FadeableBox : Box<IFadeable>
    {
        /// <summary>
        /// Chooses how UpdateFade orders the fade; it can be changed between calls and takes effect
        /// on the next one.
        /// </summary>
        private FadeStyle fadeStyle;

        /// <summary>
        /// Reports completion for whichever direction the first character is heading, so after
        /// FadeOut it checks IsFadeOutComplete. When WordCount is 0 it throws
        /// InvalidOperationException instead of returning a value.
        /// </summary>
        public bool FadeComplete { get {
            if (WordCount > 0)
            {
                if (lines[0].Words[0].Characters[0].IsFadeIn)
                    return IsFadeInComplete;

                return IsFadeOutComplete;
            }

            throw new InvalidOperationException("Box is empty");
        } }

        /// <summary>
        /// True only when every character of every word on every line reports its fade-in done; the
        /// first unfinished character ends the scan. A box with no characters returns true.
        /// </summary>
        public bool IsFadeInComplete
        {
            get
            {
                for (int l = 0; l < lines.Count; l++)
                {
                    for (int w = 0; w < lines[l].WordCount; w++)
                    {
                        for (int c = 0; c < lines[l].Words[w].Characters.Length; c++)
                        {
                            if (!lines[l].Words[w].Characters[c].IsFadeInComplete)
                                return false;
                        }
                    }
                }

                return true;
            }
        }

        /// <summary>
        /// The same full scan as IsFadeInComplete but for fade-out, and likewise true for a box
        /// with no characters.
        /// </summary>
        public bool IsFadeOutComplete
        {
            get
            {
                for (int l = 0; l < lines.Count; l++)
                {
                    for (int w = 0; w < lines[l].WordCount; w++)
                    {
                        for (int c = 0; c < lines[l].Words[w].Characters.Length; c++)
                        {
                            if (!lines[l].Words[w].Characters[c].IsFadeOutComplete)
                                return false;
                        }
                    }
                }

                return true;
            }
        }

        public FadeStyle FadeStyle { get { return fadeStyle; } set { fadeStyle = value; } }

        /// <summary>
        /// The shorter constructors default to FadeStyle.All, no content, and left and top
        /// justification.
        /// </summary>
        public FadeableBox(Rectangle rectangle, GraphicsDevice device) :
            this(rectangle, device, FadeStyle.All, null, HorizontalJustify.Left, VerticalJustify.Top)
        { }

        public FadeableBox(Rectangle rectangle, GraphicsDevice device, FadeStyle fadeStyle) :
            this(rectangle, device, fadeStyle, null, HorizontalJustify.Left, VerticalJustify.Top)
        { }

        public FadeableBox(Rectangle rectangle, GraphicsDevice device, IFadeable[] content) :
            this(rectangle, device, FadeStyle.All, content, HorizontalJustify.Left, VerticalJustify.Top)
        { }

        public FadeableBox(Rectangle rectangle, GraphicsDevice device, IFadeable[] content, HorizontalJustify hJustify, VerticalJustify vJustify) :
            this(rectangle, device, FadeStyle.All, content, hJustify, vJustify)
        { }

        public FadeableBox(Rectangle rectangle, GraphicsDevice device, FadeStyle fadeStyle, IFadeable[] content, HorizontalJustify hJustify, VerticalJustify vJustify) :
            base(rectangle, device)
        {
            this.fadeStyle = fadeStyle;

            // Content is appended while the box is still empty, so the first piece keeps its own
            // alpha and direction and every later piece takes them from it.
            if (content != null)
                Append(content);

            // Mixed and None are not kept as starting justifications; they are replaced by Left
            // and Top.
            if (hJustify == HorizontalJustify.Mixed)
                hJustify = HorizontalJustify.Left;

            if (vJustify == VerticalJustify.None)
                vJustify = VerticalJustify.Top;

            HorizontalJState = hJustify;
            VerticalJState = vJustify;
        }

        public void Append(IFadeable data)
        {
            // Adds to the last existing line.
            Append(data, lines.Count - 1);
        }

        public void Append(IFadeable[] data)
        {
            for (int n = 0; n < data.Length; n++)
            {
                Append(data[n], lines.Count - 1);
            }
        }

        public void Append(IFadeable data, int lineNumber)
        {
            // Once the box has content, a new piece takes the first character's alpha and
            // direction, so it joins the fade where it stands. Example: if the first character has
            // alpha 40 and IsFadeIn false, the new piece gets alpha 40 and is set fading out,
            // keeping its own RGB.
            if (WordCount > 0)
            {
                // Color is a struct, so the alpha is changed on a copy and the copy is assigned
                // back; setting data.Color.A directly would not compile.
                Color temp = data.Color;
                temp.A = lines[0].Words[0].Characters[0].Color.A;
                data.Color = temp;
                // The direction is copied as well, so FadeComplete and UpdateFade keep treating
                // the box as moving one way.
                data.IsFadeIn = lines[0].Words[0].Characters[0].IsFadeIn;
            }

            base.Append(data, lineNumber);
        }

        public void Append(IFadeable[] data, int lineNumber)
        {
            for (int n = 0; n < data.Length; n++)
            {
                Append(data[n], lineNumber);
            }
        }

        /// <summary>
        /// The parameterless overloads use FadeSpeed.Normal.
        /// </summary>
        public void FadeIn()
        {
            FadeIn(FadeSpeed.Normal);
        }

        public void FadeIn(FadeSpeed speed)
        {
            // An empty box is left alone, which also keeps UpdateFade from indexing a first
            // character that does not exist.
            if (WordCount > 0)
            {
                for (int l = 0; l < lines.Count; l++)
                {
                    for (int w = 0; w < lines[l].WordCount; w++)
                    {
                        for (int c = 0; c < lines[l].Words[w].Characters.Length; c++)
                        {
                            // Every direction is set before UpdateFade reads the first character,
                            // so the first step already moves the new way.
                            lines[l].Words[w].Characters[c].IsFadeIn = true;
                        }
                    }
                }

                // Runs one step at the given speed; that speed applies only to this step, and a
                // later UpdateFade() with no argument uses Normal.
                UpdateFade(speed);
            }
        }

        public void FadeOut()
        {
            FadeOut(FadeSpeed.Normal);
        }

        /// <summary>
        /// The same pass as FadeIn with IsFadeIn cleared, followed by one UpdateFade step.
        /// </summary>
        public void FadeOut(FadeSpeed speed)
        {
            if (WordCount > 0)
            {
                for (int l = 0; l < lines.Count; l++)
                {
                    for (int w = 0; w < lines[l].WordCount; w++)
                    {
                        for (int c = 0; c < lines[l].Words[w].Characters.Length; c++)
                        {
                            lines[l].Words[w].Characters[c].IsFadeIn = false;
                        }
                    }
                }

                UpdateFade(speed);
            }
        }

        /// <summary>
        /// Calls Flicker on every character and sets no direction itself; an empty box is left
        /// alone.
        /// </summary>
        public void Flicker()
        {
            if (WordCount > 0)
            {
                for (int l = 0; l < lines.Count; l++)
                {
                    for (int w = 0; w < lines[l].WordCount; w++)
                    {
                        for (int c = 0; c < lines[l].Words[w].Characters.Length; c++)
                        {
                            lines[l].Words[w].Characters[c].Flicker();
                        }
                    }
                }
            }
        }

        public void UpdateFade()
        {
            UpdateFade(FadeSpeed.Normal);
        }

        /// <summary>
        /// Advances one step in the direction of the first character. It indexes
        /// lines[0].Words[0].Characters[0] without a check, so the first line must hold at least
        /// one word; FadeIn and FadeOut guard this with WordCount. A FadeStyle other than the four
        /// handled here leaves everything unchanged.
        /// </summary>
        public void UpdateFade(FadeSpeed speed)
        {
            // The direction is sampled once per call, and every character stepped is pushed that
            // way whatever its own IsFadeIn says.
            bool firstCharactersFade = lines[0].Words[0].Characters[0].IsFadeIn;

            // All: every character steps together.
            if (fadeStyle == FadeStyle.All)
            {
                for (int l = 0; l < lines.Count; l++)
                {
                    for (int w = 0; w < lines[l].WordCount; w++)
                    {
                        for (int c = 0; c < lines[l].Words[w].Characters.Length; c++)
                        {
                            if (firstCharactersFade)
                                lines[l].Words[w].Characters[c].FadeIn(speed);
                            else
                                lines[l].Words[w].Characters[c].FadeOut(speed);
                        }
                    }
                }
            }
            else if (fadeStyle == FadeStyle.ByLine)
            {
                for (int l = 0; l < lines.Count; l++)
                {
                    // Fading In
                    if (firstCharactersFade)
                    {
                        if (l > 0)
                        {
                            // Only that single character is checked, so the rest of the previous
                            // line may still be fading.
                            if (lines[l - 1].Words[0].Characters[0].IsFadeInComplete)
                            {
                                for (int w = 0; w < lines[l].WordCount; w++)
                                {
                                    for (int c = 0; c < lines[l].Words[w].Characters.Length; c++)
                                    {
                                        lines[l].Words[w].Characters[c].FadeIn(speed);
                                    }
                                }
                            }
                        }
                        else
                        {
                            for (int w = 0; w < lines[l].WordCount; w++)
                            {
                                for (int c = 0; c < lines[l].Words[w].Characters.Length; c++)
                                {
                                    lines[l].Words[w].Characters[c].FadeIn(speed);
                                }
                            }
                        }
                    }
                    // Fading Out
                    else
                    {
                        // Fade-out uses the same gating with IsFadeOutComplete.
                        if (l > 0)
                        {
                            if (lines[l - 1].Words[0].Characters[0].IsFadeOutComplete)
                            {
                                for (int w = 0; w < lines[l].WordCount; w++)
                                {
                                    for (int c = 0; c < lines[l].Words[w].Characters.Length; c++)
                                    {
                                        lines[l].Words[w].Characters[c].FadeOut(speed);
                                    }
                                }
                            }
                        }
                        else
                        {
                            for (int w = 0; w < lines[l].WordCount; w++)
                            {
                                for (int c = 0; c < lines[l].Words[w].Characters.Length; c++)
                                {
                                    lines[l].Words[w].Characters[c].FadeOut(speed);
                                }
                            }
                        }
                    }
                }
            }
            else if (fadeStyle == FadeStyle.ByWord)
            {
                // ByWord: each word waits for the first character of the word before it, the first
                // word of a line waits for the first character of the previous line's
                // LastNonBreakWord, and the box's first word never waits. As with ByLine, a
                // predecessor finishing in this call lets its follower step in the same call, and
                // only one character of the predecessor is checked.
                for (int l = 0; l < lines.Count; l++)
                {
                    for (int w = 0; w < lines[l].WordCount; w++)
                    {
                        // Fading In
                        if (firstCharactersFade)
                        {
                            if (w > 0)
                            {
                                if (lines[l].Words[w - 1].Characters[0].IsFadeInComplete)
                                {
                                    for (int c = 0; c < lines[l].Words[w].Characters.Length; c++)
                                    {
                                        lines[l].Words[w].Characters[c].FadeIn(speed);
                                    }
                                }
                            }
                            else
                            {
                                // Crossing a line boundary looks back to lines[l -
                                // 1].LastNonBreakWord instead of Words[w - 1].
                                if (l > 0)
                                {
                                    if (lines[l - 1].LastNonBreakWord.Characters[0].IsFadeInComplete)
                                    {
                                        for (int c = 0; c < lines[l].Words[w].Characters.Length; c++)
                                        {
                                            lines[l].Words[w].Characters[c].FadeIn(speed);
                                        }
                                    }
                                }
                                else
                                {
                                    for (int c = 0; c < lines[l].Words[w].Characters.Length; c++)
                                    {
                                        lines[l].Words[w].Characters[c].FadeIn(speed);
                                    }
                                }
                            }
                        }
                        // Fading Out
                        else
                        {
                            // Fade-out mirrors the fade-in gating, using IsFadeOutComplete.
                            if (w > 0)
                            {
                                if (lines[l].Words[w - 1].Characters[0].IsFadeOutComplete)
                                {
                                    for (int c = 0; c < lines[l].Words[w].Characters.Length; c++)
                                    {
                                        lines[l].Words[w].Characters[c].FadeOut(speed);
                                    }
                                }
                            }
                            else
                            {
                                if (l > 0)
                                {
                                    if (lines[l - 1].LastNonBreakWord.Characters[0].IsFadeOutComplete)
                                    {
                                        for (int c = 0; c < lines[l].Words[w].Characters.Length; c++)
                                        {
                                            lines[l].Words[w].Characters[c].FadeOut(speed);
                                        }
                                    }
                                }
                                else
                                {
                                    for (int c = 0; c < lines[l].Words[w].Characters.Length; c++)
                                    {
                                        lines[l].Words[w].Characters[c].FadeOut(speed);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            else if (fadeStyle == FadeStyle.ByCharacter)
            {
                // ByCharacter: a character steps only when the one before it reports done, looking
                // to the previous word's LastCharacter at a word start and to the previous line's
                // LastNonBreakWord.LastCharacter at a line start; the box's first character always
                // steps. Example with characters a, b, c in order, fading in: a steps on every
                // call, b takes its first step in the call where a completes, and c waits for b
                // the same way.
                for (int l = 0; l < lines.Count; l++)
                {
                    for (int w = 0; w < lines[l].WordCount; w++)
                    {
                        for (int c = 0; c < lines[l].Words[w].Characters.Length; c++)
                        {
                            if (firstCharactersFade)
                            {
                                if (c > 0)
                                {
                                    if (lines[l].Words[w].Characters[c - 1].IsFadeInComplete)
                                    {
                                        lines[l].Words[w].Characters[c].FadeIn(speed);
                                    }
                                }
                                else
                                {
                                    if (w > 0)
                                    {
                                        if (lines[l].Words[w - 1].LastCharacter.IsFadeInComplete)
                                        {
                                            lines[l].Words[w].Characters[c].FadeIn(speed);
                                        }
                                    }
                                    else
                                    {
                                        if (l > 0)
                                        {
                                            if (lines[l - 1].LastNonBreakWord.LastCharacter.IsFadeInComplete)
                                            {
                                                lines[l].Words[w].Characters[c].FadeIn(speed);
                                            }
                                        }
                                        else
                                        {
                                            lines[l].Words[w].Characters[c].FadeIn(speed);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Fade-out follows the same chain, using IsFadeOutComplete.
                                if (c > 0)
                                {
                                    if (lines[l].Words[w].Characters[c - 1].IsFadeOutComplete)
                                    {
                                        lines[l].Words[w].Characters[c].FadeOut(speed);
                                    }
                                }
                                else
                                {
                                    if (w > 0)
                                    {
                                        if (lines[l].Words[w - 1].LastCharacter.IsFadeOutComplete)
                                        {
                                            lines[l].Words[w].Characters[c].FadeOut(speed);
                                        }
                                    }
                                    else
                                    {
                                        if (l > 0)
                                        {
                                            if (lines[l - 1].LastNonBreakWord.LastCharacter.IsFadeOutComplete)
                                            {
                                                lines[l].Words[w].Characters[c].FadeOut(speed);
                                            }
                                        }
                                        else
                                        {
                                            lines[l].Words[w].Characters[c].FadeOut(speed);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Defaults to white text.
        /// </summary>
        public static IFadeable[] Parse(string markupString, SpriteFont spriteFont)
        {
            return Parse(markupString, spriteFont, Color.White);
        }

        /// <summary>
        /// Pieces start fully opaque at alpha 255 with IsFadeIn false.
        /// </summary>
        public static IFadeable[] Parse(string markupString, SpriteFont spriteFont, Color color)
        {
            return Parse(markupString, spriteFont, color, 255, false);
        }

        /// <summary>
        /// Splits the markup on single spaces and turns each token into one piece: a recognised
        /// bracket tag becomes a controller or keyboard icon, a standalone "\n" token becomes a
        /// line break, and anything else becomes a text piece with a space appended. Example:
        /// "Press [A] to jump" yields "Press ", the A-button icon, "to " and "jump ".
        /// </summary>
        public static IFadeable[] Parse(string markupString, SpriteFont spriteFont, Color color, byte initialAlpha, bool initialFadeState)
        {
            List<IFadeable> parsedObjects = new List<IFadeable>();

            // Only the space character separates tokens, so two spaces in a row give an empty
            // token, which becomes a text piece holding a single space, and a newline joined to a
            // word, as in "end\n", stays part of that word's text.
            string[] stringData = markupString.Split(' ');
            for (int i = 0; i < stringData.Length; i++)
            {

                // Tags are matched by ordinal, case-sensitive equality against the whole token, so
                // "[a]" or "[A]," is not an icon.
                if (stringData[i].StartsWith("["))
                {
                    if (stringData[i] == "[Y]")
                    {
                        // Each icon is given the measured height of its tag text in this font,
                        // along with the starting alpha and fade state.
                        parsedObjects.Add(new FadingTexture2D(ControllerTexturePack.ButtonY, spriteFont.MeasureString(stringData[i]).Y, initialAlpha, initialFadeState));
                    }
                    else if (stringData[i] == "[X]")
                    {
                        parsedObjects.Add(new FadingTexture2D(ControllerTexturePack.ButtonX, spriteFont.MeasureString(stringData[i]).Y, initialAlpha, initialFadeState));
                    }
                    else if (stringData[i] == "[A]")
                    {
                        parsedObjects.Add(new FadingTexture2D(ControllerTexturePack.ButtonA, spriteFont.MeasureString(stringData[i]).Y, initialAlpha, initialFadeState));
                    }
                    else if (stringData[i] == "[B]")
                    {
                        parsedObjects.Add(new FadingTexture2D(ControllerTexturePack.ButtonB, spriteFont.MeasureString(stringData[i]).Y, initialAlpha, initialFadeState));
                    }
                    else if (stringData[i] == "[BACK]")
                    {
                        parsedObjects.Add(new FadingTexture2D(ControllerTexturePack.ButtonBack, spriteFont.MeasureString(stringData[i]).Y, initialAlpha, initialFadeState));
                    }
                    else if (stringData[i] == "[START]")
                    {
                        parsedObjects.Add(new FadingTexture2D(ControllerTexturePack.ButtonStart, spriteFont.MeasureString(stringData[i]).Y, initialAlpha, initialFadeState));
                    }
                    else if (stringData[i] == "[LSHOULDER]")
                    {
                        parsedObjects.Add(new FadingTexture2D(ControllerTexturePack.ButtonLeftShoulder, spriteFont.MeasureString(stringData[i]).Y, initialAlpha, initialFadeState));
                    }
                    else if (stringData[i] == "[RSHOULDER]")
                    {
                        parsedObjects.Add(new FadingTexture2D(ControllerTexturePack.ButtonRightShoulder, spriteFont.MeasureString(stringData[i]).Y, initialAlpha, initialFadeState));
                    }
                    else if (stringData[i] == "[LT]")
                    {
                        parsedObjects.Add(new FadingTexture2D(ControllerTexturePack.ButtonLeftTrigger, spriteFont.MeasureString(stringData[i]).Y, initialAlpha, initialFadeState));
                    }
                    else if (stringData[i] == "[RT]")
                    {
                        parsedObjects.Add(new FadingTexture2D(ControllerTexturePack.ButtonRightTrigger, spriteFont.MeasureString(stringData[i]).Y, initialAlpha, initialFadeState));
                    }
                    else if (stringData[i] == "[LSTICK]")
                    {
                        parsedObjects.Add(new FadingTexture2D(ControllerTexturePack.ButtonLeftThumbstick, spriteFont.MeasureString(stringData[i]).Y, initialAlpha, initialFadeState));
                    }
                    else if (stringData[i] == "[LSTICKY]")
                    {
                        parsedObjects.Add(new FadingTexture2D(ControllerTexturePack.ButtonLeftThumbstickWithY, spriteFont.MeasureString(stringData[i]).Y, initialAlpha, initialFadeState));
                    }
                    else if (stringData[i] == "[LSTICKUP]")
                    {
                        parsedObjects.Add(new FadingTexture2D(ControllerTexturePack.ButtonLeftThumbstickWithUp, spriteFont.MeasureString(stringData[i]).Y, initialAlpha, initialFadeState));
                    }
                    else if (stringData[i] == "[LSTICKDOWN]")
                    {
                        parsedObjects.Add(new FadingTexture2D(ControllerTexturePack.ButtonLeftThumbstickWithDown, spriteFont.MeasureString(stringData[i]).Y, initialAlpha, initialFadeState));
                    }
                    else if (stringData[i] == "[RSTICK]")
                    {
                        parsedObjects.Add(new FadingTexture2D(ControllerTexturePack.ButtonRightThumbstick, spriteFont.MeasureString(stringData[i]).Y, initialAlpha, initialFadeState));
                    }
                    else if (stringData[i] == "[DPAD]")
                    {
                        parsedObjects.Add(new FadingTexture2D(ControllerTexturePack.ButtonDPad, spriteFont.MeasureString(stringData[i]).Y, initialAlpha, initialFadeState));
                    }
                    else if (stringData[i] == "[F1]")
                    {
                        parsedObjects.Add(new FadingTexture2D(KeyBoardTexturePack.F1, spriteFont.MeasureString(stringData[i]).Y, initialAlpha, initialFadeState));
                    }
                    else if (stringData[i] == "[F2]")
                    {
                        parsedObjects.Add(new FadingTexture2D(KeyBoardTexturePack.F2, spriteFont.MeasureString(stringData[i]).Y, initialAlpha, initialFadeState));
                    }
                    else if (stringData[i] == "[F3]")
                    {
                        parsedObjects.Add(new FadingTexture2D(KeyBoardTexturePack.F3, spriteFont.MeasureString(stringData[i]).Y, initialAlpha, initialFadeState));
                    }
                    else if (stringData[i] == "[F4]")
                    {
                        parsedObjects.Add(new FadingTexture2D(KeyBoardTexturePack.F4, spriteFont.MeasureString(stringData[i]).Y, initialAlpha, initialFadeState));
                    }
                    else if (stringData[i] == "[F5]")
                    {
                        parsedObjects.Add(new FadingTexture2D(KeyBoardTexturePack.F5, spriteFont.MeasureString(stringData[i]).Y, initialAlpha, initialFadeState));
                    }
                    else if (stringData[i] == "[F6]")
                    {
                        parsedObjects.Add(new FadingTexture2D(KeyBoardTexturePack.F6, spriteFont.MeasureString(stringData[i]).Y, initialAlpha, initialFadeState));
                    }
                    else if (stringData[i] == "[F7]")
                    {
                        parsedObjects.Add(new FadingTexture2D(KeyBoardTexturePack.F7, spriteFont.MeasureString(stringData[i]).Y, initialAlpha, initialFadeState));
                    }
                    else if (stringData[i] == "[F8]")
                    {
                        parsedObjects.Add(new FadingTexture2D(KeyBoardTexturePack.F8, spriteFont.MeasureString(stringData[i]).Y, initialAlpha, initialFadeState));
                    }
                    else if (stringData[i] == "[SPACEBAR]")
                    {
                        parsedObjects.Add(new FadingTexture2D(KeyBoardTexturePack.SpaceBar, spriteFont.MeasureString(stringData[i]).Y, initialAlpha, initialFadeState));
                    }
                    else
                    {
                        // An unrecognised bracketed token is kept as literal text, exactly like a
                        // plain word.
                        parsedObjects.Add(new FadingStringPositionColor(stringData[i] + " ", spriteFont, color, new Vector2(), initialAlpha, initialFadeState));
                    }
                }
                else
                {
                    if (stringData[i] == "\n")
                    {
                        // The break is built with the measured height of "Ag" in this font.
                        parsedObjects.Add(new Text.SpecialCharacters.LineBreak(spriteFont.MeasureString("Ag").Y));
                    }
                    else
                    {
                        // The appended space restores the separator removed by Split, so every
                        // word, the last one included, carries one; the position starts at the
                        // zero vector.
                        parsedObjects.Add(new FadingStringPositionColor(stringData[i] + " ", spriteFont, color, new Vector2(), initialAlpha, initialFadeState));
                    }
                }
            }

            // The array keeps markup order and can be passed straight to the Append overloads or a
            // constructor.
            return parsedObjects.ToArray();
        }
    }
}
