/*
 * Holds the layout, icon, navigation command and text lines for a UL overload relay symbol in the
 * single-line diagram. The constructor sets size and position, derives the input and output
 * connection points from them, and fills the text lines only when properties are to be shown.
 * SetPropertiesToDisplay reads the device properties and the overload protection value held when
 * it runs. It marks the component as configured only when it could add the lines. Navigation goes
 * through the service's navigator to the device properties.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using Cyravex.Plugin.Product.LoadFeeder;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.LoadFeederConfig;
using Siemens.Dalrilin.CPD.ControlPanelDesignerIcons;
using Siemens.Dalrilin.CPD.Common.Logger;
using Siemens.Dalrilin.CPD.SLD.Common;

namespace Siemens.Dalrilin.CPD.SLD.ViewModels
{
    /// <summary>
    /// Overload relay Ul specific view model, which holds the overload relay icon and properties to be shown on the design.
    /// </summary>
    internal class OverloadRelayUlViewModel : SldComponentViewModel
    {
        #region Members

        /// <summary>
        /// Taken from the service at construction; it is null when no service is passed, which
        /// makes the navigate action do nothing.
        /// </summary>
        private readonly INavigator m_DeviceNavigator;
        /// <summary>
        /// Fixed at construction and used as the navigate command's can-execute result, so
        /// navigation is enabled only when properties are shown.
        /// </summary>
        private readonly bool m_ShowProperties;

        private double m_PropertyTextBoxWidth;
        private double m_OverloadProtection;
        private readonly ICpdService m_CpdService;
        #endregion

        #region Getters&Setters
        public ICpdFeederDeviceProperties FeederDeviceProperties { get; set; }

        public UIElement OverloadRelayIcon { get; set; }

        /// <summary>
        /// A new command object is created on every read of this property.
        /// </summary>
        public ICommand NavigateCommand => new DelegateCommand(() => { m_DeviceNavigator?.Navigate(FeederDeviceProperties); },
            () => m_ShowProperties);

        /// <summary>
        /// Margin of the overload relay, shifted for star-delta types.
        /// </summary>
        public Thickness OverloadMargin { get; }

        public Thickness PropertyMargin { get; }

        /// <summary>
        /// Setting this notifies bindings but does not regenerate PropertiesToDisplay, which keeps
        /// the text formatted when SetPropertiesToDisplay last ran.
        /// </summary>
        public double OverloadProtection
        {
            get => m_OverloadProtection;
            set
            {
                m_OverloadProtection = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Determine the width of textbox.
        /// </summary>
        public double PropertyTextBoxWidth
        {
            get => m_PropertyTextBoxWidth;
            set
            {
                m_PropertyTextBoxWidth = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// List of texts that need to be shown in textbox for properties.
        /// </summary>
        public List<string> PropertiesToDisplay { get; set; } = new List<string>();
        #endregion

        #region Constructors

        /// <summary>
        /// Constructor for overload relay viewmodel. 
        /// </summary>
        /// <param name="left"></param>
        /// <param name="top"></param>
        /// <param name="feederDeviceProperties"></param>
        /// <param name="overloadProtection"></param>
        /// <param name="cpdService"></param>
        /// <param name="showProperties"></param>
        /// <param name="isStarDelta"></param>
        /// <param name="standard"></param>
        public OverloadRelayUlViewModel(double left, double top, ICpdFeederDeviceProperties feederDeviceProperties,
            double overloadProtection = 0, ICpdService cpdService = null, bool showProperties = false, bool isStarDelta = false,
            ElectricalStandard standard = ElectricalStandard.None)
        {
            Left = left;
            Top = top;
            Width = SldConstants.OverloadRelayWidth;
            Height = SldConstants.OverloadRelayHeight;
            m_CpdService = cpdService;
            m_DeviceNavigator = cpdService?.Navigator;
            m_OverloadProtection = overloadProtection;
            OverloadRelayIcon = new OverloadRelayUlIcon();
            m_ShowProperties = showProperties;
            AutomationIdProperties = "OverloadRelayUlProperties";
            // Star-delta relays are shifted 50 units right through their left margin; all others
            // get a zero margin.
            OverloadMargin = isStarDelta ? new Thickness(50, 0, 0, 0) : new Thickness(0, 0, 0, 0);
            PropertyMargin = new Thickness(20, -15, 0, 0);
            FeederDeviceProperties = feederDeviceProperties;
            // Input and output sit at the horizontal centre, on the top and bottom edges: with
            // left 100 and top 200 the input is (Width/2 + 100, 200) and the output is (Width/2 +
            // 100, Height + 200).
            ConnectionPointInput = new Point(Width / 2 + left, top);
            ConnectionPointOutput = new Point(Width / 2 + left, Height + top);

            if (showProperties)
            {
                SetPropertiesToDisplay();
            }

            // The header stays null when there are no device properties, no display name or no
            // service.
            NavigateHeader = FeederDeviceProperties?.DisplayName != null
                             ? cpdService?.TextProvider.GetText("GoTo", FeederDeviceProperties?.DisplayName)
                             : null;
        }
        #endregion

        /// <summary>
        /// Appends to the existing list without clearing it, so each extra call adds the three
        /// lines again.
        /// </summary>
        public void SetPropertiesToDisplay()
        {
            // Both the device properties and a text provider are needed; otherwise only a debug
            // message is logged and PropertyDeviceConfigured keeps its previous value.
            if (FeederDeviceProperties != null &&
                 m_CpdService?.TextProvider != null)
            {
                PropertiesToDisplay.Add(FeederDeviceProperties.DisplayName);
                PropertiesToDisplay.Add(FeederDeviceProperties.OrderNumber);
                // The protection value is rounded to two decimals and formatted in the provider's
                // current culture before it is inserted into the localized text, e.g. 3.14159
                // becomes 3.14.
                PropertiesToDisplay.Add(string.Format(m_CpdService.TextProvider.GetCurrentCulture(),
                    m_CpdService?.TextProvider?.GetText("OverloadProtectionValueText", Math.Round(m_OverloadProtection, 2).ToString(m_CpdService.TextProvider.GetCurrentCulture()))));
                PropertyDeviceConfigured = true;
                return;
            }

            CPDLogger.Debug("Overload Relay properties are null");
        }
    }
}
