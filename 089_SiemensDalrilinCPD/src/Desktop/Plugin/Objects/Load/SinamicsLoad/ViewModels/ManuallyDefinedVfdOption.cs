/*
 * An IVfdOption whose converter and display name are both fixed at construction. The converter may
 * be null and is not checked. ToString returns the display name.
 */
namespace Siemens.Dalrilin.CPD.Desktop.Plugin.Objects.Load.SinamicsLoad.ViewModels
{
    public class ManuallyDefinedVfdOption : IVfdOption
    {
        public string DisplayName { get; }

        public Siemens.CPD.LineSideDevices.ILineSideDevice? FrequencyConverter { get; }

        public override string ToString() => DisplayName;

        public ManuallyDefinedVfdOption(Siemens.CPD.LineSideDevices.ILineSideDevice? frequencyConverter, string displayName)
        {
            FrequencyConverter = frequencyConverter;
            DisplayName = displayName;
        }
    }
}
