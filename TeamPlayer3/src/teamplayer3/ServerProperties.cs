/*
 * Loads the port, connection count and flags from application settings when constructed, and
 * writes them back and persists them in Save.
 */
namespace melsarex.teamplayer3
{
    public class ServerProperties
    {
        public int Port { get; set; }
        public int Connections { get; set; }
        public int ServerFlags { get; set; }

        public ServerProperties()
        {
            Port = Properties.Settings.Default.Port_number;
            Connections = Properties.Settings.Default.Connections;
            ServerFlags = Properties.Settings.Default.Server_flags;

            // A stored count of zero becomes one, so an unset value yields a single connection.
            if (Connections == 0)
            {
                Connections = 1;
            }
        }
        public void Save()
        {
            Properties.Settings.Default.Port_number = Port;
            Properties.Settings.Default.Server_flags = ServerFlags;
            Properties.Settings.Default.Connections = Connections;
            // Without this call the assigned settings last only for the running session.
            Properties.Settings.Default.Save();
        }
    }
}
