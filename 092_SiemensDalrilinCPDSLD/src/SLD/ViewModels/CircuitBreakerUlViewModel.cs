/*
 * Supplies the two UL circuit breaker symbols for the single-line diagram. Each passes position,
 * device properties and optional services to CircuitBreakerViewModelBase and then sets its icon.
 * The two differ in the height factor given to the base and in one extra property line on the
 * overload-protection variant.
 */
using System;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Resources.Localization;
using Siemens.Dalrilin.CPD.ControlPanelDesignerIcons;
using Siemens.Dalrilin.CPD.SLD.Common;
using Siemens.Dalrilin.CPD.SLD.ViewModels;

namespace Siemens.Dalrilin.CPD.SLD.SLD.ViewModels;

internal class CircuitBreakerUlViewModel : CircuitBreakerViewModelBase
{
    public CircuitBreakerUlViewModel(double left, double top, ICircuitBreakerProperties deviceProperties, INavigator navigator = null, ITextProvider textProvider = null, bool showProperties = false)
        : base(left, top, deviceProperties, navigator, textProvider, showProperties, cbHeightFactor: 1)
    {
        CircuitBreakerIcon = new CircuitBreakerUnfusedUlIcon();
    }
}

internal class CircuitBreakerWithOverloadProtectionUlViewModel : CircuitBreakerViewModelBase
{
    public CircuitBreakerWithOverloadProtectionUlViewModel(double left, double top, ICircuitBreakerProperties deviceProperties, double overloadProtection = 0, INavigator navigator = null, ITextProvider textProvider = null, bool showProperties = false)
    : base(left, top, deviceProperties, navigator, textProvider, showProperties, cbHeightFactor: SldConstants.CircuitBreakerUlHeightFactor)
    {
        // The overload line is added only when properties are shown, feeder device properties
        // exist and a text provider is present; the value is rounded to two decimals and formatted
        // in the current culture (3.14159 becomes 3.14) before it goes into the localized text.
        if (showProperties && deviceProperties.FeederDeviceProperties != null && textProvider != null)
        {
            PropertiesToDisplay.Add(
                string.Format(textProvider.GetCurrentCulture(), textProvider.GetText("OverloadProtectionValueText",
                    Math.Round(overloadProtection, 2).ToString(textProvider.GetCurrentCulture()))));
        }

        CircuitBreakerIcon = new CircuitBreakerFusedUlIcon();
    }
}
