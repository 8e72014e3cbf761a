using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Microsoft.Win32;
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
            // The host program normally subscribes to these events; here App.Main takes its part.
            mainWindow.ClickBicycle += () => ChangeMode(0);
            mainWindow.ClickBeetle += () => ChangeMode(1);
            mainWindow.ClickSportscar += () => ChangeMode(2);
            mainWindow.ClickRocket += () => ChangeMode(3);
            // Stand-in for the host's help viewer: the caption is the title that Window1 looks for.
            mainWindow.ClickHelpFile += () => MessageBox.Show("Help is provided by the host program.", "Evritra Energy Management 7.0");
            // Blocks until mainWindow closes, then Main returns and the process ends.
            app.Run(mainWindow);
        }

        /// <summary>
        /// The host's part for a mode button: stores the mode that Window1 reads and polls, then
        /// lets EMButton animate the chosen scheme.
        /// </summary>
        private static void ChangeMode(int mode)
        {
            RegistryKey keyEvritra = Registry.CurrentUser.CreateSubKey(@"Software\Evritra\Energy Management");
            keyEvritra.SetValue("Mode", mode.ToString());
            keyEvritra.Close();
            EMButton emButton = new EMButton();
            emButton.SchemeValue = mode;
        }

        private void ColseEMUI(object sender, ExitEventArgs e)
        {

        }
    }
}
