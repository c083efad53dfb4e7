/*
 * A voiced training level that listens to player 0's events and to its own game events. The first
 * time each event happens, it queues the matching voice-over. The constructor registers both
 * listeners, spawns ten rocks and builds the six voice-overs. When advice is on, it starts the
 * intro at once. Update keeps the player from running out of lives and ends the game only when the
 * rocks are gone and the voice queue is empty. Each handler is tied to one fixed voiceOvers index
 * and sets HasPlayed on that entry, so a line is queued at most once.
 */
using BlastaRock;
using BlastaRock.Screens;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using NorviVia.Text;
using NorviVia.Core;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using BlastaRock.Events;
namespace BlastaRock.Screens
{
	public class Tutorial : VoicedGame, IPlayerEventListener, IGameEventListener
	{
		VoiceOver[] voiceOvers;

		bool tutorialAdvice;

		public Tutorial(Game1 parent, CallbackAction callback)
			: this(parent, true, callback)
		{ }
		public Tutorial(Game1 parent, bool tutorialAdvice, CallbackAction callback)
			: base(parent, callback)
		{
			// Only player 0 is registered, so the other players' events never reach the tutorial.
			parent.Players.Players[0].AddPlayerEventListener(this);
			this.gameEventListeners.Add(this, this);
			backGroundTexture = parent.Content.Load<Texture2D>(@"BackGrounds\lemon_lime_0");
			// The same four colours are passed to every one of the ten NewRock calls below.
			disallowedColors = new Color[] { Color.Yellow, Color.Red, Color.Blue, Color.Green };

			for (int i = 0; i < 10; ++i)
			{
				rockManager.NewRock(disallowedColors);
			}

			SpriteFont f = parent.Content.Load<SpriteFont>(@"Intro\SplashFontSmall");
			// Index order matters to the handlers: 0 intro, 1 collision, 2 death, 3 crystal, 4
			// rapid fire, 5 outro.
			voiceOvers = new VoiceOver[6]
			{
				new VoiceOver(parent.Content.Load<SoundEffect>(@"Voice\TutorialIntro").CreateInstance(), FadeableBox.Parse(
					"Welcome, private, to the Deep Space Mining Company training simulation \n Your first step will be learning how to control your ship \n" +
					" To move, use [LSTICK] . To fire, use [RSTICK] . \n" +
					" Your ship will always face the direction in which you last fired.", f)),
				new VoiceOver(parent.Content.Load<SoundEffect>(@"Voice\TutorialPlayerCollision").CreateInstance(), FadeableBox.Parse(
					"Whenever your ship collides with a rock, you will incur damage equal to \n" +
					" The health of the rock, and vice versa. Once your health reaches zero, \n" +
					" Your ship will explode. Rocks will split into smaller rocks.", f)),
				new VoiceOver(parent.Content.Load<SoundEffect>(@"Voice\TutorialPlayerDead").CreateInstance(), FadeableBox.Parse(
					"Everytime your ship explodes, you will lose a life. Lives are displayed \n" +
					" On your HUD, underneath the health bar. You will then respawn in a random \n" +
					" Location. Upon repawning, you will be shielded for 5 seconds, during which \n" +
					" Collisions will damage neither your ship nor the rock.", f)),
				new VoiceOver(parent.Content.Load<SoundEffect>(@"Voice\TutorialCrystal").CreateInstance(), FadeableBox.Parse(
					"Whenever a rock is destroyed, it will split into four smaller rocks, \n" +
					"  Until such time as it cannot get any smaller. Everytime this happens, \n" +
					" A crystal will be left behind. These crystals can be collected to charge \n" +
					" Your weapons. Green, Blue, Yellow, Red, and White. As the charge builds, \n" +
					" The areas on your HUD will grow brighter.", f)),
				new VoiceOver(parent.Content.Load<SoundEffect>(@"Voice\TutorialRapidFire").CreateInstance(), FadeableBox.Parse(
					"Once you have collected enough white crystals, you will receive a \n" +
					" Ten second boost to your ship's rate of fire. Continue to collect \n" +
					" White crystals for a further boost in firepower.", f)),
				new VoiceOver(parent.Content.Load<SoundEffect>(@"Voice\TutorialOutro").CreateInstance(), FadeableBox.Parse(
					"Congratulations on your successful completion of the training simulation. \n" +
					" You may complete this as many times as you wish, with or without voice. \n" +
					" When you feel you are ready, select new campaign to enlist for active duty.", f))
			};
			this.tutorialAdvice = tutorialAdvice;

			if (tutorialAdvice)
			{
				// With advice on, the subtitle box opens on the intro's text; otherwise it starts
				// empty.
				this.subTitleBox = new SubtitleBox(voiceOvers[0].Subtitle, new Rectangle(0, 600, 1280, 120), parent.GraphicsDevice);
				PlayIntro();
			}
			else
			{
				this.subTitleBox = new SubtitleBox(new IFadeable[0], new Rectangle(0, 600, 1280, 120), parent.GraphicsDevice);
			}
		}

