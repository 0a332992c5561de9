/*
 * Runs Form1 as the main window on a single-threaded apartment thread.
 */
using System.Windows.Forms;

namespace RalveRixMenuEditor
{
    static class Program
    {
        [System.STAThread]
        static void Main()
        {
            Application.Run(new Form1());
        }
    }
}
