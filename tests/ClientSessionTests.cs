using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using Melsarex.Common;
using melsarex.teamplayer3;
using Xunit;

public class ClientSessionTests
{
    private readonly TeamShareWrapper wrapper = TeamShareWrapper.GetInstance();

    [Fact]
    public void WrongPasswordIsRefused()
    {
        using (Server server = new Server("secret"))
        {
            // The server expects "secret", so "guess" gets a LEAVE event back, and StartClient is
            // expected to return 0 and leave the session stopped.
            Assert.Equal(0, wrapper.StartClient("localhost", server.Port, TeamShareWrapper.TEAMSHARE_WARP_VERTICAL, 0, "guess"));
            Assert.False(wrapper.IsStarted);
            Assert.True(server.Saw("password refused"));
        }
    }

    [Fact]
    public void ServerOfAnotherMajorVersionFailsTheTest()
    {
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        bool tested = false;
        TeamShareWrapper.ConnectionTestHandler handler = delegate { tested = true; };
        wrapper.ConnectionTested += handler;
        // Set to true first, so the final assert shows that the failed test cleared it.
        wrapper.IsValidConnection = true;
        wrapper.TestServerConnection("localhost", ((IPEndPoint)listener.LocalEndpoint).Port);
        using (TcpClient client = listener.AcceptTcpClient())
        {
            BinaryReader reader = new BinaryReader(client.GetStream());
            Assert.Equal((int)EkitEnumerations.NETWORK_PACKET.VERSION, reader.ReadInt32());
            Assert.Equal((int)EkitEnumerations.NETWORK_VERSION.MAJOR, reader.ReadInt32());
            BinaryWriter writer = new BinaryWriter(client.GetStream());
            writer.Write((int)EkitEnumerations.NETWORK_PACKET.ERROR);
            writer.Write((int)EkitEnumerations.NETWORK_ERROR.OLD_VERSION);
            Assert.True(UI.WaitFor(() => tested));
        }
        // Unhooked so the handler doesn't fire for later tests that use the wrapper.
        wrapper.ConnectionTested -= handler;
        listener.Stop();
        Assert.False(wrapper.IsValidConnection);
    }

    static void Xdotool(string arguments)
    {
        // xdotool presses a real mouse button on the X display; waiting for it to exit comes
        // before the server's output is checked.
        Process.Start("xdotool", arguments).WaitForExit();
    }

    [Fact]
    public void PointerMovesAndButtonsReachTheServer()
    {
        using (Server server = new Server())
        using (Form form = new Form())
        {
            form.Show();
            Assert.Equal(1, wrapper.StartClient("localhost", server.Port, TeamShareWrapper.TEAMSHARE_WARP_VERTICAL, 3, ""));
            Assert.True(server.Saw("entered, flags 3"));
            // Point (30,30) of the form's client area, converted to the screen coordinates that
            // the server prints.
            Point inside = form.PointToScreen(new Point(30, 30));
            Cursor.Position = inside;
            Assert.True(server.Saw(string.Format(" at {0},{1}", inside.X, inside.Y)));
            Xdotool("mousedown 1");
            Assert.True(server.Saw("button 1 down"));
            Xdotool("mouseup 1");
            Assert.True(server.Saw("button 1 up"));
            wrapper.StopClient();
            Assert.True(server.Saw(" left"));
        }
    }
}
