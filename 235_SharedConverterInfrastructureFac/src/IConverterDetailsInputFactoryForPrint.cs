/*
 * Factory contract that assembles the frequency-converter details input for printing, for one axis
 * and the given culture.
 */
using System.Globalization;
using Shared.Converter.ApplicationServices.FrequencyConverter.SS_GetFreqConvDetails;

namespace Shared.Converter.Infrastructure.Factories.Interfaces;

public interface IConverterDetailsInputFactoryForPrint
{
    GetFreqConvDetailsInput GetFreqConvDetailsInput(string axisId, CultureInfo culture);
}
