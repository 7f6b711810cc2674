/*
 * An IVfdOption built from a display name alone. Its settable FrequencyConverter starts out null.
 * ToString returns the display name for list display.
 */
namespace Siemens.Dalrilin.CPD.Desktop.Plugin.Objects.Load.SinamicsLoad.ViewModels
{
    public class NewSizerAxisOption : IVfdOption
    {
        public string DisplayName { get; }

        public Siemens.CPD.LineSideDevices.ILineSideDevice? FrequencyConverter { get; set; }

        public override string ToString() => DisplayName;

        public NewSizerAxisOption(string displayname)
        {
            DisplayName = displayname;
        }
    }
}
