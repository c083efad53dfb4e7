/*
 * A mine that counts its Update calls and detonates once the count passes 90, which is 1.5 times
 * 60.
 */
#region Using Statements
using BlastaRock.Players;


using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using NorviVia.Text;
using NorviVia.Core;
using NorviVia.Particles;



using Microsoft.Xna.Framework.Input;
#endregion


namespace BlastaRock.Weapons
{
	/// <summary>
	/// Timed Mine.
	/// Just sits there for 1.5 seconds.
	/// </summary>
	public class TimedMine : Mine
	{
		int detonationCount;
		public TimedMine(Texture2D texture, Player owner, DetonationCallBack callback)
			: base(texture, owner, callback)
		{
			this.detonationCount = 0;
		}

		public override void Update(RockManager rockManager)
		{
			// The count runs from 0 to 91 over the first 91 calls; the 92nd call is the first to
			// reach Detonate.
			if (detonationCount > 1.5 * 60)
			{
				this.Detonate();
			}
			else
				detonationCount++;
		}
	}
}
