/*
 * Drives both kinds of session from one eagerly created instance. A Local session hands maxUsers
 * and the flags to CursorEngine. A client session connects within 3 seconds and sends a version
 * packet and then an authorization packet, each answered by a REPLY Int32. It then sends the
 * screen size, flags and user name, and a background thread polls the mouse until StopClient
 * clears IsStarted. Every packet is an Int32 identifier followed by Int32 fields, written through
 * one shared BinaryWriter.
 */
using System;
using System.Drawing;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using Melsarex;
using Melsarex.Common;
using PACKET = Melsarex.Common.EkitEnumerations.NETWORK_PACKET;

namespace melsarex.teamplayer3
{
    /// <summary>
    /// Runs the sessions of both tabs: the Local session through the cursor engine, and the Plus
    /// client session over TCP with a server. One shared instance, and one session at a time.
    /// </summary>
    public class TeamShareWrapper
    {
        // Bits of the client flags.
        public const int TEAMSHARE_FLAG_NONE = 0;
        public const int TEAMSHARE_FLAG_CURSOR_COLOR = 1;
        public const int TEAMSHARE_FLAG_CURSOR_TEXT = 2;
        public const TEAMSHARE_WARP_TYPE TEAMSHARE_WARP_VERTICAL = TEAMSHARE_WARP_TYPE.TEAMSHARE_WARP_VERTICAL;

        /// <summary>
        /// In milliseconds. It serves both as the connect wait and as the socket's receive timeout.
        /// </summary>
        private const int TIMEOUT = 3000;
        private const int POINTER_INTERVAL = 50;
        // Indexed by TeamShareUser's button numbers: left 1, right 2, middle 3.
        private static readonly MouseButtons[] BUTTONS = { MouseButtons.None, MouseButtons.Left, MouseButtons.Right, MouseButtons.Middle };

        public delegate void ConnectionTestHandler(object sender, EventArgs e);
        public event ConnectionTestHandler ConnectionTested;

        private static readonly TeamShareWrapper instance = new TeamShareWrapper();
        /// <summary>
        /// This stays 0 until SetMaxUsers is called; StartStandalone passes it on as is.
        /// </summary>
        private int maxUsers;
        private TcpClient client;
        /// <summary>
        /// Send, SendAuthorization and the pointer thread all write through this, so StartClient
        /// assigns it before any of them run.
        /// </summary>
        private BinaryWriter writer;
        private Thread pointerThread;

        public bool IsValidConnection { get; set; }
        public bool IsStarted { get; private set; }

        public static TeamShareWrapper GetInstance()
        {
            return instance;
        }

        public void SetMaxUsers(int users)
        {
            maxUsers = users;
        }

        /// <summary>
        /// Returns at once. ConnectionTested is raised from the testing thread, with the result in
        /// IsValidConnection.
        /// </summary>
        public void TestServerConnection(string server, int port)
        {
            // The test runs on its own background thread so the caller isn't blocked for the
            // connect limit plus the reply wait. Handlers of ConnectionTested run on this thread,
            // not the UI thread.
            Thread test = new Thread(delegate()
            {
                TcpClient tcp = null;
                try
                {
                    tcp = Connect(server, port);
                    IsValidConnection = SendVersion(new BinaryWriter(tcp.GetStream()), new BinaryReader(tcp.GetStream()));
                }
                catch (Exception)
                {
                    IsValidConnection = false;
                }
                if (tcp != null) tcp.Close();
                // The socket is closed and IsValidConnection is set before the event is raised, so
                // handlers see the final result.
                if (ConnectionTested != null) ConnectionTested(this, EventArgs.Empty);
            });
            test.IsBackground = true;
            test.Start();
        }

        /// <summary>
        /// Returns 1 when the server took the version and the password, 0 otherwise.
        /// </summary>
        public int StartClient(string server, int port, TEAMSHARE_WARP_TYPE warp, int flags, string password)
        {
            try
            {
                client = Connect(server, port);
                writer = new BinaryWriter(client.GetStream());
                BinaryReader reader = new BinaryReader(client.GetStream());
                // SendAuthorization writes through the writer field, so that field must be
                // assigned above first. The && skips authorization when the version reply isn't
                // REPLY.
                if (SendVersion(writer, reader) && SendAuthorization(reader, password))
                {
                    Rectangle screen = Screen.PrimaryScreen.Bounds;
                    Send(PACKET.SCREEN_DIMENSIONS, screen.Width, screen.Height, (int)warp);
                    Send(PACKET.USER_ENTER, flags);
                    // BinaryWriter writes the name as a length-prefixed string, after the
                    // USER_ENTER packet.
                    writer.Write(Environment.UserName);
                    // IsStarted must be true before the thread starts, because SendPointer checks
                    // it first and would otherwise exit at once.
                    IsStarted = true;
                    pointerThread = new Thread(SendPointer);
                    pointerThread.IsBackground = true;
                    pointerThread.Start();
                    return 1;
                }
            }
            catch (Exception)
            {
            }
            // This is reached on a rejected version or password as well as on an exception, and
            // IsStarted is not set.
            if (client != null) client.Close();
            return 0;
        }

