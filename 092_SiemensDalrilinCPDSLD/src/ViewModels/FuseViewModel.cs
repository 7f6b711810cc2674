using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.LoadFeederConfig;
using Siemens.Dalrilin.CPD.SLD.Common;
using Siemens.Dalrilin.CPD.SLD.Views;

namespace Siemens.Dalrilin.CPD.SLD.ViewModels
{
    /// <summary>
    /// Base class for fuse view models
    /// </summary>
    public class FuseViewModel : SldComponentViewModel
    {
        #region Fields
        /// <summary>
        /// The TextProvider that allows the VM to access localized strings.
        /// </summary>
        protected readonly ITextProvider m_TextProvider;
        private readonly INavigator m_DeviceNavigator;
        /// <summary>
        /// Flag to show Fuse designation.
        /// </summary>
        protected readonly bool m_ShowProperties;
        /// <summary>
        /// The IFeederFuseDeviceProperties
        /// </summary>
        protected readonly IFeederFuseDeviceProperties m_FuseDevice;
        #endregion

        #region Properties
        /// <summary>
        /// The FuseIcon
        /// </summary>
        public UIElement FuseIcon
        {
            get; set;
        }
        /// <summary>
        /// The NavigateCommand
        /// </summary>
        public ICommand NavigateCommand
            => new DelegateCommand(() => { m_DeviceNavigator?.Navigate(m_FuseDevice); }, () => PropertyDeviceConfigured);
        /// <summary>
        /// Gets the PropertiesToDisplay
        /// </summary>
        public IList<string> PropertiesToDisplay { get; } = new List<string>();
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="FuseViewModel"/> class.
        /// </summary>
        /// <param name="left">Left</param>
        /// <param name="top">Top</param>
        /// <param name="cpdService">Cpd service interface</param>
        /// <param name="fuseDevice"><see cref="IFeederFuseDeviceProperties"/></param>
        /// <param name="showProperties">True if the properties should be shown immediatly after creation.</param>
        public FuseViewModel(double left, double top, ICpdService cpdService, IFeederFuseDeviceProperties fuseDevice, bool showProperties = false)
        {
            Left = left;
            Top = top;
            AutomationIdProperties = "CircuitBreakerProperties";

            // The text provider and navigator stay null when no service is given; every later use
            // goes through a null-conditional.
            m_TextProvider = cpdService?.TextProvider;
            m_DeviceNavigator = cpdService?.Navigator;
            Height = SldConstants.FuseHeight;
            Width = SldConstants.FuseWidth;

            // The connection points are centred on the circuit breaker width, not the fuse width,
            // so a fuse lines up vertically with a breaker drawn at the same left.
            ConnectionPointInput = new Point((SldConstants.CircuitBreakerWidth / Constants.Const_Two) + left, top);
            ConnectionPointOutput = new Point((SldConstants.CircuitBreakerWidth / Constants.Const_Two) + left, top + Height);

            m_FuseDevice = fuseDevice;
            // The constructor never fills the property list; derived classes call
            // SetPropertiesToDisplay after their own setup when m_ShowProperties is true.
            m_ShowProperties = showProperties;
        }
        #endregion

        #region PrivateMethods
        /// <summary>
        /// Set the fuse properties
        /// </summary>
        /// <param name="defaultFuseName">The default FUse name the name in case we don' have fuse properties</param>
        private protected void SetPropertiesToDisplay(string defaultFuseName)
        {
            AddDisplayName(defaultFuseName);
            // The type line is added only when an operating class exists; the name line from
            // AddDisplayName is always added first, so it stays at index 0.
            if (string.IsNullOrEmpty(m_FuseDevice?.FuseOperatingClass) == false)
            {
                string fuseName = m_TextProvider?.GetText("Cpd_Type") + " : " + m_FuseDevice.FuseOperatingClass;
                // The rated current is appended only when it is non-zero, so an unset current
                // never shows as "In = 0".
                if (System.Math.Abs(m_FuseDevice.FuseCurrent.AsDouble()) > 0.0)
                {
                    // The current is formatted with the provider's culture, which can change the
                    // decimal separator.
                    fuseName += " In = " + m_FuseDevice.FuseCurrent?.AsString(m_TextProvider?.GetCurrentCulture());
                }
                PropertiesToDisplay.Add(fuseName);
            }
        }
        /// <summary>
        /// Adds a device property to the properties view
        /// </summary>
        /// <param name="orderNumber">Order number of the device as <see cref="string"/>.</param>
        private protected void AddProperty(string orderNumber)
        {
            // Null or empty order numbers are skipped, so the list never holds blank lines for
            // unconfigured devices.
            if (string.IsNullOrEmpty(orderNumber) == false)
            {
                PropertiesToDisplay.Add(orderNumber);
            }
        }
        /// <summary>
        /// Set the display fuse name
        /// </summary>
        /// <param name="defaultFuseName">The default Fuse name the name in case we don' have fuse properties</param>
        private protected void AddDisplayName(string defaultFuseName)
        {
            // The device display name wins; the localized default name is used only when the
            // device or its name is null, and the entry may itself be null without a text
            // provider.
            PropertiesToDisplay.Add(m_FuseDevice?.DisplayName ?? m_TextProvider?.GetText(defaultFuseName));
        }
        #endregion PrivateMethods
    }
}
