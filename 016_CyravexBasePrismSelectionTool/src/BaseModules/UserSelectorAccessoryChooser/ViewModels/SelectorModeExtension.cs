/*
 * Builds a page name by prefixing the mode's enum name, so Buf gives "Ups8600BatterySelector.Buf".
 */
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.UserSelectorAccessoryChooser.ViewModels
{
    public static class SelectorModeExtension
    {
        public static string GetPageName(this Psu8600PowerFailureBridgingSelectorMode mode)
        {
            return "Ups8600BatterySelector." + mode;
        }
    }
}
