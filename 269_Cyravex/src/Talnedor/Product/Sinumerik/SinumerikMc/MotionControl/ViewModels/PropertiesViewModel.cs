/*
 * View model for the motion control properties page. It holds three collections of integer option
 * view models: NC configuration axes, credit-based motion control axes, and SINAMICS axes. On an
 * external update, it reads the axes model, device and software filter model from the update
 * handler and rebuilds every option through the view model factory. A plain update only raises
 * change notification. The read-more command opens the motion control disclaimer popup.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

using Cyravex.Base.Prism.SelectionTool.Commands;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Plugin;
using Cyravex.Talnedor.Product.Sinumerik.Core.Persistence;
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;
using Cyravex.Talnedor.Product.Sinumerik.Core.ViewModels;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.MotionControl.Data;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.MotionControl.Structure;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.MotionControl.Structure.Options;

using Microsoft.Practices.Prism;
using Microsoft.Practices.Prism.Mvvm;

using System.Windows.Input;

using Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.MotionControl.Model;

namespace Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.MotionControl.ViewModels;

internal class PropertiesViewModel : SinumerikViewModelBase
{
    private readonly ISinumerikMcDataProvider _dataProvider;
    private readonly ILocalizationService _localizationService;
    private readonly IMotionControlAccessorProvider _motionControlAccessorProvider;
    private readonly ISinumerikPopupService _sinumerikPopupService;
    private readonly ViewModelFactory _viewModelFactory;

    public PropertiesViewModel(
        ISinumerikPopupService sinumerikPopupService,
        ILocalizationService localizationService,
        ViewModelFactory viewModelFactory,
        ISinumerikMcDataProvider dataProvider,
        IMotionControlAccessorProvider motionControlAccessorProvider)
    {
        _sinumerikPopupService = sinumerikPopupService;
        _localizationService = localizationService;
        _viewModelFactory = viewModelFactory;
        _dataProvider = dataProvider;

        // The collections are created once and refilled in place, so bound views keep the same
        // instances.
        ConfigurationOptions = new ObservableCollection<IntegerOptionViewModelBase>();
        MotionControlOptions = new ObservableCollection<IntegerOptionViewModelBase>();
        SinamicsOptions = new ObservableCollection<IntegerOptionViewModelBase>();
        
        ReadMoreCommand = new SynchronousDelegateCommand<object?>(ReadMoreCommandExecute);
        _motionControlAccessorProvider = motionControlAccessorProvider;
    }

    public ObservableCollection<IntegerOptionViewModelBase> ConfigurationOptions { get; }
    public ObservableCollection<IntegerOptionViewModelBase> MotionControlOptions { get; }

    public ICommand ReadMoreCommand { get; }

    public ObservableCollection<IntegerOptionViewModelBase> SinamicsOptions { get; }
    
    /// <summary>
    /// Both NC options share one AxisLimits instance. They receive the software model so that a
    /// value change can trim purchased axis software.
    /// </summary>
    private IEnumerable<IntegerOptionViewModelBase> ConstructConfigurationOptions(AxesModelMc model, Device device, FilterSoftwareModelMc softwareModel)
    {
        var axisLimits = new AxisLimits(_motionControlAccessorProvider);

        // The order of the yields sets the order in which options are added to the collection.
        yield return _viewModelFactory.NcAxisOption(
            new NcFeedAxisOption(_localizationService, model, device, _dataProvider, axisLimits), model, softwareModel, device);
        yield return _viewModelFactory.NcAxisOption(
            new NcSpindleAxisOption(_localizationService, model, device, _dataProvider, axisLimits), model, softwareModel, device);
    }

    /// <summary>
    /// Eight credit-based options. Each creates its own AxisLimits from the accessor provider. All
    /// of them share the same model and device.
    /// </summary>
    private IEnumerable<IntegerOptionViewModelBase> ConstructMotionControlOptions(AxesModelMc model, Device device)
    {
        yield return _viewModelFactory.AxisOption(new RotationAxisOption(_localizationService, model, device, _dataProvider, _motionControlAccessorProvider), model);
        yield return _viewModelFactory.AxisOption(new PositionAxisOption(_localizationService, model, device, _dataProvider, _motionControlAccessorProvider), model);
        yield return _viewModelFactory.AxisOption(new SynchronizationAxisOption(_localizationService, model, device, _dataProvider, _motionControlAccessorProvider), model);
        yield return _viewModelFactory.AxisOption(new ExternalEncoderOption(_localizationService, model, device, _dataProvider, _motionControlAccessorProvider), model);
        yield return _viewModelFactory.AxisOption(new MeasuringInputOption(_localizationService, model, device, _dataProvider, _motionControlAccessorProvider), model);
        yield return _viewModelFactory.AxisOption(new OutputCamOption(_localizationService, model, device, _dataProvider, _motionControlAccessorProvider), model);
        yield return _viewModelFactory.AxisOption(new CamTrackOption(_localizationService, model, device, _dataProvider, _motionControlAccessorProvider), model);
        yield return _viewModelFactory.AxisOption(new DriveControlledAxisOption(_localizationService, model, device, _dataProvider, _motionControlAccessorProvider), model);
    }

    /// <summary>
    /// Holds a single option, which ExternalPlcAuxiliaryAxisOption locks at 0.
    /// </summary>
    private IEnumerable<IntegerOptionViewModelBase> ConstructSinamicsOptions(AxesModelMc model, Device device)
    {
        yield return _viewModelFactory.AxisOption(new ExternalPlcAuxiliaryAxisOption(_localizationService, model, device, _dataProvider, _motionControlAccessorProvider), model);
    }

    private void ReadMoreCommandExecute(object? obj)
    {
        _sinumerikPopupService.ShowMotionControlDisclaimer();
    }

    /// <summary>
    /// Rebuilds nothing. A null name only tells bindings to re-read every property, such as option
    /// values that changed in the shared model.
    /// </summary>
    public override void Update(IUpdateHandler updateHandler)
    {
        OnPropertyChanged(null);
    }

    /// <summary>
    /// Option objects are recreated from the current model and device, which replaces the earlier
    /// view models.
    /// </summary>
    public override void UpdatedExternally(IUpdateHandler updateHandler)
    {
        var model = updateHandler.GetAxesModelMc();
        var device = updateHandler.GetDevice();
        var softwareModel = updateHandler.GetFilterModelMc();

        ConfigurationOptions.Clear();
        // The constructor methods are lazy iterators, so the options are built while AddRange
        // enumerates them.
        ConfigurationOptions.AddRange(ConstructConfigurationOptions(model, device, softwareModel));

        MotionControlOptions.Clear();
        MotionControlOptions.AddRange(ConstructMotionControlOptions(model, device));

        SinamicsOptions.Clear();
        SinamicsOptions.AddRange(ConstructSinamicsOptions(model, device));
    }
}
