/*
 * Takes only a display name at construction. FrequencyConverter is settable and starts out null.
 * ToString yields the display name so lists can show it.
 */
namespace Siemens.Dalrilin.CPD.Desktop.Plugin.Objects.Load.SinamicsLoad.ViewModels
{
    public class NewSpcVfdOption : IVfdOption
    {
        public string DisplayName { get; }

        public Siemens.CPD.LineSideDevices.ILineSideDevice? FrequencyConverter { get; set; }

        public override string ToString() => DisplayName;

        public NewSpcVfdOption(string displayname)
        {
            DisplayName = displayname;
        }
    }
}
