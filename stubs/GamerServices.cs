// STAND-IN for XNA's Microsoft.Xna.Framework.GamerServices (Xbox LIVE sign-in, profiles,
// marketplace and trial), which MonoGame does not have. A plain stand-in with only the members
// the game calls: nobody is signed in at start; ShowSignIn signs in one local profile on
// PlayerIndex.One (gamertag from BIBZ_GAMERTAG, else the login name); the guide is never shown;
// the game is in trial (unpaid) and the marketplace buys nothing.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Microsoft.Xna.Framework.GamerServices
{
    public class GamerServicesComponent : GameComponent
    {
        public GamerServicesComponent(Game game) : base(game) { }
    }

    public static class Guide
    {
        public static bool IsVisible { get { return false; } }

        /// <summary>True, as a store answers for a game not bought. Only a test's own call sets it.</summary>
        public static bool SimulateTrialMode { get; set; } = true;

        public static bool IsTrialMode { get { return SimulateTrialMode; } }

        public static void ShowSignIn(int paneCount, bool onlineOnly)
        {
            if (Gamer.SignedInGamers[PlayerIndex.One] != null)
                return;
            string tag = Environment.GetEnvironmentVariable("BIBZ_GAMERTAG");
            SignedInGamer gamer = new SignedInGamer(string.IsNullOrEmpty(tag) ? Environment.UserName : tag, PlayerIndex.One);
            Gamer.SignedInGamers.gamers.Add(gamer);
            SignedInGamer.OnSignedIn(gamer);
        }

        /// <summary>Buys nothing: the game stays in trial.</summary>
        public static void ShowMarketplace(PlayerIndex player) { }
    }

    public abstract class Gamer
    {
        public static SignedInGamerCollection SignedInGamers { get; } = new SignedInGamerCollection();
        public string Gamertag { get; protected set; }
    }

    public class SignedInGamerCollection : IEnumerable<SignedInGamer>
    {
        internal readonly List<SignedInGamer> gamers = new List<SignedInGamer>();

        public SignedInGamer this[PlayerIndex index]
        {
            get { return gamers.Find(g => g.PlayerIndex == index); }
        }

        public IEnumerator<SignedInGamer> GetEnumerator() { return gamers.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class GamerPrivileges
    {
        public bool AllowPurchaseContent { get { return true; } }
    }

    public class SignedInGamer : Gamer
    {
        public static event EventHandler<SignedInEventArgs> SignedIn;
        public static event EventHandler<SignedOutEventArgs> SignedOut;

        public PlayerIndex PlayerIndex { get; private set; }
        public GamerPrivileges Privileges { get; } = new GamerPrivileges();

        internal SignedInGamer(string gamertag, PlayerIndex index)
        {
            Gamertag = gamertag;
            PlayerIndex = index;
        }

        internal static void OnSignedIn(SignedInGamer gamer)
        {
            if (SignedIn != null)
                SignedIn(null, new SignedInEventArgs(gamer));
        }
    }

    public class SignedInEventArgs : EventArgs
    {
        public SignedInGamer Gamer { get; private set; }
        public SignedInEventArgs(SignedInGamer gamer) { Gamer = gamer; }
    }

    public class SignedOutEventArgs : EventArgs
    {
        public SignedInGamer Gamer { get; private set; }
        public SignedOutEventArgs(SignedInGamer gamer) { Gamer = gamer; }
    }

    public class GamerProfile
    {
        public string Gamertag { get; set; }
    }
}
