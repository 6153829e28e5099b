using System;
using System.IO;
using System.Windows.Forms;
using Melsarex;

namespace melsarex.teamplayer3
{
    static class Program
    {
        /// <summary>
        /// Opens the main window with the licence from license.txt beside the executable.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            SimpleLicense license = new SimpleLicense(Path.Combine(Application.StartupPath, "license.txt"));
            Application.Run(new LocalPlus(license));
        }
    }
}
