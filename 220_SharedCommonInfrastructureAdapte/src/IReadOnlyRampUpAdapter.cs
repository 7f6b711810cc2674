/*
 * Gives read-only access to the ramp-up user input and UI settings.
 */
namespace Shared.Common.Infrastructure.Adapter.Interfaces.RampUp;

using Commons.NewAdapterGeneration;

public interface IReadOnlyRampUpAdapter:
    IReadOnlyNamedIdentifiable
{
    RampUpUserInput ReadUserInput();
    RampUpUiSettings ReadUiSettings();
}
