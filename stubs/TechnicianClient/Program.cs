// Stand-in for the host program: signs in the user named on the command line, loads the Library
// and Administration add-ins and shows the console with the first module it offers.
using System;
using System.Linq;
using System.Windows.Forms;
using BrariVan.Application.TechnicianClient.AddIn.Administration;
using BrariVan.Application.TechnicianClient.AddIn.Library;

namespace BrariVan.Application.TechnicianClient
{
    internal static class Program
    {
        [STAThread]
        private static int Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.Error.WriteLine("usage: TechnicianClient.exe USER");
                return 2;
            }
            System.Windows.Forms.Application.EnableVisualStyles();
            TechnicianClientConsole console = ClientStartup.Start(args[0], new LibraryAddIn(), new AdministrationAddIn());
            var first = console.NavigationBar.Items.FirstOrDefault();
            if (first != null)
            {
                console.ShowModule(first.Module);
            }
            System.Windows.Forms.Application.Run(console);
            return 0;
        }
    }
}
