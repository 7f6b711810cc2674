/*
 * Builds the view model for a device's motor configuration screen and releases it again when the
 * screen is hidden. OnShowViewModel takes the device's group, looks up that group's axis in the
 * project and, from the axis type and its portfolio gearbox flags, builds one of four
 * configuration view models: linear, non-geared, direct-gearbox or adapter-geared. The services
 * for each come from Resolver, and the view model is initialized before it is returned.
 * OnHideViewModel passes the view model to a shared helper and clears the stored axis, so _axis
 * holds a value only between a show and the matching hide.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using Desktop.Common.Infrastructure.Commons.DownloadableDatasheet;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.PlugIn.Types;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.UI.Backend.Controller.RampUp;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Desktop.Common.UI.Frontend;
using Desktop.Load.Infrastructure.Factories.Interfaces;
using Desktop.Motor.Infrastructure.Adapter.Interfaces;
using Desktop.Motor.UI.Backend;
using Desktop.Motor.UI.Backend.AdapterGearedMotor;
using Desktop.Motor.UI.Backend.GearedMotor;
using Cyravex.Plugin;
using Cyravex.Shared.FeatureFlag;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.General.SS_GetConfiguration;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainServices.Commons.ConfigurationEngine;
using Shared.Common.Infrastructure.Globalization;
using Shared.Common.Infrastructure.Commons.Help;
using Shared.Motor.ApplicationServices.SS_DEV_GetDetails4Developer;
using Shared.Motor.ApplicationServices.SS_GetAdapterGearedMotorDetails;
using Shared.Motor.ApplicationServices.SS_GetMotorDetails;
using Shared.Motor.ApplicationServices.SS_GetDefaultFactorsForSimpleSelection;
using Shared.Motor.ApplicationServices.SS_GetGearedMotorDetails;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Siemens.Sizer.Logging.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.Plugin.Modules.RotaryMotor
{
    /// <summary>
    /// Device module that serves the configuration category; the base class calls OnShowViewModel
    /// and OnHideViewModel to open and close the screen for a device.
    /// </summary>
    class RotaryMotorConfigurationModule : DeviceModuleBase
    {
        /// <summary>
        /// Axis of the device currently shown; set in OnShowViewModel, read by the per-axis factory
        /// calls there, and reset to null in OnHideViewModel.
        /// </summary>
        private IAxis _axis;

        /// <summary>
        /// Passed unchanged to every view model branch, so it must be assigned before
        /// OnShowViewModel runs.
        /// </summary>
        public Desktop.Common.UI.Controls.SizerPluginPopUpService.ISizerPluginPopUpService PopupService { get; set; } 

        public ISizerGlobalization Globalization { get; set; } 

        /// <summary>
        /// Read only in the adapter-geared branch, where it is dereferenced directly, so it must be
        /// set before an adapter-geared axis is shown or a NullReferenceException follows.
        /// </summary>
        public Cyravex.Shared.FeatureFlag.IFeatureService FeatureService { get; set; } 

        /// <summary>
        /// Places this module in the configuration group of device modules.
        /// </summary>
        public override string Category => DeviceModuleTypes.ConfigurationType;

        public override string GetTitle(CultureInfo culture)
        {
            // Resolves the desktop globalization service on each call and casts it to
            // ISizerGlobalization to translate the "ID_Configure" key. The cast throws
            // InvalidCastException if the resolved object does not implement that interface.
            return ((ISizerGlobalization)Resolver.Resolve<Common.Infrastructure.Globalization.ISizerDesktopGlobalization>()).GetTranslatedText("ID_Configure", true);
        }

        protected override void OnHideViewModel(INotifyPropertyChanged viewModel)
        {
            SizerModuleHelper.HandleOnHide(viewModel);
            // Drops the reference after the shared hide handling so the module does not keep the
            // axis once the screen is closed; the next show looks it up again.
            _axis = null;
        }

        protected override INotifyPropertyChanged OnShowViewModel(IReadOnlyDevice device)
        {
            // The project service maps a group id to its axis.
            var selectionOperation = Resolver.Resolve<IProject>();

            var motorGroup = device.GetGroup();

            // A device outside any group has no axis to configure, so this is treated as an error
            // rather than an empty screen.
            if (motorGroup == null)
            {
                throw new InvalidOperationException("Could not find group in which device should be");
            }

            // Stored in the field because every factory call below creates its controller for this
            // same axis.
            _axis = selectionOperation.GetAxis(motorGroup.Id);

            if (_axis == null)
            {
                // No axis for the group means no screen: null is returned and Initialize is not
                // reached.
                return null;
            }

            // The gearbox settings of the axis portfolio decide the rotary branches below; they
            // are read even for linear axes, where they go unused.
            var motorPortfolio = _axis.GetPortfolioSettings().GetGearBoxForPortfolio();

            IViewModel viewModel = null;

            // Checked before the portfolio flags, so a linear axis always gets the linear view
            // model whatever its gearbox settings say.
            if (_axis.IsAxis4LinearMotor())
            {
                // The configuration and repair controllers are created for this axis by their
                // factories. The logger uses a null-conditional call, so if no logging service
                // resolves, the view model receives a null logger instead of the call throwing.
                viewModel = new Motor.UI.Frontend.LinearMotor.ViewModels.LinearMotorConfigurationViewModel(
                    Resolver.Resolve<Motor.UI.Backend.Interfaces.Common.ILinearMotorConfigurationControllerFactory>().Create(_axis),
                    Resolver.Resolve<Common.Infrastructure.Globalization.ISizerDesktopGlobalization>(),
                    Resolver.Resolve<IDownloadableDatasheet>(),
                    PopupService,
                    Resolver.Resolve<IConfigHelpDataFactory>(),
                    Resolver.Resolve<ISizerNavigator>(),
                    _axis,
                    Resolver.Resolve<Motor.UI.Backend.LinearMotor.IRepairLinearMotorConfigControllerFactory>().Create(_axis),
                    Resolver.Resolve<ISizerLogging>()?.GetLogger("Controller")
                );
            }
            else
            {
                // Non-geared rotary motors use motor-detail services; every other rotary case goes
                // on to a geared view model.
                if (motorPortfolio.MotorTypeIsNonGearedMotor)
                {
                    IRampUpController rampUpController = Resolver.Resolve<Desktop.Common.UI.Backend.Controller.RampUp.IRampUpControllerFactory>().Create(_axis);

                    // Takes the plain motor details service plus the MotorConfigure module id, and
                    // uses the non-geared repair controller factory for this axis.
                    viewModel = new Motor.UI.Frontend.ViewModels.ConfigurationViewModel(
                        PopupService,
                        Resolver.Resolve<IServiceBase<GetConfigurationInput, GetConfigurationResult>>(),
                        Resolver.Resolve<IServiceBase<ChangeConfigurationInput, ChangeConfigurationResult>>(),
                        Resolver.Resolve<IServiceBase<Shared.Common.ApplicationServices.General.SS_StartConfiguration.StartConfigurationInput, Shared.Common.ApplicationServices.General.SS_StartConfiguration.StartConfigurationResult>>(),

                        Resolver.Resolve<IServiceBase<GetMotorDetailsInput, GetMotorDetailsResult>>(),
                        Resolver.Resolve<IServiceBase<DEV_GetDetails4DeveloperInput, DEV_GetDetails4DeveloperResult>>(),
                        Resolver.Resolve<IServiceBase<GetDefaultFactorsForSimpleSelectionInput, GetDefaultFactorsForSimpleSelectionResult>>(),
                        _axis, Resolver.Resolve<IChangeObserver>(),
                        Resolver.Resolve<Common.Infrastructure.Globalization.ISizerDesktopGlobalization>(),
                        Resolver.Resolve<ISizerNavigator>(),
                        Shared.Common.PlugIn.Factories.ProgramModuleFactories.SizerModule.MotorConfigure,
                        Resolver.Resolve<IOpDataAvailabilityCheckerFactory>(),
                        Resolver.Resolve<IConfigHelpDataFactory>(),
                        Resolver.Resolve<IConfigurationResultsProviderFactory>(),
                        Resolver.Resolve<ILoadDataProviderForRotaryMotorsFactory>(),
                        Resolver.Resolve<IMechanicalSystemDataFactory>(),
                        Resolver.Resolve<IDownloadableDatasheet>(),
                        rampUpController,
                        Resolver.Resolve<IFeatureToggleState>(),
                        Resolver.Resolve<Motor.UI.Backend.IRepairNonGearedMotorConfigControllerFactory>().Create(_axis),
                        Resolver.Resolve<IConfigInputBuilderFactory>(),
                        Resolver.Resolve<ISizerLogging>()?.GetLogger("Controller"),
                        Resolver.Resolve<IAuxiliaryInterfacesFactory>());
                }
                else
                {
                    // Created before the gearbox check because both geared view models below take
                    // it.
                    IRampUpController rampUpController = Resolver.Resolve<Desktop.Common.UI.Backend.Controller.RampUp.IRampUpControllerFactory>().Create(_axis);

                    // Standard and planetary direct gearbox motors share one view model; any other
                    // geared portfolio falls through to the adapter-geared view model.
                    if (motorPortfolio.MotorTypeIsStandardDirectGearBoxMotor || motorPortfolio.MotorTypeIsPlanetaryDirectGearBoxMotor)
                    {
                        // Same wiring as the non-geared case, except that it uses the geared-motor
                        // details service and the geared repair controller factory, and the
                        // ramp-up controller comes before the feature toggle state and the
                        // datasheet in the argument list.
                        viewModel = new Motor.UI.Frontend.GearViewModels.ConfigurationViewModel(
                            PopupService,
                            Resolver.Resolve<IServiceBase<GetConfigurationInput, GetConfigurationResult>>(),
                            Resolver.Resolve<IServiceBase<ChangeConfigurationInput, ChangeConfigurationResult>>(),
                            Resolver.Resolve<IServiceBase<Shared.Common.ApplicationServices.General.SS_StartConfiguration.StartConfigurationInput, Shared.Common.ApplicationServices.General.SS_StartConfiguration.StartConfigurationResult>>(),
                            Resolver.Resolve<IServiceBase<GetGearedMotorDetailsInput, GetGearedMotorDetailsResult>>(),
                            Resolver.Resolve<IServiceBase<DEV_GetDetails4DeveloperInput, DEV_GetDetails4DeveloperResult>>(),
                            Resolver.Resolve<IServiceBase<GetDefaultFactorsForSimpleSelectionInput, GetDefaultFactorsForSimpleSelectionResult>>(),
                            _axis, Resolver.Resolve<IChangeObserver>(),
                            Resolver.Resolve<Common.Infrastructure.Globalization.ISizerDesktopGlobalization>(),
                            Resolver.Resolve<ISizerNavigator>(),
                            Shared.Common.PlugIn.Factories.ProgramModuleFactories.SizerModule.MotorConfigure,
                            Resolver.Resolve<IOpDataAvailabilityCheckerFactory>(),
                            Resolver.Resolve<IConfigHelpDataFactory>(),
                            Resolver.Resolve<IConfigurationResultsProviderFactory>(),
                            Resolver.Resolve<ILoadDataProviderForRotaryMotorsFactory>(),
                            Resolver.Resolve<IMechanicalSystemDataFactory>(),
                            rampUpController,
                            Resolver.Resolve<IFeatureToggleState>(),
                            Resolver.Resolve<IDownloadableDatasheet>(),
                            Resolver.Resolve<IRepairGearedMotorConfigControllerFactory>().Create(_axis),
                            Resolver.Resolve<IConfigInputBuilderFactory>(),
                            Resolver.Resolve<ISizerLogging>()?.GetLogger("Controller"),
                            Resolver.Resolve<IAuxiliaryInterfacesFactory>());
                    }
                    else
                    {
                        // Uses the adapter-geared details service and repair factory, passes no
                        // module id, and alone receives the bearing-lifetime flag. That flag is
                        // true only when FeatureService reports the BearingLifetimeExpert feature
                        // in its enabled mode, so any other mode turns it off.
                        viewModel = new Motor.UI.Frontend.AdapterGearedViewModels.ConfigurationViewModel(
                            PopupService,
                            Resolver.Resolve<IServiceBase<GetConfigurationInput, GetConfigurationResult>>(),
                            Resolver.Resolve<IServiceBase<ChangeConfigurationInput, ChangeConfigurationResult>>(),
                            Resolver.Resolve<IServiceBase<Shared.Common.ApplicationServices.General.SS_StartConfiguration.StartConfigurationInput, Shared.Common.ApplicationServices.General.SS_StartConfiguration.StartConfigurationResult>>(),
                            Resolver.Resolve<IServiceBase<GetAdapterGearedMotorDetailsInput, GetAdapterGearedMotorDetailsResult>>(),
                            Resolver.Resolve<IServiceBase<DEV_GetDetails4DeveloperInput, DEV_GetDetails4DeveloperResult>>(),
                            Resolver.Resolve<IServiceBase<GetDefaultFactorsForSimpleSelectionInput, GetDefaultFactorsForSimpleSelectionResult>>(),
                            _axis, Resolver.Resolve<IChangeObserver>(),
                            Resolver.Resolve<Common.Infrastructure.Globalization.ISizerDesktopGlobalization>(),
                            Resolver.Resolve<ISizerNavigator>(),
                            Resolver.Resolve<IOpDataAvailabilityCheckerFactory>(),
                            Resolver.Resolve<IConfigurationResultsProviderFactory>(),
                            Resolver.Resolve<IConfigHelpDataFactory>(),
                            Resolver.Resolve<ILoadDataProviderForRotaryMotorsFactory>(),
                            Resolver.Resolve<IAuxiliaryInterfacesFactory>(),
                            Resolver.Resolve<IMechanicalSystemDataFactory>(),
                            isEnabledBearingLifetime: FeatureService.GetMode(Shared.Plugin.Features.BearingLifetimeExpert.Instance) == Shared.Plugin.Features.BearingLifetimeExpert.EnabledMode,
                            Resolver.Resolve<IDownloadableDatasheet>(),
                            rampUpController,
                            Resolver.Resolve<IFeatureToggleState>(),
                            Resolver.Resolve<IRepairAdapterGearedMotorConfigControllerFactory>().Create(_axis),
                            Resolver.Resolve<IConfigInputBuilderFactory>(),
                            Resolver.Resolve<ISizerLogging>()?.GetLogger("Controller"));
                    }
                }
            }

            // Every branch that gets here has assigned a view model, so Initialize always runs on
            // the chosen one before the screen receives it.
            viewModel.Initialize();

            // The "as" cast yields null if the chosen view model does not implement
            // INotifyPropertyChanged, in which case the caller gets null even though
            // initialization ran.
            return viewModel as INotifyPropertyChanged;
        }
    }
}
