using Shared.Converter.ApplicationServices.Common;

namespace Shared.Converter.ApplicationServices.LineModule.Combi.Common;

/// <summary>
/// Extensions for <see cref="PulseFrequencyData"/>.
/// </summary>
public static class PulseFrequencyDataExtensions
{
    /// <summary>
    /// Updates the selected pulse frequency of given <paramref name="pulseFrequencyData"/>, if not null.
    /// </summary>
    /// <param name="pulseFrequencyData">The pulse frequency data to update.</param>
    /// <param name="motorModuleDetailsInput">The <see cref="CombiMotorModuleDetailsInput"/> containing the converter settings.</param>
    public static PulseFrequencyData UpdateSelectedPulseFrequency(
        this PulseFrequencyData pulseFrequencyData,
        CombiMotorModuleDetailsInput motorModuleDetailsInput)
    {
        // A null input gives null back rather than throwing, so callers can chain this on an
        // optional result.
        if (pulseFrequencyData == null)
        {
            return null;
        }

        // Without converter settings there is nothing to take a selection from, and the same
        // instance is returned unchanged.
        if (motorModuleDetailsInput?.ConverterSettings == null)
        {
            return pulseFrequencyData;
        }

        // A new instance is built because the properties are read-only; the available list is
        // shared with the original, not copied, and the selected value is not checked against that
        // list.
        return new PulseFrequencyData(
            pulseFrequencyData.AvailablePulseFrequencies,
            pulseFrequencyData.PulseFrequencyIsSelectable,
            motorModuleDetailsInput.ConverterSettings.SelectedPulseFrequency
        );
    }
}
