// Stand-in for Microsoft.Xna.Framework.Net, which MonoGame does not have: sessions inside one
// process, with no sockets and no addresses. A session that one caller creates is found only by
// a search for the session type it was created with, and joined by another; the gamers of the
// other machines in it are each one's RemoteGamers, and SendData hands the packet to each of them.
// PacketWriter and PacketReader really write and read their values.
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework.GamerServices;

namespace Microsoft.Xna.Framework.Net
{
    public enum NetworkSessionType { SystemLink, PlayerMatch }

    public enum SendDataOptions { None }

    public class PacketWriter : BinaryWriter
    {
        public PacketWriter() : base(new MemoryStream()) { }

        internal byte[] TakeData()
        {
            MemoryStream stream = (MemoryStream)BaseStream;
            byte[] data = stream.ToArray();
            stream.SetLength(0);
            return data;
        }
    }

    public class PacketReader : BinaryReader
    {
        public PacketReader() : base(new MemoryStream()) { }

        internal void Fill(byte[] data)
        {
            MemoryStream stream = (MemoryStream)BaseStream;
            stream.SetLength(0);
            stream.Write(data, 0, data.Length);
            stream.Position = 0;
        }
    }

    public class NetworkGamer : Gamer
    {
        internal NetworkGamer(string gamertag)
        {
            Gamertag = gamertag;
        }

        public virtual bool IsLocal { get { return false; } }
    }

    public class LocalNetworkGamer : NetworkGamer
    {
        readonly Queue<KeyValuePair<NetworkGamer, byte[]>> inbox = new Queue<KeyValuePair<NetworkGamer, byte[]>>();
        internal readonly NetworkSession Session;

        internal LocalNetworkGamer(NetworkSession session, string gamertag) : base(gamertag)
        {
            Session = session;
        }

        public override bool IsLocal { get { return true; } }

        public bool IsDataAvailable { get { return inbox.Count > 0; } }

        public void SendData(PacketWriter data, SendDataOptions options)
        {
            byte[] packet = data.TakeData();
            foreach (LocalNetworkGamer receiver in Session.OtherMachinesGamers())
            {
                // The sender handed out is a new NetworkGamer with the same gamertag, not the
                // gamer object listed in RemoteGamers as in XNA.
                receiver.inbox.Enqueue(new KeyValuePair<NetworkGamer, byte[]>(new NetworkGamer(Gamertag), packet));
            }
        }

        public int ReceiveData(PacketReader data, out NetworkGamer sender)
        {
            KeyValuePair<NetworkGamer, byte[]> packet = inbox.Dequeue();
            data.Fill(packet.Value);
            sender = packet.Key;
            return packet.Value.Length;
        }
    }

    public class AvailableNetworkSession
    {
        internal readonly List<NetworkSession> Machines;
        internal readonly IEnumerable<SignedInGamer> LocalGamers;

        internal AvailableNetworkSession(List<NetworkSession> machines, IEnumerable<SignedInGamer> localGamers)
        {
            Machines = machines;
            LocalGamers = localGamers;
        }
    }

    public class AvailableNetworkSessionCollection : List<AvailableNetworkSession> { }

    public sealed class NetworkSession : IDisposable
    {
        /// <summary>The open sessions of this process, each the list of machines in it and its type.</summary>
        static readonly Dictionary<List<NetworkSession>, NetworkSessionType> openSessions = new Dictionary<List<NetworkSession>, NetworkSessionType>();

        readonly List<NetworkSession> machines;
        readonly List<LocalNetworkGamer> localGamers = new List<LocalNetworkGamer>();

        NetworkSession(List<NetworkSession> machines, IEnumerable<SignedInGamer> gamers)
        {
            this.machines = machines;
            foreach (SignedInGamer gamer in gamers)
            {
                localGamers.Add(new LocalNetworkGamer(this, gamer.Gamertag));
            }
            machines.Add(this);
        }

        public bool IsDisposed { get; private set; }
        public IList<LocalNetworkGamer> LocalGamers { get { return localGamers; } }

        public IList<NetworkGamer> RemoteGamers
        {
            get { return OtherMachinesGamers().ConvertAll(g => (NetworkGamer)g); }
        }

        internal List<LocalNetworkGamer> OtherMachinesGamers()
        {
            List<LocalNetworkGamer> others = new List<LocalNetworkGamer>();
            foreach (NetworkSession machine in machines)
            {
                if (machine != this)
                {
                    others.AddRange(machine.localGamers);
                }
            }
            return others;
        }

        /// <summary>
        /// searchProperties is ignored in this stub, unlike XNA, which matches sessions on their
        /// properties.
        /// </summary>
        public static IAsyncResult BeginFind(NetworkSessionType sessionType, IEnumerable<SignedInGamer> localGamers,
            object searchProperties, AsyncCallback callback, object state)
        {
            AvailableNetworkSessionCollection found = new AvailableNetworkSessionCollection();
            lock (openSessions)
            {
                foreach (KeyValuePair<List<NetworkSession>, NetworkSessionType> open in openSessions)
                {
                    if (open.Value == sessionType)
                    {
                        found.Add(new AvailableNetworkSession(open.Key, localGamers));
                    }
                }
            }
            return CompletedResult.Now(found, callback, state);
        }

        public static AvailableNetworkSessionCollection EndFind(IAsyncResult result)
        {
            return (AvailableNetworkSessionCollection)((CompletedResult)result).Value;
        }

        public static IAsyncResult BeginJoin(AvailableNetworkSession availableSession, AsyncCallback callback, object state)
        {
            lock (openSessions)
            {
                return CompletedResult.Now(new NetworkSession(availableSession.Machines, availableSession.LocalGamers), callback, state);
            }
        }

        public static NetworkSession EndJoin(IAsyncResult result)
        {
            return (NetworkSession)((CompletedResult)result).Value;
        }

        /// <summary>
        /// maxGamers, privateGamerSlots and sessionProperties are ignored here, so any number may
        /// join; XNA turns a join away once a session holds maxGamers.
        /// </summary>
        public static IAsyncResult BeginCreate(NetworkSessionType sessionType, IEnumerable<SignedInGamer> localGamers,
            int maxGamers, int privateGamerSlots, object sessionProperties, AsyncCallback callback, object state)
        {
            lock (openSessions)
            {
                List<NetworkSession> machines = new List<NetworkSession>();
                openSessions.Add(machines, sessionType);
                return CompletedResult.Now(new NetworkSession(machines, localGamers), callback, state);
            }
        }

        public static NetworkSession EndCreate(IAsyncResult result)
        {
            return (NetworkSession)((CompletedResult)result).Value;
        }

        /// <summary>Packets are handed over as they are sent, so there is nothing to pump.</summary>
        public void Update() { }

        public void Dispose()
        {
            lock (openSessions)
            {
                machines.Remove(this);
                if (machines.Count == 0)
                {
                    openSessions.Remove(machines);
                }
            }
            IsDisposed = true;
        }
    }
}
