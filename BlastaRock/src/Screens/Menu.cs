/*
 * A game screen that draws a background and a vertical text menu steered by one gamepad. Items are
 * added through AddItem after construction. Each Update moves the selection on down or up, or runs
 * the current item's action with its stored arguments on A, then updates the menu. LoadContent
 * must run before Draw, because it is what sets the background texture.
 */
using System;

using NorviVia.Core;
using NorviVia.Awardments;
using NorviVia.Menus;
using NorviVia.Text;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using NorviVia.Input;

namespace BlastaRock.Screens
{
	public class Menu : GameScreen
	{
		PlainTextMenu menu;

		Color UnselectedColor, SelectedColor;

		int controllingPlayer;
		Texture2D backGround;
		/// <summary>
		/// Hands the menu to controller 0.
		/// </summary>
		public Menu(Color unselectedColor,
			Color selectedColor,
			Game1 parent)
			: this(unselectedColor,selectedColor,parent,0)
		{
		}
		public Menu(Color unselectedColor,
			Color selectedColor,
			Game1 parent,
			int controllingPlayer)
			: base(null)
		{
			this.UnselectedColor = unselectedColor;
			this.SelectedColor = selectedColor;

			this.menu = new PlainTextMenu(selectedColor, parent, UnselectedColor);
			// Update indexes PlayerControllers with this value, so anything outside 0 to 3 throws
			// here.
			if (controllingPlayer < 0 || controllingPlayer > 3) throw new IndexOutOfRangeException("Controlling Player must be in the range 0 to 3");
			this.controllingPlayer = controllingPlayer;
			parent.Music.ChangeTrack("Breakdown");
		}
		public void AddItem(IFadeable[] itemName, MenuItemAction action)
		{
			menu.AddMenuItem(itemName, action);
		}
		public void AddItem(IFadeable[] itemName, MenuItemAction action, params string[] args)
		{
			menu.AddMenuItem(itemName, action, args);
		}
		public override void LoadContent(Game parent)
		{
			backGround = parent.Content.Load<Texture2D>("BackGround1");
		}

		public override void Update(NorviVia.Input.InputManager input)
		{
			// Only one input is handled per frame: down wins over up, and both win over A.
			if (input.PlayerControllers[controllingPlayer].IsDirection(Direction.Down))
			{
				menu.Next(true);
			}
			else if (input.PlayerControllers[controllingPlayer].IsDirection(Direction.Up))
			{
				menu.Previous(true);
			}
			else if (input.PlayerControllers[controllingPlayer].IsPressed(Buttons.A))
			{
				menu.Current.Action(menu.Current.Arguments);
			}

			menu.Update();
		}

		public override void Draw(SpriteBatch spriteBatch)
		{
			spriteBatch.Draw(backGround, GameScreen.FullScreenRectangle, Color.White);
			menu.Draw(spriteBatch);
		}
	}
}
