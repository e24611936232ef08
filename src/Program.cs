/*
 * Runs the Windows Forms message loop on a new BrightErrosLed window.
 */
using System;
using System.Windows.Forms;

namespace BrightErrorsLed
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new BrightErrosLed());
        }
    }
}
