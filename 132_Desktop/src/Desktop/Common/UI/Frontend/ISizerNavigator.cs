/*
 * Sizer navigation contract: CanNavigateToNext checks whether NavigateToNext may move on from the
 * current module, alongside direct jumps to overviews, an adapter's cables or a topology.
 */
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Common.PlugIn.Factories.ProgramModuleFactories;

namespace Desktop.Common.UI.Frontend;

public interface ISizerNavigator
{
    void NavigateToNext(IReadOnlyIdentifiable adapter, SizerModule currentModuleId);

    void NavigateToDriveOverview();

    void NavigateToCableNewOverview();

    void NavigateToCables(IReadOnlyIdentifiable adapter);

    void NavigateToDqTopology(string id);

    bool CanNavigateToNext(SizerModule currentModuleId);
}
