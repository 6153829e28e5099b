/*
 * A borderless, topmost 400 by 200 window kept out of the taskbar. ShowSplash shows it modelessly
 * and starts a timer whose tick closes it.
 */
using System;
using System.Windows.Forms;

namespace melsarex.teamplayer3
{
    /// <summary>
    /// Borderless window shown in the middle of the screen while the main window opens.
    /// </summary>
    public class SplashScreen : Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Timer timerClose;

        public SplashScreen()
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.timerClose = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // timerClose
            // 
            this.timerClose.Tick += new System.EventHandler(this.timerClose_Tick);
            // 
            // SplashScreen
            // 
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(400, 200);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "SplashScreen";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.TopMost = true;
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Shows the splash and returns at once. It closes itself after the given time.
        /// </summary>
        public void ShowSplash(int milliseconds)
        {
            // The WinForms timer ticks through the message loop, so the splash closes only while
            // the UI thread keeps pumping messages.
            timerClose.Interval = milliseconds;
            timerClose.Start();
            Show();
        }

        private void timerClose_Tick(object sender, EventArgs e)
        {
            // Stopping first makes this tick the only one.
            timerClose.Stop();
            Close();
        }
    }
}