		/// <summary>
		/// Nothing to load here; the constructor already loads all content.
		/// </summary>
		public override void LoadContent(Game parent)
		{

		}
		public override void Update(NorviVia.Input.InputManager input)
		{
			base.Update(input);
			// Player.ReSpawn does nothing while lives is below zero. Putting lives back to 10
			// here, for example after an eleventh death drops it to -1, keeps the ship respawning
			// for the whole tutorial.
			if (parent.Players.Players[0].Lives < 0) parent.Players.Players[0].Lives = 10;
			if (this.rockManager.RockCount == 0)
			{
				// Waiting for the queue to drain lets queued lines finish before GameOver.
				if (this.voiceQueue.Count == 0)
					this.GameOver();
			}
		}
		public override void Draw(SpriteBatch spriteBatch)
		{
			base.Draw(spriteBatch);
		}
		private void PlayIntro()
		{
			if (tutorialAdvice)
			{
				voiceQueue.Add(voiceOvers[0]);
				voiceOvers[0].Voice.Play();

				// This assumes the intro is the first queue entry. Reading it, setting HasPlayed
				// and writing it back makes the change reach the queued entry even if VoiceOver is
				// a value type; the voice was already started just above.
				VoiceOver temp = voiceQueue[0];
				temp.HasPlayed = true;
				voiceQueue[0] = temp; 
			}
		}
		public void RapidFire()
		{
			if (tutorialAdvice)
			{
				if (!voiceOvers[4].HasPlayed)
				{
					voiceQueue.Add(voiceOvers[4]);
					voiceOvers[4].HasPlayed = true;
				}
			}
		}
		public void PlayerDead()
		{
			if (tutorialAdvice)
			{
				if (!voiceOvers[2].HasPlayed)
				{
					voiceQueue.Add(voiceOvers[2]);
					voiceOvers[2].HasPlayed = true;
				}
			}
		}
		public void PlayerCollision()
		{
			if (tutorialAdvice)
			{
				if (!voiceOvers[1].HasPlayed)
				{
					voiceQueue.Add(voiceOvers[1]);
					voiceOvers[1].HasPlayed = true;
				}
			}
		}
		public void CrystalCollected()
		{
			if (tutorialAdvice)
			{
				if (!voiceOvers[3].HasPlayed)
				{
					voiceQueue.Add(voiceOvers[3]);
					voiceOvers[3].HasPlayed = true;
				}
			}
		}
		public void EndGame()
		{
			if (tutorialAdvice)
			{
				if (!voiceOvers[5].HasPlayed)
				{
					voiceQueue.Add(voiceOvers[5]);
					voiceOvers[5].HasPlayed = true;
				}
			}
		}
		/// <summary>
		/// No effect in the tutorial.
		/// </summary>
		public void NewGame() { }
	}
}
