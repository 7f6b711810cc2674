/*
 * Wraps one frequency converter and its display name as an IVfdOption. ArgumentValidator checks
 * that the converter is not null. ToString returns the display name, so lists show it.
 */
using Siemens.CPD.LineSideDevices;
using Siemens.Dalrilin.CPD.Common;

namespace Siemens.Dalrilin.CPD.Desktop.Plugin.Objects.Load.SinamicsLoad.ViewModels
{
    /// <summary>
    /// For stable selected VFDs (no table values)
    /// </summary>
    public class ConcreteVfdOption : IVfdOption
    {
        public ILineSideDevice FrequencyConverter { get; }
        public string DisplayName { get; }

        public ConcreteVfdOption(ILineSideDevice frequencyConverter, string displayName)
        {
            ArgumentValidator.AssertNotNull(() => frequencyConverter);

            FrequencyConverter = frequencyConverter;
            DisplayName = displayName;
        }

        public override string ToString() => DisplayName;
    }
}
