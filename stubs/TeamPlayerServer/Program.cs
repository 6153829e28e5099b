// Stand-in for the TeamPlayer server that the Plus tab connects to, which can't be had here.
// A small working replacement: it listens on loopback, answers the client's handshake, keeps a
// TeamShareUser for each client, and prints one line for each thing it receives.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Melsarex;
using Melsarex.Common;
using PACKET = Melsarex.Common.EkitEnumerations.NETWORK_PACKET;

namespace melsarex.teamplayerserver
{
    static class Program
    {
        // Null when the server takes every client.
        static string password;

        static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: TeamPlayerServer PORT [PASSWORD]");
                return 2;
            }
            password = args.Length > 1 ? args[1] : null;
            TcpListener listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
            listener.Start();
            Console.WriteLine("listening on port " + args[0]);
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                Thread serve = new Thread(() => Serve(client));
                serve.IsBackground = true;
                serve.Start();
            }
        }

        static void Serve(TcpClient client)
        {
            string name = client.Client.RemoteEndPoint.ToString();
            TeamShareUser user = new TeamShareUser();
            using (client)
            {
                try
                {
                    BinaryReader reader = new BinaryReader(client.GetStream());
                    BinaryWriter writer = new BinaryWriter(client.GetStream());
                    while (Handle(reader, writer, user, name))
                    {
                    }
                }
                catch (IOException)
                {
                    Console.WriteLine("{0}: connection lost", name);
                }
            }
        }

        /// <summary>
        /// Reads one packet and answers it. False when the client's session is over.
        /// </summary>
        static bool Handle(BinaryReader reader, BinaryWriter writer, TeamShareUser user, string name)
        {
            PACKET packet = (PACKET)reader.ReadInt32();
            switch (packet)
            {
                case PACKET.VERSION:
                    int major = reader.ReadInt32();
                    Console.WriteLine("{0}: version {1}.{2}", name, major, reader.ReadInt32());
                    if (major == (int)EkitEnumerations.NETWORK_VERSION.MAJOR)
                    {
                        writer.Write((int)PACKET.REPLY);
                        return true;
                    }
                    writer.Write((int)PACKET.ERROR);
                    writer.Write((int)EkitEnumerations.NETWORK_ERROR.OLD_VERSION);
                    return false;
                case PACKET.AUTH:
                    bool withPassword = reader.ReadInt32() == (int)EkitEnumerations.NETWORK_AUTHORIZATION.HANDSHAKE_PASSWORD;
                    string given = withPassword ? reader.ReadString() : null;
                    if (password == null || given == password)
                    {
                        Console.WriteLine("{0}: password accepted", name);
                        writer.Write((int)PACKET.REPLY);
                        return true;
                    }
                    Console.WriteLine("{0}: password refused", name);
                    writer.Write((int)PACKET.EVENT);
                    writer.Write((int)EkitEnumerations.NETWORK_EVENT.LEAVE);
                    return false;
                case PACKET.SCREEN_DIMENSIONS:
                    int width = reader.ReadInt32(), height = reader.ReadInt32();
                    Console.WriteLine("{0}: screen {1}x{2}, warp {3}", name, width, height, (TEAMSHARE_WARP_TYPE)reader.ReadInt32());
                    return true;
                case PACKET.USER_ENTER:
                    int flags = reader.ReadInt32();
                    user.Label = reader.ReadString();
                    Console.WriteLine("{0}: {1} entered, flags {2}", name, user.Label, flags);
                    return true;
                case PACKET.USER_MOUSE_MOTION_ABS:
                    user.X = reader.ReadInt32();
                    user.Y = reader.ReadInt32();
                    Console.WriteLine("{0}: {1} at {2},{3}", name, user.Label, user.X, user.Y);
                    return true;
                case PACKET.USER_MOUSE_BUTTON:
                    int state = reader.ReadInt32();
                    // Button n's down bit is 1 << 2(n-1), and its up bit the one above.
                    for (int button = 1; button <= 5; button++)
                    {
                        int down = (int)BUTTON_STATE.TEAMSHARE_BUTTON_1_DN << 2 * (button - 1);
                        if ((state & down) != 0 && user.SetButtonStatus(button, TeamShareUser.ButtonStatus.DOWN))
                        {
                            Console.WriteLine("{0}: {1} button {2} down", name, user.Label, button);
                        }
                        if ((state & down << 1) != 0 && user.SetButtonStatus(button, TeamShareUser.ButtonStatus.UP))
                        {
                            Console.WriteLine("{0}: {1} button {2} up", name, user.Label, button);
                        }
                    }
                    return true;
                case PACKET.USER_LEAVE:
                    user.DidLeftServer = true;
                    Console.WriteLine("{0}: {1} left", name, user.Label);
                    return false;
                default:
                    Console.WriteLine("{0}: packet {1} not served", name, packet);
                    return false;
            }
        }
    }
}
