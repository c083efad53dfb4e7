#region Using Statements
using System;
using System.Linq;
using System.Collections.Generic;
using BlastaRock.Screens;
using BlastaRock.Weapons;


using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using NorviVia.Input;
using NorviVia.Core;
using NorviVia.Text;
using NorviVia.Awardments;
using NorviVia.Particles;

using Microsoft.Xna.Framework.GamerServices;
using BlastaRock.Events;
#endregion

namespace BlastaRock.Players
{
	/// <summary>
	/// The class that represents the player
	/// </summary>
	public class Player : IPlayer, IGamer
	{
		#region Fields

		Texture2D texture;					//The ship's texture
		Vector2 position;					//The ship's position

		float rotation; //The ship's rotation
		int timeSinceMain; //The number of frames since the main rifle was fired

		int health;
		int lives;
		int respawnCounter; //Number of frames after death
		bool isAlive;

		int score;                                      //The player's score
		int time;                                       //The player's time
		int lifeTimeScore;

		bool rapidFire;
		int[] power;
		int[] charges;
		int rapidFireTimer; //Number of frames since rapid-fire was activated
		bool mainUp;
		int mainUpTimer; //Number of frames since main driver activated
		PlayerDisplay hud;

		int pID;

		YellowEquipment yellowSlotWeapon;
		RedEquipment redSlotWeapon;
		GreenEquipment greenEquipment;
		BlueEquipment blueEquipment;
		BlastaRock.Weapons.Shield shield;
		Game1 parentGame;

		Rank rank;
		Awardment[] awards;
		SignedInGamer gamer;
		CampaignData campaignData;

		Dictionary<IPlayerEventListener, IPlayerEventListener> playerEventListeners;
		Dictionary<ICorePlayerEventListener, ICorePlayerEventListener> corePlayerEventListeners;

		#endregion

		#region Properties
		/// <summary>
		/// Gets the player's display (HUD)
		/// </summary>
		public PlayerDisplay HUD { get { return this.hud; } }
		/// <summary>
		/// Gets the player's PlayerSaveData for saving the player.
		/// </summary>
		public PlayerSaveData SaveData { get { return new PlayerSaveData{ Rank = this.Rank, Awards0 = this.Awards[0].IsAcheived, Awards1 = this.Awards[1].IsAcheived, Awards2 = this.Awards[2].IsAcheived, Awards3 = this.Awards[3].IsAcheived, Awards4 = this.Awards[4].IsAcheived, Awards5 = this.Awards[5].IsAcheived, Awards6 = this.Awards[6].IsAcheived, Awards7 = this.Awards[7].IsAcheived, Awards8 = this.Awards[8].IsAcheived, GamerTag = this.gamer.Gamertag, LifeTimeScore = this.lifeTimeScore, CampaignData = this.campaignData }; } }
		/// <summary>
		/// Gets the ship's Rank as an IPlayer.
		/// </summary>
		public Rank Rank { get { return this.rank; } }
		/// <summary>
		/// Gets the player's awards.
		/// </summary>
		public Awardment[] Awards { get { return this.awards; } }
		/// <summary>
		/// Gets the signed-in player.
		/// Signed-in players are much easier to save without prompts.
		/// </summary>
		public SignedInGamer Gamer { get { return this.gamer; } }
		/// <summary>
		/// Gets or sets the position of the ship
		/// </summary>
		public Vector2 Position { get { return this.position; } set { this.position = value; } }
		/// <summary>
		/// Gets if the ship is alive
		/// </summary>
		public bool IsAlive { get { return this.isAlive; } }
		/// <summary>
		/// Gets the number of lives left
		/// </summary>
		public int Lives { get { return lives; } set { lives = value; hud.UpdateLives(this); } }
		/// <summary>
		/// Gets the collision rectangle.
		/// </summary>
		public Rectangle CollisionRectangle { get { return new Rectangle((int)this.position.X - texture.Width / 2, (int)this.position.Y - texture.Height / 2, texture.Width, texture.Height); } }
		/// <summary>
		/// Gets the crytals the player has collected
		/// </summary>
		public int[] Power { get { return this.power; } }
		/// <summary>
		/// Gets the charges the player has built up.
		/// </summary>
		public int[] Charges { get { return charges; } set { charges = value; } }
		/// <summary>
		/// Gets if the player is in the state of having rapidfire guns.
		/// </summary>
		public bool RapidFire { get { return this.rapidFire; } }
		/// <summary>
		/// Gets if the player has the main driver construction.
		/// </summary>
		public bool MainUp { get { return this.mainUp; } }
		/// <summary>
		/// Gets the player's health.
		/// </summary>
		public int Health { get { return this.health; } }
		/// <summary>
		/// Gets the player's shield.
		/// </summary>
		public Shield Shield { get { return this.shield; } }
		/// <summary>
		/// Gets the player's score
		/// </summary>
		public int Score { get { return this.score; } }
		/// <summary>
		/// Gets or sets the time spent playing.
		/// </summary>
		public int TimeScore { get { return this.time; } set { this.time = value; } }

