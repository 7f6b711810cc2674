/*
 * Builds the diagram element for an unfused circuit breaker on IEC starters. The base constructor
 * does the common setup, and this constructor swaps in the unfused icon. When properties are shown
 * and a trip unit exists, it adds one trip-unit setting line.
 */
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.ControlPanelDesignerIcons;
using Siemens.Dalrilin.CPD.SLD.Common;

namespace Siemens.Dalrilin.CPD.SLD.ViewModels
{
    /// <summary>
    /// The ViewModel for the unfused circuit breaker on IEC starters.
    /// </summary>
    internal class CircuitBreakerIecViewModel : CircuitBreakerViewModelBase
    {
        #region Constructor
        public CircuitBreakerIecViewModel(double left, double top, ICircuitBreakerProperties deviceProperties,
            INavigator navigator = null, ITextProvider textProvider = null, bool showProperties = false)
            : base(left, top, deviceProperties, navigator, textProvider, showProperties, 1)
        {
            CircuitBreakerIcon = new CircuitBreakerUnfusedIcon();

            if (showProperties)
            {
                if (deviceProperties?.TripUnit != null)
                {
                    // Only feeder order numbers containing the ordinal text "3VA" get the setting
                    // line; a null feeder or order number skips it. The value is rounded to two
                    // places and written in the text provider's culture.
                    if (deviceProperties.FeederDeviceProperties?.OrderNumber?.Contains("3VA", System.StringComparison.Ordinal) == true)
                    {
                        PropertiesToDisplay.Add(textProvider?.GetText("TripUnitSetting") + " = " + deviceProperties?.TripUnit?.Round(2).AsString(textProvider?.GetCurrentCulture()));
                    }
                }
            }
        }
        #endregion
    }
}
