/*
 * A dialog that edits a ClientProperties object the caller still holds. The constructor copies the
 * server, port and flag bits into the controls and opens the requested tab. Only btnOK_Click
 * copies them back and persists them, so Cancel leaves the object as it was.
 */
using System;
using System.Windows.Forms;
using Melsarex;

namespace melsarex.teamplayer3.Settings
{
    /// <summary>
    /// Edits the client properties: the server and port on the Network tab, the cursor flags on
    /// the Preferences tab. Only OK changes and saves them.
    /// </summary>
    public class ClientSettingsForm : Form
    {
        public const int TAB_NETWORK = 0;
        public const int TAB_PREFERENCES = 1;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.TabPage tabPageNetwork;
        private System.Windows.Forms.TabPage tabPagePreferences;
        private System.Windows.Forms.Label labelServerName;
        private System.Windows.Forms.TextBox tbServerName;
        private System.Windows.Forms.Label labelPort;
        private Melsarex.Common.NumericTextBox tbPort;
        private System.Windows.Forms.CheckBox cbCursorColor;
        private System.Windows.Forms.CheckBox cbCursorText;
        private System.Windows.Forms.Label labelOwner;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;

        private ClientProperties properties;

        /// <summary>
        /// tab is a tab index: TAB_NETWORK (0) or TAB_PREFERENCES (1).
        /// </summary>
        public ClientSettingsForm(ClientProperties properties, int tab, SimpleLicense license)
        {
            InitializeComponent();
            this.properties = properties;

            tabControl.SelectedIndex = tab;
            tbServerName.Text = properties.ServerName;
            tbPort.Text = properties.Port.ToString();
            // With the settings default ClientFlags of 3, both boxes start checked; with 1, only
            // the colour box does.
            cbCursorColor.Checked = (properties.ClientFlags & TeamShareWrapper.TEAMSHARE_FLAG_CURSOR_COLOR) != 0;
            cbCursorText.Checked = (properties.ClientFlags & TeamShareWrapper.TEAMSHARE_FLAG_CURSOR_TEXT) != 0;
            // GetProperty returns null for a missing OWNER, and concatenating null adds nothing,
            // so the label then reads just "Licensed to: ".
            labelOwner.Text = "Licensed to: " + license.GetProperty("OWNER");
        }

