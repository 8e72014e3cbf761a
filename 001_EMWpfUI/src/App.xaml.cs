using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
namespace EMWpfUI
{
	/// <summary>
	/// Interaction logic for App.xaml
	/// </summary>
	public partial class App : System.Windows.Application
    {
        /// <summary>
        /// WPF requires the UI thread to be a single-threaded apartment.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application app = new Application();
            Window1 mainWindow = new Window1();
            // Blocks until mainWindow closes, then Main returns and the process ends.
            app.Run(mainWindow);
        }

        private void ColseEMUI(object sender, ExitEventArgs e)
        {

        }
    }
}
