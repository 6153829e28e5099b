namespace melsarex.teamplayer3
{
    /// <summary>
    /// Loads from the application settings when constructed; Save writes back and persists them.
    /// The password is held in memory only.
    /// </summary>
    public class ClientProperties
    {
        public string ServerName { get; set; }
        public int Port { get; set; }
        public int ClientFlags { get; set; }
        public string Password { get; set; }

        public ClientProperties()
        {
            ServerName = Properties.Settings.Default.Server_name;
            Port = Properties.Settings.Default.Port_number;
            ClientFlags = Properties.Settings.Default.Client_flags;
            Password = "";
        }
        public void Save()
        {
            Properties.Settings.Default.Server_name = ServerName;
            Properties.Settings.Default.Port_number = Port;
            Properties.Settings.Default.Client_flags = ClientFlags;
            Properties.Settings.Default.Save();
        }
    }
}
