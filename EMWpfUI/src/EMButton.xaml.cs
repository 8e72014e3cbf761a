/*
 * Shows a small window near the bottom-right of the primary screen that plays a short frame
 * animation for a chosen scheme value and then closes itself. Setting SchemeValue calls EMScheme,
 * which stops every timer, shows and activates the window and starts the one timer that the value
 * selects. Each of the four animation timers ticks every 100 ms, shares the frame counter n and,
 * after its fifth frame, hands over to the close timer, which closes the window two seconds later.
 * Once the window has closed, later values are ignored.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using Brush = System.Windows.Media.Brush;
using MessageBox = System.Windows.MessageBox;
using Panel = System.Windows.Controls.Panel;

namespace EMWpfUI
{
    /// <summary>
    /// EMButton.xaml 的交互逻辑
    /// </summary>
    public partial class EMButton : Window
    {
        /// <summary>
        /// Frame counter shared by the four animation handlers. EMScheme resets it to 1 before
        /// starting a timer, and a handler that finds it at 6 ends its animation.
        /// </summary>
        private int n = 1;
        private DispatcherTimer EMSchemePowerTime = new DispatcherTimer();//设置时间
        private DispatcherTimer EMSchemeBalancedTime = new DispatcherTimer();//设置时间
        private DispatcherTimer EMSchemeHighPerformanceTime = new DispatcherTimer();//设置时间
        private DispatcherTimer EMSchemeEvritraDynamicGraphicsTime = new DispatcherTimer();//设置时间
        /// <summary>
        /// Fires 2 seconds after it is started and closes the window. Value 7 starts it directly,
        /// and each animation starts it after its last frame.
        /// </summary>
        private DispatcherTimer EMSchemeTimeClose = new DispatcherTimer();//设置时间
        private bool bClosed = false;//窗口已關閉

        public EMButton()
        {
            n = 1;            
            // Manual placement makes the window use the Top and Left set next. That puts it 150
            // units in from the right and 90 up from the bottom of the full-screen client area of
            // the primary screen.
            WindowStartupLocation = WindowStartupLocation.Manual;                                           
            this.Top = SystemParameters.FullPrimaryScreenHeight - 90;
            this.Left = SystemParameters.FullPrimaryScreenWidth - 150;
            InitializeComponent();
            this.EMSchemePowerTime.Tick += new EventHandler(SchemePower);
            // The five-argument TimeSpan is days, hours, minutes, seconds and milliseconds, so
            // this is one frame every 100 ms.
            this.EMSchemePowerTime.Interval = new TimeSpan(0, 0, 0, 0,100);
            this.EMSchemeBalancedTime.Tick += new EventHandler(SchemeBalanced);
            this.EMSchemeBalancedTime.Interval = new TimeSpan(0, 0, 0, 0, 100);
            this.EMSchemeHighPerformanceTime.Tick += new EventHandler(SchemeHighPerformance);
            this.EMSchemeHighPerformanceTime.Interval = new TimeSpan(0, 0, 0, 0, 100);
            this.EMSchemeEvritraDynamicGraphicsTime.Tick += new EventHandler(EvritraDynamicGraphics);
            this.EMSchemeEvritraDynamicGraphicsTime.Interval = new TimeSpan(0, 0, 0, 0, 100);
            this.EMSchemeTimeClose.Tick += new EventHandler(SchemeClose);
            // The four-argument TimeSpan is days, hours, minutes and seconds, so the close delay
            // is 2 seconds.
            this.EMSchemeTimeClose.Interval = new TimeSpan(0, 0, 0, 2);           
            // A closed window cannot be shown again, so EMScheme ignores later values.
            this.Closed += (s, e) => bClosed = true;
        }
        
        /// <summary>
        /// 7 is a mode with no animation: it only starts the close timer. Values other than 0 to 3
        /// and 7 show the window, stop any running timer and start none.
        /// </summary>
        int _SchemeValue = 7;
       
        public int SchemeValue
        {
            get { return _SchemeValue; }
            set
            {
                _SchemeValue = value;
                // Each assignment shows the window and starts a timer again, even when the value
                // has not changed, until the window has closed.
                EMScheme(_SchemeValue);             
            }
        }       

        protected void EMScheme(int bValue)
        {         
            if (bClosed)
                return;
            // A new value stops the animation or close timer that an earlier value started.
            EMSchemePowerTime.Stop();
            EMSchemeBalancedTime.Stop();
            EMSchemeHighPerformanceTime.Stop();
            EMSchemeEvritraDynamicGraphicsTime.Stop();
            EMSchemeTimeClose.Stop();
            // Runs on every accepted value. A value that arrives while an earlier animation plays
            // brings the window forward and, with n reset below, restarts from the first frame.
            this.Show();
            Activate();
            InitializeComponent();
            if (bValue == 0)
            {
                n = 1;
                EMSchemePowerTime.Start();
            }
            else if (bValue == 1)
            {
                n = 1;
                EMSchemeBalancedTime.Start();                
            }
            else if (bValue == 2)
            {
                n = 1;
                EMSchemeHighPerformanceTime.Start();               
            }
            else if (bValue == 3)
            {
                n = 1;
                EMSchemeEvritraDynamicGraphicsTime.Start();
            }           
            else if (bValue == 7)
            {
                n = 1;               
                EMSchemeTimeClose.Start();                
            }
        }

        /// <summary>
        /// Each tick draws one frame into EM1 and advances n. Ticks with n from 1 to 5 load em10001
        /// to em10005, and the sixth tick stops this timer and starts the close timer. The
        /// animation therefore lasts about 600 ms before the 2-second close delay.
        /// </summary>
        private void SchemePower(object sender, EventArgs e)
        {
            if (n == 6)
            {
                EMSchemePowerTime.Stop();
                EMSchemeTimeClose.Start();
            }
            else
            {
                System.Windows.Media.ImageBrush imageBrush = new System.Windows.Media.ImageBrush();
                // The file name is the folder prefix with n appended; for example, n = 3 gives
                // em10003.PNG, read from a resource in the EMWpfUI assembly.
                imageBrush.ImageSource = new BitmapImage(new Uri("pack://application:,,,/EMWpfUI;Component/Resources/EMButton/PowerSever/em1000" + n + ".PNG"));
                EM1.Fill = imageBrush;
                n++;
            }
        }

        /// <summary>
        /// Same frame steps as SchemePower, using the Balanced frames em20001 to em20005.
        /// </summary>
        private void SchemeBalanced(object sender, EventArgs e)
        {
            if (n == 6)
            {
                EMSchemeBalancedTime.Stop();
                EMSchemeTimeClose.Start();
            }
            else
            {
                System.Windows.Media.ImageBrush imageBrush = new System.Windows.Media.ImageBrush();
                imageBrush.ImageSource = new BitmapImage(new Uri("pack://application:,,,/EMWpfUI;Component/Resources/EMButton/Balanced/em2000" + n + ".PNG"));
                EM1.Fill = imageBrush;
                n++;
            }
        }

        /// <summary>
        /// Same frame steps as SchemePower, using the HighPerformance frames em30001 to em30005.
        /// </summary>
        private void SchemeHighPerformance(object sender, EventArgs e)
        {
            if (n == 6)
            {
                EMSchemeHighPerformanceTime.Stop();
                EMSchemeTimeClose.Start();
            }
            else
            {
                System.Windows.Media.ImageBrush imageBrush = new System.Windows.Media.ImageBrush();
                imageBrush.ImageSource = new BitmapImage(new Uri("pack://application:,,,/EMWpfUI;Component/Resources/EMButton/HighPerformance/em3000" + n + ".PNG"));
                EM1.Fill = imageBrush;
                n++;
            }
        }

        /// <summary>
        /// Same frame steps as SchemePower, using the EvritraDynamicGraphics frames em40001 to
        /// em40005.
        /// </summary>
        private void EvritraDynamicGraphics(object sender, EventArgs e)
        {
            if (n == 6)
            {
                EMSchemeEvritraDynamicGraphicsTime.Stop();
                EMSchemeTimeClose.Start();
            }
            else
            {
                System.Windows.Media.ImageBrush imageBrush = new System.Windows.Media.ImageBrush();
                imageBrush.ImageSource = new BitmapImage(new Uri("pack://application:,,,/EMWpfUI;Component/Resources/EMButton/EvritraDynamicGraphics/em4000" + n + ".PNG"));
                EM1.Fill = imageBrush;
                n++;
            }
        }


        /// <summary>
        /// Closing raises Closed, which sets bClosed, so later SchemeValue assignments no longer
        /// show the window or start timers.
        /// </summary>
        private void SchemeClose(object sender, EventArgs e)
        {
            EMSchemeTimeClose.Stop();
            Close();
        }
    }
}

/// <summary>
/// The field order and sizes follow the Win32 SYSTEM_POWER_STATUS structure: four bytes, then two
/// 32-bit integers. Reordering or resizing a field would break that match for a native call that
/// fills it.
/// </summary>
public struct SystemPowerStatus
{
    public Byte ACLineStatus;
    public Byte BatteryFlag;
    public Byte BatteryLifePercent;
    public Byte Reserved1;
    public Int32 BatteryLifeTime;
    public Int32 BatteryFullLifeTime;
}
