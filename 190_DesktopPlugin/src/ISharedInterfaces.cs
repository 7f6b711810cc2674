/*
 * Holder interfaces that each expose one settable platform service property of the same name, so a
 * class can declare a needed service and receive it through the setter.
 */
using Cyravex.Plugin;
using Cyravex.Plugin.MotionControl;

namespace Desktop.Plugin;

public interface INameService
{
    Cyravex.Plugin.INameService NameService { get; set; }
}

public interface INavigationService
{
    Cyravex.Plugin.INavigationService NavigationService { get; set; }
}

public interface IPlcConfiguration
{
    Cyravex.Plugin.MotionControl.IPlcConfiguration PlcConfiguration { get; set; }
}

public interface IStatusCalculationService
{
    Cyravex.Plugin.IStatusCalculationService StatusCalculationService { get; set; }
}

public interface IPluginPopupService
{
    Cyravex.Plugin.IPluginPopupService PluginPopupService { get; set; }
}

public interface ICultureProvider
{
    Cyravex.Plugin.ICultureProvider CultureProvider { get; set; }
}
