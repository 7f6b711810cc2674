/*
 * Creates devices on an axis or DC link for navigation targets and opens the mechanical system
 * selection popup. Configure must run first: it stores the navigation, name, mechanics loader,
 * globalization and popup services that the other methods pass on. CreateAxisDeviceAndReturnID
 * maps a requested module to the device it needs and returns that device's id, or null when the
 * module needs no device or no matching mechanics definition exists. The motion profile path looks
 * up a mechanical system definition by device type and model type before creating anything.
 */
using Cyravex.Plugin;

using Desktop.Common.UI.Backend;
using Desktop.Common.UI.Frontend;
using Desktop.CE.PlugIn.Types;
using Desktop.Converter.PlugIn.Types;
using Desktop.DCLink.PlugIn.Types;
using Desktop.Motor.PlugIn.Types;
using Desktop.Load.UI.SelectorFrontend.ViewModels;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Base.GuidPool;
using Shared.Common.DomainModel.Commons;
using Shared.Common.PlugIn.Factories;
using Shared.Common.PlugIn.Factories.ProgramModuleFactories;
using Shared.DCLink.Infrastructure.Adapter.Interfaces;
using Shared.Load.DomainModel.MechanicalSystems;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects;
using Shared.Load.Infrastructure.Adapter.Interfaces;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Desktop.Common.Infrastructure.Globalization;
using System.Linq;

namespace Desktop.Plugin.SizerCore.Navigation
{
    internal class NavigationDeviceFactory
    {
        /// <summary>
        /// The null-forgiving default means these properties hold null until Configure assigns
        /// them; calls made earlier pass null services onward.
        /// </summary>
        private ISizerNavigationService NavigationService { get; set; } = default!;
        private ISizerModuleNameResolver ModuleNameResolver { get; set; } = default!;
        private IMechanicalSystemsLoader MechanicsLoader { get; set; } = default!;
        private ISizerDesktopGlobalization SizerGlobalization { get; set; } = default!;
        private ISizerPluginPopUpService PluginPopupService { get; set; } = default!;

        /// <summary>
        /// Stores the references as given with no null checks; calling it again replaces all five
        /// services.
        /// </summary>
        public void Configure(ISizerNavigationService navigationService, ISizerModuleNameResolver moduleNameResolver, IMechanicalSystemsLoader mechanicalSystemsLoader, ISizerDesktopGlobalization sizerGlobalization, ISizerPluginPopUpService pluginPopupService)
        {
            NavigationService = navigationService;
            ModuleNameResolver = moduleNameResolver;
            MechanicsLoader = mechanicalSystemsLoader;
            SizerGlobalization = sizerGlobalization;
            PluginPopupService = pluginPopupService;
        }

        /// <summary>
        /// Builds a SelectLoadViewModel from the axis's load adapter and shows it in a modal popup;
        /// the axis must not be null because the first constructor argument dereferences it
        /// directly.
        /// </summary>
        public void CreateMechanicsFromMotionProfileAndNavigateToIt(IAxis axis)
        {
            // The last argument walks load group, motion profile and assigned model type with
            // null-conditional calls, so a missing link passes null rather than throwing.
            SelectLoadViewModel selectLoadViewModel = new SelectLoadViewModel(
                axis.GetLoadAdapter(),
                MechanicsLoader,
                NavigationService,
                ModuleNameResolver,
                SizerGlobalization,
                PluginPopupService,
                true,
            axis?.GetLoadAdapter().GetLoadGroup()?.GetMotionProfile()?.GetAssignedModelType()
            );
            // Both the cancel button and the header close button use the view model's
            // CancelCommand, so closing the popup behaves like cancelling it.
            SizerPopupDefinition popupDef = new SizerPopupDefinition()
            {
                Content = selectLoadViewModel,
                TitleTextId = "ID_SelectMechanicalSystem",
                OkCommand = selectLoadViewModel.OkCommand,
                CancelCommand = selectLoadViewModel.CancelCommand,
                Buttons = Desktop.Common.UI.Controls.SizerPluginPopUpService.SizerPopupFooterButtons.OK_CANCEL,
                HeaderButtons = SizerPopupHeaderButtons.Close,
                CloseCommand = selectLoadViewModel.CancelCommand
            };
            // The null-conditional call means nothing is shown when the popup service was never
            // configured.
            PluginPopupService?.ShowModal(popupDef);
        }

