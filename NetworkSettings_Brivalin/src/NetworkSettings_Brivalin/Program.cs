// Program: the network tool's start. One optional argument "port:baud" is read by Form1.
using System;
using System.Windows.Forms;

namespace NetworkSettings_Brivalin
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Form1(args));
        }
    }
}
