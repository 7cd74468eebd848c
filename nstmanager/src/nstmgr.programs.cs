using System;
using System.Windows.Forms;

namespace nstmanager
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Visual styles must be enabled before any window is created, or controls keep the
            // classic look.
            Application.EnableVisualStyles();
            // Must run before the first form exists; calling it later throws, and false selects
            // GDI text rendering.
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new frmMain());
        }
    }
}