        /// <summary>
        /// Finds a mechanical system definition whose device type id is the plugin's mechanical
        /// system id and whose model type matches the axis's current mechanical system, creates the
        /// load device from it and returns the motion profile id.
        /// </summary>
        private string CreateMotionProfileDeviceAndReturnID(IAxis axis)
        {
            // Stays at the default ModelType when the current mechanical system has no definition,
            // and the lookup below then matches against that default.
            ModelType targetModelType = default;
            // The cast to IReadOnlyMechanicalSystem gives access to
            // TryGetMechanicalSystemDefinition on the load group's mechanical system.
            if (((IReadOnlyMechanicalSystem)axis.GetLoadAdapter().GetLoadGroup().GetMechanicalSystem()).TryGetMechanicalSystemDefinition(out MechanicalSystemDefinition mechanicalDefinition))
            {
                targetModelType = mechanicalDefinition.ModelType;
            }
            // FirstOrDefault yields null when nothing matches both the device type and the model
            // type; then nothing is created and null is returned.
            MechanicalSystemDefinition mechanicalSystemDefinition = MechanicsLoader.GetMechanicalSystemDefinitions().FirstOrDefault((MechanicalSystemDefinition x) => x.DeviceTypeId == Guids4Plugin.MechanicalSystemDeviceTypeId && x.ModelType == targetModelType);
            if (mechanicalSystemDefinition == null)
            {
                return null;
            }
            // The device is created through the load adapter with both mechanics and traversing
            // options, using the matched definition's own device type id.
            axis.GetLoadAdapter().CreateOrDeleteLoadDevice(mechanicalSystemDefinition.DeviceTypeId, mechanicalSystemDefinition, CreateDeviceOptions.MechanicsAndTraversing);
            // The returned id is that of the motion profile, not of the created mechanics device.
            return axis.GetLoadAdapter().GetLoadGroup().GetMotionProfile().Id;
        }

        /// <summary>
        /// Chooses what to create from the requested module; for example MotorDimension creates a
        /// motor and returns its id, while a module not listed here returns null without creating
        /// anything.
        /// </summary>
        public string CreateAxisDeviceAndReturnID(IAxis axis, SizerModule requested)
        {
            switch (requested)
            {
                    // Each group of cases shares one creation call, so several modules lead to the
                    // same kind of device.
                    case SizerModule.DServisorSelectionMounting:
                    case SizerModule.DServisorSelectionDimensioning:
                    case SizerModule.DriveSystemDimension:
                        return axis.CreateDriveSystem().Id;

                    case SizerModule.DServisorSelectionAppendix:
                    case SizerModule.ServisorSelectionPositioningLc:
                    case SizerModule.ConverterDimension:
                        return axis.CreateFrequencyConverter().Id;

                    case SizerModule.DMotorSelectionDimensions:
                    case SizerModule.DMotorSelectionOverview:
                    case SizerModule.MotorDimension:
                        return axis.CreateMotor().Id;

                    case SizerModule.DAlienMotorSelectionDimensions:
                    case SizerModule.DAlienMotorSelectionOverview:
                    case SizerModule.AlienMotorDimension:
                        return axis.CreateAlienMotor().Id;

                    // This case alone can return null even though it is handled, when no mechanics
                    // definition matches.
                    case SizerModule.DServisorSelectionOverview:
                        return CreateMotionProfileDeviceAndReturnID(axis);

                    case SizerModule.DOperatorPanel:
                    case SizerModule.DProtectiveSwitch:
                    case SizerModule.MotorModuleDimension:
                        return axis.CreateMotorModule().Id; 

                    // Unlisted modules fall out of the switch and reach the null return below.
                    default:
                        break;
            }
            return null;
        }

        /// <summary>
        /// Creates a line module on the given DC link and returns its id; the DC link must not be
        /// null.
        /// </summary>
        public string CreateLinemodule(IDCLink dCLink)
        {
            return dCLink.CreateLineModule().Id;
        }
    }
}
