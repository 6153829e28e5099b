/*
 * The main window has two tabs that drive a sharing session through TeamShareWrapper. The Local
 * tab starts and stops a standalone session. The Plus tab runs a client through a small state
 * machine: test, testing, ready, running. A connection test runs asynchronously, and its outcome
 * comes back through the wrapper's ConnectionTested event, which picks the next mode. Both tabs
 * share the wrapper's IsStarted and IsValidConnection flags and one ClientProperties object. Any
 * settings dialog closed with OK returns the Plus tab to test mode.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Melsarex;

using melsarex.teamplayer3.Settings;
using melsarex.teamplayer3.Properties;
using System.Diagnostics;

namespace melsarex.teamplayer3
{
    /// <summary>
    /// Main window. The Local tab runs a standalone session. The Plus tab connects as a client to a
    /// server, but only after a connection test has succeeded.
    /// </summary>
    public class LocalPlus : Form
    {
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// One button tests, starts and stops the client. Outside the designer, its text and
        /// enabled state are set only in SetClientConnectButtonMode.
        /// </summary>
        private System.Windows.Forms.Button btnStartStopClient;
        /// <summary>
        /// Its image shows the mode: not_tested (test), test_connection (testing), disconnected
        /// (ready to start), connected (running).
        /// </summary>
        private System.Windows.Forms.PictureBox pbTestConnection;
        private System.Windows.Forms.CheckBox cbUsePassword;
        private System.Windows.Forms.Panel panelGlobal;
        private System.Windows.Forms.LinkLabel linkLabelWebsite;
        private System.Windows.Forms.Panel panelLogo;
        private System.Windows.Forms.Label labelStatus;
        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.TabPage tabPageLocal;
        private System.Windows.Forms.TabPage tabPageGlobal;
        private System.Windows.Forms.Panel panelLocal;
        private System.Windows.Forms.Button btnStopStart;
        private System.Windows.Forms.Button btnHelp;
        private System.Windows.Forms.Button btnPreferences;
        private System.Windows.Forms.Button btnLocalPreferences;
        private System.Windows.Forms.Label labelLocalStatus;

        /// <summary>
        /// Created once per form. It is handed to the settings dialogs, and StartClient and
        /// StartStandalone read the server, port, flags and password from it.
        /// </summary>
        private ClientProperties clientproperties;
        /// <summary>
        /// Read in the constructor for OWNER and MAXUSERS, and passed on to each settings dialog.
        /// </summary>
        private Melsarex.SimpleLicense license;

        #region INITIALIZATION
        public LocalPlus(SimpleLicense license)
        {
            InitializeComponent();
            this.license = license; 

            // Only the exact OWNER value "trial" marks a trial copy, and all it changes here is
            // the window title.
            if (license.GetProperty("OWNER") == "trial")
            {
                Text = Text + " - Trial";
            }

            linkLabelWebsite.Links.Add(0, 200, "www.vendor.example");
            // The window opens in test mode, so the first click on the Plus tab always tests the
            // connection before it can start.
            SetClientConnectButtonMode(ConnectButtonMode.MODE_TEST);

            TeamShareWrapper tswrapper = TeamShareWrapper.GetInstance();
            // This handler can run off the UI thread. SetClientConnectButtonMode marshals back to
            // it before touching controls.
            tswrapper.ConnectionTested += new TeamShareWrapper.ConnectionTestHandler(tswrapper_ConnectionTested);

            clientproperties = new ClientProperties();

            //Get the max users from the license
            int users = 0;
            // If MAXUSERS is missing or not a number, TryParse leaves users at 0, and 0 is what
            // SetMaxUsers receives.
            Int32.TryParse(license.GetProperty("MAXUSERS"), out users);
            tswrapper.SetMaxUsers(users);
       }
        #endregion INITIALIZATION

        #region DESIGNER
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing)
            {
                // Removes the constructor's handler so the wrapper no longer calls into a disposed
                // form. A new delegate with the same target and method compares equal, so -= finds
                // the original.
                TeamShareWrapper.GetInstance().ConnectionTested -= new TeamShareWrapper.ConnectionTestHandler(tswrapper_ConnectionTested);
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The two tab panels share one layout: the main action button at (3,3), the settings
        /// button at (176,3) and the status label at (3,59). Load is wired here to show the splash
        /// screen.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LocalPlus));
            this.btnStartStopClient = new System.Windows.Forms.Button();
            this.pbTestConnection = new System.Windows.Forms.PictureBox();
            this.cbUsePassword = new System.Windows.Forms.CheckBox();
            this.panelGlobal = new System.Windows.Forms.Panel();
            this.btnPreferences = new System.Windows.Forms.Button();
            this.labelStatus = new System.Windows.Forms.Label();
            this.panelLogo = new System.Windows.Forms.Panel();
            this.linkLabelWebsite = new System.Windows.Forms.LinkLabel();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tabPageLocal = new System.Windows.Forms.TabPage();
            this.panelLocal = new System.Windows.Forms.Panel();
            this.labelLocalStatus = new System.Windows.Forms.Label();
            this.btnLocalPreferences = new System.Windows.Forms.Button();
            this.btnHelp = new System.Windows.Forms.Button();
            this.btnStopStart = new System.Windows.Forms.Button();
            this.tabPageGlobal = new System.Windows.Forms.TabPage();
            ((System.ComponentModel.ISupportInitialize)(this.pbTestConnection)).BeginInit();
            this.panelGlobal.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.tabPageLocal.SuspendLayout();
            this.panelLocal.SuspendLayout();
            this.tabPageGlobal.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnStartStopClient
            // 
            this.btnStartStopClient.Location = new System.Drawing.Point(3, 3);
            this.btnStartStopClient.Name = "btnStartStopClient";
            this.btnStartStopClient.Size = new System.Drawing.Size(93, 30);
            this.btnStartStopClient.TabIndex = 15;
            this.btnStartStopClient.Text = "Test connection";
            this.btnStartStopClient.UseVisualStyleBackColor = true;
            this.btnStartStopClient.Click += new System.EventHandler(this.btnStartStopClient_Click);
            // 
            // pbTestConnection
            // 
            this.pbTestConnection.BackColor = System.Drawing.Color.Transparent;
            this.pbTestConnection.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pbTestConnection.Image = Resources.not_tested;
            this.pbTestConnection.Location = new System.Drawing.Point(106, 3);
            this.pbTestConnection.Name = "pbTestConnection";
            this.pbTestConnection.Size = new System.Drawing.Size(64, 32);
            this.pbTestConnection.TabIndex = 27;
            this.pbTestConnection.TabStop = false;
            // 
            // cbUsePassword
            // 
            this.cbUsePassword.AutoSize = true;
            this.cbUsePassword.BackColor = System.Drawing.Color.Transparent;
            this.cbUsePassword.Location = new System.Drawing.Point(3, 39);
            this.cbUsePassword.Name = "cbUsePassword";
            this.cbUsePassword.Size = new System.Drawing.Size(116, 17);
            this.cbUsePassword.TabIndex = 28;
            this.cbUsePassword.Text = "Requires password";
            this.cbUsePassword.UseVisualStyleBackColor = false;
            this.cbUsePassword.CheckedChanged += new System.EventHandler(this.cbUsePassword_CheckedChanged);
            // 
            // panelGlobal
            // 
            this.panelGlobal.BackColor = System.Drawing.Color.White;
            this.panelGlobal.BackgroundImage = Resources.background_light;
            this.panelGlobal.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panelGlobal.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelGlobal.Controls.Add(this.btnPreferences);
            this.panelGlobal.Controls.Add(this.labelStatus);
            this.panelGlobal.Controls.Add(this.pbTestConnection);
            this.panelGlobal.Controls.Add(this.btnStartStopClient);
            this.panelGlobal.Controls.Add(this.cbUsePassword);
            this.panelGlobal.Location = new System.Drawing.Point(6, 6);
            this.panelGlobal.Name = "panelGlobal";
            this.panelGlobal.Size = new System.Drawing.Size(216, 85);
            this.panelGlobal.TabIndex = 29;
            // 
            // btnPreferences
            // 
            this.btnPreferences.Image = Resources.icon_settings;
            this.btnPreferences.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnPreferences.Location = new System.Drawing.Point(176, 3);
            this.btnPreferences.Name = "btnPreferences";
            this.btnPreferences.Size = new System.Drawing.Size(35, 30);
            this.btnPreferences.TabIndex = 39;
            this.btnPreferences.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnPreferences.UseVisualStyleBackColor = true;
            this.btnPreferences.Click += new System.EventHandler(this.btnPreferences_Click);
            // 
            // labelStatus
            // 
            this.labelStatus.BackColor = System.Drawing.Color.White;
            this.labelStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelStatus.Location = new System.Drawing.Point(3, 59);
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.Size = new System.Drawing.Size(208, 24);
            this.labelStatus.TabIndex = 28;
            this.labelStatus.Text = "Please test connection";
            this.labelStatus.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panelLogo
            // 
            this.panelLogo.BackColor = System.Drawing.Color.Transparent;
            this.panelLogo.BackgroundImage = Resources.AppLogo_TP3_localplus_83x83;
            this.panelLogo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panelLogo.Location = new System.Drawing.Point(244, 6);
            this.panelLogo.Name = "panelLogo";
            this.panelLogo.Size = new System.Drawing.Size(83, 83);
            this.panelLogo.TabIndex = 30;
            // 
            // linkLabelWebsite
            // 
            this.linkLabelWebsite.AutoSize = true;
            this.linkLabelWebsite.BackColor = System.Drawing.Color.Transparent;
            this.linkLabelWebsite.LinkColor = System.Drawing.Color.DimGray;
            this.linkLabelWebsite.Location = new System.Drawing.Point(240, 110);
            this.linkLabelWebsite.Name = "linkLabelWebsite";
            this.linkLabelWebsite.Size = new System.Drawing.Size(91, 13);
            this.linkLabelWebsite.TabIndex = 29;
            this.linkLabelWebsite.TabStop = true;
            this.linkLabelWebsite.Text = "www.vendor.example";
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.tabPageLocal);
            this.tabControl.Controls.Add(this.tabPageGlobal);
            this.tabControl.Location = new System.Drawing.Point(3, 2);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(235, 121);
            this.tabControl.TabIndex = 30;
            // 
            // tabPageLocal
            // 
            this.tabPageLocal.Controls.Add(this.panelLocal);
            this.tabPageLocal.Location = new System.Drawing.Point(4, 22);
            this.tabPageLocal.Name = "tabPageLocal";
            this.tabPageLocal.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageLocal.Size = new System.Drawing.Size(227, 95);
            this.tabPageLocal.TabIndex = 0;
            this.tabPageLocal.Text = "Local";
            this.tabPageLocal.UseVisualStyleBackColor = true;
            // 
            // panelLocal
            // 
            this.panelLocal.BackColor = System.Drawing.Color.White;
            this.panelLocal.BackgroundImage = Resources.background_light;
            this.panelLocal.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panelLocal.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelLocal.Controls.Add(this.labelLocalStatus);
            this.panelLocal.Controls.Add(this.btnLocalPreferences);
            this.panelLocal.Controls.Add(this.btnHelp);
            this.panelLocal.Controls.Add(this.btnStopStart);
            this.panelLocal.Location = new System.Drawing.Point(6, 6);
            this.panelLocal.Name = "panelLocal";
            this.panelLocal.Size = new System.Drawing.Size(216, 85);
            this.panelLocal.TabIndex = 35;
            // 
            // labelLocalStatus
            // 
            this.labelLocalStatus.BackColor = System.Drawing.Color.White;
            this.labelLocalStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelLocalStatus.Location = new System.Drawing.Point(3, 59);
            this.labelLocalStatus.Name = "labelLocalStatus";
            this.labelLocalStatus.Size = new System.Drawing.Size(208, 24);
            this.labelLocalStatus.TabIndex = 41;
            this.labelLocalStatus.Text = "Start local session";
            this.labelLocalStatus.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnLocalPreferences
            // 
            this.btnLocalPreferences.Image = Resources.icon_settings;
            this.btnLocalPreferences.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnLocalPreferences.Location = new System.Drawing.Point(176, 3);
            this.btnLocalPreferences.Name = "btnLocalPreferences";
            this.btnLocalPreferences.Size = new System.Drawing.Size(35, 30);
            this.btnLocalPreferences.TabIndex = 40;
            this.btnLocalPreferences.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnLocalPreferences.UseVisualStyleBackColor = true;
            this.btnLocalPreferences.Click += new System.EventHandler(this.btnLocalPreferences_Click);
            // 
            // btnHelp
            // 
            this.btnHelp.Location = new System.Drawing.Point(117, 3);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(53, 30);
            this.btnHelp.TabIndex = 2;
            this.btnHelp.Text = "Help";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // btnStopStart
            // 
            this.btnStopStart.Location = new System.Drawing.Point(3, 3);
            this.btnStopStart.Name = "btnStopStart";
            this.btnStopStart.Size = new System.Drawing.Size(93, 30);
            this.btnStopStart.TabIndex = 0;
            this.btnStopStart.Text = "Start";
            this.btnStopStart.UseVisualStyleBackColor = true;
            this.btnStopStart.Click += new System.EventHandler(this.btnStopStart_Click);
            // 
            // tabPageGlobal
            // 
            this.tabPageGlobal.Controls.Add(this.panelGlobal);
            this.tabPageGlobal.Location = new System.Drawing.Point(4, 22);
            this.tabPageGlobal.Name = "tabPageGlobal";
            this.tabPageGlobal.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageGlobal.Size = new System.Drawing.Size(227, 95);
            this.tabPageGlobal.TabIndex = 1;
            this.tabPageGlobal.Text = "Plus";
            this.tabPageGlobal.UseVisualStyleBackColor = true;
            // 
            // LocalPlus
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = Resources.background;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(335, 129);
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.panelLogo);
            this.Controls.Add(this.linkLabelWebsite);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "LocalPlus";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "TeamPlayer 3  Local+";
            this.Load += new System.EventHandler(this.LocalPlus_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pbTestConnection)).EndInit();
            this.panelGlobal.ResumeLayout(false);
            this.panelGlobal.PerformLayout();
            this.tabControl.ResumeLayout(false);
            this.tabPageLocal.ResumeLayout(false);
            this.panelLocal.ResumeLayout(false);
            this.tabPageGlobal.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion DESIGNER

        #region TEST CONNECTION

        /// <summary>
        /// A successful test enables Start. A failed test goes back to test mode, which also clears
        /// IsValidConnection.
        /// </summary>
        private void tswrapper_ConnectionTested(object sender, EventArgs e)
        {
            TeamShareWrapper tswrapper = TeamShareWrapper.GetInstance();
            if (tswrapper.IsValidConnection)
            {
                SetClientConnectButtonMode(ConnectButtonMode.MODE_CONNECT);
            }
            else
            {
                SetClientConnectButtonMode(ConnectButtonMode.MODE_TEST);
            }
        }
        #endregion TEST CONNECTION

        #region CLIENT CONNECTION

        /// <summary>
        /// Lets SetClientConnectButtonMode call itself again through Invoke when it is reached off
        /// the UI thread.
        /// </summary>
        private delegate void SetClientConnectButtonModeCallback(ConnectButtonMode mode);

        /// <summary>
        /// MODE_DISCONNECT is the state while the client runs: the button then reads Stop.
        /// </summary>
        private enum ConnectButtonMode
        {
            MODE_CONNECT,
            MODE_TEST,
            MODE_TESTING,  
            MODE_CONNECTED,
            MODE_DISCONNECT  
        }

        /// <summary>
        /// Every call first hides the status icon and disables the Local panel, and each mode
        /// re-enables only what it needs. So the Local panel stays disabled while testing and while
        /// the client runs.
        /// </summary>
        private void SetClientConnectButtonMode(ConnectButtonMode mode)
        {
            //Connect button should only be enabled after a connection test was performed and no changes were made
            if (this.btnStartStopClient.InvokeRequired)
            {
                SetClientConnectButtonModeCallback cb = new SetClientConnectButtonModeCallback(SetClientConnectButtonMode);
                // Invoke is synchronous, so the mode has been applied before the off-thread caller
                // continues.
                this.Invoke(cb, new object[] { mode });
                return;
            }

            pbTestConnection.Visible = false;
            panelLocal.Enabled = false;

            // Tested and ready: the same button now starts the client instead of testing.
            if (mode == ConnectButtonMode.MODE_CONNECT)
            {
                btnStartStopClient.Text = "Start";
                btnStartStopClient.Enabled = true;
                cbUsePassword.Enabled = true;
                panelLocal.Enabled = true;
                btnPreferences.Enabled = true;

                pbTestConnection.Image = Resources.disconnected;
                labelStatus.Text = "Ready to start";
                pbTestConnection.Visible = true;

            }
            // Also used as the reset after any settings dialog closes with OK.
            if (mode == ConnectButtonMode.MODE_TEST)
            {
                TeamShareWrapper tswrapper = TeamShareWrapper.GetInstance();
                // Clearing the flag here makes the next click re-test instead of starting. Callers
                // use this mode after settings may have changed.
                tswrapper.IsValidConnection = false;

                cbUsePassword.Enabled = true;
                btnPreferences.Enabled = true;


                btnStartStopClient.Text = "Test connection";
                btnStartStopClient.Enabled = true;
                
                pbTestConnection.Image = Resources.not_tested;
                labelStatus.Text = "Please test connection";                 
                pbTestConnection.Visible = true;

                panelLocal.Enabled = true;

                
            }
            // Enabled is not set here, so the Stop button keeps the state the previous mode left
            // it in; MODE_CONNECT leaves it enabled. The Local panel stays disabled from the reset
            // above.
            if (mode == ConnectButtonMode.MODE_DISCONNECT)
            {
                cbUsePassword.Enabled = false;
                btnPreferences.Enabled = false;

                btnStartStopClient.Text = "Stop";
                pbTestConnection.Image = Resources.connected;
                labelStatus.Text = "Connected";
                pbTestConnection.Visible = true;
            }
            // The Local panel stays disabled from the reset above. This mode ends when
            // ConnectionTested sets CONNECT or TEST.
            if (mode == ConnectButtonMode.MODE_TESTING)
            {
                //Disable all the buttons while testing the connection
                btnStartStopClient.Enabled = false;
                btnStartStopClient.Text = "Testing...";
                labelStatus.Text  = "Testing connection";
                cbUsePassword.Enabled = false;
                btnPreferences.Enabled = false;

                pbTestConnection.Image = Resources.test_connection;
                pbTestConnection.Visible = true;
            }
        }

        /// <summary>
        /// Returns 0 without starting anything when the connection has not been tested
        /// successfully.
        /// </summary>
        public int StartClient()
        {
            TeamShareWrapper tswrapper = TeamShareWrapper.GetInstance();
            if (tswrapper.IsValidConnection)
            {
                // The UI shows Stop before the wrapper's StartClient call returns. The click handler
                // goes back to Start when that call returns 0.
                SetClientConnectButtonMode(ConnectButtonMode.MODE_DISCONNECT);
                // The stored password is sent only while the box is checked; otherwise an empty
                // string goes out. The warp argument is always the vertical constant.
                return tswrapper.StartClient(clientproperties.ServerName,
                                              clientproperties.Port,
                                              TeamShareWrapper.TEAMSHARE_WARP_VERTICAL,
                                              clientproperties.ClientFlags,
                                              cbUsePassword.Checked ? clientproperties.Password : "");
               
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// The one button does three jobs, chosen by the wrapper's flags: if IsStarted, stop; else
        /// if not IsValidConnection, test; else start.
        /// </summary>
        private void btnStartStopClient_Click(object sender, EventArgs e)
        {
            TeamShareWrapper tswrapper = TeamShareWrapper.GetInstance();
            // btnStopStart_Click reads the same IsStarted flag. Each mode disables the other tab's
            // panel, so only the tab that started the session can stop it.
            if (tswrapper.IsStarted)
            {
                tswrapper.StopClient();
                SetClientConnectButtonMode(ConnectButtonMode.MODE_CONNECT);
            }
            else 
            {
                // With no valid server address, the network settings open first. Cancel aborts the
                // click; OK resets to test mode and continues into the test below.
                if (!ClientSettingsForm.IsValidAddress(clientproperties.ServerName))
                {
                    // Opens straight on the network tab, so the user can enter a server.
                    ClientSettingsForm form = new ClientSettingsForm(clientproperties,
                        ClientSettingsForm.TAB_NETWORK, license);
                    if (form.ShowDialog() == DialogResult.OK)
                    {
                        form.Dispose();
                        // Test mode clears IsValidConnection, so after this the code below always
                        // runs a test rather than starting.
                        SetClientConnectButtonMode(ConnectButtonMode.MODE_TEST);
                    }
                    else
                    {
                        form.Dispose();
                        return;
                    }
                }
                    
                //Test the connection first if it was not tested yet or changes were made
                if (!tswrapper.IsValidConnection)
                {
                    // The result arrives later through ConnectionTested, not from this call.
                    tswrapper.TestServerConnection(clientproperties.ServerName, clientproperties.Port);
                    SetClientConnectButtonMode(ConnectButtonMode.MODE_TESTING);
                }
                else
                {//Start the client if tested and no changes made (valid connection)
                    // A result of 0 counts as failure and returns the button to Start. This covers
                    // both an untested connection and a failed wrapper start.
                    if (StartClient() == 0)
                    {
                        SetClientConnectButtonMode(ConnectButtonMode.MODE_CONNECT);
                    }
                }
            }
        }
        #endregion CLIENT CONNECTION

        #region HELP PREF
        private void label5_Click(object sender, EventArgs e)
        {

        }

        #endregion

        #region CLIENT_PREFERENCES
        private void button1_Click(object sender, EventArgs e)
        {

            ClientSettingsForm form = new ClientSettingsForm(clientproperties, ClientSettingsForm.TAB_PREFERENCES, license);
            if (form.ShowDialog() == DialogResult.OK)
            {
                SetClientConnectButtonMode(ConnectButtonMode.MODE_TEST);
            }      
        }

        #endregion

        #region password
        private void cbUsePassword_CheckedChanged(object sender, EventArgs e)
        {
            // Checking the box asks for the password, with the current one filled in. Cancel
            // unchecks the box, which raises this handler again but does nothing when unchecked.
            if (cbUsePassword.Checked)
            {
                PasswordForm passform = new PasswordForm(clientproperties.Password);
                if (passform.ShowDialog() == DialogResult.OK)
                {
                    // Stored only on OK. StartClient then sends it while the box stays checked.
                    clientproperties.Password = passform.Password;
                }
                else
                {
                    cbUsePassword.Checked = false;
                }
                passform.Dispose();

            }
        }
        #endregion

        private void btnStopStart_Click(object sender, EventArgs e)
        {
            TeamShareWrapper tswrapper = TeamShareWrapper.GetInstance();
            // The decision comes from the wrapper's flag, not from the button text.
            if (tswrapper.IsStarted)
            {
                tswrapper.StopStandalone();
                // Stopping re-enables the Plus panel but does not change its mode, so it comes
                // back in the mode it had before.
                btnStopStart.Text = "Start";
                btnLocalPreferences.Enabled = true;
                panelGlobal.Enabled = true;
                
            }
            else
            {
                // The standalone session uses the client flags. The Plus panel is disabled until
                // it stops.
                tswrapper.StartStandalone(clientproperties.ClientFlags);
                btnStopStart.Text = "Stop";
                btnLocalPreferences.Enabled = false;
                panelGlobal.Enabled = false;
            }
        }

        private void LocalPlus_Load(object sender, EventArgs e)
        {
            StartSplashScreen();
        }

        private void StartSplashScreen()
        {
            SplashScreen mySplashForm = new SplashScreen();
            mySplashForm.BackgroundImage = Resources.SplashLogo_TP3_LOCALplus;
            // Runs on every Load of this form, with its own splash image.
            mySplashForm.ShowSplash(2000);
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            // The path is relative to the executable's folder. Process.Start opens it with the
            // associated program.
            string helpFilePath = Application.StartupPath + "\\help\\index.html";
            // This tab opens an HTML page, not the UserManual PDF that
            // HelpfunctionsControl.LaunchHelp looks for.
            Process.Start(helpFilePath);
        }

        private void btnPreferences_Click(object sender, EventArgs e)
        {
            // OK may have changed the server, so the connection must be tested again.
            ClientSettingsForm form = new ClientSettingsForm(clientproperties, ClientSettingsForm.TAB_NETWORK, license);
            if (form.ShowDialog() == DialogResult.OK)
            {
                SetClientConnectButtonMode(ConnectButtonMode.MODE_TEST);
            }
            // Disposed after either result, once the dialog has closed.
            form.Dispose();
        }

        private void btnLocalPreferences_Click(object sender, EventArgs e)
        {
            ClientSettingsForm form = new ClientSettingsForm(clientproperties, ClientSettingsForm.TAB_PREFERENCES, license);
            if (form.ShowDialog() == DialogResult.OK)
            {
                // The preferences tab also resets the Plus tab to test mode, which clears
                // IsValidConnection even when only client flags changed.
                SetClientConnectButtonMode(ConnectButtonMode.MODE_TEST);
            }
            form.Dispose();
        }
    }
}
