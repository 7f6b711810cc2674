/*
 * View model for the 828D motion control properties. It holds three enum option view models for
 * application area, mounting position and software package, plus a list of seven integer option
 * view models for axis, spindle, channel and mode group counts. UpdatedExternally rebuilds the
 * enum view models and then the list, while Update rebuilds only the list. Each rebuild uses fresh
 * option objects over the update handler's current AxesModel828D and device. All seven share one
 * enabled flag, which is true only when both an application area and a software package other than
 * None are chosen.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Plugin;
using Cyravex.Collections.Generic;
using Cyravex.Talnedor.Product.Sinumerik.Core.Persistence;
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;
using Cyravex.Talnedor.Product.Sinumerik.Core.ViewModels;
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.MotionControl.Data;
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.MotionControl.Model;
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.MotionControl.Structure;
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.MotionControl.Structure.Options;

namespace Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.MotionControl.ViewModels
{
    internal sealed class MotionControlPropertiesViewModel : SinumerikViewModelBase
    {
        private readonly ViewModelFactory _viewModelFactory;
        private readonly ILocalizationService _localizationService;
        private readonly IMotionControlAccessorProvider _motionControlAccessorProvider;
        private readonly IPersistence _persistence;
        private readonly ISinumerik828DDataProvider _dataProvider;

        public MotionControlPropertiesViewModel(ViewModelFactory viewModelFactory,
                                                ILocalizationService localizationService,
                                                IMotionControlAccessorProvider motionControlAccessorProvider,
                                                IPersistence persistence,
                                                ISinumerik828DDataProvider dataProvider)
        {
            _viewModelFactory = viewModelFactory;
            _localizationService = localizationService;
            _motionControlAccessorProvider = motionControlAccessorProvider;

            // Created once and kept. Later updates clear and refill this same instance, so
            // anything holding the collection sees the new contents.
            ConfigurationOptions = new ObservableCollection<IntegerOptionViewModelBase>();
            _persistence = persistence;
            _dataProvider = dataProvider;
        }

        public ObservableCollection<IntegerOptionViewModelBase> ConfigurationOptions { get; }

        public EnumOptionViewModel<ApplicationArea> ApplicationArea { get; private set; }

        public EnumOptionViewModel<MountingPosition> MountingPosition { get; private set; }

        public EnumOptionViewModel<SoftwarePackage> SoftwarePackage { get; private set; }

        /// <summary>
        /// Dereferences ApplicationArea and SoftwarePackage, so UpdatedExternally must have
        /// assigned them first. With application area None the result is false, whatever the
        /// software package.
        /// </summary>
        public bool ApplicationAndSoftwarePackageSelected => ApplicationArea.Value.Value is not Model.ApplicationArea.None &&
                                                             SoftwarePackage.Value.Value is not Model.SoftwarePackage.None;

        /// <summary>
        /// Keeps the existing enum view models and rebuilds only the integer options, so it depends
        /// on UpdatedExternally having run at least once.
        /// </summary>
        public override void Update(IUpdateHandler updateHandler)
        {
            UpdateConfiguratorOptions(updateHandler);
            // A null property name signals that all properties changed, so bindings re-read the
            // enum view models and the selection flag too.
            OnPropertyChanged((string)null);
        }

        /// <summary>
        /// This is an iterator, so the seven options are created only when AddRange enumerates it.
        /// They are created in this order, which is the order they appear in ConfigurationOptions.
        /// Each wraps a new option over the same axesModel, so every edit lands in that one model.
        /// </summary>
        private IEnumerable<IntegerOptionViewModelBase> ConstructConfigurationOptions(Device device,
                                                                                      AxesModel828D axesModel,
                                                                                      AxisLimits axisLimits,
                                                                                      bool enableOptions)
        {
            yield return _viewModelFactory.IntegerOption(new NcSpindleAxisOption(_persistence, _localizationService, axesModel, device, axisLimits, enableOptions, _dataProvider),
                                                         axesModel);
            yield return _viewModelFactory.IntegerOption(new NcFeedAxisOption(_persistence, _localizationService, axesModel, device, axisLimits, enableOptions, _dataProvider),
                                                         axesModel);
            yield return _viewModelFactory.IntegerOption(
                new NcPositionAxisOption(_persistence, _localizationService, axesModel, device, axisLimits, enableOptions, _dataProvider), axesModel);
            yield return _viewModelFactory.IntegerOption(
                new NcAuxiliarySpindleAxisOption(_persistence, _localizationService, axesModel, device, axisLimits, enableOptions, _dataProvider), axesModel);
            // The channel and mode group options take no device, limits or data provider; only the
            // four axis options use them.
            yield return _viewModelFactory.IntegerOption(new MachiningChannelsOption(_persistence, _localizationService, axesModel, enableOptions), axesModel);
            yield return _viewModelFactory.IntegerOption(new ModeGroupsOption(_persistence, _localizationService, axesModel, enableOptions), axesModel);
            yield return _viewModelFactory.IntegerOption(new HandlingChannelsOption(_persistence, _localizationService, axesModel, enableOptions), axesModel);
        }

        public override void UpdatedExternally(IUpdateHandler updateHandler)
        {
            // The enum view models are replaced before the list is rebuilt, because the rebuild
            // reads ApplicationAndSoftwarePackageSelected from them.
            ApplicationArea = _viewModelFactory.ApplicationArea();
            MountingPosition = _viewModelFactory.MountingPosition();
            SoftwarePackage = _viewModelFactory.SoftwarePackage();
            UpdateConfiguratorOptions(updateHandler);
            OnPropertyChanged((string)null);
        }

        private void UpdateConfiguratorOptions(IUpdateHandler updateHandler)
        {
            var axesModel = updateHandler.GetAxesModel828D();
            // A new AxisLimits is made for each rebuild and handed to each of the four axis
            // options.
            var axisLimits = new AxisLimits(_motionControlAccessorProvider);
            var device = updateHandler.GetDevice();

            // Clearing first keeps the options from piling up across updates. Rebuilding also
            // refreshes each option's header counts, which are fixed when the option is
            // constructed.
            ConfigurationOptions.Clear();
            // The enabled flag is evaluated once here and passed as a plain bool. For example,
            // choosing a software package afterwards reaches the options only on the next rebuild.
            var configurationOptions = ConstructConfigurationOptions(device, axesModel, axisLimits, ApplicationAndSoftwarePackageSelected);
            ConfigurationOptions.AddRange(configurationOptions);
        }
    }
}
