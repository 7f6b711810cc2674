/*
 * Builds the diagram element for a circuit breaker with overload protection on IEC starters. After
 * the base constructor has set up position and size, the constructor picks an icon from the
 * short-circuit protection type. For two of those types it also moves the output connection point
 * below the bottom edge. The property list comes from an override that either lists
 * feeder-configured data and stops, or hands the work to the base class.
 */
using System.Windows;
using Cyravex.Plugin.Product;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.LoadFeederConfig;
using Siemens.Dalrilin.CPD.ControlPanelDesignerIcons;
using Siemens.Dalrilin.CPD.SLD.Common;

namespace Siemens.Dalrilin.CPD.SLD.ViewModels
{
    /// <summary>
    /// The ViewModel for circuit breakers with overload protection on IEC starters.
    /// </summary>
    /// <seealso cref="CircuitBreakerViewModelBase" />
    internal class CircuitBreakerWithOverloadProtectionIecViewModel : CircuitBreakerViewModelBase
    {
        private readonly IFeederIec m_Feeder;

        /// <summary>
        /// The TextProvider that allows the VM to access localized strings.
        /// </summary>
        private readonly ITextProvider m_TextProvider;

        #region Constructor
        public CircuitBreakerWithOverloadProtectionIecViewModel(double left, double top, ICircuitBreakerProperties deviceProperties,
            INavigator navigator = null, ITextProvider textProvider = null, bool showProperties = false)
            : base(left, top, deviceProperties, navigator, textProvider, showProperties)
        {
            CircuitBreakerIcon = GetCircuitBreakerIcon(deviceProperties.ShortCircuitProtectionType, left, top);
        }

        /// <summary>
        /// Retrieves the circuit breaker icon according to shortCircuitProtectionType.
        /// </summary>
        /// <param name="shortCircuitProtectionType">The short circuit protection type.</param>
        /// <param name="left">The left.</param>
        /// <param name="top">The top.</param>
        /// <returns>UIElement</returns>
        private UIElement GetCircuitBreakerIcon(ShortCircuitProtectionDeviceType? shortCircuitProtectionType, double left, double top)
        {
            // A null type, or any type not listed below, falls through to the overload-relay icon
            // and keeps the output point the base class set.
            if (shortCircuitProtectionType != null)
            {
                switch (shortCircuitProtectionType)
                {
                    case ShortCircuitProtectionDeviceType.VL3Without7Pole:
                        // Width and Height are already set by the base constructor here, so the
                        // point is horizontally centred on the element and lies
                        // AdditionalHeightForInsideDeltaConnection below its bottom edge.
                        ConnectionPointOutput = new Point((Width / 2) + left, top + Height + SldConstants.AdditionalHeightForInsideDeltaConnection);
                        return new CircuitBreakerFused3KfIcon();
                    case ShortCircuitProtectionDeviceType.Infeed:
                        return new InfeedCircuitBreakerIcon();
                    case ShortCircuitProtectionDeviceType.RCBO_5SU1_5SV1:
                        // Same centring as above but a fixed 14 units below the bottom; for
                        // example, with left 100, Width 40 and Height 60, the output lands at
                        // (120, top + 74).
                        ConnectionPointOutput = new Point(Width / 2 + left, top + Height + 14);
                        return new RCBOIcon();
                }
            }

            return new CircuitBreakerWithOverloadRelayIcon();
        }

        /// <summary>
        /// Sets the properties to Display.
        /// </summary>
        public sealed override void SetPropertiesToDisplay()
        {
            // Needs both the breaker properties and a configured short-circuit device number; then
            // the name, that number and the rated current are listed and the device is marked
            // configured, and the early return keeps the base class from adding its own lines.
            if ((CircuitBreakerProperties != null) && (m_Feeder?.UserDefinedConfig.ShortCircuitProtectionDeviceMlfb != null))
            {
                PropertiesToDisplay.Add(CircuitBreakerProperties.FeederDeviceProperties?.DisplayName);
                PropertiesToDisplay.Add(m_Feeder.UserDefinedConfig.ShortCircuitProtectionDeviceMlfb);
                string ratedCurrent = m_Feeder.UserDefinedConfig.RatedCurrentOfSelectedProtectionDevice.ToString(m_TextProvider.GetCurrentCulture());
                PropertiesToDisplay.Add(@$"In = {ratedCurrent} A");
                PropertyDeviceConfigured = true;
                return;
            }

            base.SetPropertiesToDisplay();
        }
        #endregion
    }
}
