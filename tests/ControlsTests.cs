/*
 * Unit tests for the settings controls and stored properties. Buttons are found by name with
 * UI.Find and pressed with PerformClick, and nothing else in the UI is driven. Saved properties
 * are checked by building a fresh properties object after Save. So every test that saves writes
 * the stored settings that later tests read, and that works only because the tests run one at a
 * time.
 */
using System;
using System.Windows.Forms;
using Melsarex;
using Melsarex.Common;
using melsarex.teamplayer3;
using melsarex.teamplayer3.Settings;
using Xunit;

public class ControlsTests
{
    /// <summary>
    /// Subclass only to reach the protected OnKeyPress; Handled set to true means the box swallowed
    /// the key.
    /// </summary>
    class KeyBox : NumericTextBox
    {
        public bool Swallows(char key)
        {
            KeyPressEventArgs e = new KeyPressEventArgs(key);
            OnKeyPress(e);
            return e.Handled;
        }
    }

    [Fact]
    public void NumericTextBoxSwallowsLettersAndPassesDigits()
    {
        KeyBox box = new KeyBox();
        Assert.True(box.Swallows('a'));
        Assert.False(box.Swallows('7'));
    }

    [Fact]
    public void NumericTextBoxReadsEmptyAsZeroAndRejectsMalformedDecimals()
    {
        NumericTextBox box = new NumericTextBox();
        Assert.Equal(0, box.IntValue);
        box.Text = "--1";
        // "--1" is expected to make the getter throw FormatException, while an empty box reads as
        // zero.
        Assert.Throws<FormatException>(() => box.DecimalValue);
    }

    [Fact]
    public void HelpfunctionsButtonsRaiseTheirEventsAndOnlySettingsIsDisabled()
    {
        using (Form form = new Form())
        {
            HelpfunctionsControl control = new HelpfunctionsControl();
            form.Controls.Add(control);
            // Shown so the buttons are visible, which PerformClick needs before it raises Click.
            form.Show();
            string clicked = "";
            control.HelpClicked += delegate { clicked += "help "; };
            control.LicenseClicked += delegate { clicked += "license "; };
            control.SettingsClicked += delegate { clicked += "settings"; };
            UI.Click(control, "btnHelp");
            UI.Click(control, "btnLicense");
            UI.Click(control, "btnPreferences");
            // The concatenated order proves that each event fired once, in click order, and that
            // btnPreferences raises SettingsClicked.
            Assert.Equal("help license settings", clicked);

            // Only the preferences button follows EnableControls(false); help and license must
            // stay enabled.
            control.EnableControls(false);
            Assert.False(UI.Find<Button>(control, "btnPreferences").Enabled);
            Assert.True(UI.Find<Button>(control, "btnHelp").Enabled);
            Assert.True(UI.Find<Button>(control, "btnLicense").Enabled);
        }
    }

    [Fact]
    public void ServerPropertiesSaveAndReadZeroConnectionsAsOne()
    {
        ServerProperties properties = new ServerProperties();
        properties.Port = 5123;
        // A fresh instance is expected to read 0 connections back as 1, while the port 5123 comes
        // back unchanged.
        properties.Connections = 0;
        properties.Save();
        ServerProperties loaded = new ServerProperties();
        Assert.Equal(5123, loaded.Port);
        Assert.Equal(1, loaded.Connections);
    }

    /// <summary>
    /// Opens the settings on stored properties, checks that they are shown, and edits them.
    /// </summary>
    static ClientSettingsForm OpenSettings(string serverName)
    {
        // Values are saved before the form opens on a new ClientProperties, so what the form shows
        // must come from storage.
        ClientProperties properties = new ClientProperties();
        properties.ServerName = serverName;
        properties.Port = 4100;
        properties.ClientFlags = TeamShareWrapper.TEAMSHARE_FLAG_CURSOR_COLOR | TeamShareWrapper.TEAMSHARE_FLAG_CURSOR_TEXT;
        properties.Save();
        // A license file that doesn't exist gives null for every property, as MelsarexTests
        // checks.
        ClientSettingsForm form = new ClientSettingsForm(new ClientProperties(), ClientSettingsForm.TAB_NETWORK, new SimpleLicense("missing.txt"));
        form.Show();
        Assert.Equal(ClientSettingsForm.TAB_NETWORK, UI.Find<TabControl>(form, "tabControl").SelectedIndex);
        Assert.Equal(serverName, UI.Find<TextBox>(form, "tbServerName").Text);
        Assert.Equal("4100", UI.Find<TextBox>(form, "tbPort").Text);
        // The edits come after the shown values are asserted, so OK must store them and Cancel
        // must discard them.
        UI.Find<TextBox>(form, "tbServerName").Text = "other.example";
        UI.Find<TextBox>(form, "tbPort").Text = "4200";
        UI.Find<CheckBox>(form, "cbCursorText").Checked = false;
        return form;
    }

    [Fact]
    public void ClientSettingsSaveOnOk()
    {
        using (ClientSettingsForm form = OpenSettings("server.example"))
        {
            UI.Click(form, "btnOK");
            Assert.Equal(DialogResult.OK, form.DialogResult);
        }
        // Reloaded from storage, not read from the form.
        ClientProperties saved = new ClientProperties();
        Assert.Equal("other.example", saved.ServerName);
        Assert.Equal(4200, saved.Port);
        Assert.Equal(TeamShareWrapper.TEAMSHARE_FLAG_CURSOR_COLOR, saved.ClientFlags);
    }

    [Fact]
    public void ClientSettingsCancelChangesNothing()
    {
        using (ClientSettingsForm form = OpenSettings("server.example"))
        {
            UI.Click(form, "btnCancel");
            Assert.Equal(DialogResult.Cancel, form.DialogResult);
        }
        ClientProperties saved = new ClientProperties();
        Assert.Equal("server.example", saved.ServerName);
        Assert.Equal(4100, saved.Port);
    }

    /// <summary>
    /// Host names and dotted IPv4 are accepted; an empty string and a name with a space and "!" are
    /// refused.
    /// </summary>
    [Theory]
    [InlineData("server.example", true)]
    [InlineData("127.0.0.1", true)]
    [InlineData("", false)]
    [InlineData("bad host!", false)]
    public void IsValidAddressTakesHostNamesAndIpAddresses(string address, bool valid)
    {
        Assert.Equal(valid, ClientSettingsForm.IsValidAddress(address));
    }
}
