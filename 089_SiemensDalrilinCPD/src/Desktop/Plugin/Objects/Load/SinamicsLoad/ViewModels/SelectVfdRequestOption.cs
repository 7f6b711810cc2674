/*
 * Carries only a display name. FrequencyConverter has no setter and no constructor argument, so it
 * is always null. ToString returns the name.
 */
namespace Siemens.Dalrilin.CPD.Desktop.Plugin.Objects.Load.SinamicsLoad.ViewModels
{
    public class SelectVfdRequestOption : IVfdOption
    {
        public string DisplayName { get; }

        public Siemens.CPD.LineSideDevices.ILineSideDevice? FrequencyConverter { get; }

        public override string ToString() => DisplayName;

        public SelectVfdRequestOption(string displayname)
        {
            DisplayName = displayname;
        }
    }
}
