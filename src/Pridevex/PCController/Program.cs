using System;
using System.Windows.Forms;
using Pridevex.PCController.Controllers;

namespace Pridevex.PCController
{
    /// <summary>
    /// Entry point only; all controller workflow and UI startup happen inside
    /// ControllerManager.Start.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // Command-line arguments are passed through unchanged to the controller workflow.
            new ControllerManager().Start(args);
        }
    }
}
