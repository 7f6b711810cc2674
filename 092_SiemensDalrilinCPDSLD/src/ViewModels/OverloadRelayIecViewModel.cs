using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.LoadFeederConfig;
using Siemens.Dalrilin.CPD.ControlPanelDesignerIcons;
using Siemens.Dalrilin.CPD.SLD.Common;
using Siemens.Dalrilin.CPD.SLD.Views;

namespace Siemens.Dalrilin.CPD.SLD.ViewModels
{
    /// <summary>
    /// The ViewModel for the overload protection element on IEC starters.
    /// </summary>
    internal class OverloadRelayIecViewModel : SldComponentViewModel
    {
        #region Fields
        private double m_PropertyTextBoxWidth;
        private readonly INavigator m_DeviceNavigator;
        private readonly bool m_ShowProperties;
        #endregion
        #region Properties
        /// <summary>
        /// Gets or sets the feeder device properties.
        /// </summary>
        public ICpdFeederDeviceProperties FeederDeviceProperties { get; set; }

        /// <summary>
        /// Gets the overload relay icon.
        /// </summary>
        public UIElement OverloadRelayIcon { get; set; }

        /// <summary>
        /// Gets the navigate command.
        /// </summary>
        public ICommand NavigateCommand
            =>
                new DelegateCommand(
                        () => { m_DeviceNavigator?.Navigate(FeederDeviceProperties); },
                        () => m_ShowProperties);

        /// <summary>
        /// Gets the overload margin.
        /// </summary>
        public Thickness OverloadMargin { get; }

        /// <summary>
        /// Gets the property margin.
        /// </summary>
        public Thickness PropertyMargin { get; }
        /// <summary>
        /// Gets or sets width of PropertyTextBox
        /// </summary>
        public double PropertyTextBoxWidth
        {
            get => m_PropertyTextBoxWidth;
            set
            {
                m_PropertyTextBoxWidth = value;
                OnPropertyChanged(nameof(PropertyTextBoxWidth));
            }
        }
        /// <summary>
        /// Gets or sets the properties to display.
        /// </summary>
        public List<string> PropertiesToDisplay { get; set; } = new List<string>();

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="OverloadRelayIecViewModel"/> class.
        /// </summary>
        /// <param name="cpdService">The CPD service.</param>
        /// <param name="showProperties">if set to <c>true</c> [show properties].</param>
        public OverloadRelayIecViewModel(double left, double top, ICpdFeederDeviceProperties feederDeviceProperties, ICpdService cpdService = null, bool showProperties = false, bool isStarDelta = false)
        {
            Left = left;
            Top = top;
            Width = SldConstants.OverloadRelayWidth;
            Height = SldConstants.OverloadRelayHeight;

            m_DeviceNavigator = cpdService?.Navigator;
            OverloadRelayIcon = new OverloadRelayIcon();
            m_ShowProperties = showProperties;
            AutomationIdProperties = "OverloadRelayProperties";
            // Star-delta layouts move the relay symbol 50 units to the right.
            OverloadMargin = isStarDelta ? new Thickness(50, 0, 0, 0) : new Thickness(0, 0, 0, 0);
            PropertyMargin = new Thickness(20, -5, 0, 0);
            // The property text box starts at 125 wide and raises a change notification on each
            // set, so the view can resize it.
            PropertyTextBoxWidth = 125;
            FeederDeviceProperties = feederDeviceProperties;
            ConnectionPointInput = new Point((Width / 2) + left, top);
            // Connection points are centred on the relay width, at the top and bottom edges.
            ConnectionPointOutput = new Point((Width / 2) + left, Height + top);
            if (showProperties)
            {
                // Properties are filled before NavigateHeader is set; navigation is enabled only
                // when showProperties is true, even without a configured device.
                SetPropertiesToDisplay();
            }

            // The header is built only when a display name exists; TextProvider is not
            // null-checked once the service is present.
            NavigateHeader = FeederDeviceProperties?.DisplayName != null ? cpdService?.TextProvider.GetText("GoTo", new string[] { FeederDeviceProperties?.DisplayName }) : null;
        }

        #endregion Constructor

        #region Public methods
        /// <summary>
        /// Sets the properties to display.
        /// </summary>
        public void SetPropertiesToDisplay()
        {
            if (FeederDeviceProperties != null)
            {
                PropertiesToDisplay.Add(FeederDeviceProperties.DisplayName);
                PropertiesToDisplay.Add(FeederDeviceProperties.OrderNumber);
                // PropertyDeviceConfigured is set only when device properties exist; a null device
                // leaves the list empty and only logs.
                PropertyDeviceConfigured = true;
                return;
            }

            CPD.Common.Logger.CPDLogger.Debug("Overload Relay properties are null", false);
        }
        #endregion
    }
}
