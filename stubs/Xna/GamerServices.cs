// Stand-in for XNA's Microsoft.Xna.Framework.GamerServices (the Xbox LIVE guide, gamer profiles and
// marketplace), which MonoGame does not have. No LIVE service exists here: no player is signed in,
// the game runs as a trial, the marketplace sells nothing, and message boxes go to the console.
// Only the members the Comet game calls.
using System;
using System.Collections.Generic;
using System.Threading;

namespace Microsoft.Xna.Framework.GamerServices
{
    public enum MessageBoxIcon { None, Error, Warning, Alert }

    public class GuideAlreadyVisibleException : Exception
    {
        public GuideAlreadyVisibleException(string message) : base(message) { }
    }

    public static partial class Guide
    {
        /// <summary>As in XNA: the trial is simulated until a test turns it off itself.</summary>
        public static bool SimulateTrialMode { get; set; } = true;

        /// <summary>No licence can be bought or checked here, so the game is a trial.</summary>
        public static bool IsTrialMode => SimulateTrialMode;

        /// <summary>The guide draws nothing over the game here; its boxes are written to the console.</summary>
        public static bool IsVisible => false;

        /// <summary>The marketplace is not reachable: nothing is sold, the trial stays.</summary>
        public static void ShowMarketplace(PlayerIndex player)
        {
            Console.WriteLine("[Guide] Marketplace for {0}: not available here, the game stays a trial.", player);
        }

        public static IAsyncResult BeginShowMessageBox(string title, string text, IEnumerable<string> buttons,
            int focusButton, MessageBoxIcon icon, AsyncCallback callback, object state)
        {
            Console.WriteLine("[Guide] {0}: {1} [{2}]", title, text, string.Join(" | ", buttons));
            var result = new MessageBoxResult(state, focusButton);
            callback?.Invoke(result);
            return result;
        }

        /// <summary>A box shown on the console is answered at once with its focused button.</summary>
        private sealed class MessageBoxResult : IAsyncResult
        {
            public MessageBoxResult(object state, int button) { AsyncState = state; Button = button; }
            public int? Button { get; }
            public object AsyncState { get; }
            public WaitHandle AsyncWaitHandle { get; } = new ManualResetEvent(true);
            public bool CompletedSynchronously => true;
            public bool IsCompleted => true;
        }
    }

    public abstract class Gamer
    {
        public string Gamertag { get; protected set; }

        /// <summary>The profiles signed in on this machine's pads: none, as there is no LIVE here.</summary>
        public static SignedInGamerCollection SignedInGamers { get; } = new SignedInGamerCollection();
    }

    public class SignedInGamer : Gamer
    {
        public PlayerIndex PlayerIndex { get; private set; }
        public bool IsSignedInToLive { get; private set; }

        public static event EventHandler<SignedInEventArgs> SignedIn;
        public static event EventHandler<SignedOutEventArgs> SignedOut;
    }

    public class SignedInGamerCollection
    {
        private readonly List<SignedInGamer> gamers = new List<SignedInGamer>();

        /// <summary>The gamer signed in on that pad, or null.</summary>
        public SignedInGamer this[PlayerIndex index] => gamers.Find(g => g.PlayerIndex == index);
    }

    public class SignedInEventArgs : EventArgs
    {
        public SignedInGamer Gamer { get; }
    }

    public class SignedOutEventArgs : EventArgs
    {
        public SignedInGamer Gamer { get; }
    }

    /// <summary>In XNA it pumps the guide each frame; here there is no guide to pump.</summary>
    public class GamerServicesComponent : GameComponent
    {
        public GamerServicesComponent(Game game) : base(game) { }
    }
}
