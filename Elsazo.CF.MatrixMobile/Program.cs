/*
 * Sets up logging, then runs the MatrixMobile form as the message loop until that form closes.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

[assembly: InternalsVisibleTo("MatrixMobile.Tests")]

namespace Elsazo.CF.MatrixMobile
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            MatrixMobile.ConfigureLog();
            Application.Run(new MatrixMobile());
        }
    }
}
