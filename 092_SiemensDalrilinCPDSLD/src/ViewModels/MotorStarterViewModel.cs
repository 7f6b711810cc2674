/*
 * Draws a motor starter in the diagram for a feeder, using the feeder's first switching device as
 * the device that is shown and navigated to. The main constructor sets position, size and
 * connection points, and fills the property text when showProperties is set. The load-group
 * constructor calls the main one first, then shortens the symbol and resets the output point.
 * NavigateCommand can execute only when properties are shown.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.LoadFeederConfig;
using Siemens.Dalrilin.CPD.ControlPanelDesignerIcons;
using Siemens.Dalrilin.CPD.SLD.Common;
using System.Linq;

namespace Siemens.Dalrilin.CPD.SLD.ViewModels
{
    internal class MotorStarterViewModel : SldComponentViewModel
    {
        #region Private Properties

        private readonly INavigator m_DeviceNavigator;

        private readonly ICpdFeeder m_Feeder;

        private readonly bool m_ShowProperties;

        private readonly ITextProvider m_TextProvider;
        #endregion Private Properties

        #region Public Properties

        public ICpdFeederDeviceProperties FeederDeviceProperties { get; set; }
        public UIElement MotorStarterIcon { get; set; }
        public List<string> PropertiesToDisplay { get; set; } = new List<string>();

        public ICommand NavigateCommand =>
            new DelegateCommand(() =>
            {
                m_DeviceNavigator?.Navigate(FeederDeviceProperties);
            }, () => m_ShowProperties);

        #endregion Public Properties

        #region Public ctor

        public MotorStarterViewModel(double left, double top, ICpdFeeder feeder, ICpdService cpdService, bool showProperties = false)
        {
            m_Feeder = feeder;
            m_ShowProperties = showProperties;

            Width = SldConstants.MotorStarterWidth;
            Height = 169;

            // feeder must not be null here; with no switching devices this stays null, and
            // SetPropertiesToDisplay adds nothing.
            FeederDeviceProperties = feeder.SwitchingDevices?.FirstOrDefault();
            Left = left;
            Top = top;
            AutomationIdProperties = "MotorStarterProperties";
            AutomationIdSymbol = "MotorStarterSymbol";
            m_DeviceNavigator = cpdService?.Navigator;
            m_TextProvider = cpdService?.TextProvider;
            // Both points sit at the horizontal centre; the output point uses
            // SldConstants.MotorStarterHeight rather than Height.
            ConnectionPointInput = new Point(left + Width / Constants.Const_Two, top);
            ConnectionPointOutput = new Point(left + Width / Constants.Const_Two, SldConstants.MotorStarterHeight + top);
            if (showProperties)
            {
                SetPropertiesToDisplay();
            }
            MotorStarterIcon = new MotorStarterET200LoadGroupIcon();
        }

        public MotorStarterViewModel(double left, double top, ICpdFeeder feeder, ICpdService cpdService, bool isFromLoadGroup, bool showProperties = false)
            :this(left, top, feeder, cpdService, showProperties)
        {
            if (isFromLoadGroup)
            {
                // This runs after the chained constructor, so it replaces that constructor's
                // Height of 169 and its output point.
                Height = 67;
                ConnectionPointOutput = new Point(Width / 2 + left, SldConstants.MotorStarterHeight + top);
            }
        }
        #endregion Public ctor

        public void SetPropertiesToDisplay()
        {
            if(FeederDeviceProperties != null)
            {
                // Lines are appended without clearing the list, so each call adds three more
                // lines.
                PropertiesToDisplay.Add(FeederDeviceProperties.DisplayName);
                PropertiesToDisplay.Add(FeederDeviceProperties.OrderNumber);
                // With no initial configuration, both range strings are null and the line reads "-
                // A HF". The null-conditional also skips evaluating the argument, so the text
                // provider is used only when a configuration exists.
                var lowerRange = m_Feeder.InitialFeederConfiguration?.OverloadRangeLower.ToString(m_TextProvider.GetCurrentCulture());
                var upperRange = m_Feeder.InitialFeederConfiguration?.OverloadRangeUpper.ToString(m_TextProvider.GetCurrentCulture());
                PropertiesToDisplay.Add($"{lowerRange}-{upperRange} A HF");
                PropertyDeviceConfigured = true;
            }
        }
    }
}
