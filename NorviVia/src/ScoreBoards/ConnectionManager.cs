/*
 * Keeps one online player-match session going: when none is live it searches for matches, then
 * joins a random one or hosts a new one, and from then on pumps the session each frame. Update
 * must run every frame, since it both drives the session and, after a timed period, disposes it so
 * a new search starts. The session field is only assigned inside asynchronous callbacks, so it
 * stays null until a join or create finishes.
 */
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.GamerServices;
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace NorviVia.ScoreBoards
{
    public class ConnectionManager
    {
        NetworkSession session;
        public NetworkSession CurrentNetworkSession { get { return session; } }

        System.Diagnostics.Stopwatch sessionTime;

        /// <summary>
        /// Blocks a second search while one is running or a session is live; only the timeout
        /// branch in Update clears it.
        /// </summary>
        bool isFinding = false;

        public ConnectionManager()
        {
            sessionTime = new Stopwatch();
        }

        public void Update(NorviVia.Input.InputManager input)
        {
            if (session != null && (!session.IsDisposed))
            {
                session.Update();
            }
            else NewSession(input);

            // Minutes is the TimeSpan's whole-minute component, so this holds once 16 full minutes
            // have passed since the stopwatch started on join or create.
            if (sessionTime.Elapsed.Minutes > 15)
            {
                session.Dispose();
                if (session.IsDisposed)
                {
                    sessionTime.Reset();
                    isFinding = false;
                }
            }
        }

        public void NewSession(NorviVia.Input.InputManager input)
        {
            if (!isFinding)
            {
                List<SignedInGamer> gamers = new List<SignedInGamer>();
                gamers.Add(Gamer.SignedInGamers[input.PlayerControllers[0].PlayerIndex]);

                if (input.PlayerControllers[0].SignedIn)
                {
                    if (!Guide.IsTrialMode && Gamer.SignedInGamers[input.PlayerControllers[0].PlayerIndex].Privileges.AllowOnlineSessions)
                    {
                        isFinding = true;
                        // The callback joins a randomly picked match when any are found, otherwise
                        // it hosts a new one.
                        NetworkSession.BeginFind(NetworkSessionType.PlayerMatch, gamers, null, findResult =>
                        {
                            AvailableNetworkSessionCollection availableSessions = NetworkSession.EndFind(findResult);

                            if (availableSessions.Count > 0)
                            {
                                Random pickARandomOne = new Random();
                                int sessionToJoin = pickARandomOne.Next(availableSessions.Count);

                                AvailableNetworkSession selectedSession = availableSessions[sessionToJoin];
                                NetworkSession.BeginJoin(selectedSession, joinResult =>
                                {
                                    session = NetworkSession.EndJoin(joinResult);
                                    sessionTime.Start();
                                }, null);
                            }
                            else
                            {
                                // Hosts up to 31 players with no private slots; the stopwatch
                                // starts only once the session exists.
                                NetworkSession.BeginCreate(NetworkSessionType.PlayerMatch, gamers, 31, 0, null, createResult =>
                                {
                                    session = NetworkSession.EndCreate(createResult);
                                    sessionTime.Start();
                                }, null);
                            }
                        }, null);
                    }
                }
            }
        }
    }
}
