/*
 * Extends MainGame with queued voice-overs. While voiceQueue has entries, gameplay updates are
 * held back and only the front entry's audio and subtitles advance, though the game is still drawn
 * underneath. Whenever the audio is stopped and the subtitles are complete, an unplayed entry is
 * started with a fresh SubtitleBox and marked played, while a played entry is removed. Controller
 * 0's A skips the current line.
 */
using System.Collections.Generic;
using BlastaRock.Events;
using NorviVia.Core;
using NorviVia.Input;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using NorviVia.Text;

namespace BlastaRock.Screens
{
    public struct VoiceOver
    {
        public SoundEffectInstance Voice;
        public IFadeable[] Subtitle;
        /// <summary>
        /// Set once the voice has started, so the next stopped-and-complete check removes the entry
        /// instead of replaying it.
        /// </summary>
        public bool HasPlayed;

        public VoiceOver(SoundEffectInstance voice, IFadeable[] subTitle)
        {
            Voice = voice;
            Subtitle = subTitle;
            HasPlayed = false;
        }
    }
    
    public class VoicedGame : MainGame
    {
        #region Fields
        protected SubtitleBox subTitleBox;
        protected List<VoiceOver> voiceQueue;
        #endregion

        #region Constructors
        public VoicedGame(Game1 parent, CallbackAction callback) :
            this(parent, true, callback, 1) { }

        public VoicedGame(Game1 parent, CallbackAction callback, int numberOfPlayers) :
            this(parent, false, callback, numberOfPlayers) { }

        public VoicedGame(Game1 parent, bool tutorialAdvice, CallbackAction callback, int numberOfPlayers)
            : base(parent, tutorialAdvice, callback, numberOfPlayers)
        {
            voiceQueue = new List<VoiceOver>();
        }
        #endregion

        #region Overridden Methods
        public override void Update(NorviVia.Input.InputManager input)
        {
            if (voiceQueue.Count == 0)
            {
                base.Update(input);
            }
            else
            {
                VoiceOver temp;

                if (input.PlayerControllers[0].IsPressed(Microsoft.Xna.Framework.Input.Buttons.A))
                {
                    // VoiceOver is a struct, so temp is a copy, but Voice is a reference, so Stop
                    // acts on the queued instance.
                    temp = voiceQueue[0];
                    temp.Voice.Stop();
                    // Updates the subtitle box repeatedly within one frame until it reports
                    // complete, so the skip takes effect at once.
                    while (!subTitleBox.IsComplete)
                    {
                        subTitleBox.Update();
                    }
                }

                if (voiceQueue[0].Voice.State == SoundState.Stopped && subTitleBox.IsComplete)
                {
                    if (voiceQueue[0].HasPlayed)
                    {
                        voiceQueue.RemoveAt(0);
                    }
                    else
                    {
                        temp = voiceQueue[0];
                        temp.Voice.Play();

                        #region Recreate subTitleBox with new FadeableBox[]
                        // The new box reuses the previous box's Box rectangle, so subtitles keep
                        // their position from line to line.
                        subTitleBox = new SubtitleBox(temp.Subtitle, subTitleBox.Box, parent.GraphicsDevice);
                        #endregion

                        temp.HasPlayed = true;

                        // Writes the copy back. Without this, the HasPlayed change would be lost
                        // and the line would play again.
                        voiceQueue[0] = temp;
                    }
                }
            }

            if (!subTitleBox.IsComplete)
            {
                subTitleBox.Update();
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            base.Draw(spriteBatch);
            if (!subTitleBox.IsComplete)
            {
                subTitleBox.Draw(spriteBatch);
            }
        }
        #endregion
    }
}
