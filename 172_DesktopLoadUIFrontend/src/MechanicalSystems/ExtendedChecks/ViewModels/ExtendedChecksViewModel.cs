/*
 * Holds the extended checks section, which wraps a single external radial force view model. The
 * constructor builds that child from the same services it receives. Initialize and Deinitialize
 * only forward to the child, so the child's lifecycle follows this one's.
 */
using Desktop.Common.UI.Frontend;
using Desktop.Load.Infrastructure.Factories.Interfaces;
using Desktop.Load.UI.Frontend.MechanicalSystems.ExtendedChecks.ViewModels;
using Microsoft.Practices.Prism.Mvvm;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.Infrastructure.Globalization;
using Shared.Load.ApplicationServices.Common.SS_CalculateDiscretizedLoad;
using Shared.Load.ApplicationServices.MechanicalSystems.SS_ValidateRadialForce;
using Siemens.Sizer.Logging.Interfaces;
using IChangeObserver = Desktop.Common.Infrastructure.Commons.Observer.IChangeObserver;

namespace Desktop.Load.UI.Frontend.MechanicalSystems.ExtendedChecks.ViewModels;

public class ExtendedChecksViewModel : BindableBase,IViewModel
{
    private ExternalRadialForceViewModel _externalRadialForceViewModel;

    public ExternalRadialForceViewModel ExternalRadialForceViewModel { get => _externalRadialForceViewModel; set => SetProperty(ref _externalRadialForceViewModel, value); }

    public ExtendedChecksViewModel(IAxis axis, ISS_ValidateRadialForce validateRadialForce, ISizerGlobalization sizerGlobalization, IChangeObserver changeObserver, ISizerLogger logger, ILoadDiscretizerFactory loadDiscretizerFactory, IServiceBase<CalculateDiscretizedLoadInput, CalculateDiscretizedLoadResult> calculateDiscretizedLoad)
    {
        // Set through the property so change notification fires, which means the backing field is
        // non-null once construction finishes.
        ExternalRadialForceViewModel = new ExternalRadialForceViewModel(axis, validateRadialForce,sizerGlobalization,changeObserver,logger, loadDiscretizerFactory, calculateDiscretizedLoad);
    }

    public void Initialize()
    {
        // Must follow construction, because the child subscribes to its controller's events here
        // and builds its table row.
        _externalRadialForceViewModel.Initialize();
    }

    public void Deinitialize()
    {
        _externalRadialForceViewModel.Deinitialize();
    }
}
