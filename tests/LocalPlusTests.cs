/*
 * Drives the LocalPlus main window through its named buttons. Each test checks labelStatus, button
 * text and enabled state, and the wrapper's IsStarted and IsValidConnection. Show saves the server
 * settings before it builds the window, so the window reads them. Modal dialogs are answered by
 * UI.WhenShown, whose timer must be started before the click that opens the dialog. That click
 * does not return until the dialog closes.
 */
using System.IO;
using System.Windows.Forms;
using Melsarex;
using melsarex.teamplayer3;
using melsarex.teamplayer3.Settings;
using Xunit;

public class LocalPlusTests
{
    /// <summary>
    /// Opens the main window on the given tab (0 Local, 1 Plus) with the server stored.
    /// </summary>
    static LocalPlus Show(string serverName, int port, int tab)
    {
        ClientProperties properties = new ClientProperties();
        properties.ServerName = serverName;
        properties.Port = port;
        properties.Save();
        // Built after Save, so the stored server name and port are the ones it reads.
        LocalPlus window = new LocalPlus(new SimpleLicense("missing.txt"));
        window.Show();
        UI.Find<TabControl>(window, "tabControl").SelectedIndex = tab;
        return window;
    }

    static string Status(LocalPlus window)
    {
        return UI.Find<Label>(window, "labelStatus").Text;
    }

    [Fact]
    public void TitleMarksATrialLicence()
    {
        string path = Path.GetTempFileName();
        // With OWNER=trial the title gets " - Trial"; with no license file it stays plain.
        File.WriteAllText(path, "OWNER=trial\n");
        using (LocalPlus window = new LocalPlus(new SimpleLicense(path)))
        {
            Assert.Equal("TeamPlayer 3  Local+ - Trial", window.Text);
        }
        using (LocalPlus window = new LocalPlus(new SimpleLicense("missing.txt")))
        {
            Assert.Equal("TeamPlayer 3  Local+", window.Text);
        }
    }

    [Fact]
    public void LocalStartRunsTheSessionUntilStop()
    {
        // Local tab with no server: btnStopStart toggles the session, and panelGlobal is disabled
        // while it runs.
        using (LocalPlus window = Show("", 0, 0))
        {
            UI.Click(window, "btnStopStart");
            Assert.True(TeamShareWrapper.GetInstance().IsStarted);
            Assert.Equal("Stop", UI.Find<Button>(window, "btnStopStart").Text);
            Assert.False(UI.Find<Panel>(window, "panelGlobal").Enabled);
            UI.Click(window, "btnStopStart");
            Assert.False(TeamShareWrapper.GetInstance().IsStarted);
            Assert.True(UI.Find<Panel>(window, "panelGlobal").Enabled);
        }
    }

    [Fact]
    public void ConnectionTestEnablesStartWhenTheServerAnswers()
    {
        using (Server server = new Server())
        using (LocalPlus window = Show("localhost", server.Port, 1))
        {
            // On the Plus tab the first click runs a connection test; "Ready to start" appears
            // once the server answers the handshake.
            UI.Click(window, "btnStartStopClient");
            Assert.True(UI.WaitFor(() => Status(window) == "Ready to start"));
            Assert.True(UI.Find<Button>(window, "btnStartStopClient").Enabled);

            // OK in the network settings may change the server, so it must be tested again.
            UI.WhenShown<ClientSettingsForm>(form => UI.Click(form, "btnOK"));
            // Blocks in the dialog's modal loop until the WhenShown timer clicks OK.
            UI.Click(window, "btnPreferences");
            Assert.Equal("Please test connection", Status(window));
            Assert.False(TeamShareWrapper.GetInstance().IsValidConnection);
        }
    }

    [Fact]
    public void ConnectionTestWithNoServerAsksForAnotherTest()
    {
        // FreePort stops its listener, so nothing answers on this port and the failed test puts
        // the button back to "Test connection".
        using (LocalPlus window = Show("localhost", UI.FreePort(), 1))
        {
            UI.Click(window, "btnStartStopClient");
            Assert.True(UI.WaitFor(() => UI.Find<Button>(window, "btnStartStopClient").Text == "Test connection"));
            Assert.Equal("Please test connection", Status(window));
        }
    }

    [Fact]
    public void TestWithoutServerOpensNetworkSettingsAndCancelStops()
    {
        // With an empty server name the click opens the network settings instead of testing.
        using (LocalPlus window = Show("", 4000, 1))
        {
            int tab = -1;
            UI.WhenShown<ClientSettingsForm>(form =>
            {
                tab = UI.Find<TabControl>(form, "tabControl").SelectedIndex;
                UI.Click(form, "btnCancel");
            });
            UI.Click(window, "btnStartStopClient");
            // The tab was captured inside the callback and is checked only after the modal dialog
            // has closed.
            Assert.Equal(ClientSettingsForm.TAB_NETWORK, tab);
            Assert.Equal("Please test connection", Status(window));
        }
    }

    [Fact]
    public void PasswordSessionStartsAndStopsFromTheWindow()
    {
        using (Server server = new Server("secret"))
        using (LocalPlus window = Show("localhost", server.Port, 1))
        {
            // Armed before the checkbox and the click, so the password is typed whenever the
            // dialog appears.
            UI.WhenShown<PasswordForm>(form =>
            {
                UI.Find<TextBox>(form, "tbPassword").Text = "secret";
                UI.Click(form, "btnOK");
            });
            UI.Find<CheckBox>(window, "cbUsePassword").Checked = true;
            UI.Click(window, "btnStartStopClient");
            Assert.True(UI.WaitFor(() => Status(window) == "Ready to start"));
            // The second click starts the session, which enters the server under the Windows user
            // name.
            UI.Click(window, "btnStartStopClient");
            Assert.True(TeamShareWrapper.GetInstance().IsStarted);
            Assert.True(server.Saw("password accepted"));
            Assert.True(server.Saw(System.Environment.UserName + " entered"));
            // The third click stops it; the server logs the leave and the status returns to "Ready
            // to start".
            UI.Click(window, "btnStartStopClient");
            Assert.True(server.Saw(" left"));
            Assert.Equal("Ready to start", Status(window));
        }
    }
}
