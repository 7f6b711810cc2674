/*
 * Holds the string keys that name popup confirmation contexts. Twelve of the fourteen values equal
 * their identifier names; the last two hold dotted keys instead.
 */
namespace Cyravex.Base.Prism.SelectionTool.Plugin.Popups
{
    public static class Constants
    {
        /// <summary>
        /// Const fields are compiled into the assemblies that use them, so changing a value only
        /// takes effect there after those assemblies are rebuilt.
        /// </summary>
        public struct ConfirmationContexts
        {
            public const string PsuAssistant = "PsuAssistant";

            public const string PsuSwitchWarning = "PsuSwitchWarning";

            public const string PanelSwitchWarning = "PanelSwitchWarning";

            public const string Sinumerik = "Sinumerik";

            public const string SinumerikSwitchWarning = "SinumerikSwitchWarning";

            public const string SinumerikChangeAxesWarning = "SinumerikChangeAxesWarning";

            public const string SinumerikDisclaimerWarning = "SinumerikDisclaimerWarning";

            public const string SinumerikChangeCncSoftwareWarning = "SinumerikChangeCncSoftwareWarning";

            public const string SinumerikDeleteIpcWarning = "SinumerikDeleteIpcWarning";

            public const string SinumerikDeletePanelWarning = "SinumerikDeletePanelWarning";

            public const string SinumerikDeleteControlPanelWarning = "SinumerikDeleteControlPanelWarning";

            public const string SinumerikDeletePeripheryWarning = "SinumerikDeletePeripheryWarning";

            /// <summary>
            /// The value differs from the identifier, so anything that compares against the name
            /// string will not match it.
            /// </summary>
            public const string SinumerikDeleteNotMatchingSoftwareWarning = "Popup.SinumerikOne.Software.ControllerNotCompatibleToConfiguredArticle";

            public const string SinumerikDeleteNotMatchingMachineControlPanelsWarning = "Popup.Sinumerik828D.MachineControlPanel.ControllerNotCompatibleToConfiguredArticle";
        }
    }
}
