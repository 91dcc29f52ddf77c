/*
 * Starts the Windows Forms application: enables visual styles, turns off GDI+ text rendering by
 * default, then runs frmMain until it closes.
 */
using System;
using System.Windows.Forms;

namespace MetaLanguage
{
    static class Program 
    {
        // The main entry point for the application.
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new frmMain());
        }        
    }
}
