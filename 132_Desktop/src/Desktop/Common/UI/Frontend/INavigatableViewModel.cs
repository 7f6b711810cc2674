/*
 * Contract for a view model exposing next and drive-overview navigation buttons, their state and
 * matching actions.
 */
namespace Desktop.Common.UI.Frontend;

public interface INavigatableViewModel : IViewModel
{
    bool NextButtonVisible { get; }

    bool NextButtonEnabled { get; }

    bool NavigateDriveOverviewButtonEnabled { get; }

    void NavigateToNextRelevantItem();

    void NavigateToDriveOverview();
}
