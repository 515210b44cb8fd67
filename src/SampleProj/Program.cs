/*
 * Starts the Windows Forms message loop with FirstForm as the main window.
 */
using System;
using System.Windows.Forms;

namespace SampleProj
{
    class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            Application.Run(new FirstForm());
        }

    }
}
