// Stand-in for two Xbox 360 controllers on a machine that has none: two SDL virtual game
// controllers (in the libSDL2 that MonoGame loads), which MonoGame reports through
// GamePad.GetState as PlayerIndex.One and Two, driven each frame from the game window's keyboard.
// Tests set the same pads from code and leave the component out. The key map is in the README.
using System;
using System.Runtime.InteropServices;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace Stubs
{
    public class VirtualPads : GameComponent
    {
        const string Sdl = "libSDL2-2.0.so.0";
        [DllImport(Sdl)] static extern int SDL_JoystickAttachVirtual(int type, int naxes, int nbuttons, int nhats);
        [DllImport(Sdl)] static extern int SDL_JoystickDetachVirtual(int deviceIndex);
        [DllImport(Sdl)] static extern IntPtr SDL_JoystickOpen(int deviceIndex);
        [DllImport(Sdl)] static extern void SDL_JoystickClose(IntPtr joystick);
        [DllImport(Sdl)] static extern int SDL_JoystickInstanceID(IntPtr joystick);
        [DllImport(Sdl)] static extern int SDL_NumJoysticks();
        [DllImport(Sdl)] static extern int SDL_JoystickGetDeviceInstanceID(int deviceIndex);
        [DllImport(Sdl)] static extern int SDL_JoystickSetVirtualAxis(IntPtr joystick, int axis, short value);
        [DllImport(Sdl)] static extern int SDL_JoystickSetVirtualButton(IntPtr joystick, int button, byte value);
        [DllImport(Sdl)] static extern void SDL_JoystickUpdate();

        /// <summary>SDL's button order for a game controller.</summary>
        static readonly Buttons[] buttonOrder =
        {
            Buttons.A, Buttons.B, Buttons.X, Buttons.Y, Buttons.Back, Buttons.BigButton, Buttons.Start,
            Buttons.LeftStick, Buttons.RightStick, Buttons.LeftShoulder, Buttons.RightShoulder,
            Buttons.DPadUp, Buttons.DPadDown, Buttons.DPadLeft, Buttons.DPadRight,
        };

        /// <summary>Per pad: left stick up, left, down, right; right stick likewise; then buttons in buttonOrder; then the key that detaches or attaches the pad.</summary>
        static readonly Keys[][] keyMap =
        {
            new[] { Keys.W, Keys.A, Keys.S, Keys.D, Keys.I, Keys.J, Keys.K, Keys.L,
                    Keys.Z, Keys.X, Keys.C, Keys.V, Keys.Back, Keys.None, Keys.Enter, Keys.None, Keys.None, Keys.Q, Keys.E,
                    Keys.Up, Keys.Down, Keys.Left, Keys.Right, Keys.F9 },
            new[] { Keys.T, Keys.F, Keys.G, Keys.H, Keys.NumPad8, Keys.NumPad4, Keys.NumPad2, Keys.NumPad6,
                    Keys.N, Keys.M, Keys.OemComma, Keys.OemPeriod, Keys.Tab, Keys.None, Keys.RightShift, Keys.None, Keys.None, Keys.R, Keys.Y,
                    Keys.PageUp, Keys.PageDown, Keys.Home, Keys.End, Keys.F10 },
        };

        readonly IntPtr[] pads = new IntPtr[2];
        KeyboardState previous;

        /// <summary>Attaches both pads; make it after the Game's constructor and before Run.</summary>
        public VirtualPads(Game game) : base(game)
        {
            Attach(0);
            Attach(1);
        }

        public bool IsAttached(int pad) { return pads[pad] != IntPtr.Zero; }

        public void Attach(int pad)
        {
            // Type 1 is a game controller: 6 axes, 15 buttons, no hats. Triggers rest at -32768.
            pads[pad] = SDL_JoystickOpen(SDL_JoystickAttachVirtual(1, 6, 15, 0));
            SDL_JoystickSetVirtualAxis(pads[pad], 4, short.MinValue);
            SDL_JoystickSetVirtualAxis(pads[pad], 5, short.MinValue);
            SDL_JoystickUpdate();
        }

        public void Detach(int pad)
        {
            int id = SDL_JoystickInstanceID(pads[pad]);
            SDL_JoystickClose(pads[pad]);
            pads[pad] = IntPtr.Zero;
            for (int i = 0; i < SDL_NumJoysticks(); i++)
            {
                if (SDL_JoystickGetDeviceInstanceID(i) == id)
                {
                    SDL_JoystickDetachVirtual(i);
                }
            }
        }

        public void SetButton(int pad, Buttons button, bool down)
        {
            SDL_JoystickSetVirtualButton(pads[pad], Array.IndexOf(buttonOrder, button), (byte)(down ? 1 : 0));
            SDL_JoystickUpdate();
        }

        /// <summary>A stick's position, each axis from -1 to 1, with Y up as GamePad reports it.</summary>
        public void SetStick(int pad, bool right, Vector2 value)
        {
            int axis = right ? 2 : 0;
            SDL_JoystickSetVirtualAxis(pads[pad], axis, (short)(MathHelper.Clamp(value.X, -1, 1) * short.MaxValue));
            SDL_JoystickSetVirtualAxis(pads[pad], axis + 1, (short)(MathHelper.Clamp(-value.Y, -1, 1) * short.MaxValue));
            SDL_JoystickUpdate();
        }

        public override void Update(GameTime gameTime)
        {
            KeyboardState keys = Keyboard.GetState();
            for (int pad = 0; pad < pads.Length; pad++)
            {
                Keys[] map = keyMap[pad];
                if (keys.IsKeyDown(map[23]) && previous.IsKeyUp(map[23]))
                {
                    if (IsAttached(pad)) Detach(pad); else Attach(pad);
                }
                if (!IsAttached(pad)) continue;
                for (int stick = 0; stick < 2; stick++)
                {
                    Func<int, float> key = k => keys.IsKeyDown(map[stick * 4 + k]) ? 1 : 0;
                    SetStick(pad, stick == 1, new Vector2(key(3) - key(1), key(0) - key(2)));
                }
                for (int b = 0; b < buttonOrder.Length; b++)
                {
                    if (map[8 + b] != Keys.None)
                    {
                        SetButton(pad, buttonOrder[b], keys.IsKeyDown(map[8 + b]));
                    }
                }
            }
            previous = keys;
            base.Update(gameTime);
        }
    }
}