		/// <summary>
		/// Gets or sets why equipment the player has in it's Yellow Slot
		/// </summary>
		public YellowEquipment YellowSlot { get { return this.yellowSlotWeapon; } set { this.yellowSlotWeapon = value; } }
		/// <summary>
		/// Gets or sets why equipment the player has in it's Red Slot
		/// </summary>
		public RedEquipment RedSlot { get { return this.redSlotWeapon; } set { this.redSlotWeapon = value; } }
		/// <summary>
		/// Gets or sets why equipment the player has in it's Blue Slot
		/// </summary>
		public BlueEquipment BlueSlot { get { return this.blueEquipment; } set { this.blueEquipment = value; } }
		/// <summary>
		/// Gets or sets why equipment the player has in it's Green Slot
		/// </summary>
		public GreenEquipment GreenSlot { get { return this.greenEquipment; } set { this.greenEquipment = value; } }

		public CampaignData CampaignData { get { return campaignData; } }

		public int LifeTimeScore { get { return lifeTimeScore; } }
		#endregion
		/// <summary>
		/// Subscribes an IPlayerEventListener to the Player's Event Sender.
		/// </summary>
		/// <param name="listener">The listener.</param>
		public void AddPlayerEventListener(IPlayerEventListener listener)
		{
			if (!playerEventListeners.ContainsKey(listener)) playerEventListeners.Add(listener, listener);
		}
		/// <summary>
		/// Subscribes an ICoreEventListener to the Player's ICoreEvent Sender.
		/// </summary>
		/// <param name="listener">Listener.</param>
		public void AddCorePlayerEventListener(ICorePlayerEventListener listener)
		{
			if (!corePlayerEventListeners.ContainsKey(listener)) corePlayerEventListeners.Add(listener, listener);
		}
		/// <summary>
		/// Initializes a new instance of the <see cref="Player"/> class, with a given playing Gamer, parent game and texture.
		/// </summary>
		/// <param name="gamer">The PlayingGamer.</param>
		/// <param name="parentGame">The Parent Game.</param>
		/// <param name="shipTexture">The texture of the ship.</param>
		public Player(SignedInGamer gamer, Game1 parentGame, Texture2D shipTexture, int pID) : this(gamer, parentGame, shipTexture, new PlayerSaveData(), pID)
		{
		}
		/// <summary>
		/// Initializes a new instance of the <see cref="BlastaRock.Players.Player"/> class.
		/// </summary>
		/// <param name="gamer">Gamer.</param>
		/// <param name="parentGame">Parent game.</param>
		/// <param name="shipTexture">Ship texture.</param>
		/// <param name="saveData">Saved Data</param>
		public Player(SignedInGamer gamer, Game1 parentGame, Texture2D shipTexture, PlayerSaveData saveData, int pID)
		{
			this.pID = pID;
			this.playerEventListeners = new Dictionary<IPlayerEventListener, IPlayerEventListener>();
			this.corePlayerEventListeners = new Dictionary<ICorePlayerEventListener, ICorePlayerEventListener>();
			this.parentGame = parentGame;
			this.texture = shipTexture;
			this.rapidFire = false;

			this.power = new int[5];
			this.charges = new int[5];

			this.gamer = gamer;

			this.health = 10;
			this.lives = 10;
			this.isAlive = true;
			this.hud = new PlayerDisplay(parentGame, this, pID == 1);

			if (saveData.GamerTag == "" || saveData.GamerTag == null)
			{
				this.rank = default(NorviVia.Core.Rank);
				this.lifeTimeScore = 0;
				this.awards = parentGame.Awards.Awards;
				this.campaignData = new CampaignData();
			}
			else
			{
				this.rank = saveData.Rank;
				this.lifeTimeScore = saveData.LifeTimeScore;
				this.awards = parentGame.Awards.Awards;
				this.awards[0].IsAcheived = saveData.Awards0;
				this.awards[1].IsAcheived = saveData.Awards1;
				this.awards[2].IsAcheived = saveData.Awards2;
				this.awards[3].IsAcheived = saveData.Awards3;
				this.awards[4].IsAcheived = saveData.Awards4;
				this.awards[5].IsAcheived = saveData.Awards5;
				this.awards[6].IsAcheived = saveData.Awards6;
				this.awards[7].IsAcheived = saveData.Awards7;
				this.awards[8].IsAcheived = saveData.Awards8;
				this.campaignData = saveData.CampaignData;
			}
		}
		/// <summary>
		/// Increments the score.
		/// </summary>
		public void IncrementScore()
		{
			this.IncrementScore(1);
		}
		/// <summary>
		/// Increments the score by a certain amount.
		/// </summary>
		/// <param name="amount">Amount to increment score by.</param>
		public void IncrementScore(int amount)
		{
			this.score += amount;
			this.lifeTimeScore += amount;
			hud.UpdateScore(this);
		}
		/// <summary>
		/// Kills the player
		/// </summary>
		private void KillPlayer()
		{
			this.isAlive = false;

			parentGame.Particles.NewExplosion(this.position, 20, 300.0f, 100.0f);


			respawnCounter = 0;
			foreach (IPlayerEventListener i in playerEventListeners.Values)
			{
				i.PlayerDead();
			}
		}
		/// <summary>
		/// Creates a new player.
		/// </summary>
		/// <param name="boundary">Bounding rectangle for the new player.</param>
		private void ReSpawn(Rectangle boundary)
		{
			if (!(this.lives < 0))
			{
				Random rand = new Random();
				this.position.X = rand.Next(boundary.X, boundary.Right);
				this.position.Y = rand.Next(boundary.Y, boundary.Bottom);
				this.isAlive = true;
				this.health = 10;

				this.shield = parentGame.Weapons.NewSpawnShield(this);

				this.hud.UpdateHealth(this);
			}
		}



