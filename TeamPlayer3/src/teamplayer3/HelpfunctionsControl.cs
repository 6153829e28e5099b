/*
 * A strip of three buttons (Help, License, Settings) that hands its clicks on to the hosting
 * window. The host subscribes to HelpClicked, LicenseClicked and SettingsClicked, and each button
 * click raises the matching event with the button itself as sender. EnableControls can be called
 * from any thread to switch the Settings button. LaunchHelp is static and needs no control
 * instance. It opens a user-manual PDF from the executable's folder and reports any failure in a
 * message box.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using Melsarex;

namespace melsarex.teamplayer3
{
	/// <summary>
	/// Shared buttons for HELP, LICENCE and SETTINGS accross the TeamPlayer UIs
	/// </summary>
	public class HelpfunctionsControl : UserControl
	{
		#region EVENTS
		/// <summary>
		/// Raised from the button's Click handler with the same sender and EventArgs, so
		/// subscribers receive the Button, not this control.
		/// </summary>
		public event ClickedEventHandler HelpClicked;
		public event ClickedEventHandler SettingsClicked;
		public event ClickedEventHandler LicenseClicked;
		#endregion EVENTS

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Button btnHelp;
		private System.Windows.Forms.Button btnLicense;
		private System.Windows.Forms.Button btnPreferences;

        #region SETUP
        public HelpfunctionsControl()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The buttons sit side by side with no gap: Help at x=1 (width 53), License at 54 (53),
        /// Settings at 107 (93). 107 + 93 = 200 fills the control's width of 200.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnHelp = new System.Windows.Forms.Button();
            this.btnLicense = new System.Windows.Forms.Button();
            this.btnPreferences = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btnHelp
            // 
            this.btnHelp.Location = new System.Drawing.Point(1, 0);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(53, 30);
            this.btnHelp.TabIndex = 1;
            this.btnHelp.Text = "Help";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // btnLicense
            // 
            this.btnLicense.Location = new System.Drawing.Point(54, 0);
            this.btnLicense.Name = "btnLicense";
            this.btnLicense.Size = new System.Drawing.Size(53, 30);
            this.btnLicense.TabIndex = 2;
            this.btnLicense.Text = "License";
            this.btnLicense.UseVisualStyleBackColor = true;
            this.btnLicense.Click += new System.EventHandler(this.btnLicense_Click);
            // 
            // btnPreferences
            // 
            this.btnPreferences.Image = Properties.Resources.icon_settings;
            this.btnPreferences.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnPreferences.Location = new System.Drawing.Point(107, 0);
            this.btnPreferences.Name = "btnPreferences";
            this.btnPreferences.Size = new System.Drawing.Size(93, 30);
            this.btnPreferences.TabIndex = 27;
            this.btnPreferences.Text = "Settings ...";
            this.btnPreferences.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnPreferences.UseVisualStyleBackColor = true;
            this.btnPreferences.Click += new System.EventHandler(this.btnPreferences_Click);
            // 
            // HelpfunctionsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.Controls.Add(this.btnPreferences);
            this.Controls.Add(this.btnLicense);
            this.Controls.Add(this.btnHelp);
            this.Name = "HelpfunctionsControl";
            this.Size = new System.Drawing.Size(200, 31);
            this.ResumeLayout(false);
        }
        #endregion SETUP

        #region HANDLERS
       
        void btnPreferences_Click(object sender, EventArgs e)
		{
			// With no subscribers, the click does nothing.
			if(SettingsClicked != null)
				SettingsClicked(sender, e);
		}

        void btnLicense_Click(object sender, System.EventArgs e)
        {
            if (LicenseClicked != null)
                LicenseClicked(sender, e);
        }
        
		void btnHelp_Click(object sender, EventArgs e)
		{
			if(HelpClicked != null)
				HelpClicked(sender, e);
		}
		#endregion HANDLERS

		#region PUBLIC API

		/// <summary>
		/// Method called when a shared function fires.
		/// </summary>
		/// <param name="enable"></param>
		public void EnableControls(bool enable)
		{
			// Can be called from any thread; Invoke marshals it synchronously to the UI thread.
			if (this.InvokeRequired)
			{
				// The delegate captures enable, so the same value is applied on the UI thread.
				// There InvokeRequired is false and the recursion ends after one step.
				MethodInvoker inv = delegate { EnableControls(enable); };
				this.Invoke(inv);
				return;
			}
		    
		    // Only Settings is switched; Help and License stay enabled.
		    btnPreferences.Enabled = enable;
		}
		#endregion PUBLIC API

        #region HELP

        /// <summary>
        /// Start the help PDF document.
        /// </summary>
        /// <param name="applicationTitle"></param>
        /// <returns></returns>
        public static bool LaunchHelp(string applicationTitle)
        {
            // An empty message means success; any branch below that sets a message makes the
            // method fail.
            string errorMsg = string.Empty;

            // Any PDF in the executable's folder with "UserManual" in its name matches. With
            // several matches, the first entry GetFiles returns is used, and GetFiles does not
            // guarantee an order.
            string[] userManuals = System.IO.Directory.GetFiles(Application.StartupPath, "*UserManual*.pdf");
            if (userManuals.Length < 1)
            {
                errorMsg = "The help files were not found.";
                MessageBox.Show(errorMsg, applicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            string userManualFilePath = userManuals[0];

            try
            {
                // Process.Start on a file path opens it with the program associated with .pdf
                // files, not as an executable.
                System.Diagnostics.Process.Start(userManualFilePath);
            }
            catch (System.ComponentModel.Win32Exception)
            {
                errorMsg = "The help files were not found.";
            }
            catch (System.ObjectDisposedException)
            {
                errorMsg = "An error occurred when opening the help file.";
            }
            catch (System.IO.FileNotFoundException)
            {
                errorMsg = "An error occurred when opening the help file.";
            }
            catch (Exception)
            {
            }

            // Once any error message is set, it is shown and the method returns false.
            if (string.Empty != errorMsg)
            {
                MessageBox.Show(errorMsg, applicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            // Reached when no error message was set.
            return true;
        }
        #endregion HELP
	}
}