        public void StopClient()
        {
            IsStarted = false;
            // Waiting until the pointer thread sees IsStarted false keeps its packets from
            // interleaving with USER_LEAVE on the same writer. The wait can last up to one 50 ms
            // sleep.
            pointerThread.Join();
            try
            {
                Send(PACKET.USER_LEAVE);
            }
            catch (IOException)
            {
                // The server has gone already.
            }
            client.Close();
        }

        public void StartStandalone(int flags)
        {
            CursorEngine.Start(maxUsers, flags);
            IsStarted = true;
        }

        public void StopStandalone()
        {
            CursorEngine.Stop();
            IsStarted = false;
        }

        private static TcpClient Connect(string server, int port)
        {
            TcpClient tcp = new TcpClient();
            IAsyncResult connecting = tcp.BeginConnect(server, port, null, null);
            // BeginConnect has no timeout of its own, so waiting on its handle bounds the connect
            // at 3000 ms. A refused connection surfaces as an exception from EndConnect.
            if (!connecting.AsyncWaitHandle.WaitOne(TIMEOUT))
            {
                tcp.Close();
                throw new TimeoutException("No answer from " + server);
            }
            tcp.EndConnect(connecting);
            // NoDelay sends each small packet at once instead of batching it. ReceiveTimeout makes
            // ReadInt32 fail with an IOException if the server stays silent for 3 s.
            tcp.NoDelay = true;
            tcp.ReceiveTimeout = TIMEOUT;
            return tcp;
        }

        private static bool SendVersion(BinaryWriter writer, BinaryReader reader)
        {
            // This writes 12 bytes: the VERSION identifier, then the major and minor numbers, each
            // as a little-endian Int32.
            writer.Write((int)PACKET.VERSION);
            writer.Write((int)EkitEnumerations.NETWORK_VERSION.MAJOR);
            writer.Write((int)EkitEnumerations.NETWORK_VERSION.MINOR);
            return reader.ReadInt32() == (int)PACKET.REPLY;
        }

        private bool SendAuthorization(BinaryReader reader, string password)
        {
            // A null or empty password picks the simple handshake and sends no password string.
            if (String.IsNullOrEmpty(password))
            {
                Send(PACKET.AUTH, (int)EkitEnumerations.NETWORK_AUTHORIZATION.HANDSHAKE_SIMPLE);
            }
            else
            {
                Send(PACKET.AUTH, (int)EkitEnumerations.NETWORK_AUTHORIZATION.HANDSHAKE_PASSWORD);
                writer.Write(password);
            }
            return reader.ReadInt32() == (int)PACKET.REPLY;
        }

        /// <summary>
        /// For example, Send(SCREEN_DIMENSIONS, 1920, 1080, warp) writes four Int32 values, 16
        /// bytes in all.
        /// </summary>
        private void Send(PACKET packet, params int[] fields)
        {
            writer.Write((int)packet);
            foreach (int field in fields)
            {
                writer.Write(field);
            }
        }

        /// <summary>
        /// Until StopClient, sends where the local pointer moved to and which buttons went down or up.
        /// </summary>
        private void SendPointer()
        {
            TeamShareUser user = new TeamShareUser();
            try
            {
                while (IsStarted)
                {
                    Point position = Control.MousePosition;
                    // Motion is sent only when the position differs from the last one sent, so a
                    // still mouse sends nothing.
                    if (position.X != user.X || position.Y != user.Y)
                    {
                        user.X = position.X;
                        user.Y = position.Y;
                        Send(PACKET.USER_MOUSE_MOTION_ABS, user.X, user.Y);
                    }
                    MouseButtons pressed = Control.MouseButtons;
                    // Index 0 is None, so the loop covers buttons 1 to 3.
                    for (int button = 1; button < BUTTONS.Length; button++)
                    {
                        bool down = (pressed & BUTTONS[button]) != 0;
                        if (user.SetButtonStatus(button, down ? TeamShareUser.ButtonStatus.DOWN : TeamShareUser.ButtonStatus.UP))
                        {
                            // Each button's two bits lie two places above the previous button's.
                            BUTTON_STATE state = down ? BUTTON_STATE.TEAMSHARE_BUTTON_1_DN : BUTTON_STATE.TEAMSHARE_BUTTON_1_UP;
                            // The shift is 0 for button 1, 2 for button 2 and 4 for button 3.
                            Send(PACKET.USER_MOUSE_BUTTON, (int)state << 2 * (button - 1));
                        }
                    }
                    // At 50 ms per pass, the mouse is polled about 20 times a second.
                    Thread.Sleep(POINTER_INTERVAL);
                }
            }
            catch (IOException)
            {
                // The server closed the connection; StopClient still ends the session.
            }
        }
    }
}