        /// <summary>
        /// True for a host name or an IP address.
        /// </summary>
        public static bool IsValidAddress(string address)
        {
            // CheckHostName returns Unknown for null, empty or malformed names, and Dns, IPv4 or
            // IPv6 otherwise.
            return Uri.CheckHostName(address) != UriHostNameType.Unknown;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tabPageNetwork = new System.Windows.Forms.TabPage();
            this.labelServerName = new System.Windows.Forms.Label();
            this.tbServerName = new System.Windows.Forms.TextBox();
            this.labelPort = new System.Windows.Forms.Label();
            this.tbPort = new Melsarex.Common.NumericTextBox();
            this.tabPagePreferences = new System.Windows.Forms.TabPage();
            this.cbCursorColor = new System.Windows.Forms.CheckBox();
            this.cbCursorText = new System.Windows.Forms.CheckBox();
            this.labelOwner = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.tabControl.SuspendLayout();
            this.tabPageNetwork.SuspendLayout();
            this.tabPagePreferences.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.tabPageNetwork);
            this.tabControl.Controls.Add(this.tabPagePreferences);
            this.tabControl.Location = new System.Drawing.Point(3, 2);
            this.tabControl.Name = "tabControl";
            this.tabControl.Size = new System.Drawing.Size(268, 105);
            this.tabControl.TabIndex = 0;
            // 
            // tabPageNetwork
            // 
            this.tabPageNetwork.Controls.Add(this.labelServerName);
            this.tabPageNetwork.Controls.Add(this.tbServerName);
            this.tabPageNetwork.Controls.Add(this.labelPort);
            this.tabPageNetwork.Controls.Add(this.tbPort);
            this.tabPageNetwork.Name = "tabPageNetwork";
            this.tabPageNetwork.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageNetwork.TabIndex = 0;
            this.tabPageNetwork.Text = "Network";
            this.tabPageNetwork.UseVisualStyleBackColor = true;
            // 
            // labelServerName
            // 
            this.labelServerName.AutoSize = true;
            this.labelServerName.Location = new System.Drawing.Point(6, 12);
            this.labelServerName.Name = "labelServerName";
            this.labelServerName.Text = "Server:";
            // 
            // tbServerName
            // 
            this.tbServerName.Location = new System.Drawing.Point(60, 9);
            this.tbServerName.Name = "tbServerName";
            this.tbServerName.Size = new System.Drawing.Size(190, 20);
            this.tbServerName.TabIndex = 1;
            // 
            // labelPort
            // 
            this.labelPort.AutoSize = true;
            this.labelPort.Location = new System.Drawing.Point(6, 41);
            this.labelPort.Name = "labelPort";
            this.labelPort.Text = "Port:";
            // 
            // tbPort
            // 
            this.tbPort.Location = new System.Drawing.Point(60, 38);
            this.tbPort.Name = "tbPort";
            this.tbPort.Size = new System.Drawing.Size(80, 20);
            this.tbPort.TabIndex = 2;
            // 
            // tabPagePreferences
            // 
            this.tabPagePreferences.Controls.Add(this.cbCursorColor);
            this.tabPagePreferences.Controls.Add(this.cbCursorText);
            this.tabPagePreferences.Controls.Add(this.labelOwner);
            this.tabPagePreferences.Name = "tabPagePreferences";
            this.tabPagePreferences.Padding = new System.Windows.Forms.Padding(3);
            this.tabPagePreferences.TabIndex = 1;
            this.tabPagePreferences.Text = "Preferences";
            this.tabPagePreferences.UseVisualStyleBackColor = true;
            // 
            // cbCursorColor
            // 
            this.cbCursorColor.AutoSize = true;
            this.cbCursorColor.Location = new System.Drawing.Point(6, 9);
            this.cbCursorColor.Name = "cbCursorColor";
            this.cbCursorColor.TabIndex = 0;
            this.cbCursorColor.Text = "Coloured cursors";
            // 
            // cbCursorText
            // 
            this.cbCursorText.AutoSize = true;
            this.cbCursorText.Location = new System.Drawing.Point(6, 32);
            this.cbCursorText.Name = "cbCursorText";
            this.cbCursorText.TabIndex = 1;
            this.cbCursorText.Text = "User names beside the cursors";
            // 
            // labelOwner
            // 
            this.labelOwner.AutoSize = true;
            this.labelOwner.Location = new System.Drawing.Point(6, 58);
            this.labelOwner.Name = "labelOwner";
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(115, 113);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(196, 113);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // ClientSettingsForm
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(275, 142);
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ClientSettingsForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Settings";
            this.tabControl.ResumeLayout(false);
            this.tabPageNetwork.ResumeLayout(false);
            this.tabPageNetwork.PerformLayout();
            this.tabPagePreferences.ResumeLayout(false);
            this.tabPagePreferences.PerformLayout();
            this.ResumeLayout(false);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            properties.ServerName = tbServerName.Text;
            properties.Port = tbPort.IntValue;
            // The flags are rebuilt from zero, so an unchecked box clears its bit and any other
            // bit is dropped: 7 with both boxes checked saves as 3.
            properties.ClientFlags = TeamShareWrapper.TEAMSHARE_FLAG_NONE;
            if (cbCursorColor.Checked)
            {
                properties.ClientFlags |= TeamShareWrapper.TEAMSHARE_FLAG_CURSOR_COLOR;
            }
            if (cbCursorText.Checked)
            {
                properties.ClientFlags |= TeamShareWrapper.TEAMSHARE_FLAG_CURSOR_TEXT;
            }
            properties.Save();
            // btnOK has no DialogResult of its own, so setting it here is what closes the modal
            // dialog, after the save.
            DialogResult = DialogResult.OK;
        }
    }
}
