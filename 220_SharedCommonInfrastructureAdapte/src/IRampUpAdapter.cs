/*
 * Extends the read-only ramp-up adapter with writes for the user input and the UI settings.
 */
namespace Shared.Common.Infrastructure.Adapter.Interfaces.RampUp;

using Commons.NewAdapterGeneration;

public interface IRampUpAdapter:
    IReadOnlyRampUpAdapter,
    IReadOnlyNamedIdentifiable
{
    void WriteUserInput(RampUpUserInput userInput);
    void WriteUiSettings(RampUpUiSettings uiSettings);
}
