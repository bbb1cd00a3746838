/*
 * Starts the program by running MainWindow's message loop on a single-threaded apartment thread.
 */
using System;
using System.Windows.Forms;

namespace UniversalPictureDownloader
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new MainWindow());
        }
    }
}
