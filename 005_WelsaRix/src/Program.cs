/*
 * Entry point: runs WelsaRixForm as the main window on a single-threaded apartment thread, as
 * Windows Forms requires.
 */
using System;
using System.Windows.Forms;
using WelsaRix.UserInterface.Forms;

namespace WelsaRix
{
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            Application.Run(new WelsaRixForm());
        }
    }
}
