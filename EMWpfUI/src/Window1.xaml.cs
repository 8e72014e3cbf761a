/*
 * Hosts a power-mode gauge window: a pointer rotates to one of four mode positions, mode buttons
 * raise events for a subscriber to apply, and a battery readout shows the charge as digit images
 * and a progress bar. The constructor reads the current mode and a feature flag from a per-user
 * registry key, then starts a 0.5-second timer that polls that key's Mode value and the system
 * power status to keep the UI in step. Two parallel button sets exist: the normal one, and a
 * "Close" set shown by EMShow(true) while a settings dialog is open. Most handlers first check
 * BatteryHwnd and SystemHwnd so they act only when neither titled settings window is found. A
 * second timer trims memory every 10 seconds, and a third plays a looping flame animation while
 * the pointer sits at the top mode.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Runtime.InteropServices;
using System.Windows.Threading;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Media.Animation;
using Microsoft.Win32;
using System.Windows.Input;



namespace EMWpfUI
{
    /// <summary>
    /// Window1.xaml 的交互逻辑
    /// </summary>
    public partial class Window1 : Window
    {
        /// <summary>
        /// Cached text of the SupportSuperPerfomance registry value; "1" makes the top-mode button
        /// (and its "Close" twin) visible, and it is re-read each time EMShow switches button sets.
        /// </summary>
        string Support;

        /// <summary>
        /// Returns IntPtr.Zero when no top-level window matches; the class uses that result to
        /// decide whether helper or settings windows exist.
        /// </summary>
        [DllImport("User32.dll")]
        static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        [DllImport("User32.dll")]
        static extern IntPtr FindWindowEx(IntPtr hwndParent, IntPtr hwndChildAfter, string lpszClass, string lpszWindow);

        /// <summary>
        /// Used to post numeric commands (0x461 with a small wParam) to the window of class
        /// EnergyCut_Window; the string lParam is always passed as an empty string here.
        /// </summary>
        [DllImport("User32.dll")]
        static extern IntPtr SendMessage(IntPtr hWnd, Int32 wMsg, IntPtr wParam, string lParam);

        /// <summary>
        /// Called with -1, -1 from FulshMemor, which asks Windows to trim the current process's
        /// working set.
        /// </summary>
        [DllImport("kernel32.dll")]
        public static extern bool SetProcessWorkingSetSize(IntPtr proc, int min, int max);

        [DllImport("User32.dll", CharSet = CharSet.Auto)]
        private static extern int SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int x, int y, int Width, int Height, uint flags);
        
        /// <summary>
        /// Fills the passed struct in place; BatteryValueDisplay reads its AC-line and
        /// battery-percent fields.
        /// </summary>
        [DllImport("kernel32.dll", ExactSpelling = true, CharSet = CharSet.Auto)]
        public static extern bool
        GetSystemPowerStatus([In, Out] ref SystemPowerStatus systemPowerStatus); 
        
        /// <summary>
        /// One-shot flag for the flame animation: tm_Tick starts RocketTM only while this is true
        /// and the pointer angle is exactly 120, then clears it so the animation is started once
        /// per arrival. Mode 9 sets it false, so the flame cannot start until another mode sets it
        /// true again.
        /// </summary>
        bool RoctetStart = true;
     
        #region 变量

        /// <summary>
        /// Last Mode string applied to the normal button set; tm_Tick reapplies the UI only when
        /// the registry value differs from this.
        /// </summary>
        private string EMMode = "";
        /// <summary>
        /// Separate cache for the "Close" button set, so each set is updated independently when the
        /// registry mode changes while it is the active one.
        /// </summary>
        private string EMModeClose = "";
        /// <summary>
        /// Last AC-line status text, kept so the power icon's visibility is only touched when the
        /// status changes.
        /// </summary>
        private string ACStatus = "";
        /// <summary>
        /// Last battery percent drawn; starting at 111, outside the 0 to 100 and 255 range the code
        /// handles, forces the first reading to redraw.
        /// </summary>
        private int iBatteryValue = 111;
        /// <summary>
        /// Set by EMShow(true) when the alternate button set is shown; tm_Tick uses it to restore
        /// the normal set once no settings window is found.
        /// </summary>
        private bool bEM = false;
        /// <summary>
        /// Frame counter for RocketTick, cycling through 60 to 90 inclusive.
        /// </summary>
        private int n = 60;
        /// <summary>
        /// Static so BatteryNumber can expose the latest percent without an instance; a reading of
        /// 255 is stored as 0.
        /// </summary>
        private static int bBattery = 0;
        /// <summary>
        /// Read-only view of the battery percent last read by any instance's BatteryValueDisplay.
        /// </summary>
        public static int BatteryNumber
        {
            get 
            {
                return bBattery;
            }
        }
        /// <summary>
        /// Main 0.5-second poll: mode sync from the registry, flame start and battery refresh.
        /// </summary>
        private DispatcherTimer tm = new DispatcherTimer();
        /// <summary>
        /// Fires every 10 seconds to call FulshMemor.
        /// </summary>
        private DispatcherTimer tmHand = new DispatcherTimer();
        /// <summary>
        /// Drives the flame frames every 0.1 seconds; started only from tm_Tick and stopped by
        /// every mode other than 3.
        /// </summary>
        private DispatcherTimer RocketTM = new DispatcherTimer();

        #endregion
        /// <summary>
        /// Builds the UI, applies the feature flag and stored mode directly (no animation), draws
        /// the battery once, then starts the poll and memory timers; the registry key and both
        /// values must exist or the ToString calls throw.
        /// </summary>
        public Window1()
        {       
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            InitializeComponent();
          

            //获取程序配置文件信息
            RegistryKey keyEvritra = Registry.CurrentUser.OpenSubKey("Software\\Evritra\\Energy Management");
            Support = keyEvritra.GetValue("SupportSuperPerfomance").ToString();
            keyEvritra.Close();
            
            // Any value other than "1" hides both the top-mode button and the Calibration element.
            if (Support == "1")
            {
                RocketButton.Visibility = Visibility.Visible;
                Calibration.Visibility = Visibility.Visible;
            }
            else
            {
                RocketButton.Visibility = Visibility.Hidden;
                Calibration.Visibility = Visibility.Hidden;
            }

            Support.Clone();          

            string EMMode1 = "0";
            RegistryKey keyMode = Registry.CurrentUser.OpenSubKey("Software\\Evritra\\Energy Management");
            // The Mode value is compared as text; values other than "0", "1", "2", "3" and "9"
            // leave the pointer and buttons as loaded from XAML.
            EMMode1 = keyMode.GetValue("Mode").ToString();

            // Each mode maps to a pointer angle and disables its own button: 0 → -65 degrees
            // (Bicycle), 1 → 0 (Beetle), 2 → 65 (Sportscar), 3 → 120 (Rocket).
            if (EMMode1 == "0")
            {
                Pointer.Angle = -65;
                BicycleButton.IsEnabled = false;
                BeetleButton.IsEnabled = true;
                SportscarButton.IsEnabled = true;
                RocketButton.IsEnabled = true;
                PointerImage.Visibility = Visibility.Visible;
                RocketHot.Visibility = Visibility.Hidden;
                RocketTM.Stop();
                RoctetStart = true;
                
            }
            if (EMMode1 == "1")
            {
                Pointer.Angle = 0;
                BicycleButton.IsEnabled = true;
                BeetleButton.IsEnabled = false;
                SportscarButton.IsEnabled = true;
                RocketButton.IsEnabled = true;
                PointerImage.Visibility = Visibility.Visible;
                RocketHot.Visibility = Visibility.Hidden;
                RocketTM.Stop();
                RoctetStart = true;
            }
            if (EMMode1 == "2")
            {
                Pointer.Angle = 65;
                BicycleButton.IsEnabled = true;
                BeetleButton.IsEnabled = true;
                SportscarButton.IsEnabled = false;
                RocketButton.IsEnabled = true;
                PointerImage.Visibility = Visibility.Visible;
                RocketHot.Visibility = Visibility.Hidden;
                RocketTM.Stop();
                RoctetStart = true;
            }
            // Mode 3 leaves RocketHot and RocketTM untouched and re-arms RoctetStart, so the first
            // tm_Tick that sees the angle at 120 shows the flame.
            if (EMMode1 == "3")
            {
                Pointer.Angle = 120;
                BicycleButton.IsEnabled = true;
                BeetleButton.IsEnabled = true;
                SportscarButton.IsEnabled = true;
                RocketButton.IsEnabled = false;
                PointerImage.Visibility = Visibility.Visible;
                RoctetStart = true;
            }
            // Mode 9 hides the pointer, enables every mode button and disarms the flame, so no
            // mode appears selected.
            if (EMMode1 == "9")
            {
                BicycleButton.IsEnabled = true;
                BeetleButton.IsEnabled = true;
                SportscarButton.IsEnabled = true;
                RocketButton.IsEnabled = true;
                PointerImage.Visibility = Visibility.Hidden;
                RocketHot.Visibility = Visibility.Hidden;
                RocketTM.Stop();
                RoctetStart = false;
            }
            keyMode.Close();            

            // Drawn once before the timer starts so the battery readout is filled in immediately
            // rather than after the first 0.5-second tick.
            BatteryValueDisplay();
            tm.Tick += new EventHandler(tm_Tick);
            tm.Interval = TimeSpan.FromSeconds(0.5);
            tm.Start();

            tmHand.Interval = TimeSpan.FromSeconds(10);
            tmHand.Start();
            tmHand.Tick += new EventHandler(FulshMemor);
            // RocketTM is configured here but left stopped; only tm_Tick starts it.
            RocketTM.Tick += new EventHandler(RocketTick);
            RocketTM.Interval = TimeSpan.FromSeconds(0.1);
        }

        #region 定义电源属性

        private bool _TopmostValue;
        /// <summary>
        /// Setting this brings the window to the front via EM; the stored value is only echoed back
        /// by the getter.
        /// </summary>
        public bool TopmostValue
        {
            get { return _TopmostValue; }
            set
            {
                _TopmostValue = value;
                EM(_TopmostValue);
            }
        }

        protected void EM(bool bValue)
        {
            Activate();
            InitializeComponent();
        }

        private bool _BatteryHours;
        /// <summary>
        /// Setting this, to either value, sends command 3 to the EnergyCut_Window window through
        /// BatteryPage.
        /// </summary>
        public bool BatteryHours
        {
            get { return _BatteryHours; }
            set
            {
                _BatteryHours = value;
                BatteryPage();
            }
        }

        /// <summary>
        /// If no window of that class exists, FindWindow yields IntPtr.Zero and the message is sent
        /// to that handle.
        /// </summary>
        protected void BatteryPage()
        {
            IntPtr hwnd = new IntPtr(0);
            hwnd = FindWindow("EnergyCut_Window", "");
            SendMessage(hwnd, 0x461, new IntPtr(0x03), "");
        }

        private int _PowerSchemeMode;
        /// <summary>
        /// Lets an owner push a mode number; the setter forwards it to SchemeMode, which animates
        /// the pointer rather than snapping it.
        /// </summary>
        public int PowerSchemeMode
        {
            get { return _PowerSchemeMode; }
            set
            {
                _PowerSchemeMode = value;
                SchemeMode(_PowerSchemeMode);
            }
        }
        /// <summary>
        /// Same mode-to-UI mapping as the constructor and tm_Tick for modes 1, 2, 3 and 9, but
        /// using PointerAnimation; it updates only the normal button set and not the EMMode cache.
        /// </summary>
        private void SchemeMode(int mode)
        {
            switch (mode)
            {
                case 1:
                    BicycleButton.IsEnabled = true;
                    BeetleButton.IsEnabled = false;
                    SportscarButton.IsEnabled = true;
                    RocketButton.IsEnabled = true;
                    PointerImage.Visibility = Visibility.Visible;
                    PointerAnimation(0);
                    RocketHot.Visibility = Visibility.Hidden;
                    RocketTM.Stop();
                    RoctetStart = true;
                    break;

                case 2:
                    BicycleButton.IsEnabled = true;
                    BeetleButton.IsEnabled = true;
                    SportscarButton.IsEnabled = false;
                    RocketButton.IsEnabled = true;
                    PointerImage.Visibility = Visibility.Visible;
                    PointerAnimation(65);
                    RocketHot.Visibility = Visibility.Hidden;
                    RocketTM.Stop();
                    RoctetStart = true;
                    break;

                case 3:
                    BicycleButton.IsEnabled = true;
                    BeetleButton.IsEnabled = true;
                    SportscarButton.IsEnabled = true;
                    RocketButton.IsEnabled = false;
                    PointerImage.Visibility = Visibility.Visible;
                    RoctetStart = true;
                    PointerAnimation(120);
                    break;

                case 9:
                    BicycleButton.IsEnabled = true;
                    BeetleButton.IsEnabled = true;
                    SportscarButton.IsEnabled = true;
                    RocketButton.IsEnabled = true;
                    PointerImage.Visibility = Visibility.Hidden;
                    RocketHot.Visibility = Visibility.Hidden;
                    RocketTM.Stop();
                    RoctetStart = false;
                    break;

                // Values other than 1, 2, 3 and 9, including 0, change nothing.
                default:
                    break;
            }
        }

        #endregion

        /// <summary>
        /// 优化内存
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FulshMemor(object sender, EventArgs e)
        {
           // Runs on the UI thread every 10 seconds; -1 for both sizes trims the working set, so
           // pages are released and faulted back in as the UI touches them.
           SetProcessWorkingSetSize(System.Diagnostics.Process.GetCurrentProcess().Handle, -1, -1);
        }

        /// <summary>
        /// 模式指针扫描
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tm_Tick(object sender, EventArgs e)
        {
            // The exact comparison works because the pointer animation holds its end value; after
            // PointerAnimation(120) finishes, a later tick sees 120 and starts the flame once.
            if (Pointer.Angle == 120 && RoctetStart)
            {
                RocketHot.Visibility = Visibility.Visible;
                RocketTM.Start();
                RoctetStart = false;
            }
                       
            string EMMode1;
            RegistryKey keyMode = Registry.CurrentUser.OpenSubKey("Software\\Evritra\\Energy Management");
            // The registry is reopened on every 0.5-second tick so mode changes made elsewhere are
            // picked up; the key and value must exist.
            EMMode1 = keyMode.GetValue("Mode").ToString();

            //获取主窗口句柄
            if (BatteryHwnd() && SystemHwnd())
            {
                // Restores the normal button set the first tick after the settings windows are
                // gone, whatever EMShow(true) had switched to.
                if (bEM)
                {
                    EMShow(false);
                    bEM = false;
                }
                // Applying only on change keeps the pointer from being re-animated every half
                // second; a mode set by a button click is confirmed here once the registry catches
                // up.
                if (EMMode != EMMode1)
                {
                    EMMode = EMMode1;

                    if (EMMode1 == "0")
                    {
                        PointerAnimation(-65);
                        BicycleButton.IsEnabled = false;
                        BeetleButton.IsEnabled = true;
                        SportscarButton.IsEnabled = true;
                        RocketButton.IsEnabled = true;
                        PointerImage.Visibility = Visibility.Visible;
                        RocketHot.Visibility = Visibility.Hidden;
                        RocketTM.Stop();
                        RoctetStart = true;
                    }
                    if (EMMode1 == "1")
                    {
                        PointerAnimation(0);
                        BicycleButton.IsEnabled = true;
                        BeetleButton.IsEnabled = false;
                        SportscarButton.IsEnabled = true;
                        RocketButton.IsEnabled = true;
                        PointerImage.Visibility = Visibility.Visible;
                        RocketHot.Visibility = Visibility.Hidden;
                        RocketTM.Stop();
                        RoctetStart = true;
                    }
                    if (EMMode1 == "2")
                    {
                        PointerAnimation(65);
                        BicycleButton.IsEnabled = true;
                        BeetleButton.IsEnabled = true;
                        SportscarButton.IsEnabled = false;
                        RocketButton.IsEnabled = true;
                        PointerImage.Visibility = Visibility.Visible;
                        RocketHot.Visibility = Visibility.Hidden;
                        RocketTM.Stop();
                        RoctetStart = true;
                    }
                    if (EMMode1 == "3")
                    {
                        PointerAnimation(120);
                        BicycleButton.IsEnabled = true;
                        BeetleButton.IsEnabled = true;
                        SportscarButton.IsEnabled = true;
                        RocketButton.IsEnabled = false;
                        PointerImage.Visibility = Visibility.Visible;
                        RoctetStart = true;
                    }
                    if (EMMode1 == "9")
                    {                        
                        BicycleButton.IsEnabled = true;
                        BeetleButton.IsEnabled = true;
                        SportscarButton.IsEnabled = true;
                        RocketButton.IsEnabled = true;
                        PointerImage.Visibility = Visibility.Hidden;
                        RocketHot.Visibility = Visibility.Hidden;
                        RocketTM.Stop();
                        RoctetStart = false;
                    }

                }
            }
            else
            {
                // While a settings window is open, the same mode mapping is applied to the "Close"
                // button set instead, tracked by EMModeClose; the pointer and flame are still
                // driven from here.
                if (EMModeClose != EMMode1)
                {
                    EMModeClose = EMMode1;
                    if (EMMode1 == "0")
                    {
                        PointerAnimation(-65);
                        BicycleButtonClose.IsEnabled = false;
                        BeetleButtonClose.IsEnabled = true;
                        SportscarButtonClose.IsEnabled = true;
                        RocketButtonClose.IsEnabled = true;
                        PointerImage.Visibility = Visibility.Visible;
                        RocketHot.Visibility = Visibility.Hidden;
                        RocketTM.Stop();
                        RoctetStart = true;
                    }
                    if (EMMode1 == "1")
                    {
                        PointerAnimation(0);
                        BicycleButtonClose.IsEnabled = true;
                        BeetleButtonClose.IsEnabled = false;
                        SportscarButtonClose.IsEnabled = true;
                        RocketButtonClose.IsEnabled = true;
                        PointerImage.Visibility = Visibility.Visible;
                        RocketHot.Visibility = Visibility.Hidden;
                        RocketTM.Stop();
                        RoctetStart = true;
                    }
                    if (EMMode1 == "2")
                    {
                        PointerAnimation(65);
                        BicycleButtonClose.IsEnabled = true;
                        BeetleButtonClose.IsEnabled = true;
                        SportscarButtonClose.IsEnabled = false;
                        RocketButtonClose.IsEnabled = true;
                        PointerImage.Visibility = Visibility.Visible;
                        RocketHot.Visibility = Visibility.Hidden;
                        RocketTM.Stop();
                        RoctetStart = true;
                    }
                    if (EMMode1 == "3")
                    {
                        PointerAnimation(120);
                        BicycleButtonClose.IsEnabled = true;
                        BeetleButtonClose.IsEnabled = true;
                        SportscarButtonClose.IsEnabled = true;
                        RocketButtonClose.IsEnabled = false;
                        PointerImage.Visibility = Visibility.Visible;
                        RoctetStart = true;
                    }
                    if (EMMode1 == "9")
                    {                       
                        BicycleButtonClose.IsEnabled = true;
                        BeetleButtonClose.IsEnabled = true;
                        SportscarButtonClose.IsEnabled = true;
                        RocketButtonClose.IsEnabled = true;
                        PointerImage.Visibility = Visibility.Hidden;
                        RocketHot.Visibility = Visibility.Hidden;
                        RocketTM.Stop();
                        RoctetStart = false;
                    }
                }
            }
            // The battery refresh runs on every tick, whichever branch ran above.
            keyMode.Close();
            //电池边界
            BatteryValueDisplay();
        }

        #region 鼠标拖动窗口
        /// <summary>
        /// DragMove is only valid while the left button is held, which holds inside this handler;
        /// dragging is refused while either settings window is open.
        /// </summary>
        private void WindowsMouse_LeftDown(object sender, RoutedEventArgs e)
        {
            if (BatteryHwnd() && SystemHwnd())
            {
                Point _p = Mouse.GetPosition(null);
                // A reported position of exactly (0, 0) skips the drag.
                if (_p.X == 0 && _p.Y == 0)
                {
                    return;
                }
                DragMove();
            }
        }
        #endregion

        #region 窗体按钮功能实现
        /// <summary>
        /// Closes this window, then sends command 1 to the EnergyCut_Window window; Window_Closed
        /// also sends command 1 when the window closes.
        /// </summary>
        private void ButtonClose_Click(object sender, RoutedEventArgs e)
        {
            if (BatteryHwnd() && SystemHwnd())
            {
                this.Close();
                IntPtr hwnd = new IntPtr(0);
                hwnd = FindWindow("EnergyCut_Window", "");
                SendMessage(hwnd, 0x461, new IntPtr(0x01), "");
            }
        }

        public delegate void HelpFiles();
        /// <summary>
        /// Raised directly without a null check, so a handler must be attached before the help
        /// button or F1 is used.
        /// </summary>
        public event HelpFiles ClickHelpFile;

        /// <summary>
        /// Raises ClickHelpFile only when no settings window is open and no top-level window with
        /// the fixed title used here is found, so the help request is not repeated while that
        /// window exists.
        /// </summary>
        private void ButtonHelp_Click(object sender, RoutedEventArgs e)
        {
            if(BatteryHwnd() && SystemHwnd())
            {
                IntPtr hwnd = new IntPtr(0);
                hwnd = FindWindow(null, "Evritra Energy Management 7.0");
                if (hwnd == IntPtr.Zero)
                    ClickHelpFile();
                //帮助按钮
            }
        }
        /// <summary>
        /// Unlike the help button, F1 does not check for the settings windows; it only checks for
        /// the titled window before raising ClickHelpFile.
        /// </summary>
        private void F1Help_Click(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == Key.F1)
            {
                IntPtr hwnd = new IntPtr(0);
                hwnd = FindWindow(null, "Evritra Energy Management 7.0");
                if (hwnd == IntPtr.Zero)
                    ClickHelpFile();
            }
               //帮助按钮
        }

        public delegate void PowerSaverMode();
        public event PowerSaverMode ClickBicycle;
        /// <summary>
        /// Updates the buttons and pointer first, then raises ClickBicycle so the subscriber can
        /// apply the mode; a handler must be attached since the event is invoked directly.
        /// </summary>
        private void BicycleButton_Click(object sender, RoutedEventArgs e)
        {
            if (BatteryHwnd() && SystemHwnd())
            {
                BicycleButton.IsEnabled = false;
                BeetleButton.IsEnabled = true;
                SportscarButton.IsEnabled = true;
                RocketButton.IsEnabled = true;
                PointerAnimation(-65);
                // After the event returns, the flame is hidden, its timer stopped and RoctetStart
                // re-armed for a later switch to the top mode.
                ClickBicycle();
                RocketHot.Visibility = Visibility.Hidden; ;
                RocketTM.Stop();
                RoctetStart = true;
                
            }
        }

        public delegate void BalancedMode();
        public event BalancedMode ClickBeetle;
        private void BeetleButton_Click(object sender, RoutedEventArgs e)
        {
            if (BatteryHwnd() && SystemHwnd())
            {
                BicycleButton.IsEnabled = true;
                BeetleButton.IsEnabled = false;
                SportscarButton.IsEnabled = true;
                RocketButton.IsEnabled = true;
                PointerAnimation(0);
                ClickBeetle();
                RocketHot.Visibility = Visibility.Hidden; ;
                RocketTM.Stop();
                RoctetStart = true;
            }
        }

        public delegate void HighPerformanceMode();
        public event HighPerformanceMode ClickSportscar;
        private void SportscarButton_Click(object sender, RoutedEventArgs e)
        {
            if (BatteryHwnd() && SystemHwnd())
            {
                BicycleButton.IsEnabled = true;
                BeetleButton.IsEnabled = true;
                SportscarButton.IsEnabled = false;
                RocketButton.IsEnabled = true;
                PointerAnimation(65);
                ClickSportscar();
                RocketHot.Visibility = Visibility.Hidden; ;
                RocketTM.Stop();
                RoctetStart = true;
            }
        }

        public delegate void SuperPerformanceMode();
        public event SuperPerformanceMode ClickRocket;
        /// <summary>
        /// Unlike the other mode buttons, this does not touch RocketHot, RocketTM or RoctetStart;
        /// the flame starts when tm_Tick sees the pointer at 120 while RoctetStart is still true.
        /// </summary>
        private void RocketButton_Click(object sender, RoutedEventArgs e)
        {
            if (BatteryHwnd() && SystemHwnd())
            {
                BicycleButton.IsEnabled = true;
                BeetleButton.IsEnabled = true;
                SportscarButton.IsEnabled = true;
                RocketButton.IsEnabled = false;
                PointerAnimation(120);
                ClickRocket();
            }
        }

        /// <summary>
        /// Shows the pressed image, then opens the advanced settings dialog only if no window
        /// titled with the SYSTEMSETTING resource string exists, so a second copy is not opened.
        /// </summary>
        private void SetModeButton_Click(object sender, RoutedEventArgs e)
        {
            ImageBrush myBrush = new ImageBrush();
            myBrush.ImageSource = new BitmapImage(new Uri(@"pack://application:,,,/EMWpfUI;Component/Resources/set2_3.png", UriKind.RelativeOrAbsolute));
            SetSystem.Fill = myBrush;
            IntPtr hwnd1 = new IntPtr(0);
            string strTitle = global::EMWpfUI.Properties.Resources.SYSTEMSETTING;
            hwnd1 = FindWindow(null, strTitle);
               if (hwnd1 == IntPtr.Zero)
                {
                    // The alternate button set is shown before the dialog opens so this window
                    // shows those buttons while the dialog is up.
                    EMShow(true);

                    AdvancedSettings AdvancedSettingsWindow = new AdvancedSettings();
                    AdvancedSettingsWindow.Owner = this;
                    // ShowDialog blocks this handler until the dialog closes, but the dispatcher
                    // timers keep ticking in the dialog's message loop, so tm_Tick keeps syncing
                    // the mode and later restores the normal buttons through bEM.
                    AdvancedSettingsWindow.ShowDialog();
                }
         }

        /// <summary>
        /// The hover image is only applied when no settings window is open, while the leave handler
        /// always restores the normal image.
        /// </summary>
        private void SetModeButton_Enter(object sender, RoutedEventArgs e)
        {
            if(BatteryHwnd() && SystemHwnd())
            {
                ImageBrush myBrush = new ImageBrush();
                myBrush.ImageSource = new BitmapImage(new Uri(@"pack://application:,,,/EMWpfUI;Component/Resources/set2_2.png", UriKind.RelativeOrAbsolute));
                SetSystem.Fill = myBrush;
            }
            
        }

        private void SetModeButton_Leave(object sender, RoutedEventArgs e)
        {
            ImageBrush myBrush = new ImageBrush();
            myBrush.ImageSource = new BitmapImage(new Uri(@"pack://application:,,,/EMWpfUI;Component/Resources/set2_1.png", UriKind.RelativeOrAbsolute));
            SetSystem.Fill = myBrush;
        }

        /// <summary>
        /// Shows the pressed image and sends the same command 3 as BatteryPage to the
        /// EnergyCut_Window window.
        /// </summary>
        private void BatterySetButton_Click(object sender, RoutedEventArgs e)
        {
            
            // Only the system-settings window blocks this button; an open battery-settings window
            // does not.
            if(SystemHwnd())
            {
                ImageBrush myBrush = new ImageBrush();
                myBrush.ImageSource = new BitmapImage(new Uri(@"pack://application:,,,/EMWpfUI;Component/Resources/set_3.png", UriKind.RelativeOrAbsolute));
                BatterySet.Fill = myBrush;
                IntPtr hwnd = new IntPtr(0);
                hwnd = FindWindow("EnergyCut_Window", "");
                SendMessage(hwnd, 0x461, new IntPtr(0x03), "");
            }
        }

        private void BatterySetButton_Enter(object sender, RoutedEventArgs e)
        {
            if(BatteryHwnd() && SystemHwnd())
            {
                ImageBrush myBrush = new ImageBrush();
                myBrush.ImageSource = new BitmapImage(new Uri(@"pack://application:,,,/EMWpfUI;Component/Resources/set_2.png", UriKind.RelativeOrAbsolute));
                BatterySet.Fill = myBrush;
            }
        }

        private void BatterySetButton_Leave(object sender, RoutedEventArgs e)
        {
            ImageBrush myBrush = new ImageBrush();
            myBrush.ImageSource = new BitmapImage(new Uri(@"pack://application:,,,/EMWpfUI;Component/Resources/set_1.png", UriKind.RelativeOrAbsolute));
            BatterySet.Fill = myBrush;
        }


#endregion

        /// <summary>
        /// 模式指针动画
        /// </summary>
        /// <param name="PointerNumber"></param>
        public void PointerAnimation(int PointerNumber)
        {
            // Animates the pointer's rotation from its current angle to the target over 0.1
            // seconds; BeginAnimation replaces any animation already running on Angle, and the end
            // value is held, which tm_Tick's 120-degree test relies on.
            DoubleAnimation PointerAnimation = new DoubleAnimation();
            PointerAnimation.To = PointerNumber;
            PointerAnimation.Duration = TimeSpan.Parse("0:0:0.1");
            Pointer.BeginAnimation(RotateTransform.AngleProperty, PointerAnimation);
        }

        /// <summary>
        /// 隐藏异常按钮
        /// </summary>
        /// <param name="show"></param>
        public void EMShow(bool show)
        {
            // Swaps between the normal button set and its "Close" twins; true hides the normal
            // mode, close and help buttons and shows the twins, false does the reverse, and the
            // top-mode button of either set appears only when the registry flag is "1".
            if (show)
            {
                bEM = true;
                BicycleButton.Visibility = Visibility.Hidden;
                BeetleButton.Visibility = Visibility.Hidden;
                SportscarButton.Visibility = Visibility.Hidden;
                RocketButton.Visibility = Visibility.Hidden;
                ButtonClose.Visibility = Visibility.Hidden;
                ButtonHelp.Visibility = Visibility.Hidden;

                BicycleButtonClose.Visibility = Visibility.Visible;
                BeetleButtonClose.Visibility = Visibility.Visible;
                SportscarButtonClose.Visibility = Visibility.Visible;
                RegistryKey keyEvritra = Registry.CurrentUser.OpenSubKey("Software\\Evritra\\Energy Management");
                Support = keyEvritra.GetValue("SupportSuperPerfomance").ToString();
                keyEvritra.Close();
                if (Support == "1")
                    RocketButtonClose.Visibility = Visibility.Visible;
                else
                    RocketButtonClose.Visibility = Visibility.Hidden;
                ButtonCloseClose.Visibility = Visibility.Visible;
                ButtonHelpClose.Visibility = Visibility.Visible;
            }
            else
            {
                BicycleButton.Visibility = Visibility.Visible;
                BeetleButton.Visibility = Visibility.Visible;
                SportscarButton.Visibility = Visibility.Visible;
                RegistryKey keyEvritra = Registry.CurrentUser.OpenSubKey("Software\\Evritra\\Energy Management");
                Support = keyEvritra.GetValue("SupportSuperPerfomance").ToString();
                keyEvritra.Close();
                if (Support == "1")
                    RocketButton.Visibility = Visibility.Visible;
                else
                    RocketButton.Visibility = Visibility.Hidden;
                ButtonClose.Visibility = Visibility.Visible;
                ButtonHelp.Visibility = Visibility.Visible;

                BicycleButtonClose.Visibility = Visibility.Hidden;
                BeetleButtonClose.Visibility = Visibility.Hidden;
                SportscarButtonClose.Visibility = Visibility.Hidden;
                RocketButtonClose.Visibility = Visibility.Hidden;
                ButtonCloseClose.Visibility = Visibility.Hidden;
                ButtonHelpClose.Visibility = Visibility.Hidden;
            }          
        }
        bool AltDown = false;
        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Alt combinations arrive as Key.System, so the real key is read from SystemKey;
            // pressing Alt records the state and returns.
            if (e.SystemKey == Key.LeftAlt || e.SystemKey == Key.RightAlt)
            {
                this.AltDown = true;
                return;
            }
            else if (e.SystemKey == Key.F4 && this.AltDown)
            {
                // Alt followed by F4 while Alt is still held closes the window, which in turn
                // raises Window_Closed.
                this.Close();
            }
        }
        /// <summary>
        /// Releasing either Alt key clears the flag, so a later F4 alone does nothing here.
        /// </summary>
        private void Window_PreviewKeyUP(object sender, KeyEventArgs e)
        {
            if ((e.SystemKey == Key.LeftAlt) || (e.SystemKey == Key.RightAlt))
                this.AltDown = false;
        }

        /// <summary>
        /// True when no window titled with the BATTERYSET resource string is found; callers treat
        /// true as permission to act.
        /// </summary>
        private bool BatteryHwnd()
        {
            IntPtr hwnd = new IntPtr(0);
            string strTitle = global::EMWpfUI.Properties.Resources.BATTERYSET;
            hwnd = FindWindow(null, strTitle);


            if (hwnd == IntPtr.Zero)
                return true;
            else
                return false;
        }

        /// <summary>
        /// True when no window titled with the SYSTEMSETTING resource string is found; combined
        /// with BatteryHwnd it gates most handlers and selects tm_Tick's branch.
        /// </summary>
        private bool SystemHwnd()
        {
            IntPtr hwnd = new IntPtr(0);
            string strTitle = global::EMWpfUI.Properties.Resources.SYSTEMSETTING;
            hwnd = FindWindow(null, strTitle);


            if (hwnd == IntPtr.Zero)
                return true;
            else
                return false;
        }

        #region 火箭动画显示
        /// <summary>
        /// Shows one flame frame per 0.1-second tick and advances n; the reset before loading wraps
        /// the loop, e.g. n = 90 loads frame 10090 and becomes 91, so the next tick resets to 60
        /// and loads 10060, giving 31 frames per cycle.
        /// </summary>
        private void RocketTick(object sender, EventArgs e)
        {
            if (n > 90)
            n = 60;

            ImageBrush myBrush = new ImageBrush();
            // The frame name is "100" followed by n, so n = 60 gives 10060.PNG and n = 90 gives
            // 10090.PNG.
            myBrush.ImageSource = new BitmapImage(new Uri("pack://application:,,,/EMWpfUI;Component/Resources/HOT/100"+n+".PNG", UriKind.RelativeOrAbsolute));
            RocketHot.Fill = myBrush;
            n++;
            }
        #endregion

        #region  电池显示
        /// <summary>
        /// Reads the power status, toggles the AC icon on change, and redraws the percent as digit
        /// images plus a progress bar only when the percent differs from iBatteryValue.
        /// </summary>
        private void BatteryValueDisplay()
        {
            SystemPowerStatus pwrStatus = new SystemPowerStatus();
            GetSystemPowerStatus(ref pwrStatus);
            
            string ACStatus1 = pwrStatus.ACLineStatus.ToString();
            // An AC-line text of "0" hides the icon; any other text shows it.
            if (ACStatus != ACStatus1)
            {
                ACStatus = ACStatus1;
                if (ACStatus1 == "0")
                {
                    IconImage.Visibility = Visibility.Hidden;
                }
                else
                {
                    IconImage.Visibility = Visibility.Visible;
                }

            }
            ACStatus1.Clone();
            string BatteryValue1 = "0";
            BatteryValue1 = pwrStatus.BatteryLifePercent.ToString();
            // The percent is parsed from its text form and stored in the static bBattery, which
            // BatteryNumber exposes.
            bBattery =  int.Parse(BatteryValue1);
            if (iBatteryValue != bBattery)
            {
                iBatteryValue = bBattery;
                if (bBattery < 10 && bBattery > 0)
                {
                    BatteryImageThree.Visibility = Visibility.Hidden;
                    BatteryImageOne.Visibility = Visibility.Hidden;
                    BatteryImageTwo.Visibility = Visibility.Visible;
                    ImageO.Visibility = Visibility.Visible;
                    ImageBrush myBrushOne = new ImageBrush();
                    // One digit: for 7 the text is "7", so 7.png goes into BatteryImageTwo and
                    // BatteryImageOne is hidden.
                    myBrushOne.ImageSource = new BitmapImage(new Uri(@"pack://application:,,,/EMWpfUI;Component/Resources/BatteryImage/" + BatteryValue1[0] + ".png", UriKind.RelativeOrAbsolute));
                    BatteryImageTwo.Fill = myBrushOne;
                }
                else if (bBattery >= 10 && bBattery < 100)
                {
                    BatteryImageThree.Visibility = Visibility.Hidden;
                    BatteryImageOne.Visibility = Visibility.Visible;
                    BatteryImageTwo.Visibility = Visibility.Visible;
                    ImageO.Visibility = Visibility.Visible;
                    ImageBrush myBrushOne = new ImageBrush();
                    // Two digits: for 57 the first character gives 5.png for BatteryImageOne and
                    // the second gives 7.png for BatteryImageTwo.
                    myBrushOne.ImageSource = new BitmapImage(new Uri(@"pack://application:,,,/EMWpfUI;Component/Resources/BatteryImage/" + BatteryValue1[0] + ".png", UriKind.RelativeOrAbsolute));
                    BatteryImageOne.Fill = myBrushOne;
                    ImageBrush myBrushtwo = new ImageBrush();
                    myBrushtwo.ImageSource = new BitmapImage(new Uri(@"pack://application:,,,/EMWpfUI;Component/Resources/BatteryImage/" + BatteryValue1[1] + ".png", UriKind.RelativeOrAbsolute));
                    BatteryImageTwo.Fill = myBrushtwo;
                }
                else if (bBattery == 100)
                {
                    // At 100 all three digit images show 1, 0 and 0.
                    BatteryImageThree.Visibility = Visibility.Visible;
                    BatteryImageOne.Visibility = Visibility.Visible;
                    BatteryImageTwo.Visibility = Visibility.Visible;
                    ImageO.Visibility = Visibility.Visible;
                    ImageBrush myBrushthree = new ImageBrush();
                    myBrushthree.ImageSource = new BitmapImage(new Uri(@"pack://application:,,,/EMWpfUI;Component/Resources/BatteryImage/" + 1 + ".png", UriKind.RelativeOrAbsolute));
                    BatteryImageThree.Fill = myBrushthree;
                    ImageBrush myBrushOne = new ImageBrush();
                    myBrushOne.ImageSource = new BitmapImage(new Uri(@"pack://application:,,,/EMWpfUI;Component/Resources/BatteryImage/" + 0 + ".png", UriKind.RelativeOrAbsolute));
                    BatteryImageOne.Fill = myBrushOne;
                    ImageBrush myBrushTwo = new ImageBrush();
                    myBrushTwo.ImageSource = new BitmapImage(new Uri(@"pack://application:,,,/EMWpfUI;Component/Resources/BatteryImage/" + 0 + ".png", UriKind.RelativeOrAbsolute));
                    BatteryImageTwo.Fill = myBrushTwo;
                }
                else if (bBattery == 255)
                {
                    // A reading of 255 hides all digits, shows the power icon and stores 0, so the
                    // progress bar and BatteryNumber report 0; a reading of 0, or 101 to 254,
                    // matches no branch and leaves the digit images unchanged.
                    BatteryImageThree.Visibility = Visibility.Hidden;
                    BatteryImageOne.Visibility = Visibility.Hidden;
                    BatteryImageTwo.Visibility = Visibility.Hidden;
                    ImageO.Visibility = Visibility.Hidden;
                    IconImage.Visibility = Visibility.Visible;
                    ImageBrush myBrushTwo = new ImageBrush();
                    myBrushTwo.ImageSource = new BitmapImage(new Uri(@"pack://application:,,,/EMWpfUI;Component/Resources/BatteryImage/" + 0 + ".png", UriKind.RelativeOrAbsolute));
                    BatteryImageTwo.Fill = myBrushTwo;
                    bBattery = 0;
                }
                // The progress bar is set from bBattery after the branches, so a 255 reading shows
                // as empty.
                ProgressBarBattery.Value = bBattery;
            }
        }

        #endregion

        /// <summary>
        /// Runs on every close path, including the close button and Alt+F4, and sends command 1 to
        /// the EnergyCut_Window window.
        /// </summary>
        private void Window_Closed(object sender, EventArgs e)
        {
            IntPtr hwnd = new IntPtr(0);
            hwnd = FindWindow("EnergyCut_Window", "");
            SendMessage(hwnd, 0x461, new IntPtr(0x01), "");
        }
    }
}
