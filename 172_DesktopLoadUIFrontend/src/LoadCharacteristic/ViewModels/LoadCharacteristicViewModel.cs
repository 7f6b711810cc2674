/*
 * Builds the load characteristic configuration screen from two child view models. One is an editor
 * working on the axis's load adapter, and the other handles curves, using the axis, the
 * curve-creation service and the logger. Both children get the same change observer from the
 * caller. The parent forwards Initialize and Deinitialize to the children in a fixed order, editor
 * then curves.
 */
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Frontend;
using Desktop.Common.UI.Mvvm;
using Desktop.Load.UI.Frontend.LoadCharacteristic.ViewModels.Models;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Common.Infrastructure.Globalization;
using Shared.Common.PlugIn.Factories.ProgramModuleFactories;
using Shared.Load.ApplicationServices.LoadCharacteristic.SS_CreateLoadCharacteristicCurves;
using Shared.Load.DomainServices;
using Siemens.Sizer.Logging.Interfaces;

namespace Desktop.Load.UI.Frontend.LoadCharacteristic.ViewModels
{
    public class LoadCharacteristicViewModel : NavigatableViewModelBase
{
    private LoadCharacteristicCurveViewModel _curvesViewModel;
    private LoadCharacteristicEditorViewModel _loadCharacteristicEditorViewModel;

    public LoadCharacteristicEditorViewModel LoadCharacteristicEditorViewModel
    {
       get => _loadCharacteristicEditorViewModel;
       // SetProperty raises change notification, so a view bound to this property sees a replaced
       // editor.
       set => SetProperty(ref _loadCharacteristicEditorViewModel, value);
    }

    public LoadCharacteristicCurveViewModel CurvesViewModel
    {
        get => _curvesViewModel;
        set => SetProperty(ref _curvesViewModel, value);
    }


    public LoadCharacteristicViewModel(IAxis axis, ISS_CreateLoadCharacteristicCurves createLoadCharacteristicCurves,
            ISizerGlobalization globalization, ISizerNavigator sizerNavigator,
            IChangeObserver changeObserver, ISizerLogger logger) : base(axis, sizerNavigator, SizerModule.LoadCharacteristicConfigure)
    {
        // The editor gets the load adapter taken from the axis, not the axis itself, together with
        // the shared change observer.
        LoadCharacteristicEditorViewModel =
            new LoadCharacteristicEditorViewModel(axis.GetLoadAdapter(), changeObserver, globalization);

        CurvesViewModel = new LoadCharacteristicCurveViewModel(axis, changeObserver, createLoadCharacteristicCurves, logger);
    }

    public override void Initialize()
    {
        // Initialize must come after construction: the fields it uses are set only in the
        // constructor.
        _loadCharacteristicEditorViewModel.Initialize();
        _curvesViewModel.Initialize();
    }

    public override void Deinitialize()
    {
        // Teardown keeps the same order as Initialize rather than reversing it.
        _loadCharacteristicEditorViewModel.Deinitialize();
        _curvesViewModel.Deinitialize();
    }
}
}
