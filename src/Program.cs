/*
 * Starts the Windows Forms application with visual styles enabled and runs the main form until it
 * closes.
 */
using System;
using System.Windows.Forms;

namespace App
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new BRTapeRecovery.frmMain());
        }
    }
}
