// Stand-in for Microsoft.Xna.Framework.GamerServices, which MonoGame does not have. Sign-in and
// the marketplace are not rebuilt: every controller index has a signed-in local gamer, the game
// is always a trial (only a test may mark it bought) and the marketplace never sells. The
// message box is SDL's own, shown off the game thread; its callback runs on the game thread
// from GamerServicesComponent.Update.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;

namespace Microsoft.Xna.Framework.GamerServices
{
    public enum MessageBoxIcon { Warning }

    public class GamerPrivileges
    {
        public bool AllowPurchaseContent { get { return false; } }
        public bool AllowOnlineSessions { get { return true; } }
        public bool AllowTradeContent { get { return true; } }
    }

    public class Gamer
    {
        static readonly SignedInGamerCollection signedInGamers = new SignedInGamerCollection();
        public static SignedInGamerCollection SignedInGamers { get { return signedInGamers; } }

        public string Gamertag { get; protected set; }
    }

    public class SignedInGamer : Gamer
    {
        readonly GamerPrivileges privileges = new GamerPrivileges();

        internal SignedInGamer(PlayerIndex index)
        {
            Gamertag = "Player " + ((int)index + 1);
        }

        public bool IsSignedInToLive { get { return false; } }
        public GamerPrivileges Privileges { get { return privileges; } }
    }

    /// <summary>One signed-in gamer for each controller index, with a stable gamertag.</summary>
    public class SignedInGamerCollection
    {
        readonly SignedInGamer[] gamers = new SignedInGamer[4];

        internal SignedInGamerCollection()
        {
            for (int i = 0; i < gamers.Length; i++)
            {
                gamers[i] = new SignedInGamer((PlayerIndex)i);
            }
        }

        public SignedInGamer this[PlayerIndex index] { get { return gamers[(int)index]; } }
    }

    public static class Guide
    {
        /// <summary>Only a test marks the game bought; nothing in the game or its settings can.</summary>
        internal static bool IsBoughtForTest;

        /// <summary>Shows the box and returns the picked button, or null; a test may replace it.</summary>
        internal static Func<string, string, string[], int, int?> ShowBox = SdlMessageBox.Show;

        static readonly ConcurrentQueue<CompletedResult> finished = new ConcurrentQueue<CompletedResult>();
        static int openBoxes;

        public static bool IsTrialMode { get { return !IsBoughtForTest; } }

        /// <summary>Kept for the caller; the stand-in is a trial whatever it is set to.</summary>
        public static bool SimulateTrialMode { get; set; }

        public static bool IsVisible { get { return openBoxes > 0; } }

        public static void ShowSignIn(int paneCount, bool onlineOnly) { }

        /// <summary>The marketplace never sells.</summary>
        public static void ShowMarketplace(PlayerIndex player) { }

        public static IAsyncResult BeginShowMessageBox(string title, string text, IEnumerable<string> buttons,
            int focusButton, MessageBoxIcon icon, AsyncCallback callback, object state)
        {
            CompletedResult result = new CompletedResult(state, callback);
            string[] labels = new List<string>(buttons).ToArray();
            Interlocked.Increment(ref openBoxes);
            Thread thread = new Thread(() =>
            {
                try { result.Value = ShowBox(title, text, labels, focusButton); }
                catch { result.Value = null; }
                finished.Enqueue(result);
            });
            thread.IsBackground = true;
            thread.Start();
            return result;
        }

        public static int? EndShowMessageBox(IAsyncResult result)
        {
            return (int?)((CompletedResult)result).Value;
        }

        /// <summary>Runs the callbacks of the boxes closed since the last frame, on the game thread.</summary>
        internal static void DeliverFinished()
        {
            CompletedResult result;
            while (finished.TryDequeue(out result))
            {
                Interlocked.Decrement(ref openBoxes);
                result.Complete();
            }
        }
    }

    public class GamerServicesComponent : GameComponent
    {
        public GamerServicesComponent(Game game) : base(game) { }

        public override void Update(GameTime gameTime)
        {
            Guide.DeliverFinished();
            base.Update(gameTime);
        }
    }

    /// <summary>SDL_ShowMessageBox of the libSDL2 that MonoGame loads.</summary>
    static class SdlMessageBox
    {
        [StructLayout(LayoutKind.Sequential)]
        struct ButtonData { public uint Flags; public int ButtonId; public IntPtr Text; }

        [StructLayout(LayoutKind.Sequential)]
        struct BoxData
        {
            public uint Flags; public IntPtr Window; public IntPtr Title; public IntPtr Message;
            public int NumButtons; public IntPtr Buttons; public IntPtr ColorScheme;
        }

        [DllImport("libSDL2-2.0.so.0")]
        static extern int SDL_ShowMessageBox(ref BoxData data, out int buttonId);

        public static int? Show(string title, string text, string[] buttons, int focusButton)
        {
            List<IntPtr> strings = new List<IntPtr>();
            Func<string, IntPtr> utf8 = s => { IntPtr p = Marshal.StringToCoTaskMemUTF8(s); strings.Add(p); return p; };
            int size = Marshal.SizeOf<ButtonData>();
            IntPtr buttonData = Marshal.AllocHGlobal(size * buttons.Length);
            try
            {
                for (int i = 0; i < buttons.Length; i++)
                {
                    // 1 = the return key picks it; 2 = the escape key picks it.
                    uint flags = (uint)(i == focusButton ? 1 : 0) | (uint)(i == buttons.Length - 1 ? 2 : 0);
                    Marshal.StructureToPtr(new ButtonData { Flags = flags, ButtonId = i, Text = utf8(buttons[i]) }, buttonData + i * size, false);
                }
                BoxData data = new BoxData { Flags = 0x20, Title = utf8(title), Message = utf8(text), NumButtons = buttons.Length, Buttons = buttonData };
                int picked;
                if (SDL_ShowMessageBox(ref data, out picked) != 0 || picked < 0)
                {
                    return null;
                }
                return picked;
            }
            finally
            {
                Marshal.FreeHGlobal(buttonData);
                strings.ForEach(Marshal.FreeCoTaskMem);
            }
        }
    }

    /// <summary>An IAsyncResult that is complete when its callback runs.</summary>
    class CompletedResult : IAsyncResult
    {
        readonly AsyncCallback callback;
        readonly ManualResetEvent handle = new ManualResetEvent(false);

        public CompletedResult(object state, AsyncCallback callback)
        {
            AsyncState = state;
            this.callback = callback;
        }

        public object Value;
        public object AsyncState { get; private set; }
        public WaitHandle AsyncWaitHandle { get { return handle; } }
        public bool CompletedSynchronously { get; private set; }
        public bool IsCompleted { get; private set; }

        /// <summary>A result with its value, completed at once with its callback run here.</summary>
        public static IAsyncResult Now(object value, AsyncCallback callback, object state)
        {
            CompletedResult result = new CompletedResult(state, callback) { Value = value };
            result.Complete(true);
            return result;
        }

        /// <summary>Marks it complete and runs the callback on the calling thread.</summary>
        public void Complete(bool synchronously = false)
        {
            CompletedSynchronously = synchronously;
            IsCompleted = true;
            handle.Set();
            if (callback != null)
            {
                callback(this);
            }
        }
    }
}
