/*
 * Maps SizerModule values, and abstract axis modules chosen per device type, onto plugin module
 * instances held in SizerModules. A fixed dictionary pairs each SizerModule value with one module
 * type, and a lookup returns the first instance in SizerModules whose exact runtime type equals
 * that type. ResolveFullAxisModuleName reads the device from the project given to SetProject,
 * picks a SizerModule value for its device type and then goes through that same lookup to reach a
 * ModuleId. Submodule lookups first find the DriveViewsModule instance and then search its
 * SubModules. SizerModules must be assigned before any lookup that reads it, and SetProject must
 * be called before ResolveFullAxisModuleName.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Desktop.Common.PlugIn.Types;
using Desktop.Common.UI.Backend;
using Desktop.Converter.PlugIn.Types.FrequencyConverter;
using Desktop.Converter.PlugIn.Types.MotorModule;
using Desktop.Motor.PlugIn.Types;
using Desktop.Motor.PlugIn.Types.Alien;
using Desktop.Plugin.Modules.AlienMotor;
using Desktop.Plugin.Modules.Axis;
using Desktop.Plugin.Modules.Cable;
using Desktop.Plugin.Modules.ConstantLoad;
using Desktop.Plugin.Modules.Csm;
using Desktop.Plugin.Modules.DCLink;
using Desktop.Plugin.Modules.DriveSystem;
using Desktop.Plugin.Modules.FrequencyConverter;
using Desktop.Plugin.Modules.Gantry;
using Desktop.Plugin.Modules.LineModule;
using Desktop.Plugin.Modules.LoadCharacteristic;
using Desktop.Plugin.Modules.LoadCycle;
using Desktop.Plugin.Modules.LoadCycleImport;
using Desktop.Plugin.Modules.MainSub;
using Desktop.Plugin.Modules.Mechanics;
using Desktop.Plugin.Modules.MotorModule;
using Desktop.Plugin.Modules.MultiAxis;
using Desktop.Plugin.Modules.RotaryMotor;
using Desktop.Plugin.Modules.SpindleWithLoadPoints;
using Cyravex.Plugin;
using Shared.Common.PlugIn.Factories.ProgramModuleFactories;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using ControlUnitPropertiesModule = Desktop.Plugin.Modules.ControlUnit.ControlUnitPropertiesModule;
using DimensioningModule = Desktop.Plugin.Modules.ControlUnit.DimensioningModule;
using DriveCliqAtCuModule = Desktop.Plugin.Modules.ControlUnit.DriveCliqAtCuModule;

namespace Desktop.Plugin.SizerCore
{
    /// <summary>
    /// One object serves both resolver interfaces, so the SizerModules list and the project set
    /// here are shared by every method on either interface.
    /// </summary>
    public class SizerModuleNameResolver : ISizerModuleNameResolver, ISizerModuleResolver
    {
        /// <summary>
        /// Candidate instances for every lookup. Matching uses GetType() equality, so an instance
        /// of a subclass of a mapped type never matches. If two instances share a type, the one
        /// that comes first in enumeration order wins.
        /// </summary>
        public IEnumerable<PluginModule> SizerModules { get; set; }
        /// <summary>
        /// Read only by ResolveFullAxisModuleName, and null until SetProject is called.
        /// </summary>
        private IProject Project { get; set; }

        public void SetProject(IProject project)
        {
            Project = project;
        }

        /// <summary>
        /// Keys are unique because the collection initializer calls Add, which throws on a repeated
        /// key when the resolver is constructed. A SizerModule value missing from this table
        /// resolves to null and does not read SizerModules.
        /// </summary>
        private readonly Dictionary<SizerModule, Type> _lookuptable = new Dictionary<SizerModule, Type>()
        {
            { SizerModule.AxisProperties, typeof(AxisPropertiesModule) },
            { SizerModule.AxisPortfolioSelection, typeof(AxisPortfolioSelectionModule) },
            { SizerModule.LoadDistribution, typeof(LoadDistributionModule) },
            { SizerModule.AxisMotionControl, typeof(AxisMotionControlModule) },

            { SizerModule.LoadCycleProperties, typeof(LoadCyclePropertiesModule) },
            { SizerModule.LoadCycleConfigure, typeof(LoadCycleModule) },

            { SizerModule.SpindleWithLoadPointsProperties, typeof(SpindleWithLoadPointsPropertiesModule) },
            { SizerModule.SpindleWithLoadPointsConfigure, typeof(SpindleWithLoadPointsConfigurationModule) },

            { SizerModule.LoadCycleImportProperties, typeof(LoadCycleImportPropertiesModule) },
            { SizerModule.LoadCycleImportConfigure, typeof(LoadCycleImportModule) },

            { SizerModule.ConstantLoadProperties, typeof(ConstantLoadPropertiesModule) },
            { SizerModule.ConstantLoadConfigure, typeof(Desktop.Plugin.Modules.ConstantLoad.ConstantLoadModule) },

            { SizerModule.LoadCharacteristicProperties, typeof(LoadCharacteristicPropertiesModule) },
            { SizerModule.LoadCharacteristicConfigure, typeof(LoadCharacteristicModule) },

            { SizerModule.MechanicsProperties, typeof(MechanicalDataPropertiesModule) },
            { SizerModule.MechanicsConfigure, typeof(MechanicalDataConfigurationModule) },

            { SizerModule.MotionProfileProperties, typeof(MotionProfilePropertiesModule) },
            { SizerModule.MotionProfileConfigure, typeof(MotionProfileConfigurationModule) },
            { SizerModule.MotionProfileBrakeRequirements, typeof(MotionProfileBrakingRequirementsModule) },

            { SizerModule.MotorProperties, typeof(RotaryMotorPropertiesModule) },
            { SizerModule.MotorDimension, typeof(RotaryMotorDimensioningModule) },
            { SizerModule.MotorConfigure, typeof(RotaryMotorConfigurationModule) },

            { SizerModule.AlienMotorProperties, typeof(AlienMotorPropertiesModule) },
            { SizerModule.AlienMotorDimension, typeof(AlienMotorDimensioningModule) },

            { SizerModule.ConverterProperties, typeof(FrequencyConverterPropertiesModule) },
            { SizerModule.ConverterDimension, typeof(FrequencyConverterDimensioningModule) },
            { SizerModule.ConverterConfigure, typeof(FrequencyConverterConfigurationModule) },
            { SizerModule.ConverterAuxiliaryCurrent, typeof(FrequencyConverterAuxiliaryCurrentConsumptionModule) },

            { SizerModule.DcLinkProperties, typeof(DcLinkPropertiesModule) },
            { SizerModule.DcLinkArrangement, typeof(DcLinkArrangementModule) },
            { SizerModule.DcLink24V, typeof(DcLink24VModule) },
            { SizerModule.DcLinkConfiguration, typeof(DcLinkConfigurationModule) },

            { SizerModule.LineModuleProperties, typeof(LineModulePropertiesModule) },
            { SizerModule.LineModuleDimension, typeof(LineModuleDimensioningModule) },
            { SizerModule.LineModuleConfigure, typeof(LineModuleConfigurationModule) },

            { SizerModule.LoadContainer, typeof(LoadContainerPropertiesModule) },

            { SizerModule.MotorModuleProperties, typeof(MotorModulePropertiesModule) },
            { SizerModule.MotorModuleDimension, typeof(MotorModuleDimensioningModule) },
            { SizerModule.MotorModuleConfiguration, typeof(MotorModuleConfigurationModule) },

            { SizerModule.DriveSystemProperties, typeof(DriveSystemPropertiesModule) },
            { SizerModule.DriveSystemDimension, typeof(DriveSystemDimensioningModule) },
            { SizerModule.DriveSystemConfigure, typeof(DriveSystemConfigurationModule) },

            { SizerModule.ControlUnitProperties, typeof(ControlUnitPropertiesModule) },
            { SizerModule.ControlUnitDimensioning, typeof(DimensioningModule) },
            { SizerModule.ControlUnitDriveCliq, typeof(DriveCliqAtCuModule) },

            { SizerModule.DriveCliqAtDriveViews, typeof(DriveCliqTopologyModule) },
            { SizerModule.AxisCableConnection, typeof(AxisCableConnectionModule) },

            { SizerModule.MultiAxisProperties, typeof(MultiAxisPropertiesModule) },

            { SizerModule.Gantry, typeof(GantryPropertiesModule) },

            { SizerModule.ControlSupplyModuleGroupProperties, typeof(CsmGroupPropertiesModule) },
            { SizerModule.ControlSupplyModuleProperties, typeof(CsmPropertiesModule) },
            { SizerModule.ControlSupplyModuleLimits, typeof(CsmLimitsModule) },

            { SizerModule.MainSub, typeof(MainSubPropertiesModule) },
        };

        /// <summary>
        /// Yields the ModuleId of the matched instance. It yields null when the value is not in the
        /// table or when no instance of the mapped type is present, since the null-conditional
        /// operator stops at a null module.
        /// </summary>
        public string ResolveFullName(SizerModule module)
        {
            return ResolvePluginModule(module)?.ModuleId;
        }

        public string ResolveFullAxisModuleName(string deviceId, SizerAxisModule module)
        {
            // The device type picks which family of SizerModule values is used. Each branch
            // compares it with the singleton returned by that type's GetInstance using Equals, and
            // the first match returns.
            var device = Project.GetDeviceById(deviceId);

            // Rotary motors support all three abstract modules. For example, AbstractDimension
            // resolves through MotorDimension to RotaryMotorDimensioningModule and then to that
            // instance's ModuleId. Any other SizerAxisModule value falls back to the properties
            // module.
            if (device.DeviceType.Equals(RotaryMotorDeviceType.GetInstance()))
            {
                return module switch
                {
                    SizerAxisModule.AbstractProperties => ResolveFullName(SizerModule.MotorProperties),
                    SizerAxisModule.AbstractDimension => ResolveFullName(SizerModule.MotorDimension),
                    SizerAxisModule.AbstractConfigure => ResolveFullName(SizerModule.MotorConfigure),
                    _ => ResolveFullName(SizerModule.MotorProperties)
                };
            }

            // Alien motors have no configuration entry in the table, so AbstractConfigure falls to
            // the default arm and returns the alien motor properties module.
            if (device.DeviceType.Equals(AlienMotorDeviceType.GetInstance()))
            {
                return module switch
                {
                    SizerAxisModule.AbstractProperties => ResolveFullName(SizerModule.AlienMotorProperties),
                    SizerAxisModule.AbstractDimension => ResolveFullName(SizerModule.AlienMotorDimension),
                    _ => ResolveFullName(SizerModule.AlienMotorProperties),
                };
            }

            // For motor modules the fallback for an unlisted SizerAxisModule value is the
            // dimensioning module, not the properties module as in the motor branches.
            if (device.DeviceType.Equals(MotorModuleDeviceType.GetInstance()))
            {
                return module switch
                {
                    SizerAxisModule.AbstractProperties => ResolveFullName(SizerModule.MotorModuleProperties),
                    SizerAxisModule.AbstractDimension => ResolveFullName(SizerModule.MotorModuleDimension),
                    SizerAxisModule.AbstractConfigure => ResolveFullName(SizerModule.MotorModuleConfiguration),
                    _ => ResolveFullName(SizerModule.MotorModuleDimension)
                };
            }

            // Converters also fall back to the dimensioning module for any SizerAxisModule value
            // not listed.
            if (device.DeviceType.Equals(FrequencyConverterDeviceType.GetInstance()))
            {
                return module switch
                {
                    SizerAxisModule.AbstractProperties => ResolveFullName(SizerModule.ConverterProperties),
                    SizerAxisModule.AbstractDimension => ResolveFullName(SizerModule.ConverterDimension),
                    SizerAxisModule.AbstractConfigure => ResolveFullName(SizerModule.ConverterConfigure),
                    _ => ResolveFullName(SizerModule.ConverterDimension)
                };
            }

            // An unmatched device type gives an empty string, while a matched type whose module is
            // missing gives null from ResolveFullName. Callers therefore see two different "not
            // found" values.
            return string.Empty;
        }

        private PluginModule ResolvePluginModule(SizerModule module)
        {
            // The key check keeps the indexer from throwing KeyNotFoundException for SizerModule
            // values that have no mapped type.
            if (_lookuptable.ContainsKey(module))
            {
                // The search is linear over SizerModules and compares exact runtime types.
                var pluginModule = SizerModules.FirstOrDefault(m => m.GetType() == _lookuptable[module]);
                return pluginModule;
            }

            // For this reference type, default is null.
            return default;
        }

        public PluginSubModule ResolveCableNewOverviewModule()
        {
            // The type pattern returns null in two cases: when no DriveViewsModule is in the list,
            // and when the one found is not a GeneralPluginModule, which is the type that exposes
            // SubModules.
            if (SizerModules.FirstOrDefault(m => m.GetType() == typeof(DriveViewsModule)) is not GeneralPluginModule driveViewsModule) return null;

            // Searches only the direct submodules of the drive views module by exact type, and
            // gives null if none matches.
            return driveViewsModule.SubModules.FirstOrDefault(m => m.GetType() == typeof(CableRedesignOverviewModule));
        }

        /// <summary>
        /// Goes through the table entry for AxisCableConnection, so it returns null if no
        /// AxisCableConnectionModule instance is present.
        /// </summary>
        public PluginModule ResolveAxisCableConnectionModule()
        {
            return ResolvePluginModule(SizerModule.AxisCableConnection);
        }

        public PluginSubModule ResolveDriveOverviewModule()
        {
            // Uses the same two-step search as the cable overview lookup: first the
            // DriveViewsModule, then its submodules.
            if (SizerModules.FirstOrDefault(m => m.GetType() == typeof(DriveViewsModule)) is not GeneralPluginModule driveViewsModule) return null;

            // Gives null when the drive views module has no SizerDriveOverviewModule submodule.
            return driveViewsModule.SubModules.FirstOrDefault(m => m.GetType() == typeof(SizerDriveOverviewModule));
        }

        /// <summary>
        /// This resolves DriveCliqTopologyModule as a submodule of DriveViewsModule.
        /// SizerModule.DriveCliqAtDriveViews in the table maps to that same type and is looked up only
        /// among the top-level SizerModules, so the two lookups can give different results.
        /// </summary>
        public PluginSubModule ResolveDriveCliqTopologyModule()
        {
            if (SizerModules.FirstOrDefault(m => m.GetType() == typeof(DriveViewsModule)) is not GeneralPluginModule driveViewsModule) return null;

            return driveViewsModule.SubModules.FirstOrDefault(m => m.GetType() == typeof(DriveCliqTopologyModule));
        }

        /// <summary>
        /// Resolves the AxisPortfolioSelectionModule instance through the shared table lookup, and
        /// returns null when none is registered.
        /// </summary>
        public PluginModule ResolvePortfolioSelection()
        {
            return ResolvePluginModule(SizerModule.AxisPortfolioSelection);
        }
    }
}
