/*
 * Runs the main window as the application's message loop until it closes.
 */
using System;
using System.Windows.Forms;

namespace VelteNia
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new MainForm());
        }
    }
}
