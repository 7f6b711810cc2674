/*
 * Exposes read-only converter details: an optional series name and two braking resistor flags.
 */
using Shared.Converter.ApplicationServices.Common.ConfigurationResultsProvider;

namespace Shared.Converter.ApplicationServices.Common;

public interface IConverterDetailsResult
{
    string? Series { get; }

    bool CustomBrakingResistorSelected { get; }

    bool HasBrakingResistorCatalogData { get; }
}