		/// <summary>
		/// Updates the player.
		/// </summary>
		/// <param name="boundary">The boundary to keep the player within.</param>
		public void Update(Rectangle boundary)
		{
			this.timeSinceMain++;

			if (charges[0] > 0)
			{
				if (rapidFire == false)
				{
					rapidFire = true;
					foreach (IPlayerEventListener i in playerEventListeners.Values)
					{
						i.RapidFire();
					}
				}
				else if (mainUp == false) mainUp = true;
				charges[0]--;
			}
			if (rapidFire == true)
			{
				rapidFireTimer++;
				if (rapidFireTimer > 10 * 60)
				{
					rapidFire = false;
					rapidFireTimer = 0;
				}
			}
			if (this.mainUp == true)
			{
				mainUpTimer++;
				if (mainUpTimer > 10 * 60)
				{
					mainUp = false;
					mainUpTimer = 0;
				}
			}

			if (this.health <= 0 && this.isAlive)
			{
				this.lives -= 1;
				hud.UpdateLives(this);
				this.KillPlayer();
			}

			if (!isAlive)
			{
				this.respawnCounter += 1;

				if (respawnCounter > 100)
				{
					this.ReSpawn(boundary);
				}
			}
			if (shield != null)
			{
				this.shield.Update();
			}
			if (this.Awards[6].IsAcheived && this.Awards[7].IsAcheived && this.Awards[3].IsAcheived && this.Awards[4].IsAcheived && this.Awards[5].IsAcheived) awards[8].Award();
		}
		public void Move(Vector2 amount, Rectangle boundary)
		{
			if (boundary.Contains((int)(this.position + amount).X, (int)(this.position).Y)) this.position.X += amount.X;
			if (boundary.Contains((int)(this.position).X, (int)(this.position + amount).Y)) this.position.Y += amount.Y;
			if (shield != null) { shield.MoveTo(position); }
		}
		/// <summary>
		/// Fires the main rifles in a given direction
		/// </summary>
		/// <param name="direction">The direction to fire in.</param>
		public void FireMain(Vector2 direction)
		{
			int rateOfFire = WeaponManager.BulletMaxFireRate;
			if (rapidFire) rateOfFire /= 2;
			if (this.timeSinceMain > rateOfFire)
			{
				if (this.mainUp)
				{
					Vector3 perp = Vector3.Cross(new Vector3(direction, 0), Vector3.UnitZ);
					Vector2 modPerp = new Vector2(perp.X, perp.Y);
					parentGame.Weapons.NewBullet(position + (modPerp * 10), direction, 0);
					parentGame.Weapons.NewBullet(position - (modPerp * 10), direction, 0);
					timeSinceMain = 0;
				}
				else
				{
					parentGame.Weapons.NewBullet(position, direction, 0);
					timeSinceMain = 0;
				}
			}
		}
		/// <summary>
		/// Fires a chosen weapon
		/// </summary>
		/// <param name="slot">Which weapon to fire.</param>
		public void Fire(Slot slot)
		{
			if (slot == Slot.Yellow) { this.FireYellow(); }
			else if (slot == Slot.Red) { this.FireRed(); }
			else if (slot == Slot.Green) { this.FireGreen(); }
			else if (slot == Slot.Blue) { this.FireBlue(); }
		}
		/// <summary>
		/// Makes the player face in a certain direction
		/// </summary>
		/// <param name="direction">The direction to face in.</param>
		public void Face(Vector2 direction)
		{
			this.rotation = (float)Math.Atan2(direction.X, direction.Y);
		}
		/// <summary>
		/// Draws the player.
		/// </summary>
		/// <param name="spriteBatch">Sprite batch.</param>
		public void Draw(SpriteBatch spriteBatch, Vector2 offset, float scale)
		{
			if (this.isAlive)
			spriteBatch.Draw(this.texture, this.position * scale - offset, null, Color.White, this.rotation, new Vector2((float)this.texture.Width / 2, (float)this.texture.Height / 2), scale, SpriteEffects.None, 0);
			hud.Draw(spriteBatch, this);
		}
		/// <summary>
		/// Increments a certain powerup.
		/// </summary>
		/// <param name="slot">Which powerup to increment.</param>
		public void IncrementPower(Slot slot)
		{
			this.power[(int)slot]++;

			if ((this.power[(int)slot] >= 8))
			{

				if (charges[(int)slot] < 9) charges[(int)slot]++;

				this.power[(int)slot] %= 8;

				hud.UpdateCharges(this, (int)slot);
			}
			foreach (IPlayerEventListener i in playerEventListeners.Values)
			{
				i.CrystalCollected();
			}
		}
		/// <summary>
		/// Gets a transformation matrix for the player.
		/// </summary>
		/// <returns></returns>
		public Matrix GetTranformMatrix()
		{
			Vector3 diff = new Vector3(-this.texture.Width / 2f, -this.texture.Height / 2f, 0);
			Matrix matrix = Matrix.CreateTranslation(diff) *  Matrix.CreateRotationZ(this.rotation) * Matrix.CreateTranslation(new Vector3(this.position, 0));
			return matrix;
		}
		public void RemoveShield()
		{
			this.shield = null;
		}
		/// <summary>
		/// Deals damage to the player.
		/// </summary>
		/// <param name="amount">How much damage to deal.</param>
		/// <returns>How much damage was passed back.</returns>
		public int DealDamage(int amount)
		{
			foreach (IPlayerEventListener i in playerEventListeners.Values)
			{
				i.PlayerCollision();
			}
			if (shield != null)
			{
				if (shield.Strength == -1) return 0;
				int loop = amount - this.shield.Strength;
				if (loop < 0) loop = 0;
				this.health -= loop;
				if (this.health < 0) this.health = 0;
				this.hud.UpdateHealth(this);
				return this.shield.Strength;
			}
			else
			{
				int temp = this.health;
				this.health -= amount;
				if (this.health < 0) this.health = 0;
				this.hud.UpdateHealth(this);
				return temp;
			}
		}
		/// <summary>
		/// Fires the Yellow slot's weapon.
		/// </summary>
		private void FireYellow()
		{
			if (this.charges[1] > 0)
			{
				this.parentGame.Weapons.NewMine(this.yellowSlotWeapon, this);
				charges[1]--;
				hud.UpdateCharges(this, 1);
			}
		}
		/// <summary>
		/// Fires the Red slot's weapon.
		/// </summary>
		private void FireRed()
		{
			if (this.charges[3] > 0)
			{
				this.parentGame.Weapons.NewLaser(this.redSlotWeapon, this.position, new Vector2((float)Math.Sin(this.rotation), -(float)Math.Cos(this.rotation)), this);
				charges[3]--;
				hud.UpdateCharges(this, 3);
			}
		}
		/// <summary>
		/// Fires the Green slot's weapon.
		/// </summary>
		private void FireGreen()
		{
			if (charges[4] > 0)
			{
				this.parentGame.Weapons.NewSuperWeapon(this.greenEquipment, this);
				this.charges[4]--;
				this.hud.UpdateCharges(this, 4);
			}
		}
		/// <summary>
		/// Fires the Blue slot's weapon.
		/// </summary>
		private void FireBlue()
		{
			if (this.charges[2] > 0 && shield == null)
			{
				shield = parentGame.Weapons.NewShield(this.blueEquipment, this);
				this.charges[2]--;
				this.hud.UpdateCharges(this, 2);
			}
		}
		/// <summary>
		/// Resets the player to the initial state and starts a score from zero.
		/// </summary>
		public void Reset()
		{
			this.rapidFire = false;
			this.rapidFireTimer = 0;
			this.mainUp = false;
			this.mainUpTimer = 0;
			this.shield = null;
			this.time = 0;
			this.power = new int[5];
			this.charges = new int[5];
			this.health = 10;
			this.lives = 10;
			this.isAlive = true;
			this.score = 0;
			hud = new PlayerDisplay(parentGame, this, pID == 1);
		}
		public void FillCampaignData(int level, int stage, int time)
		{
			campaignData.HasCampaignGame = true;

			campaignData.Level = level;
			campaignData.Stage = stage;
			campaignData.Time = time;
			campaignData.Score = score;
			campaignData.Power = power;
			campaignData.Charges = charges;

			campaignData.RapidFire = rapidFire;
			campaignData.RapidTimer = rapidFireTimer;
			campaignData.MainUp = mainUp;
			campaignData.MainTimer = mainUpTimer;

			campaignData.Lives = lives;
			campaignData.Health = health;

			campaignData.TimeSinceMain = timeSinceMain;
			campaignData.RespawnTimer = respawnCounter;
		}
		public void LoadFromCampaignData()
		{
			this.time = campaignData.Time;
			this.score = campaignData.Score;
			this.power = campaignData.Power;
			this.charges = campaignData.Charges;

			rapidFire = campaignData.RapidFire;
			rapidFireTimer = campaignData.RapidTimer;
			mainUp = campaignData.MainUp;
			mainUpTimer = campaignData.MainTimer;

			lives = campaignData.Lives;
			health = campaignData.Health;

			timeSinceMain = campaignData.TimeSinceMain;
			respawnCounter = campaignData.RespawnTimer;

			if (this.charges == null) charges = new int[5];
			if (this.power == null) power = new int[5];
		}
		public void AwardRank(Rank rank)
		{
			if (this.rank < rank)
			{
				this.rank = rank;

				foreach(ICorePlayerEventListener i in corePlayerEventListeners.Values) i.RankUp(this);
			}
		}

	}
}
