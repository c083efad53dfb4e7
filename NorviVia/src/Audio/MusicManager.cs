#region Using Statements
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
#endregion

namespace NorviVia.Audio {
    /// <summary>
    /// Manages looping of a song.
    /// </summary>
    public class MusicManager {
        /// <summary>
        /// Cache keyed by asset name, so each song is loaded from content only once.
        /// </summary>
        private Dictionary<string, Song> songs;
        private Game parent;
        private string currentTrack;

        /// <summary>
        /// The volume (doh!).
        /// </summary>
        public float Volume {
            // This forwards to the global MediaPlayer, so it affects all music playback, not just
            // this manager.
            get { return MediaPlayer.Volume; }
            set { MediaPlayer.Volume = value; }
        }

        /// <summary>
        /// A constructor that assigns the parent and initializes the variables.
        /// </summary>
        /// <param name="parent">The game that owns this.</param>
        public MusicManager(Game parent) {
            this.parent = parent;
            songs = new Dictionary<string, Song>();
            currentTrack = "";
            // This is a global setting, so every song started through ChangeTrack loops.
            MediaPlayer.IsRepeating = true;
        }

        /// <summary>
        /// Changes the track to a specific asset.
        /// </summary>
        /// <param name="assetName">The song asset to play.</param>
        public void ChangeTrack(string assetName) {
            if (!songs.ContainsKey(assetName))
                songs.Add(assetName, parent.Content.Load<Song>(assetName));
            // Asking for the track already playing does not restart it.
            if (currentTrack != assetName) {
                currentTrack = assetName;
                MediaPlayer.Play(songs[assetName]);
            }
        }
    }
}
