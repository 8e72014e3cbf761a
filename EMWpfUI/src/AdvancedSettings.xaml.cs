/*
 * Backs a settings window with three on/off feature rows, a fourth toggle row and a dust-cleaning
 * row; it restores their state from the current user's registry and reports each change to another
 * top-level window through a Windows message. The constructor reads three registry strings: a
 * three-flag status string picks which button of each pair is shown, a four-flag string hides
 * whole rows, and a one-flag string reveals the dust row. It then stacks the remaining rows by
 * computing top margins, with spacing that depends on the UI language. Every click handler first
 * calls DustIsOpen and does nothing while the dust window exists. Starting dust cleaning swaps the
 * rows to their *Close button variants and sets bDustClose, and a 50 ms timer swaps them back once
 * that window is gone.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using System.Globalization;
using System.Threading;
using System.Resources;
using Microsoft.Win32;

namespace EMWpfUI
{
    /// <summary>
    /// Interaction logic for AdvancedSettings.xaml
    /// </summary>
    public partial class AdvancedSettings : Window
    {
        /// <summary>
        /// Polling timer created with the window; the constructor wires it to tm_Tick and starts
        /// it, so it runs on the UI thread for as long as the window lives.
        /// </summary>
        private DispatcherTimer tm = new DispatcherTimer();  
        /// <summary>
        /// The order inside the constructor matters: InitializeComponent must create the named
        /// controls before any Visibility or Margin is set, and the row-hiding block must zero the
        /// row counters before the margin blocks read them.
        /// </summary>
        public AdvancedSettings()
        {
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            this.InitializeComponent();
            // Set as soon as the window is built; the AdvancedSetOpen property exposes this static
            // flag, and the close paths clear it.
            bAdvancedOpen = true;

            string ADVSTATUS;
            // OpenSubKey opens the key read-only and returns null if it does not exist, so the
            // constructor expects this key and its ADVSTATUS value to be present.
            RegistryKey AdvancedSettings = Registry.CurrentUser.OpenSubKey(@"Software\Evritra\Energy Management\2.0");
            // ADVSTATUS is a string of at least three characters, one per feature row in the order
            // HDD, ALS, DDR; a '1' at a position selects the Open button for that row, and any
            // other character selects the Close button.
            ADVSTATUS = AdvancedSettings.GetValue("ADVSTATUS").ToString();   
            AdvancedSettings.Close();
           
            // Parent of a specific culture is its neutral language, e.g. "cs-CZ" gives "cs"; a UI
            // culture that is already neutral has the invariant culture as parent, whose Name is
            // empty, so it falls through to the else branch.
            CultureInfo mycurrentCultureInfo = System.Threading.Thread.CurrentThread.CurrentUICulture.Parent;          //cs es
            // These seven languages use the *Max variants of the row buttons, and both plain
            // buttons are hidden; every other language uses the plain pair and leaves the *Max
            // buttons as the XAML declares them.
            if ((mycurrentCultureInfo.Name == "cs" ) || (mycurrentCultureInfo.Name == "es") || (mycurrentCultureInfo.Name == "fr") || (mycurrentCultureInfo.Name == "el") || (mycurrentCultureInfo.Name == "bg")  || (mycurrentCultureInfo.Name == "pt") || (mycurrentCultureInfo.Name == "ru") )
            {
                //HDD 開啟
                if (ADVSTATUS[0] == '1')
                { 
                    // The b* strings mirror the three registry flags in memory; the click handlers
                    // concatenate them back into the status string, and DustUIClose reads them to
                    // decide which button of each pair to swap.
                    bHDD = "1";
                    HddButtonClose.Visibility = System.Windows.Visibility.Hidden;
                    HddButtonOpen.Visibility = System.Windows.Visibility.Hidden;
                    HddButtonCloseMax.Visibility = System.Windows.Visibility.Hidden;
                    HddButtonOpenMax.Visibility = System.Windows.Visibility.Visible;
                }
                else
                {
                    bHDD = "0";
                    HddButtonClose.Visibility = System.Windows.Visibility.Hidden;
                    HddButtonOpen.Visibility = System.Windows.Visibility.Hidden;
                    HddButtonCloseMax.Visibility = System.Windows.Visibility.Visible;
                    HddButtonOpenMax.Visibility = System.Windows.Visibility.Hidden;
                }
                //ALS 開啟
                if (ADVSTATUS[1] == '1')
                {
                    // Same pattern as the HDD row, driven by the second character of ADVSTATUS.
                    bALS = "1";
                    BrightnessButtonClose.Visibility = System.Windows.Visibility.Hidden;
                    BrightnessButtonOpen.Visibility = System.Windows.Visibility.Hidden;
                    BrightnessButtonCloseMax.Visibility = System.Windows.Visibility.Hidden;
                    BrightnessButtonOpenMax.Visibility = System.Windows.Visibility.Visible;
                }
                else
                { 
                    bALS = "0";
                    BrightnessButtonClose.Visibility = System.Windows.Visibility.Hidden;
                    BrightnessButtonOpen.Visibility = System.Windows.Visibility.Hidden;
                    BrightnessButtonCloseMax.Visibility = System.Windows.Visibility.Visible;
                    BrightnessButtonOpenMax.Visibility = System.Windows.Visibility.Hidden;
                }
                //節能DDR4模式開啟
                if (ADVSTATUS[2] == '1')
                {
                    // Same pattern, driven by the third character of ADVSTATUS.
                    bDDR = "1";
                    PowerSavingButtonClose.Visibility = System.Windows.Visibility.Hidden;
                    PowerSavingButtonOpen.Visibility = System.Windows.Visibility.Hidden;
                    PowerSavingButtonCloseMax.Visibility = System.Windows.Visibility.Hidden;
                    PowerSavingButtonOpenMax.Visibility = System.Windows.Visibility.Visible;
                }
                else
                {
                    bDDR = "0";
                    PowerSavingButtonClose.Visibility = System.Windows.Visibility.Hidden;
                    PowerSavingButtonOpen.Visibility = System.Windows.Visibility.Hidden;
                    PowerSavingButtonCloseMax.Visibility = System.Windows.Visibility.Visible;
                    PowerSavingButtonOpenMax.Visibility = System.Windows.Visibility.Hidden;
                }
            }

               else
               {
                    //HDD 開啟
                    if (ADVSTATUS[0] == '1')
                    {
                        // Plain-button branch: only the Open/Close pair of each row is toggled,
                        // and the same character positions as above map to bHDD, bALS and bDDR.
                        bHDD = "1";
                        HddButtonClose.Visibility = System.Windows.Visibility.Hidden;
                        HddButtonOpen.Visibility = System.Windows.Visibility.Visible;
                    }
                    else
                    {
                        bHDD = "0";
                        HddButtonClose.Visibility = System.Windows.Visibility.Visible;
                        HddButtonOpen.Visibility = System.Windows.Visibility.Hidden;
                    }
                    //ALS 開啟
                    if (ADVSTATUS[1] == '1')
                    {
                        bALS = "1";
                        BrightnessButtonClose.Visibility = System.Windows.Visibility.Hidden;
                        BrightnessButtonOpen.Visibility = System.Windows.Visibility.Visible;
                    }
                    else
                    {
                        bALS = "0";
                        BrightnessButtonClose.Visibility = System.Windows.Visibility.Visible;
                        BrightnessButtonOpen.Visibility = System.Windows.Visibility.Hidden;
                    }
                    //節能DDR4模式開啟
                    if (ADVSTATUS[2] == '1')
                    {
                        bDDR = "1";
                        PowerSavingButtonClose.Visibility = System.Windows.Visibility.Hidden;
                        PowerSavingButtonOpen.Visibility = System.Windows.Visibility.Visible;
                    }
                    else
                    {
                        bDDR = "0";
                        PowerSavingButtonClose.Visibility = System.Windows.Visibility.Visible;
                        PowerSavingButtonOpen.Visibility = System.Windows.Visibility.Hidden;
                    }
            }
            string CustomerSettings;
            // A separate key holds the row-visibility string; like the first read, this expects
            // the key and value to exist.
            RegistryKey AdvancedSettings1 = Registry.CurrentUser.OpenSubKey(@"Software\Evritra\Energy Management\AdvancedSettings");
            // The string needs at least four characters: positions 0 to 3 hide the HDD, ALS, DDR
            // and fourth rows respectively when they hold '1'.
            CustomerSettings = AdvancedSettings1.GetValue("AdvancedSettings").ToString();
            AdvancedSettings1.Close();
            
            // A hidden row hides its label, description, every button variant and its separator
            // image, which overrides whatever the ADVSTATUS branch above made visible.
            if (CustomerSettings[0] == '1')
            {
                HDDText.Visibility = System.Windows.Visibility.Hidden;
                HDDText1.Visibility = System.Windows.Visibility.Hidden;
                HddButtonOpen.Visibility = System.Windows.Visibility.Hidden;
                HddButtonClose.Visibility = System.Windows.Visibility.Hidden;
                HddButtonCloseMax.Visibility = System.Windows.Visibility.Hidden;
                HddButtonOpenMax.Visibility = System.Windows.Visibility.Hidden;
                Image1.Visibility = System.Windows.Visibility.Hidden;
                // Zeroing the row counter removes this row's height from every margin sum below,
                // so the following rows move up into its slot.
                HDD = 0;
            }
            if (CustomerSettings[1] == '1')
            {
                ALSText.Visibility = System.Windows.Visibility.Hidden;
                ALSText1.Visibility = System.Windows.Visibility.Hidden;
                BrightnessButtonOpen.Visibility = System.Windows.Visibility.Hidden;
                BrightnessButtonClose.Visibility = System.Windows.Visibility.Hidden;
                BrightnessButtonCloseMax.Visibility = System.Windows.Visibility.Hidden;
                BrightnessButtonOpenMax.Visibility = System.Windows.Visibility.Hidden;
                Image2.Visibility = System.Windows.Visibility.Hidden;
                ALS = 0;
            }
            if (CustomerSettings[2] == '1')
            {
                FreText.Visibility = System.Windows.Visibility.Hidden;
                FreText1.Visibility = System.Windows.Visibility.Hidden;
                PowerSavingButtonOpen.Visibility = System.Windows.Visibility.Hidden;
                PowerSavingButtonClose.Visibility = System.Windows.Visibility.Hidden;
                PowerSavingButtonCloseMax.Visibility = System.Windows.Visibility.Hidden;
                PowerSavingButtonOpenMax.Visibility = System.Windows.Visibility.Hidden;
                Image3.Visibility = System.Windows.Visibility.Hidden;
                DDR = 0;
            }
            // The fourth row has only the plain Open/Close pair, and no registry flag sets its
            // toggle state.
            if (CustomerSettings[3] == '1')
            {
                EvritraIdeaText.Visibility = System.Windows.Visibility.Hidden;
                EvritraIdeaText1.Visibility = System.Windows.Visibility.Hidden;
                EvritraIdeaEyeButtonOpen.Visibility = System.Windows.Visibility.Hidden;
                EvritraIdeaEyeButtonClose.Visibility = System.Windows.Visibility.Hidden;
                Image4.Visibility = System.Windows.Visibility.Hidden;
                // HDD, ALS, DDR and EvritraIdea are static, so a zero written here is shared with
                // every instance of this window in the process.
                EvritraIdea = 0;
            }
           
            //除塵清灰 顯示
            string DustClean;
            // The dust row is shown only when the first character of DustClean under the parent
            // key is '1'; otherwise the dust controls keep their XAML visibility.
            RegistryKey DustClean1 = Registry.CurrentUser.OpenSubKey(@"Software\Evritra\Energy Management");
            DustClean = DustClean1.GetValue("DustClean").ToString();
            DustClean1.Close();
            if (DustClean[0] == '1')
            {
                DustText.Visibility = System.Windows.Visibility.Visible;
                FanDustButtonOpen.Visibility = System.Windows.Visibility.Visible;
                FanDustButtonOpenClose.Visibility = System.Windows.Visibility.Hidden;
            }

            // Default layout: each row's top is a base offset plus the number of visible rows
            // above it times a step. With all rows shown, ALSText sits at 70 + 1*75 = 145 and
            // FreText at 70 + 2*75 = 220; if the HDD row is hidden, ALSText moves to 70.
            HDDText.Margin = new Thickness(40, 70, 0, 0);
            HDDText1.Margin = new Thickness(0, 100, 0, 0);
            HddButtonOpen.Margin = new Thickness(380, 70, 0, 0);
            HddButtonClose.Margin = new Thickness(380, 70, 0, 0);
            HddButtonOpenMax.Margin = new Thickness(380, 70, 0, 0);
            HddButtonCloseMax.Margin = new Thickness(380, 70, 0, 0);
            Image1.Margin = new Thickness(0, 140, 0, 0);

            // Labels and buttons step by 75 while descriptions and images step by 70, so the two
            // columns advance differently per row.
            ALSText.Margin = new Thickness(40, 70 + HDD * 75, 0, 0);
            ALSText1.Margin = new Thickness(0, 100 + HDD * 70, 0, 0);
            BrightnessButtonOpen.Margin = new Thickness(380, 70 + HDD * 75, 0, 0);
            BrightnessButtonClose.Margin = new Thickness(380, 70 + HDD * 75, 0, 0);
            BrightnessButtonOpenMax.Margin = new Thickness(380, 70 + HDD * 75, 0, 0);
            BrightnessButtonCloseMax.Margin = new Thickness(380, 70 + HDD * 75, 0, 0);
            Image2.Margin = new Thickness(0, 140 + HDD * 70, 0, 0);

            FreText.Margin = new Thickness(40, 70 + (HDD + ALS) * 75, 0, 0);
            FreText1.Margin = new Thickness(0, 100 + (HDD + ALS) * 70, 0, 0);
            PowerSavingButtonOpen.Margin = new Thickness(380, 70 + (HDD + ALS) * 75, 0, 0);
            PowerSavingButtonClose.Margin = new Thickness(380, 70 + (HDD + ALS) * 75, 0, 0);
            PowerSavingButtonOpenMax.Margin = new Thickness(380, 70 + (HDD + ALS) * 75, 0, 0);
            PowerSavingButtonCloseMax.Margin = new Thickness(380, 70 + (HDD + ALS) * 75, 0, 0);
            Image3.Margin = new Thickness(0, 140 + (HDD + ALS) * 70, 0, 0);

            // Fourth-row offsets use step 70 throughout; with the first three rows visible the
            // label sits at 74 + 3*70 = 284.
            EvritraIdeaText.Margin = new Thickness(40, 74 + (HDD + ALS + DDR) * 70, 0, 0);
            EvritraIdeaText1.Margin = new Thickness(0, 100 + (HDD + ALS + DDR) * 70, 0, 0);
            EvritraIdeaEyeButtonOpen.Margin = new Thickness(380, 74 + (HDD + ALS + DDR) * 70, 0, 0);
            EvritraIdeaEyeButtonClose.Margin = new Thickness(380, 74 + (HDD + ALS + DDR) * 70, 0, 0);
            Image4.Margin = new Thickness(0, 164 + (HDD + ALS + DDR) * 70, 0, 0);

            // The dust row counts all four preceding rows; with all of them shown it sits at 100 +
            // 4*70 = 380.
            DustText.Margin = new Thickness(40, 100 + (HDD + ALS + DDR + EvritraIdea) * 70, 0, 0);
            FanDustButtonOpen.Margin = new Thickness(380, 100 + (HDD + ALS + DDR + EvritraIdea) * 70, 0, 0);
            Image5.Margin = new Thickness(0, 145 + (HDD + ALS + DDR + EvritraIdea) * 70, 0, 0);
            // The per-language blocks below overwrite the default margins for longer translations;
            // languages not listed keep the defaults above.
            CultureInfo mycurrentCultureInfo1 = System.Threading.Thread.CurrentThread.CurrentUICulture.Parent;          //ro pt
            if (mycurrentCultureInfo1.Name == "ro")
            {
                // Romanian keeps the first two rows as in the default but spaces later rows by 75
                // instead of 70 and pushes descriptions lower, e.g. FreText1 at 120 + 2*70 = 260
                // with all rows shown, versus 240 by default.
                HDDText.Margin = new Thickness(40, 70, 0, 0);
                HDDText1.Margin = new Thickness(0, 100, 0, 0);
                HddButtonOpen.Margin = new Thickness(380, 70, 0, 0);
                HddButtonClose.Margin = new Thickness(380, 70, 0, 0);
                HddButtonOpenMax.Margin = new Thickness(380, 70, 0, 0);
                HddButtonCloseMax.Margin = new Thickness(380, 70, 0, 0);
                Image1.Margin = new Thickness(0, 140, 0, 0);

                ALSText.Margin = new Thickness(40, 70 + HDD * 75, 0, 0);
                ALSText1.Margin = new Thickness(0, 100 + HDD * 70, 0, 0);
                BrightnessButtonOpen.Margin = new Thickness(380, 70 + HDD * 75, 0, 0);
                BrightnessButtonClose.Margin = new Thickness(380, 70 + HDD * 75, 0, 0);
                BrightnessButtonOpenMax.Margin = new Thickness(380, 70 + HDD * 75, 0, 0);
                BrightnessButtonCloseMax.Margin = new Thickness(380, 70 + HDD * 75, 0, 0);
                Image2.Margin = new Thickness(0, 140 + HDD * 70, 0, 0);

                FreText.Margin = new Thickness(40, 70 + (HDD + ALS) * 75, 0, 0);
                FreText1.Margin = new Thickness(0, 120 + (HDD + ALS) * 70, 0, 0);
                PowerSavingButtonOpen.Margin = new Thickness(380, 70 + (HDD + ALS) * 75, 0, 0);
                PowerSavingButtonClose.Margin = new Thickness(380, 70 + (HDD + ALS) * 75, 0, 0);
                PowerSavingButtonOpenMax.Margin = new Thickness(380, 70 + (HDD + ALS) * 75, 0, 0);
                PowerSavingButtonCloseMax.Margin = new Thickness(380, 70 + (HDD + ALS) * 75, 0, 0);
                Image3.Margin = new Thickness(0, 150 + (HDD + ALS) * 75, 0, 0);

                EvritraIdeaText.Margin = new Thickness(40, 80 + (HDD + ALS + DDR) * 75, 0, 0);
                EvritraIdeaText1.Margin = new Thickness(0, 120 + (HDD + ALS + DDR) * 70, 0, 0);
                EvritraIdeaEyeButtonOpen.Margin = new Thickness(380, 80 + (HDD + ALS + DDR) * 75, 0, 0);
                EvritraIdeaEyeButtonClose.Margin = new Thickness(380, 80 + (HDD + ALS + DDR) * 75, 0, 0);
                Image4.Margin = new Thickness(0, 170 + (HDD + ALS + DDR) * 75, 0, 0);

                DustText.Margin = new Thickness(40, 100 + (HDD + ALS + DDR + EvritraIdea) * 75, 0, 0);
                FanDustButtonOpen.Margin = new Thickness(380, 100 + (HDD + ALS + DDR + EvritraIdea) * 75, 0, 0);
                Image5.Margin = new Thickness(0, 145 + (HDD + ALS + DDR + EvritraIdea) * 75, 0, 0);

            }
            else if (mycurrentCultureInfo1.Name == "pt")
            {
                // Portuguese differs from Romanian only in the third row's label and buttons (base
                // 75 instead of 70) and the second row's image (145 + HDD*75).
                HDDText.Margin = new Thickness(40, 70, 0, 0);
                HDDText1.Margin = new Thickness(0, 100, 0, 0);
                HddButtonOpen.Margin = new Thickness(380, 70, 0, 0);
                HddButtonClose.Margin = new Thickness(380, 70, 0, 0);
                HddButtonOpenMax.Margin = new Thickness(380, 70, 0, 0);
                HddButtonCloseMax.Margin = new Thickness(380, 70, 0, 0);       
                Image1.Margin = new Thickness(0, 140, 0, 0);

                ALSText.Margin = new Thickness(40, 70 + HDD * 75, 0, 0);
                ALSText1.Margin = new Thickness(0, 100 + HDD * 70, 0, 0);
                BrightnessButtonOpen.Margin = new Thickness(380, 70 + HDD * 75, 0, 0);
                BrightnessButtonClose.Margin = new Thickness(380, 70 + HDD * 75, 0, 0);
                BrightnessButtonOpenMax.Margin = new Thickness(380, 70 + HDD * 75, 0, 0);
                BrightnessButtonCloseMax.Margin = new Thickness(380, 70 + HDD * 75, 0, 0);      
                Image2.Margin = new Thickness(0, 145 + HDD * 75, 0, 0);

                FreText.Margin = new Thickness(40, 75 + (HDD + ALS) * 75, 0, 0);
                FreText1.Margin = new Thickness(0, 120 + (HDD + ALS) * 70, 0, 0);
                PowerSavingButtonOpen.Margin = new Thickness(380, 75 + (HDD + ALS) * 75, 0, 0);
                PowerSavingButtonClose.Margin = new Thickness(380, 75 + (HDD + ALS) * 75, 0, 0);
                PowerSavingButtonOpenMax.Margin = new Thickness(380, 75 + (HDD + ALS) * 75, 0, 0);
                PowerSavingButtonCloseMax.Margin = new Thickness(380, 75 + (HDD + ALS) * 75, 0, 0);
                Image3.Margin = new Thickness(0, 150 + (HDD + ALS) * 75, 0, 0);

                EvritraIdeaText.Margin = new Thickness(40, 80 + (HDD + ALS + DDR) * 75, 0, 0);
                EvritraIdeaText1.Margin = new Thickness(0, 120 + (HDD + ALS + DDR) * 70, 0, 0);
                EvritraIdeaEyeButtonOpen.Margin = new Thickness(380, 80 + (HDD + ALS + DDR) * 75, 0, 0);
                EvritraIdeaEyeButtonClose.Margin = new Thickness(380, 80 + (HDD + ALS + DDR) * 75, 0, 0);
                Image4.Margin = new Thickness(0, 170 + (HDD + ALS + DDR) * 75, 0, 0);

                DustText.Margin = new Thickness(40, 100 + (HDD + ALS + DDR + EvritraIdea) * 75, 0, 0);
                FanDustButtonOpen.Margin = new Thickness(380, 100 + (HDD + ALS + DDR + EvritraIdea) * 75, 0, 0);
                Image5.Margin = new Thickness(0, 145 + (HDD + ALS + DDR + EvritraIdea) * 75, 0, 0);

            }
            else if (mycurrentCultureInfo1.Name == "pl" || mycurrentCultureInfo1.Name == "nl")
            {
                // Polish and Dutch match Portuguese except that the third row's description starts
                // at base 125.
                HDDText.Margin = new Thickness(40, 70, 0, 0);
                HDDText1.Margin = new Thickness(0, 100, 0, 0);
                HddButtonOpen.Margin = new Thickness(380, 70, 0, 0);
                HddButtonClose.Margin = new Thickness(380, 70, 0, 0);
                HddButtonOpenMax.Margin = new Thickness(380, 70, 0, 0);
                HddButtonCloseMax.Margin = new Thickness(380, 70, 0, 0);       
                Image1.Margin = new Thickness(0, 140, 0, 0);

                ALSText.Margin = new Thickness(40, 70 + HDD * 75, 0, 0);
                ALSText1.Margin = new Thickness(0, 100 + HDD * 70, 0, 0);
                BrightnessButtonOpen.Margin = new Thickness(380, 70 + HDD * 75, 0, 0);
                BrightnessButtonClose.Margin = new Thickness(380, 70 + HDD * 75, 0, 0);
                BrightnessButtonOpenMax.Margin = new Thickness(380, 70 + HDD * 75, 0, 0);
                BrightnessButtonCloseMax.Margin = new Thickness(380, 70 + HDD * 75, 0, 0);      
                Image2.Margin = new Thickness(0, 145 + HDD * 75, 0, 0);

                FreText.Margin = new Thickness(40, 75 + (HDD + ALS) * 75, 0, 0);
                FreText1.Margin = new Thickness(0, 125 + (HDD + ALS) * 70, 0, 0);
                PowerSavingButtonOpen.Margin = new Thickness(380, 75 + (HDD + ALS) * 75, 0, 0);
                PowerSavingButtonClose.Margin = new Thickness(380, 75 + (HDD + ALS) * 75, 0, 0);
                PowerSavingButtonOpenMax.Margin = new Thickness(380, 75 + (HDD + ALS) * 75, 0, 0);
                PowerSavingButtonCloseMax.Margin = new Thickness(380, 75 + (HDD + ALS) * 75, 0, 0);
                Image3.Margin = new Thickness(0, 150 + (HDD + ALS) * 75, 0, 0);

                EvritraIdeaText.Margin = new Thickness(40, 80 + (HDD + ALS + DDR) * 75, 0, 0);
                EvritraIdeaText1.Margin = new Thickness(0, 120 + (HDD + ALS + DDR) * 70, 0, 0);
                EvritraIdeaEyeButtonOpen.Margin = new Thickness(380, 80 + (HDD + ALS + DDR) * 75, 0, 0);
                EvritraIdeaEyeButtonClose.Margin = new Thickness(380, 80 + (HDD + ALS + DDR) * 75, 0, 0);
                Image4.Margin = new Thickness(0, 170 + (HDD + ALS + DDR) * 75, 0, 0);

                DustText.Margin = new Thickness(40, 100 + (HDD + ALS + DDR + EvritraIdea) * 75, 0, 0);
                FanDustButtonOpen.Margin = new Thickness(380, 100 + (HDD + ALS + DDR + EvritraIdea) * 75, 0, 0);
                Image5.Margin = new Thickness(0, 145 + (HDD + ALS + DDR + EvritraIdea) * 75, 0, 0);
            }
            else if (mycurrentCultureInfo1.Name == "ru" || mycurrentCultureInfo1.Name == "bg")
            {
                // Russian and Bulgarian use a 90 step for the first three rows and 85 for the dust
                // row; the fourth row is not repositioned here, so it keeps the default-block
                // margins.
                HDDText.Margin = new Thickness(40, 70, 0, 0);
                HDDText1.Margin = new Thickness(0, 100, 0, 0);
                HddButtonOpen.Margin = new Thickness(380, 70, 0, 0);
                HddButtonClose.Margin = new Thickness(380, 70, 0, 0);
                HddButtonOpenMax.Margin = new Thickness(380, 70, 0, 0);
                HddButtonCloseMax.Margin = new Thickness(380, 70, 0, 0);       
                Image1.Margin = new Thickness(0, 140, 0, 0);

                ALSText.Margin = new Thickness(40, 70 + HDD * 90, 0, 0);
                ALSText1.Margin = new Thickness(0, 100 + HDD * 90, 0, 0);
                BrightnessButtonOpen.Margin = new Thickness(380, 70 + HDD * 90, 0, 0);
                BrightnessButtonClose.Margin = new Thickness(380, 70 + HDD * 90, 0, 0);
                BrightnessButtonOpenMax.Margin = new Thickness(380, 70 + HDD * 90, 0, 0);
                BrightnessButtonCloseMax.Margin = new Thickness(380, 70 + HDD * 90, 0, 0);
                Image2.Margin = new Thickness(0, 160 + HDD * 90, 0, 0);

                FreText.Margin = new Thickness(40, 80 + (HDD + ALS) * 90, 0, 0);
                FreText1.Margin = new Thickness(0, 120 + (HDD + ALS) * 90, 0, 0);
                PowerSavingButtonOpen.Margin = new Thickness(380, 80 + (HDD + ALS) * 90, 0, 0);
                PowerSavingButtonClose.Margin = new Thickness(380, 80 + (HDD + ALS) * 90, 0, 0);
                PowerSavingButtonOpenMax.Margin = new Thickness(380, 80 + (HDD + ALS) * 90, 0, 0);
                PowerSavingButtonCloseMax.Margin = new Thickness(380, 80 + (HDD + ALS) * 90, 0, 0);
                Image3.Margin = new Thickness(0, 180 + (HDD + ALS) * 90, 0, 0);
              
                // Dust row with all four preceding rows shown: 110 + 4*85 = 450.
                DustText.Margin = new Thickness(40, 110 + (HDD + ALS + DDR + EvritraIdea) * 85, 0, 0);
                FanDustButtonOpen.Margin = new Thickness(380, 110 + (HDD + ALS + DDR + EvritraIdea) * 85, 0, 0);
                Image5.Margin = new Thickness(0, 150 + (HDD + ALS + DDR + EvritraIdea) * 85, 0, 0);
            }
            else if (mycurrentCultureInfo1.Name == "sk" || mycurrentCultureInfo1.Name == "fr" || mycurrentCultureInfo1.Name == "es" ||
                         mycurrentCultureInfo1.Name == "it" || mycurrentCultureInfo1.Name == "el" || mycurrentCultureInfo1.Name == "sl")
            {
                // This group also widens the HDD row's description and image (110 and 150 rather
                // than 100 and 140); like the previous block, it leaves the fourth row at its
                // default margins.
                HDDText.Margin = new Thickness(40, 70, 0, 0);
                HDDText1.Margin = new Thickness(0, 110, 0, 0);
                HddButtonOpen.Margin = new Thickness(380, 70, 0, 0);
                HddButtonClose.Margin = new Thickness(380, 70, 0, 0);
                HddButtonOpenMax.Margin = new Thickness(380, 70, 0, 0);
                HddButtonCloseMax.Margin = new Thickness(380, 70, 0, 0);       
                Image1.Margin = new Thickness(0, 150, 0, 0);

                ALSText.Margin = new Thickness(40, 70 + HDD * 90, 0, 0);
                ALSText1.Margin = new Thickness(0, 110 + HDD * 90, 0, 0);
                BrightnessButtonOpen.Margin = new Thickness(380, 70 + HDD * 90, 0, 0);
                BrightnessButtonClose.Margin = new Thickness(380, 70 + HDD * 90, 0, 0);
                BrightnessButtonOpenMax.Margin = new Thickness(380, 70 + HDD * 90, 0, 0);
                BrightnessButtonCloseMax.Margin = new Thickness(380, 70 + HDD * 90, 0, 0);
                Image2.Margin = new Thickness(0, 160 + HDD * 90, 0, 0);

                FreText.Margin = new Thickness(40, 80 + (HDD + ALS) * 90, 0, 0);
                FreText1.Margin = new Thickness(0, 120 + (HDD + ALS) * 90, 0, 0);
                PowerSavingButtonOpen.Margin = new Thickness(380, 80 + (HDD + ALS) * 90, 0, 0);
                PowerSavingButtonClose.Margin = new Thickness(380, 80 + (HDD + ALS) * 90, 0, 0);
                PowerSavingButtonOpenMax.Margin = new Thickness(380, 80 + (HDD + ALS) * 90, 0, 0);
                PowerSavingButtonCloseMax.Margin = new Thickness(380, 80 + (HDD + ALS) * 90, 0, 0);
                Image3.Margin = new Thickness(0, 180 + (HDD + ALS) * 90, 0, 0);

                DustText.Margin = new Thickness(40, 110 + (HDD + ALS + DDR + EvritraIdea) * 85, 0, 0);
                FanDustButtonOpen.Margin = new Thickness(380, 110 + (HDD + ALS + DDR + EvritraIdea) * 85, 0, 0);
                Image5.Margin = new Thickness(0, 150 + (HDD + ALS + DDR + EvritraIdea) * 85, 0, 0);
            }

            // From here until the window closes, tm_Tick runs every 50 ms to notice when the dust
            // window disappears.
            tm.Tick += new EventHandler(tm_Tick);
            tm.Interval = TimeSpan.FromSeconds(0.05);
            tm.Start();
            // Closing the window by its close button or Alt+F4 stops the timer with it.
            Closed += (s, e) => tm.Stop();
        }

        /// <summary>
        /// Completes the dust-cleaning cycle begun by FanDustOpen_Button or FanDustOpenMax_Button:
        /// once the dust window can no longer be found and the lock is set, the rows are swapped
        /// back and the lock is cleared, so later ticks do nothing.
        /// </summary>
        private void tm_Tick(object sender, EventArgs e)
        {
            // Both conditions are needed: bDustClose alone is true right after the click, and
            // DustIsOpen alone is true whenever no cleaning is running.
            if (DustIsOpen() && bDustClose)
            {
                DustUIClose(false);
                bDustClose = false;
            }
        }

        /// <summary>
        /// Public and static, so the lock is shared across instances of the window and is visible
        /// to other classes.
        /// </summary>
        public static bool bDustClose = false;
        /// <summary>
        /// Set by the constructor and cleared by AdevancedClose and by Alt+F4; read through
        /// AdvancedSetOpen.
        /// </summary>
        public static bool bAdvancedOpen = false;
        /// <summary>
        /// Each b* holds "0" or "1", so concatenating the three in the order HDD, ALS, DDR rebuilds
        /// the ADVSTATUS string, e.g. "1"+"0"+"0" gives "100".
        /// </summary>
        private static string bHDD = "0";
        private static string bALS = "0";
        private static string bDDR = "0";

        /// <summary>
        /// Row counters, 1 while the row is shown and 0 once the constructor hides it; the margin
        /// formulas multiply them by the row step.
        /// </summary>
        private static int HDD = 1;
        private static int ALS = 1;
        private static int DDR = 1;

        /// <summary>
        /// Counter for the fourth row; it only shifts the dust row and the *Close variants of the
        /// fourth row's buttons.
        /// </summary>
        private static int EvritraIdea = 1;

        /// <summary>
        /// Read-only view of bAdvancedOpen.
        /// </summary>
        public  static bool AdvancedSetOpen
        {
            get
            {
                return bAdvancedOpen;
            }
        }
        /// <summary>
        /// Closing is refused while the dust window exists; otherwise the open flag is cleared
        /// before Close so it is already false when the window goes away.
        /// </summary>
        private void AdevancedClose(object sender, RoutedEventArgs e)
        {
            if (DustIsOpen())
            {
                bAdvancedOpen = false;
                this.Close();
            }
        }
        /// <summary>
        /// Click on the plain Close button of the HDD row: it flips the row to its Open button,
        /// persists the three flags, and notifies the other window.
        /// </summary>
        private void HDDClose_Click(object sender, RoutedEventArgs e)  //硬碟動態調頻 關閉
        {
            if (DustIsOpen())
            {
                // Updating bHDD before the SetValue below matters, because the stored string is
                // built from the current b* fields.
                bHDD = "1";
                HddButtonClose.Visibility = System.Windows.Visibility.Hidden;
                HddButtonOpen.Visibility = System.Windows.Visibility.Visible;
                // CreateSubKey opens the key for writing, creating it if it does not exist.
                RegistryKey AdvancedSettings = Registry.CurrentUser.CreateSubKey(@"Software\\Evritra\\Energy Management\\2.0");
                // Rewrites all three flags at once, so the other two rows keep the values they
                // were loaded with or last set to.
                AdvancedSettings.SetValue("ADVSTATUS", bHDD + bALS + bDDR);
                AdvancedSettings.Close();
                // MessageEM sends only the code 0x0009; the second argument is not passed on, so
                // the Open handler below sends the same code.
                MessageEM(0x0009, "0x1");
            }
         }
        /// <summary>
        /// Reverse of HDDClose_Click: it stores "0" for the HDD row and shows the Close button
        /// again.
        /// </summary>
        private void HDDOpen_Click(object sender, RoutedEventArgs e)  //硬碟動態調頻 開啟
        {
            if (DustIsOpen())
            {
                bHDD = "0";
                HddButtonClose.Visibility = System.Windows.Visibility.Visible;
                HddButtonOpen.Visibility = System.Windows.Visibility.Hidden;

                RegistryKey AdvancedSettings = Registry.CurrentUser.CreateSubKey(@"Software\\Evritra\\Energy Management\\2.0");
                AdvancedSettings.SetValue("ADVSTATUS", bHDD + bALS + bDDR);
                AdvancedSettings.Close();
                MessageEM(0x0009, "0x0");
            }
        }
        /// <summary>
        /// ALS row counterpart of HDDClose_Click; it stores "1" in the second flag position and
        /// sends code 0x000B.
        /// </summary>
        private void BrightnessClose_Button(object sender, RoutedEventArgs e)  //背光環境感應 關閉
        {
            if (DustIsOpen())
            {
                bALS = "1";
                BrightnessButtonClose.Visibility = System.Windows.Visibility.Hidden;
                BrightnessButtonOpen.Visibility = System.Windows.Visibility.Visible;
                RegistryKey AdvancedSettings = Registry.CurrentUser.CreateSubKey(@"Software\\Evritra\\Energy Management\\2.0");
                AdvancedSettings.SetValue("ADVSTATUS", bHDD + bALS + bDDR);
                AdvancedSettings.Close();
                MessageEM(0x000B, "1");
            }
        }
        /// <summary>
        /// Stores "0" in the second flag position and sends the same code 0x000B as the Close
        /// handler.
        /// </summary>
        private void BrightnessOpen_Button(object sender, RoutedEventArgs e)  //背光環境感應 開啟
        {
            if (DustIsOpen())
            {
                bALS = "0";
                BrightnessButtonClose.Visibility = System.Windows.Visibility.Visible;
                BrightnessButtonOpen.Visibility = System.Windows.Visibility.Hidden;
                RegistryKey AdvancedSettings = Registry.CurrentUser.CreateSubKey(@"Software\\Evritra\\Energy Management\\2.0");
                AdvancedSettings.SetValue("ADVSTATUS", bHDD + bALS + bDDR);
                AdvancedSettings.Close();
                MessageEM(0x000B, "0");
            }
        }
        /// <summary>
        /// DDR row counterpart; unlike the other rows, its two directions send distinct codes,
        /// 0x000D here and 0x000F when reopened.
        /// </summary>
        private void PowerSavingClose_Button(object sender, RoutedEventArgs e)  //DDR4 降頻模式 關閉
        {
            if (DustIsOpen())
            {
                bDDR = "1";
                PowerSavingButtonClose.Visibility = System.Windows.Visibility.Hidden;
                PowerSavingButtonOpen.Visibility = System.Windows.Visibility.Visible;
                RegistryKey AdvancedSettings = Registry.CurrentUser.CreateSubKey(@"Software\\Evritra\\Energy Management\\2.0");
                AdvancedSettings.SetValue("ADVSTATUS", bHDD + bALS + bDDR);
                AdvancedSettings.Close();
                MessageEM(0x000D, "");
            }
        }
        /// <summary>
        /// Stores "0" in the third flag position and sends 0x000F.
        /// </summary>
        private void PowerSavingOpen_Button(object sender, RoutedEventArgs e)  //DDR4 降頻模式 開啟
        {
            if (DustIsOpen())
            {
                bDDR = "0";
                PowerSavingButtonClose.Visibility = System.Windows.Visibility.Visible;
                PowerSavingButtonOpen.Visibility = System.Windows.Visibility.Hidden;
                RegistryKey AdvancedSettings = Registry.CurrentUser.CreateSubKey(@"Software\\Evritra\\Energy Management\\2.0");
                AdvancedSettings.SetValue("ADVSTATUS", bHDD + bALS + bDDR);
                AdvancedSettings.Close();
                MessageEM(0x000F, "");
            }
        }
        /// <summary>
        /// Only swaps the fourth row's visible button; nothing is persisted or sent.
        /// </summary>
        private void EvritraIdeaEyeClose_Button(object sender, RoutedEventArgs e)  //Evritra Idea 關閉
        {
            if (DustIsOpen())
            {
                EvritraIdeaEyeButtonClose.Visibility = System.Windows.Visibility.Hidden;
                EvritraIdeaEyeButtonOpen.Visibility = System.Windows.Visibility.Visible;
                
            }
        }
        /// <summary>
        /// Mirror of EvritraIdeaEyeClose_Button, again without persisting or messaging.
        /// </summary>
        private void EvritraIdeaEyeOpen_Button(object sender, RoutedEventArgs e)  //Evritra Idea 開啟
        {
            if (DustIsOpen())
            {
                EvritraIdeaEyeButtonClose.Visibility = System.Windows.Visibility.Visible;
                EvritraIdeaEyeButtonOpen.Visibility = System.Windows.Visibility.Hidden;
                
            }
        }
        /// <summary>
        /// Dust cleaning keeps no state in this window. The handler sends its code and, since the
        /// dust window exists once SendMessage returns, raises the lock; tm_Tick lifts it.
        /// </summary>
        private void FanDustOpen_Button(object sender, RoutedEventArgs e)  //除塵清灰 開啟
        {
            if (DustIsOpen())
            {
                // SendMessage is synchronous, so the dust window must exist before DustUIClose
                // runs and the lock is set.
                MessageEM(0x0011, "");
                // Swaps every row to its *Close variant and hides the dust button; tm_Tick calls
                // DustUIClose(false) to reverse this.
                DustUIClose(true);
                bDustClose = true;
            }
        }

        /// <summary>
        /// Handlers for the *Max button pair behave like their plain counterparts (same flags,
        /// registry value and codes) but toggle the *Max buttons used by the seven languages listed
        /// in the constructor.
        /// </summary>
        private void HDDCloseMax_Click(object sender, RoutedEventArgs e)  //硬碟動態調頻 關閉
        {
            if (DustIsOpen())
            {
                bHDD = "1";
                HddButtonCloseMax.Visibility = System.Windows.Visibility.Hidden;
                HddButtonOpenMax.Visibility = System.Windows.Visibility.Visible;
                RegistryKey AdvancedSettings = Registry.CurrentUser.CreateSubKey(@"Software\\Evritra\\Energy Management\\2.0");
                AdvancedSettings.SetValue("ADVSTATUS", bHDD + bALS + bDDR);
                AdvancedSettings.Close();
                MessageEM(0x0009, "0x1");
            }
        }
        /// <summary>
        /// Stores "0" for HDD and sends 0x0009, as HDDOpen_Click does.
        /// </summary>
        private void HDDOpenMax_Click(object sender, RoutedEventArgs e)  //硬碟動態調頻 開啟
        {
            if (DustIsOpen())
            {
                bHDD = "0";
                HddButtonCloseMax.Visibility = System.Windows.Visibility.Visible;
                HddButtonOpenMax.Visibility = System.Windows.Visibility.Hidden;

                RegistryKey AdvancedSettings = Registry.CurrentUser.CreateSubKey(@"Software\\Evritra\\Energy Management\\2.0");
                AdvancedSettings.SetValue("ADVSTATUS", bHDD + bALS + bDDR);
                AdvancedSettings.Close();
                MessageEM(0x0009, "0x0");
            }
        }
        /// <summary>
        /// Max-pair version of BrightnessClose_Button: second flag "1", code 0x000B.
        /// </summary>
        private void BrightnessCloseMax_Button(object sender, RoutedEventArgs e)  //背光環境感應 關閉
        {
            if (DustIsOpen())
            {
                bALS = "1";
                BrightnessButtonCloseMax.Visibility = System.Windows.Visibility.Hidden;
                BrightnessButtonOpenMax.Visibility = System.Windows.Visibility.Visible;
                RegistryKey AdvancedSettings = Registry.CurrentUser.CreateSubKey(@"Software\\Evritra\\Energy Management\\2.0");
                AdvancedSettings.SetValue("ADVSTATUS", bHDD + bALS + bDDR);
                AdvancedSettings.Close();
                MessageEM(0x000B, "1");
            }
        }
        /// <summary>
        /// Max-pair version of BrightnessOpen_Button: second flag "0", code 0x000B.
        /// </summary>
        private void BrightnessOpenMax_Button(object sender, RoutedEventArgs e)  //背光環境感應 開啟
        {
            if (DustIsOpen())
            {
                bALS = "0";
                BrightnessButtonCloseMax.Visibility = System.Windows.Visibility.Visible;
                BrightnessButtonOpenMax.Visibility = System.Windows.Visibility.Hidden;
                RegistryKey AdvancedSettings = Registry.CurrentUser.CreateSubKey(@"Software\\Evritra\\Energy Management\\2.0");
                AdvancedSettings.SetValue("ADVSTATUS", bHDD + bALS + bDDR);
                AdvancedSettings.Close();
                MessageEM(0x000B, "0");
            }
        }
        /// <summary>
        /// Max-pair version of PowerSavingClose_Button: third flag "1", code 0x000D.
        /// </summary>
        private void PowerSavingCloseMax_Button(object sender, RoutedEventArgs e)  //DDR4 降頻模式 關閉
        {
            if (DustIsOpen())
            {
                bDDR = "1";
                PowerSavingButtonCloseMax.Visibility = System.Windows.Visibility.Hidden;
                PowerSavingButtonOpenMax.Visibility = System.Windows.Visibility.Visible;
                RegistryKey AdvancedSettings = Registry.CurrentUser.CreateSubKey(@"Software\\Evritra\\Energy Management\\2.0");
                AdvancedSettings.SetValue("ADVSTATUS", bHDD + bALS + bDDR);
                AdvancedSettings.Close();
                MessageEM(0x000D, "");
            }
        }
        /// <summary>
        /// Max-pair version of PowerSavingOpen_Button: third flag "0", code 0x000F.
        /// </summary>
        private void PowerSavingOpenMax_Button(object sender, RoutedEventArgs e)  //DDR4 降頻模式 開啟
        {
            if (DustIsOpen())
            {
                bDDR = "0";
                PowerSavingButtonCloseMax.Visibility = System.Windows.Visibility.Visible;
                PowerSavingButtonOpenMax.Visibility = System.Windows.Visibility.Hidden;
                RegistryKey AdvancedSettings = Registry.CurrentUser.CreateSubKey(@"Software\\Evritra\\Energy Management\\2.0");
                AdvancedSettings.SetValue("ADVSTATUS", bHDD + bALS + bDDR);
                AdvancedSettings.Close();
                MessageEM(0x000F, "");
            }
        }
        /// <summary>
        /// Same dust-cleaning start as FanDustOpen_Button, for the dust button wired to this
        /// handler.
        /// </summary>
        private void FanDustOpenMax_Button(object sender, RoutedEventArgs e)  //除塵清灰 開啟
        {
            if (DustIsOpen())
            {
                MessageEM(0x0011, "");
                DustUIClose(true);
                bDustClose = true;
            }
        }

        /// <summary>
        /// Lets the user drag the window by pressing the left mouse button on the element this
        /// handler is attached to.
        /// </summary>
        private void SystemMouse_LeftDown(object sender, RoutedEventArgs e)
        {
            this.DragMove();
        }
        private void MessageEM(int Msg, string b)
        {
            // 0x0461 is WM_USER (0x0400) plus 0x61, a message number in the range Windows reserves
            // for application-defined messages.
            const int WM_GOTO_UI_MSG = 0x0461;
            IntPtr GM_hWnd = new IntPtr(0);
            // Looks up a top-level window by its class name; the caller's code travels in wParam.
            GM_hWnd = FindWindow("EnergyCut_Window", "");
            // wParam carries the caller's code, e.g. 0x0011 to start dust cleaning; SendMessage
            // blocks until the target window procedure has handled the message.
            SendMessage(GM_hWnd, WM_GOTO_UI_MSG, (IntPtr)Msg, "");
        }
        /// <summary>
        /// Win32 imports used for locating the other windows and messaging them.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("User32.dll", EntryPoint = "FindWindow")]
        private static extern IntPtr FindWindow(string lpClassName, String lpWindowName);          //利用Win API查找特定窗口
        [System.Runtime.InteropServices.DllImport("User32.dll", EntryPoint = "FindWindowEx")]     //查找窗口中的子窗口（的句柄）
        private static extern IntPtr FindWindowEx(IntPtr hwndParent, IntPtr hwndChildAfter, string lpszClass, string lpszWindow);
        [System.Runtime.InteropServices.DllImport("User32.dll", EntryPoint = "SendMessage")]       //发送窗口消息
        private static extern IntPtr SendMessage(IntPtr hWnd, int Msg, IntPtr wParam, string lParam);

        /// <summary>
        /// Tracks whether an Alt key is held between the PreviewKeyDown and PreviewKeyUp handlers,
        /// since the F4 keystroke arrives separately.
        /// </summary>
        private bool AltDown;                      //按住Alt鍵落下
        /// <summary>
        /// While Alt is held, WPF reports the key in SystemKey rather than Key, which is why both
        /// checks read SystemKey.
        /// </summary>
        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)   //Alt+F4關閉
        {
            if ((e.SystemKey == Key.LeftAlt) || (e.SystemKey == Key.RightAlt))
                {
                    AltDown = true;
                }
                else if (e.SystemKey == Key.F4 && AltDown)
                {
                // Only the open flag is cleared; the event is not marked handled, so the window's
                // default Alt+F4 close still happens.
                bAdvancedOpen = false;
                return;
                }
        }
        /// <summary>
        /// Clears the Alt tracking so a later plain F4 is not treated as Alt+F4.
        /// </summary>
        private void Window_PreviewKeyUP(object sender, KeyEventArgs e)    //Alt鍵彈起
        {
            if ((e.SystemKey == Key.LeftAlt) || (e.SystemKey == Key.RightAlt))
            {
                AltDown = false;
            }
        }

        /// <summary>
        /// Despite its name, this returns true when no top-level window with the DUST resource
        /// string as its title can be found, and false while such a window exists; every handler
        /// acts only on true.
        /// </summary>
        private bool DustIsOpen()
        {
            IntPtr result = new IntPtr(0);
            // The title is taken from localized resources, so the lookup matches the dust window
            // in the current UI language.
            string DustName = EMWpfUI.Properties.Resources.DUST;
            // A null class name makes FindWindow match on the window title alone.
            result = FindWindow(null, DustName);
            if (result != IntPtr.Zero)
            {
                return false;
            }
            else
            {
                return true;
            }       
        }

        /// <summary>
        /// Passing true swaps each row's visible button for its *Close counterpart and hides the
        /// dust button; passing false restores the normal buttons. The choice between the plain and
        /// *Max sets uses the same seven-language test as the constructor, so both must be kept in
        /// step.
        /// </summary>
        private void DustUIClose(bool bBool)
        {
           
            if (bBool)
            {
                // Shut and ShutClose trade visibility in the same way as the row buttons.
                ShutClose.Visibility = System.Windows.Visibility.Visible;
                Shut.Visibility = System.Windows.Visibility.Hidden;
                FanDustButtonOpenClose.Visibility = System.Windows.Visibility.Visible;
                FanDustButtonOpen.Visibility = System.Windows.Visibility.Hidden;

                CultureInfo mycurrentCultureInfo1 = System.Threading.Thread.CurrentThread.CurrentUICulture.Parent;
                // Which button of each pair is swapped follows the b* flags: "1" means the Open
                // button is the one currently visible.
                if (mycurrentCultureInfo1.Name == "cs" || mycurrentCultureInfo1.Name == "es" || mycurrentCultureInfo1.Name == "fr" ||
                    mycurrentCultureInfo1.Name == "el" || mycurrentCultureInfo1.Name == "bg" || mycurrentCultureInfo1.Name == "pt" ||
                    mycurrentCultureInfo1.Name == "ru")
                {
                    // E.g. with bHDD "1", HddButtonOpenMax is hidden and HddButtonOpenCloseMax
                    // shown; the plain HddButtonClose/Open pair is left untouched here.
                    if (bHDD == "1")
                    {
                        HddButtonOpenMax.Visibility = System.Windows.Visibility.Hidden;
                        HddButtonOpenCloseMax.Visibility = System.Windows.Visibility.Visible;
                    }
                    else
                    {
                        HddButtonCloseMax.Visibility = System.Windows.Visibility.Hidden;
                        HddButtonCloseCloseMax.Visibility = System.Windows.Visibility.Visible;
                    }
                    if (bALS == "1")
                    {
                        BrightnessButtonOpenMax.Visibility = System.Windows.Visibility.Hidden;
                        BrightnessButtonOpenCloseMax.Visibility = System.Windows.Visibility.Visible;
                    }
                    else
                    {
                        BrightnessButtonCloseMax.Visibility = System.Windows.Visibility.Hidden;
                        BrightnessButtonCloseCloseMax.Visibility = System.Windows.Visibility.Visible;
                    }
                    if (bDDR == "1")
                    {
                        PowerSavingButtonOpenMax.Visibility = System.Windows.Visibility.Hidden;
                        PowerSavingButtonOpenCloseMax.Visibility = System.Windows.Visibility.Visible;
                    }
                    else
                    {
                        PowerSavingButtonCloseMax.Visibility = System.Windows.Visibility.Hidden;
                        PowerSavingButtonCloseCloseMax.Visibility = System.Windows.Visibility.Visible;
                    }
                }

                else
                {
                        // Plain-button branch for the remaining languages, with the same
                        // flag-to-button mapping.
                        if (bHDD == "1")
                        {
                            HddButtonOpen.Visibility = System.Windows.Visibility.Hidden;
                            HddButtonOpenClose.Visibility = System.Windows.Visibility.Visible;
                        }
                        else
                        {
                            HddButtonClose.Visibility = System.Windows.Visibility.Hidden;
                            HddButtonCloseClose.Visibility = System.Windows.Visibility.Visible;
                        }
                        if (bALS == "1")
                        {
                            BrightnessButtonOpen.Visibility = System.Windows.Visibility.Hidden;
                            BrightnessButtonOpenClose.Visibility = System.Windows.Visibility.Visible;
                        }
                        else
                        {
                            BrightnessButtonClose.Visibility = System.Windows.Visibility.Hidden;
                            BrightnessButtonCloseClose.Visibility = System.Windows.Visibility.Visible;
                        }
                        if (bDDR == "1")
                        {
                            PowerSavingButtonOpen.Visibility = System.Windows.Visibility.Hidden;
                            PowerSavingButtonOpenClose.Visibility = System.Windows.Visibility.Visible;
                        }
                        else
                        {
                            PowerSavingButtonClose.Visibility = System.Windows.Visibility.Hidden;
                            PowerSavingButtonCloseClose.Visibility = System.Windows.Visibility.Visible;
                        }
                }
            }
            else
            {
                // Restore path called from tm_Tick: each row gets back the button its current b*
                // flag selects, and the dust button returns.
                ShutClose.Visibility = System.Windows.Visibility.Hidden;
                Shut.Visibility = System.Windows.Visibility.Visible;
                FanDustButtonOpenClose.Visibility = System.Windows.Visibility.Hidden;
                FanDustButtonOpen.Visibility = System.Windows.Visibility.Visible;

                CultureInfo mycurrentCultureInfo = System.Threading.Thread.CurrentThread.CurrentUICulture.Parent;
                // Restore path for the *Max set.
                if (mycurrentCultureInfo.Name == "cs" || mycurrentCultureInfo.Name == "es" || mycurrentCultureInfo.Name == "fr" ||
                    mycurrentCultureInfo.Name == "el" || mycurrentCultureInfo.Name == "bg" || mycurrentCultureInfo.Name == "pt" ||
                    mycurrentCultureInfo.Name == "ru")
                {
                    if (bHDD == "1")
                    {
                        HddButtonOpenMax.Visibility = System.Windows.Visibility.Visible;
                        HddButtonOpenCloseMax.Visibility = System.Windows.Visibility.Hidden;
                    }
                    else
                    {
                        HddButtonCloseMax.Visibility = System.Windows.Visibility.Visible;
                        HddButtonCloseCloseMax.Visibility = System.Windows.Visibility.Hidden;
                    }
                    if (bALS == "1")
                    {
                        BrightnessButtonOpenMax.Visibility = System.Windows.Visibility.Visible;
                        BrightnessButtonOpenCloseMax.Visibility = System.Windows.Visibility.Hidden;
                    }
                    else
                    {
                        BrightnessButtonCloseMax.Visibility = System.Windows.Visibility.Visible;
                        BrightnessButtonCloseCloseMax.Visibility = System.Windows.Visibility.Hidden;
                    }
                    if (bDDR == "1")
                    {
                        PowerSavingButtonOpenMax.Visibility = System.Windows.Visibility.Visible;
                        PowerSavingButtonOpenCloseMax.Visibility = System.Windows.Visibility.Hidden;
                    }
                    else
                    {
                        PowerSavingButtonCloseMax.Visibility = System.Windows.Visibility.Visible;
                        PowerSavingButtonCloseCloseMax.Visibility = System.Windows.Visibility.Hidden;
                    }
                }

                else
                {
                        // Restore path for the plain set.
                        if (bHDD == "1")
                        {
                            HddButtonOpen.Visibility = System.Windows.Visibility.Visible;
                            HddButtonOpenClose.Visibility = System.Windows.Visibility.Hidden;
                        }
                        else
                        {
                            HddButtonClose.Visibility = System.Windows.Visibility.Visible;
                            HddButtonCloseClose.Visibility = System.Windows.Visibility.Hidden;
                        }
                        if (bALS == "1")
                        {
                            BrightnessButtonOpen.Visibility = System.Windows.Visibility.Visible;
                            BrightnessButtonOpenClose.Visibility = System.Windows.Visibility.Hidden;
                        }
                        else
                        {
                            BrightnessButtonClose.Visibility = System.Windows.Visibility.Visible;
                            BrightnessButtonCloseClose.Visibility = System.Windows.Visibility.Hidden;
                        }
                        if (bDDR == "1")
                        {
                            PowerSavingButtonOpen.Visibility = System.Windows.Visibility.Visible;
                            PowerSavingButtonOpenClose.Visibility = System.Windows.Visibility.Hidden;
                        }
                        else
                        {
                            PowerSavingButtonClose.Visibility = System.Windows.Visibility.Visible;
                            PowerSavingButtonCloseClose.Visibility = System.Windows.Visibility.Hidden;
                        }
                    }
                }
            
            // The *Close variants are stacked on a fixed 65 step regardless of language, from the
            // same row counters; e.g. with all rows shown, PowerSavingButtonOpenClose sits at 70 +
            // 2*65 = 200.
            HddButtonOpenClose.Margin = new Thickness(380, 70, 0, 0);
            HddButtonCloseClose.Margin = new Thickness(380, 70, 0, 0);
            BrightnessButtonOpenClose.Margin = new Thickness(380, 70 + HDD * 65, 0, 0);
            BrightnessButtonCloseClose.Margin = new Thickness(380, 70 + HDD * 65, 0, 0);
            PowerSavingButtonOpenClose.Margin = new Thickness(380, 70 + (HDD + ALS) * 65, 0, 0);
            PowerSavingButtonCloseClose.Margin = new Thickness(380, 70 + (HDD + ALS) * 65, 0, 0);
            // The fourth row's *Close variants are positioned here even though neither branch
            // above changes their visibility.
            EvritraIdeaEyeButtonOpenClose.Margin = new Thickness(380, 70 + (HDD + ALS + DDR) * 65, 0, 0);
            EvritraIdeaEyeButtonCloseClose.Margin = new Thickness(380, 70 + (HDD + ALS + DDR) * 65, 0, 0);
            HddButtonOpenCloseMax.Margin = new Thickness(380, 70, 0, 0);
            HddButtonCloseCloseMax.Margin = new Thickness(380, 70, 0, 0);
            BrightnessButtonOpenCloseMax.Margin = new Thickness(380, 70 + HDD * 65, 0, 0);
            BrightnessButtonCloseCloseMax.Margin = new Thickness(380, 70 + HDD * 65, 0, 0);
            PowerSavingButtonOpenCloseMax.Margin = new Thickness(380, 70 + (HDD + ALS) * 65, 0, 0);
            PowerSavingButtonCloseCloseMax.Margin = new Thickness(380, 70 + (HDD + ALS) * 65, 0, 0);
            // The dust replacement counts all four preceding rows: 70 + 4*65 = 330 with every row
            // shown, or 70 + 2*65 = 200 if two rows are hidden.
            FanDustButtonOpenClose.Margin = new Thickness(380, 70 + (HDD + ALS + DDR + EvritraIdea) * 65, 0, 0);
        }
    }
}
