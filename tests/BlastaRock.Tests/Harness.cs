using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using BlastaRock;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using NorviVia.Core;
using Stubs;

namespace BlastaRock.Tests
{
    /// <summary>
    /// The game as Program.Main joins it, with the controller stand-in's pads set from code:
    /// one Game1 at a time, run frame by frame on the test's thread.
    /// </summary>
    public sealed class Harness : IDisposable
    {
        public readonly Game1 Game;
        public readonly VirtualPads Pads;
        public readonly string SaveFolder;

        public Harness(string saveFolder = null)
        {
            SaveFolder = saveFolder ?? Directory.CreateTempSubdirectory("blastarock").FullName;
            Environment.SetEnvironmentVariable("XNA_STORAGE_ROOT", SaveFolder);
            Game = new Game1();
            Pads = new VirtualPads(Game);
            Game.IsFixedTimeStep = false;
            Game.RunOneFrame();
        }

        /// <summary>Runs frames as Game.Run's loop does: SDL's events (pads added or removed), then a tick.</summary>
        public void Frames(int count)
        {
            object platform = typeof(Microsoft.Xna.Framework.Game).GetField("Platform", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Game);
            MethodInfo pumpEvents = platform.GetType().GetMethod("SdlRunLoop", BindingFlags.Instance | BindingFlags.NonPublic);
            for (int i = 0; i < count; i++)
            {
                pumpEvents.Invoke(platform, null);
                Game.Tick();
            }
        }

        /// <summary>Holds a button for two frames, then lets it go for two.</summary>
        public void Press(Buttons button, int pad = 0)
        {
            Pads.SetButton(pad, button, true);
            Frames(2);
            Pads.SetButton(pad, button, false);
            Frames(2);
        }

        /// <summary>From a new game to the main menu: skip the intro screens, then join with [START].</summary>
        public void ToMainMenu()
        {
            for (int i = 0; i < 100 && Field<object>(Game, "intro") != null; i++) Press(Buttons.Start);
            Frames(5);
        }

        /// <summary>Moves the menu selection down (or up, when negative) that many items, then presses [A].</summary>
        public void Pick(int moves)
        {
            for (int i = 0; i < Math.Abs(moves); i++) Nudge(new Vector2(0, -Math.Sign(moves)));
            Press(Buttons.A);
        }

        /// <summary>Tilts player one's left stick for two frames, then lets it go for two.</summary>
        public void Nudge(Vector2 direction)
        {
            Pads.SetStick(0, false, direction);
            Frames(2);
            Pads.SetStick(0, false, Vector2.Zero);
            Frames(2);
        }

        /// <summary>The names of the actions of the items of the menu screen on top.</summary>
        public List<string> MenuActions()
        {
            var names = new List<string>();
            foreach (NorviVia.Menus.MenuItem item in Field<System.Collections.IEnumerable>(Field<object>(Top, "menu"), "items"))
                names.Add(item.Action.Method.Name);
            return names;
        }

        public ScreenManager ScreenManager { get { return Field<ScreenManager>(Game, "screenManager"); } }

        /// <summary>Back to a fresh main menu, without the trial notice.</summary>
        public void MainMenu()
        {
            ScreenManager.ShowMenu(new[] { "NoTrial" });
            Frames(2);
        }

        public List<GameScreen> Screens { get { return Field<List<GameScreen>>(ScreenManager, "activeScreens"); } }
        public GameScreen Top { get { return Screens[Screens.Count - 1]; } }
        public Players.Player Player(int i) { return Game.Players.Players[i]; }

        public static T Field<T>(object target, string name) { return (T)FindField(target, name).GetValue(target); }

        public static void SetField(object target, string name, object value) { FindField(target, name).SetValue(target, value); }

        static FieldInfo FindField(object target, string name)
        {
            for (Type type = target.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (field != null) return field;
            }
            throw new MissingFieldException(target.GetType().Name, name);
        }

        public void Dispose()
        {
            Game.Dispose();
        }
    }
}
