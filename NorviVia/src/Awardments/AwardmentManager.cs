/*
 * Builds one Awardment per entry of three parallel arrays, each holding a back-reference to this
 * manager, and keeps a duplicate-free set of award event listeners. ShowAwards creates a new
 * AwardmentScreen on each call from the font, game and menu callback stored at construction.
 */
using System.Collections.Generic;
using NorviVia.Core;

namespace NorviVia.Awardments
{
    public class AwardmentManager
    {
        private Awardment[] awardments;
        private Microsoft.Xna.Framework.Graphics.SpriteFont awardFont;
        private CallbackAction backToMenu;
        private Microsoft.Xna.Framework.Game parentGame;

        /// <summary>
        /// Keyed and valued by the same listener, so the dictionary acts as a set with a
        /// constant-time membership check.
        /// </summary>
        private Dictionary<IAwardEventListener, IAwardEventListener> eventListeners;

        public Awardment[] Awards { get { return awardments; } }
        public Dictionary<IAwardEventListener, IAwardEventListener> EventListeners { get { return eventListeners; } }

        public AwardmentManager(string[] names, string[] descriptions, 
            int[] scores, Microsoft.Xna.Framework.Graphics.SpriteFont awardFont, 
            Microsoft.Xna.Framework.Game parentGame, CallbackAction backToMenu)
        {
            this.awardFont = awardFont;
            this.backToMenu = backToMenu;
            this.parentGame = parentGame;
            // names.Length sets the count; descriptions and scores must be at least as long or the
            // indexing throws.
            awardments = new Awardment[names.Length];
            for (int n = 0; n < awardments.Length; n++)
            {
                awardments[n] = new Awardment(names[n], descriptions[n], scores[n], this);
            }

            eventListeners = new Dictionary<IAwardEventListener, IAwardEventListener>();
        }

        public void AddEventListener(IAwardEventListener listener)
        {
            if (!eventListeners.ContainsKey(listener))
            {
                eventListeners.Add(listener, listener);
            }
        }

        public AwardmentScreen ShowAwards(IPlayer player)
        {
            return new AwardmentScreen(player,this.awardFont,
this.parentGame,this.backToMenu);
        }
    }
}
