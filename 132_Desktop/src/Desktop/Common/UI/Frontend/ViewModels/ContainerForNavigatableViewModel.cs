/*
 * Wraps another view model in a navigatable view model so that it can take part in navigation, and
 * passes the lifecycle calls on to the wrapped content.
 */
using Desktop.Common.UI.Backend.Controller;
using Cyravex.Plugin.UI;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Common.PlugIn.Factories.ProgramModuleFactories;

namespace Desktop.Common.UI.Frontend.ViewModels
{
  public class ContainerForNavigatableViewModel : NavigatableViewModelBase
  {
    public ContainerForNavigatableViewModel(IViewModel contentViewModel, IReadOnlyIdentifiable adapter,
      ISizerNavigator sizerNavigator, SizerModule currentModuleId) : base(adapter, sizerNavigator, currentModuleId)
    {
      ContentViewModel = contentViewModel;
    }

    public IViewModel ContentViewModel { get; }

    /// <summary>
    /// Tears down in the reverse order of Initialize: the content first, then the base navigation
    /// state.
    /// </summary>
    public override void Deinitialize()
    {
      ContentViewModel.Deinitialize();
      base.Deinitialize();
    }

    /// <summary>
    /// The base state is set up before the content, so the content starts only after its container
    /// has.
    /// </summary>
    public override void Initialize()
    {
      base.Initialize();
      ContentViewModel.Initialize();
    }
  }
}
