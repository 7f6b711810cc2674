/*
 * Fills the plug-in's dependency container in one method, BuildDependencies, binding interfaces to
 * implementations for every product area: database adapters, data factories, application services
 * with their job wrappers, UI controller factories, brokers, change-set observers, printing and
 * export. Most bindings go through RegisterSingletonType or RegisterType, a few hand-built objects
 * are added with RegisterInstance, and the project and the observer go straight into _netContainer
 * as scoped services. Because the method reads ServiceProvider and GetServiceByName while it is
 * still registering, earlier lines feed later ones. Logging and both connection pools must exist
 * before the hand-built context providers and the globalization object ask for them. The method
 * returns the builder itself.
 */
using Desktop.Axis.Infrastructure.Adapter.Interfaces;
using Desktop.Axis.Infrastructure.Broker.CalculateAxisVoltageBroker;
using Desktop.Axis.Infrastructure.Broker.ValidateControlModesBroker;
using Desktop.Axis.Infrastructure.Broker.ValidateGroupDriveBroker;
using Desktop.Axis.Infrastructure.Broker.ValidateMotorFreqConvCombination;
using Desktop.Axis.Infrastructure.Broker.ValidateMotorFreqConvConfigCombination;
using Desktop.Axis.Infrastructure.Broker.ValidateMotorGearboxBroker;
using Desktop.Axis.Infrastructure.Printing;
using Desktop.Axis.Infrastructure.ProjectExport;
using Desktop.Axis.PlugIn.Types.Portfolio;
using Desktop.Axis.UI.Backend.PortfolioControllers.Helpers;
using Desktop.Cable.Infrastructure.Adapter.Interfaces;
using Desktop.Cable.Infrastructure.Broker;
using Desktop.Cable.Infrastructure.Factories;
using Desktop.Cable.UI.Backend;
using Desktop.Cable.UI.Backend.ConnectionSelection.Common;
using Desktop.Cable.UI.Backend.ConnectionSelection.Power;
using Desktop.Cable.UI.Backend.ConnectionSelection.Power.SettingsProvider;
using Desktop.Cable.UI.Backend.ConnectionSelection.Signal;
using Desktop.Cable.UI.Backend.ConnectionSelection.Signal.SettingsProvider;
using Desktop.Cable.UI.Backend.DqConnectionProviderStubs;
using Desktop.Cable.UI.Backend.Interfaces;
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Common;
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Power;
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Power.SettingsProvider;
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Signal;
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Signal.SettingsProvider;
using Desktop.CE.Infrastructure.Adapter.Interfaces;
using Desktop.CE.Infrastructure.Broker.AxisControlModeValidation;
using Desktop.CE.Infrastructure.Broker.AxisFrequencyLimitValidation;
using Desktop.CE.Infrastructure.Broker.ControlElectronicsValidation;
using Desktop.CE.Infrastructure.Broker.SafetyLicenceValidation;
using Desktop.CE.Infrastructure.Broker.ValidationBroker;
using Desktop.CE.UI.Backend.ControlUnitControllers;
using Desktop.CE.UI.Backend.Interfaces;
using Desktop.Common.Infrastructure.Adapter.Interfaces.RampUp;
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Desktop.Common.Infrastructure.Commons.ConfigContextMapper;
using Desktop.Common.Infrastructure.Commons.DownloadableDatasheet;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.Infrastructure.Commons.Printing;
using Desktop.Common.Infrastructure.Factories.Interfaces;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.Infrastructure.Logging;
using Desktop.Common.Infrastructure.PrintingModule.Interfaces.Factories;
using Desktop.Common.Infrastructure.Statistics;
using Desktop.Common.PlugIn.Types;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.UI.Backend.Controller.MigrateProducts;
using Desktop.Common.UI.Backend.Controller.RampUp;
using Desktop.Common.UI.Backend.Interfaces;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Desktop.Common.UI.Frontend;
using Desktop.Common.UI.Helpers;
using Desktop.Converter.Infrastructure.Broker.Common;
using Desktop.Converter.Infrastructure.Broker.FrequencyConverter.ValidateFreqConv;
using Desktop.Converter.Infrastructure.Broker.LineModule.AxisValidation;
using Desktop.Converter.Infrastructure.Broker.LineModule.ValidateLineModule;
using Desktop.Converter.Infrastructure.Factories.Common;
using Desktop.Converter.Infrastructure.Factories.FrequencyConverter;
using Desktop.Converter.Infrastructure.Factories.LineModule;
using Desktop.Converter.Infrastructure.Factories.MotorModule;
using Desktop.Converter.Infrastructure.PrintingNewGen;
using Desktop.Converter.UI.Backend.Common.Controllers;
using Desktop.Converter.UI.Backend.LineModule.Controllers.Combi;
using Desktop.Converter.UI.Frontend.Common.Models;
using Desktop.Converter.UI.Frontend.FrequencyConverter.Models;
using Desktop.DCLink.Infrastructure.Factories;
using Desktop.DQ.Infrastructure.Adapter.Interfaces;
using Desktop.DQ.Infrastructure.Broker.DriveCliqTopologyValidation;
using Desktop.DQ.Infrastructure.Broker.EventManagers;
using Desktop.DQ.Infrastructure.Factories;
using Desktop.DQ.UI.Backend.Controllers;
using Desktop.DQ.UI.Backend.ControllerContext.Factories;
using Desktop.DQ.UI.Backend.CreateMyConfig;
using Desktop.DQ.UI.Backend.Helpers;
using Desktop.DQ.UI.Backend.Interfaces;
using Desktop.Load.Infrastructure;
using Desktop.Load.Infrastructure.Broker.Common.CreateLoadCycleDataBroker;
using Desktop.Load.Infrastructure.Broker.MechanicalSystems.CalculateRadialForceBroker;
using Desktop.Load.Infrastructure.Broker.MechanicalSystems.ValidateBrake;
using Desktop.Load.Infrastructure.Broker.MechanicalSystems.ValidateLoadCharacteristicBroker;
using Desktop.Load.Infrastructure.Broker.MechanicalSystems.ValidateMechanicalSystem;
using Desktop.Load.Infrastructure.Broker.MechanicalSystems.ValidateMotionProfile;
using Desktop.Load.Infrastructure.Factories;
using Desktop.Load.Infrastructure.Factories.Interfaces;
using Desktop.Load.Infrastructure.MechanicalSystems;
using Desktop.Load.UI.Backend.Controller;
using Desktop.Load.UI.Frontend.LoadCycle;
using Desktop.Load.UI.PrintingNewGen;
using Desktop.Motor.Infrastructure.Adapter.Interfaces;
using Desktop.Motor.Infrastructure.Adapter.Interfaces.Alien;
using Desktop.Motor.Infrastructure.Adapter.Interfaces.ExtraLowVoltage;
using Desktop.Motor.Infrastructure.Broker.ValidateAdapterGearedMotor;
using Desktop.Motor.Infrastructure.Broker.ValidateAlienMotor;
using Desktop.Motor.Infrastructure.Broker.ValidateDriveSystem;
using Desktop.Motor.Infrastructure.Broker.ValidateGearedMotor;
using Desktop.Motor.Infrastructure.Broker.ValidateLinearMotor;
using Desktop.Motor.Infrastructure.Broker.ValidateMotor;
using Desktop.Motor.Infrastructure.Factories;
using Desktop.Motor.Infrastructure.ProjectExport;
using Desktop.Motor.PlugIn.Types.ExtraLowVoltage;
using Desktop.Motor.UI.Backend.Helpers;
using Desktop.Motor.UI.Backend.Helpers.interfaces;
using Desktop.Motor.UI.Backend.Interfaces.Alien;
using Desktop.Motor.UI.Backend.Interfaces.Common;
using Desktop.Motor.UI.Backend.Interfaces.LinearMotor;
using Desktop.Motor.UI.Backend.MigrateProducts;
using Desktop.Motor.UI.Backend.UpdateArticles;
using Desktop.Motor.UI.Printing.DataCollector;
using Desktop.Motor.UI.Printing.DataCollector.Interfaces;
using Desktop.Motor.UI.Printing.FeatureToggle;
using Desktop.Multiaxis.Adapter.Interfaces;
using Desktop.Project.Infrastructure.Adapter.Interfaces;
using Desktop.Project.Infrastructure.Printing;
using Microsoft.Extensions.DependencyInjection;
using Shared.Axis.ApplicationServices.SS_GetGearboxDataForCompare;
using Shared.Axis.ApplicationServices.SS_GetPossibleProductSeriesAndCombinations;
using Shared.Axis.ApplicationServices.SS_TransformAxis;
using Shared.Axis.ApplicationServices.VS_CalculateAxisVoltage;
using Shared.Axis.ApplicationServices.VS_ValidateControlModes;
using Shared.Axis.ApplicationServices.VS_ValidateGroupDrive;
using Shared.Axis.ApplicationServices.VS_ValidateMotorConverterConfigCombination;
using Shared.Axis.ApplicationServices.VS_ValidateMotorGearbox;
using Shared.Axis.ApplicationServices.VS_ValidateProductSeriesCombination;
using Shared.Axis.DomainServices.IAxisDomainServicesImplementation;
using Shared.Axis.DomainServices.Interfaces;
using Shared.Axis.DomainServices.Transformation;
using Shared.Axis.Infrastructure.Axis.ObjectManager;
using Shared.Axis.Infrastructure.Factories;
using Shared.Axis.Infrastructure.Interfaces.Axis.ObjectManager;
using Shared.Axis.Infrastructure.Interfaces.Portfolio.Persistence;
using Shared.Axis.Infrastructure.Portfolio.Persistence;
using Shared.Cable.ApplicationServices.SS_GetAddPowerCables;
using Shared.Cable.ApplicationServices.SS_GetBasicPowerCables;
using Shared.Cable.ApplicationServices.SS_GetCurrentCheckDetails;
using Shared.Cable.ApplicationServices.SS_GetPossibleConnections;
using Shared.Cable.ApplicationServices.SS_GetPossibleDmsEncoderTypes;
using Shared.Cable.ApplicationServices.SS_GetPossiblePowerConnectionVariants;
using Shared.Cable.ApplicationServices.SS_GetPossibleSignalConnectionVariants;
using Shared.Cable.ApplicationServices.SS_GetPowerConnectionLengthCheckDetails;
using Shared.Cable.ApplicationServices.SS_GetSignalCables;
using Shared.Cable.ApplicationServices.SS_GetSignalConnLengthCheckDetails;
using Shared.Cable.ApplicationServices.SS_GetSignalConnSignalCheckDetails;
using Shared.Cable.ApplicationServices.VS_ValidateCableConnections;
using Shared.Cable.Infrastructure.Adapter.Interfaces;
using Shared.Cable.Infrastructure.Factories.Interfaces;
using Shared.CE.ApplicationServices.SS_Assignment;
using Shared.CE.ApplicationServices.SS_ConsumerGroupConsumptions;
using Shared.CE.ApplicationServices.SS_GetControlUnitInAndOutputs;
using Shared.CE.ApplicationServices.SS_GetReassignmentTargets;
using Shared.CE.ApplicationServices.VS_AxisFrequencyLimitValidation;
using Shared.CE.ApplicationServices.VS_ControlElectronicsValidation;
using Shared.CE.ApplicationServices.VS_ControlModeValidation;
using Shared.CE.ApplicationServices.VS_ControlUnitValidation;
using Shared.CE.ApplicationServices.VS_CrossControlUnitValidation;
using Shared.CE.ApplicationServices.VS_SafetyLicenceValidation;
using Shared.CE.DomainServices.Interfaces.Providers;
using Shared.CE.DomainServices.Providers;
using Shared.CE.Infrastructure.Adapter.Interfaces;
using Shared.CE.Infrastructure.Factories;
using Shared.CE.Infrastructure.Factories.Interfaces;
using Shared.CE.Infrastructure.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Common.ApplicationServices.Commons.TaskScheduling;
using Shared.Common.ApplicationServices.General.SS_CalculateRampUp;
using Shared.Common.ApplicationServices.General.SS_ChangeConfiguration;
using Shared.Common.ApplicationServices.General.SS_DEV_FindProductsByOrdernumber;
using Shared.Common.ApplicationServices.General.SS_GetImageId;
using Shared.Common.ApplicationServices.General.SS_StartConfiguration;
using Shared.Common.ApplicationServices.General.SS_UpdateArticles;
using Shared.Common.DomainServices.Commons;
using Shared.Common.DomainServices.Commons.ConfigurationEngine;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.ConfigContextMapper;
using Shared.Common.Infrastructure.Commons.ConfigContextMapper.Interfaces;
using Shared.Common.Infrastructure.Commons.Help;
using Shared.Common.Infrastructure.Commons.ObjectManager;
using Shared.Common.Infrastructure.Commons.Persistence;
using Shared.Common.Infrastructure.Commons.ProjectNavigation;
using Shared.Common.Infrastructure.Globalization;
using Shared.Common.Infrastructure.ProjectExport.Interfaces;
using Shared.Common.PlugIn.Accessors;
using Shared.Common.PlugIn.Accessors.Abstractions;
using Shared.Common.PlugIn.ObjectManager;
using Shared.Common.PlugIn.TSTServices;
using Shared.Converter.ApplicationServices.FrequencyConverter.SS_FindSuitableFreqConvs;
using Shared.Converter.ApplicationServices.FrequencyConverter.SS_GetAuxiliaryCurrentConsumption;
using Shared.Converter.ApplicationServices.FrequencyConverter.SS_GetFreqConvData4OrderList;
using Shared.Converter.ApplicationServices.FrequencyConverter.SS_GetFreqConvDetails;
using Shared.Converter.ApplicationServices.FrequencyConverter.SS_RestoreFreqConvAfterLoad;
using Shared.Converter.ApplicationServices.FrequencyConverter.VS_ValidateFreqConv;
using Shared.Converter.ApplicationServices.LineModule.Combi.SS_GetAxisAssignmentOrder;
using Shared.Converter.ApplicationServices.LineModule.Combi.SS_GetAxisValidation;
using Shared.Converter.ApplicationServices.LineModule.SS_FindSuitableLineModules;
using Shared.Converter.ApplicationServices.LineModule.SS_GetDimensioningSpecifications;
using Shared.Converter.ApplicationServices.LineModule.SS_GetLineModuleAndAIMConsumption;
using Shared.Converter.ApplicationServices.LineModule.SS_GetLineModuleConsumers;
using Shared.Converter.ApplicationServices.LineModule.SS_GetLineModuleDetails;
using Shared.Converter.ApplicationServices.LineModule.VS_AxisValidation;
using Shared.Converter.ApplicationServices.LineModule.VS_ValidateLineModule;
using Shared.Converter.ApplicationServices.MotorModule.SS_FindSuitableMotorModules;
using Shared.Converter.ApplicationServices.MotorModule.SS_GetMotorModule24VConsumption;
using Shared.Converter.ApplicationServices.MotorModule.SS_GetMotorModuleConsumers;
using Shared.Converter.ApplicationServices.MotorModule.SS_GetMotorModuleData4OrderList;
using Shared.Converter.ApplicationServices.MotorModule.SS_GetMotorModuleDetails;
using Shared.Converter.ApplicationServices.MotorModule.VS_ValidateMotorModule;
using Shared.Converter.DomainServices.Common.ValidationChecks;
using Shared.Converter.DomainServices.FrequencyConverter.ValidationChecks;
using Shared.Converter.DomainServices.Interfaces.Common;
using Shared.Converter.DomainServices.Interfaces.FrequencyConverter;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Shared.DCLink.DomainServices;
using Shared.DCLink.DomainServices.Arrangement;
using Shared.DCLink.DomainServices.Helpers;
using Shared.DCLink.DomainServices.Interfaces;
using Shared.DCLink.DomainServices.Interfaces.Internal;
using Shared.DCLink.Infrastructure.Factories.Interfaces;
using Shared.DQ.ApplicationServices.SS_GenerateDriveCliqTopology;
using Shared.DQ.ApplicationServices.SS_GetDriveCliqAccessory;
using Shared.DQ.ApplicationServices.SS_GetDriveCliqAccessoryOptions;
using Shared.DQ.ApplicationServices.SS_GetDriveCliqCableByConfig;
using Shared.DQ.ApplicationServices.SS_GetDriveCliqCableOptions;
using Shared.DQ.ApplicationServices.SS_GetDriveCliqProviders;
using Shared.DQ.ApplicationServices.SS_GetDriveCliqTopology;
using Shared.DQ.ApplicationServices.SS_GetRecommendedDQCables;
using Shared.DQ.ApplicationServices.VS_ValidateDriveCliqTopology;
using Shared.DQ.DomainServices.Interfaces;
using Shared.DQ.Infrastructure.Adapter.Interfaces;
using Shared.DQ.Infrastructure.Factories.Interfaces;
using Shared.DQ.Infrastructure.Factories.Interfaces.EndpointFactories;
using Shared.Load.ApplicationServices.Common.SS_CalculateDiscretizedLoad;
using Shared.Load.ApplicationServices.Common.SS_CalculateTraversingDistance;
using Shared.Load.ApplicationServices.Common.VS_ValidateLoadCycleData;
using Shared.Load.ApplicationServices.LoadCharacteristic.SS_CreateLoadCharacteristicCurves;
using Shared.Load.ApplicationServices.LoadCharacteristic.VS_ValidateLoadCharacteristic;
using Shared.Load.ApplicationServices.LoadCycle.SS_CalculateLoadCycle;
using Shared.Load.ApplicationServices.LoadCycle.SS_CreateLoadCycle4Dimensioning;
using Shared.Load.ApplicationServices.MechanicalSystems.SS_CalculateGeneralInertia;
using Shared.Load.ApplicationServices.MechanicalSystems.SS_CalculateMechanicalSystem;
using Shared.Load.ApplicationServices.MechanicalSystems.SS_CalculateObjectData;
using Shared.Load.ApplicationServices.MechanicalSystems.SS_ValidateRadialForce;
using Shared.Load.ApplicationServices.MechanicalSystems.VS_CalculateRadialForce;
using Shared.Load.ApplicationServices.MechanicalSystems.VS_ValidateMechanicalSystem;
using Shared.Load.ApplicationServices.MotionProfile.SS_CalculateMotionProfile;
using Shared.Load.ApplicationServices.MotionProfile.SS_CreateMotionProfileCurves;
using Shared.Load.ApplicationServices.MotionProfile.SS_GetLoadDataMeasurementPoints;
using Shared.Load.ApplicationServices.MotionProfile.SS_GetLoadDataOnMotorOutputDetails;
using Shared.Load.ApplicationServices.MotionProfile.VS_ValidateMotionProfile;
using Shared.Load.DomainModel.MechanicalSystems;
using Shared.Motor.ApplicationServices.Common;
using Shared.Motor.ApplicationServices.SS_DEV_GetDetails4Developer;
using Shared.Motor.ApplicationServices.SS_FindAdapterGearedMotorByOrderNumber;
using Shared.Motor.ApplicationServices.SS_FindGearedMotorByOrderNumber;
using Shared.Motor.ApplicationServices.SS_FindMotorByOrderNumber;
using Shared.Motor.ApplicationServices.SS_FindSuitableAdapterGearedMotors;
using Shared.Motor.ApplicationServices.SS_FindSuitableDriveSystems;
using Shared.Motor.ApplicationServices.SS_FindSuitableGearedMotors;
using Shared.Motor.ApplicationServices.SS_FindSuitableMotors;
using Shared.Motor.ApplicationServices.SS_GetAdapterGearedMotorDataForOrderList;
using Shared.Motor.ApplicationServices.SS_GetAdapterGearedMotorDetails;
using Shared.Motor.ApplicationServices.SS_GetApplicationRequirements;
using Shared.Motor.ApplicationServices.SS_GetAvailableAdapterGearedMotor;
using Shared.Motor.ApplicationServices.SS_GetAvailableGearedMotor;
using Shared.Motor.ApplicationServices.SS_GetDefaultFactorsForSimpleSelection;
using Shared.Motor.ApplicationServices.SS_GetDefaultFactorsForSimpleSelectionOfDriveSystems;
using Shared.Motor.ApplicationServices.SS_GetDriveSystemDataForOrderList;
using Shared.Motor.ApplicationServices.SS_GetDriveSystemDetails;
using Shared.Motor.ApplicationServices.SS_GetGearboxSeriesFilter;
using Shared.Motor.ApplicationServices.SS_GetGearedMotorDataForOrderList;
using Shared.Motor.ApplicationServices.SS_GetGearedMotorDetails;
using Shared.Motor.ApplicationServices.SS_GetMotorDataForOrderList;
using Shared.Motor.ApplicationServices.SS_GetMotorDetails;
using Shared.Motor.ApplicationServices.SS_GetTorqueFactorForSimpleSelection;
using Shared.Motor.ApplicationServices.SS_GetTorqueFactorForSimpleSelectionOfDriveSystems;
using Shared.Motor.ApplicationServices.SS_GetUpdatedSelectedMotorBaseType;
using Shared.Motor.ApplicationServices.VS_ValidateAdapterGearedMotor;
using Shared.Motor.ApplicationServices.VS_ValidateDriveSystem;
using Shared.Motor.ApplicationServices.VS_ValidateGearedMotor;
using Shared.Motor.ApplicationServices.VS_ValidateMotor;
using Shared.Motor.DomainModel.Curves;
using Shared.Motor.DomainServices.AlienMotor;
using Shared.Motor.DomainServices.AlienMotor.ConnectionHelper;
using Shared.Motor.DomainServices.Checks;
using Shared.Motor.DomainServices.Curves;
using Shared.Motor.DomainServices.EnvironmentalAdjustments;
using Shared.Motor.DomainServices.GearBoxCalculations;
using Shared.Motor.DomainServices.Hydra;
using Shared.Motor.DomainServices.Interfaces.Loads4MotorDimensioning;
using Shared.Motor.DomainServices.LoadCalculations;
using Shared.Motor.DomainServices.LoadCalculations.Loads4Dimensioning;
using Shared.Motor.DomainServices.MotorCalculationLinear;
using Shared.Motor.DomainServices.MotorCalculations;
using Shared.Motor.DomainServices.MotorVoltage;
using Shared.Motor.DomainServices.SpeedUtilizationCalculations;
using Shared.Motor.DomainServices.UpdateArticles;
using Shared.Motor.Infrastructure.Adapter.Interfaces;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Shared.Motor.Infrastructure.UpdateArticles;
using Siemens.Sizer.Logging.Interfaces;
using Siemens.Sizer.UnitHandling.Interfaces;
using System;

namespace Desktop.Plugin.SizerCore
{
	internal partial class DependencyBuilder
	{

		/// <summary>
		/// Registers every service the plug-in uses in one container and returns this builder so
		/// calls can be chained. Several steps resolve services while registration is still
		/// running, so the order of some lines matters and is noted where it does.
		/// </summary>
		public DependencyBuilder BuildDependencies()
		{
			// The component is only passed to the secondary database context provider further
			// down.
			var component = Shared.Plugin.SizerCore.Component.GetComponent();

			// Logging goes first because the database context providers and the globalization
			// object below resolve ISizerLogging from ServiceProvider while this method is still
			// running. Moving this line below them would hand those constructors whatever
			// GetService returns for a missing service.
			RegisterSingletonType<ISizerLogging, SizerLogging>();
			// The one logger handed out as such goes mostly to controllers' state machines, under the name the parts give them.
			RegisterInstance(ServiceProvider.GetService<ISizerLogging>().GetLogger("Controller"));

			// Two pools are registered under the same interface. The context providers below
			// select one by name, using strings that equal these implementation class names, so
			// renaming either class breaks that lookup.
			RegisterSingletonType<Shared.Database.Infrastructure.DbContext.ISqliteConnectionPool, Shared.Database.Infrastructure.DbContext.SqliteConnectionPool>();
			// The Dtbe pool follows under the same interface. GetServiceByName picks it out by the
			// name SqliteDtbeConnectionPool for the second context provider below.
			RegisterSingletonType<Shared.Database.Infrastructure.DbContext.ISqliteConnectionPool, Shared.Database.Infrastructure.DbContext.SqliteDtbeConnectionPool>();
			// This is built by hand instead of by the container so it can get one named pool. Both
			// pool registrations above must already exist when this line runs.
			var sizerContextProvider = new Shared.Database.Infrastructure.DbContext.SizerContextProvider(ServiceProvider.GetService<ISizerLogging>(),GetServiceByName<Shared.Database.Infrastructure.DbContext.ISqliteConnectionPool>("SqliteConnectionPool"));
			// The hand-built provider is registered as an instance, so everyone who asks for this
			// context provider gets this one object.
			RegisterInstance<Shared.Database.Infrastructure.DbContext.IDbContextProvider<Shared.Database.Infrastructure.DbContext.SizerContext>>(sizerContextProvider);
			// This mirrors the line above for the second pool. It also takes the component
			// obtained at the start of the method.
			var sizerDtbeContextProvider = new Shared.Database.Infrastructure.DbContext.SizerDtbeContextProvider(component, ServiceProvider.GetService<ISizerLogging>(), GetServiceByName<Shared.Database.Infrastructure.DbContext.ISqliteConnectionPool>("SqliteDtbeConnectionPool"));
			// Consumers of the Dtbe context get this one provider, which holds the Dtbe pool
			// fetched by name above. SizerContext consumers get the other provider and its pool,
			// so the two contexts never share a pool through these providers.
			RegisterInstance<Shared.Database.Infrastructure.DbContext.IDbContextProvider<Shared.Database.Infrastructure.DbContext.SizerDtbeContext>>(sizerDtbeContextProvider);

			// Persistence, graph access and object-manager services that the other modules read
			// project data through.
			RegisterSingletonType<IPersistenceAccessor, PersistenceAccessor>();
			// Graph access has its own interface, separate from persistence access. Both are bound
			// in this group before the object manager that follows.
			RegisterSingletonType<IGraphAccessor, GraphAccessor>();
			// The extensible group type provider and the device type provider each get their own
			// interface. Both are bound to Sizer-named classes, like the object manager below
			// them.
			RegisterSingletonType<ISizerExtensibleGroupTypeProvider, SizerExtensibleGroupTypeProvider>();
			RegisterSingletonType<ISizerDeviceTypeProvider, SizerDeviceTypeProvider>();
			// This is the writable object manager. The read-only object managers are bound
			// separately right below, and again near the end of the method.
			RegisterSingletonType<ISizerObjectManager, SizerObjectManager>();
			// The read-only persistence and object manager interfaces here are registered again
			// near the end of this method with the same implementations.
			RegisterSingletonType<IReadOnlyArticlePersistence, ReadOnlyArticlePersistence>();
			// Of this read-only group, only the filter persistence is not repeated near the end.
			// The article persistence and both read-only object managers are registered again
			// there with the same classes.
			RegisterSingletonType<IReadOnlyFilterPersistence, ReadOnlyFilterPersistence>();
			RegisterSingletonType<IReadOnlyObjectManager, ReadOnlyObjectManager>();
			RegisterSingletonType<IReadOnlyArticleObjectManager, ReadOnlyArticleObjectManager>();

			// Database adapters, one interface per product area. All are singletons, so one
			// adapter instance serves every caller.
			RegisterSingletonType<Shared.Converter.DomainServices.Interfaces.Database.IDBAdapterForFreqConv, Shared.Database.Infrastructure.Adapters.FreqConv.FreqConvDbAdapter>();
			// The image adapter is declared among the Common domain interfaces, not those of a
			// single product area, like the motor series, system and portfolio selection adapters
			// in this group.
			RegisterSingletonType<Shared.Common.DomainServices.Interfaces.Database.IDBAdapterForImages, Shared.Database.Infrastructure.Adapters.Image.ImageDbAdapter>();
			// Cables have their own adapter. The other-motors adapter a few lines down shares this
			// adapter's namespace.
			RegisterSingletonType<Shared.Cable.DomainServices.Interfaces.Database.IDBAdapterForCables, Shared.Database.Infrastructure.Adapters.Cables.CablesDbAdapter>();
			// Rotary motor data goes through MotorDbAdapter. Linear motors get a separate
			// interface and adapter below, so a change to one does not reach the other.
			RegisterSingletonType<Shared.Motor.DomainServices.Interfaces.Database.IDBAdapterForMotors, Shared.Database.Infrastructure.Adapters.Motor.MotorDbAdapter>();
			// The motor series adapter comes from the PortfolioSelection adapters, the same
			// namespace as the portfolio selection adapter further down in this group.
			RegisterSingletonType<Shared.Common.DomainServices.Interfaces.Database.IDBAdapterForMotorSeries, Shared.Database.Infrastructure.Adapters.PortfolioSelection.MotorSeriesDbAdapter>();
			// This other-motors adapter lives in the cables adapter namespace. Keep the namespace
			// as written when changing this line.
			RegisterSingletonType<Shared.Common.DomainServices.Interfaces.Database.IDBAdapterForOtherMotors, Shared.Database.Infrastructure.Adapters.Cables.OtherMotorsDbAdapter>();
			// Linear motor data has its own adapter interface in the Motor domain, apart from
			// IDBAdapterForMotors.
			RegisterSingletonType<Shared.Motor.DomainServices.Interfaces.Database.IDBAdapterForLinearMotors, Shared.Database.Infrastructure.Adapters.LinearMotor.LinearMotorDbAdapter>();
			// System data is bound under IDBAdapterForSysConstr, with that name as it stands, to
			// SystemDbAdapter.
			RegisterSingletonType<Shared.Common.DomainServices.Interfaces.Database.IDBAdapterForSysConstr, Shared.Database.Infrastructure.Adapters.System.SystemDbAdapter>();
			// The DC link adapter opens a pair: the Csm adapter at the end of this group comes
			// from the same DcLink adapters namespace.
			RegisterSingletonType<Shared.DCLink.DomainServices.Interfaces.Database.IDBAdapterForDcLink, Shared.Database.Infrastructure.Adapters.DcLink.DcLinkDbAdapter>();
			// Motor modules and line modules each have their own adapter, and both interfaces are
			// declared among the Converter domain interfaces next to the frequency converter one
			// at the top.
			RegisterSingletonType<Shared.Converter.DomainServices.Interfaces.Database.IDBAdapterForMotorModules, Shared.Database.Infrastructure.Adapters.MotorModule.MotorModuleDbAdapter>();
			RegisterSingletonType<Shared.Converter.DomainServices.Interfaces.Database.IDBAdapterForLineModules, Shared.Database.Infrastructure.Adapters.LineModule.LineModuleDbAdapter>();
			// The portfolio selection adapter shares the PortfolioSelection adapters namespace
			// with the motor series adapter above.
			RegisterSingletonType<Shared.Common.DomainServices.Interfaces.Database.IDBAdapterForPortfolioSelection, Shared.Database.Infrastructure.Adapters.PortfolioSelection.PortfolioSelectionDbAdapter>();
            // The CE adapter follows the same one-interface-per-area pattern, with its interface
            // under the CE domain interfaces.
            RegisterSingletonType<Shared.CE.DomainServices.Interfaces.Database.IDBAdapterForControlElectronics, Shared.Database.Infrastructure.Adapters.ControlElectronics.ControlElectronicsDbAdapter>();
			// Configuration engine help and configurable links both come from the Help adapters
			// namespace, but each keeps its own interface.
			RegisterSingletonType<Shared.Common.DomainServices.Interfaces.Database.IDBAdapterForConfigurationEngineHelp, Shared.Database.Infrastructure.Adapters.Help.ConfigurationEngineHelpDbAdapter>();
			RegisterSingletonType<Shared.Common.DomainServices.Interfaces.Database.IDBAdapterForConfigurableLink, Shared.Database.Infrastructure.Adapters.Help.ConfigurableLinkDbAdapter>();
			// The DriveCliq adapter is declared among the DQ domain interfaces.
			RegisterSingletonType<Shared.DQ.DomainServices.Interfaces.Database.IDBAdapterForDriveCliq, Shared.Database.Infrastructure.Adapters.DriveCliq.DriveCliqDbAdapter>();
			// The interface is spelled IDbAdapterForCsm, with a lowercase b, unlike the IDBAdapter
			// names above. References to it must use exactly this spelling.
			RegisterSingletonType<Shared.DCLink.DomainServices.Interfaces.Database.IDbAdapterForCsm, Shared.Database.Infrastructure.Adapters.DcLink.CsmDbAdapter>();

			// Built directly and registered as an instance, so the container does not construct
			// it.
			var mechanicalSystemsLoader = new MechanicalSystemsLoader();
			// Only the interface is registered. The local variable is not used again in this
			// method.
			RegisterInstance<IMechanicalSystemsLoader>(mechanicalSystemsLoader);

			// Concurrency grows with the machine. For example, 8 logical processors give a limit
			// of 24. The scheduler is registered as an instance under its own class type only, so
			// consumers must ask for PrioritizedTaskScheduler itself.
			var taskScheduler = new PrioritizedTaskScheduler(Environment.ProcessorCount * 3);
			// The concurrency limit is computed once, when this line runs. A later change in the
			// processor count does not reach this scheduler.
			RegisterInstance(taskScheduler);

			// The statistic service is bound to one interface only.
			RegisterSingletonType<IStatisticService, StatisticService>();

			// Two interfaces with the same name, IFormatHelper, from different namespaces map to
			// different FormatHelper classes. Keep the fully qualified names, or the wrong pair
			// gets bound.
			RegisterSingletonType<Desktop.Common.UI.Printing.Helpers.IFormatHelper, Desktop.Common.UI.Printing.Helpers.FormatHelper>();
			RegisterSingletonType<Desktop.Common.Infrastructure.Commons.Printing.Helpers.IFormatHelper, Desktop.Common.UI.Helpers.FormatHelper>();
            // The configuration helper shares the printing helpers namespace with the second
            // IFormatHelper, but it binds to the ConfigurationHelper that the using directives
            // bring in.
            RegisterSingletonType<Desktop.Common.Infrastructure.Commons.Printing.Helpers.IConfigurationHelper, ConfigurationHelper>();
            // MotorDataFactory serves several narrow factory interfaces here and further down, so
            // a change to that class affects converter dimensioning, line module, print, axis,
            // load distribution and more.
            RegisterSingletonType<IMotorData4ConverterDimensioningFactory, MotorDataFactory>();
			// MotorDataFactory serves the line module interface here. The print interface on the
			// next line and two more interfaces later in the method reuse it as well.
			RegisterSingletonType<IMotorDataForLineModuleFactory, MotorDataFactory>();
			RegisterSingletonType<IMotorDataForMotorPrintFactory, MotorDataFactory>();
			// The DC link side gets a separate MotorDataForDCLinkFactory rather than
			// MotorDataFactory, so changes to MotorDataFactory do not reach DC link motor data.
			RegisterSingletonType<IMotorData4DCLinkFactory, MotorDataForDCLinkFactory>();
			// Converter configuration reads motor data through its own factory,
			// MotorDataForConverterConfigFactory, whose interface is spelled with the
			// Shared.Converter namespace.
			RegisterSingletonType<Shared.Converter.Infrastructure.Factories.Interfaces.IMotorDataForConverterConfigFactory, MotorDataForConverterConfigFactory>();
			// Selected-motor info has its own factory. The converter side has matching
			// selected-converter info factories further down.
			RegisterSingletonType<ISelectedMotorInfoFactory, SelectedMotorInfoFactory>();
			// MotorDataFor24VFactory backs this 24 V interface and also the Momo 24 V interface on
			// the next line.
			RegisterSingletonType<IMotorDataFor24vFactory, MotorDataFor24VFactory>();
			RegisterSingletonType<IMotorDataForMomo24VFactory, MotorDataFor24VFactory>();
			// This supplies power cable data from the motor side. The converter side has its own
			// power cable data factories further down.
			RegisterSingletonType<IMotorDataForPowerCablesFactory, MotorDataForPowerCablesFactory>();
			// MechanicalSystemDataFactory also backs several interfaces, including the DC link,
			// load data, motion profile print and motor load data providers.
			RegisterSingletonType<IMechanicalSystemDataForDcLinkFactory, MechanicalSystemDataFactory>();
			// The load infrastructure's general mechanical-system interface is written with its
			// full namespace and, like the DC link one above, is bound to
			// MechanicalSystemDataFactory.
			RegisterSingletonType<Desktop.Load.Infrastructure.Factories.Interfaces.IMechanicalSystemDataFactory, MechanicalSystemDataFactory>();
			// From here through the load validator, each load calculation or validation gets its
			// own factory, and every interface comes from the load infrastructure's factory
			// interfaces.
			RegisterSingletonType<Desktop.Load.Infrastructure.Factories.Interfaces.IMechanicalSystemCalculatorFactory, MechanicalSystemCalculatorFactory>();
			RegisterSingletonType<Desktop.Load.Infrastructure.Factories.Interfaces.IMotionProfileCalculatorFactory, MotionProfileCalculatorFactory>();
			RegisterSingletonType<Desktop.Load.Infrastructure.Factories.Interfaces.ILoadCharacteristicCalculatorFactory, LoadCharacteristicCalculatorFactory>();
			RegisterSingletonType<Desktop.Load.Infrastructure.Factories.Interfaces.ILoadDiscretizerFactory, LoadDiscretizerFactory>();
			// This is the calculator factory for the load cycle for dimensioning. The service job
			// and service base for that calculation are registered near the end of the method.
			RegisterSingletonType<Desktop.Load.Infrastructure.Factories.Interfaces.ILoadCycle4DimensioningCalculatorFactory, LoadCycle4DimensioningCalculatorFactory>();
			RegisterSingletonType<Desktop.Load.Infrastructure.Factories.Interfaces.IRadialForceCalculatorFactory, RadialForceCalculatorFactory>();
			RegisterSingletonType<Desktop.Load.Infrastructure.Factories.Interfaces.IElectricalBrakingRampCalculatorFactory, ElectricalBrakingRampCalculatorFactory>();
			RegisterSingletonType<Desktop.Load.Infrastructure.Factories.Interfaces.IMechanicalSystemValidatorFactory, MechanicalSystemValidatorFactory>();
			RegisterSingletonType<Desktop.Load.Infrastructure.Factories.Interfaces.ILoadValidatorFactory, LoadValidatorFactory>();
			// The all-loads calculator factory takes its interface from the Shared motor
			// factories, not the load ones, although it sits in this group.
			RegisterSingletonType<Shared.Motor.Infrastructure.Factories.Interfaces.IAllLoads4MotorDimensioningCalculatorFactory, AllLoads4MotorDimensioningCalculatorFactory>();
			// AxisDataFactory implements the axis data interfaces for frequency converters, motor
			// modules, control units, motors and DC link. It is registered once per interface.
			RegisterSingletonType<Shared.Axis.Infrastructure.Factories.IAxisDataForFCFactory, AxisDataFactory>();
			// AxisDataFactory is reused here for the MM interface, and the next lines repeat the
			// same class for Cu, motor and DC link.
			RegisterSingletonType<Shared.Axis.Infrastructure.Factories.IAxisDataForMMFactory, AxisDataFactory>();
			RegisterSingletonType<Shared.Axis.Infrastructure.Factories.IAxisDataForCuFactory, AxisDataFactory>();
			RegisterSingletonType<Shared.Motor.Infrastructure.Interfaces.Factories.IAxisDataForMotorFactory, AxisDataFactory>();
			RegisterSingletonType<Shared.Axis.Infrastructure.Factories.IAxisDataForDcLinkFactory, AxisDataFactory>();
			// Endpoints get a separate AxisDataForEndpointFactory rather than AxisDataFactory.
			RegisterSingletonType<IAxisDataForEndpointFactory, AxisDataForEndpointFactory>();
			// Motion profile printing has its own axis data factory, apart from the five
			// AxisDataFactory interfaces above.
			RegisterSingletonType<Shared.Axis.Infrastructure.Factories.IAxisDataForMotionProfilePrintFactory, AxisDataForMotionProfilePrintFactory>();
			// AxisTransformController is bound to two interfaces through separate registrations.
			RegisterSingletonType<Desktop.Axis.Infrastructure.Adapter.Interfaces.ICommonAxisTransformController, AxisTransformController>();
			RegisterSingletonType<IAxisTransformController, AxisTransformController>();
			// Saving a transform and building its data each have their own factory, next to the
			// controller bound above.
			RegisterSingletonType<IAxisTransformSaverFactory, AxisTransformSaverFactory>();
			RegisterSingletonType<Shared.Axis.Infrastructure.Factories.IAxisTransformDataFactory, AxisTransformDataFactory>();
			// The motion profile reads motor data through a load-side interface, bound to
			// MotorDataForMotionProfileFactory.
			RegisterSingletonType<Desktop.Load.Infrastructure.Factories.Interfaces.IMotorDataForMotionProfileFactory, MotorDataForMotionProfileFactory>();
			// MechanicalSystemDataFactory is reused here for motion profile printing. The next
			// line adds the motor load-data interface to the same class.
			RegisterSingletonType<Desktop.Load.Infrastructure.Factories.Interfaces.IMechanicalSystemForMotionProfilePrintFactory, MechanicalSystemDataFactory>();
			RegisterSingletonType<IMechanicalSystemLoadDataProviderForMotorsFactory, MechanicalSystemDataFactory>();
			// Motor and cable auxiliary current providers have separate factories, both under the
			// converter factory interfaces.
			RegisterSingletonType<Shared.Converter.Infrastructure.Factories.Interfaces.IMotorAuxCurrentProviderFactory, MotorAuxCurrentProviderFactory>();
			// This is where CableAuxCurrentProviderFactory first appears. The CE and Momo 24 V
			// interfaces below reuse the same class.
			RegisterSingletonType<Shared.Converter.Infrastructure.Factories.Interfaces.ICableAuxCurrentProviderFactory, CableAuxCurrentProviderFactory>();
			// CableAuxCurrentProviderFactory supplies auxiliary current data to the converter,
			// control electronics and motor module sides. A signature change reaches all three.
			RegisterSingletonType<Shared.CE.Infrastructure.Interfaces.ICable24VForCeDataFactory, CableAuxCurrentProviderFactory>();
			RegisterSingletonType<Shared.Converter.Infrastructure.Adapter.Interfaces.MotorModule.ICable24VForMomoDataFactory, CableAuxCurrentProviderFactory>();
			// The line module 24 V factory is written with a partial namespace that resolves
			// relative to Desktop.
			RegisterSingletonType<ILineModule24VForDcLinkDataFactory, Converter.Infrastructure.Factories.LineModule.LineModule24VDataFactory>();
			// Encoder data and terminal modules for control units come from separate factories in
			// the CE factory interfaces.
			RegisterSingletonType<Shared.CE.Infrastructure.Factories.Interfaces.IEncoderDataForControlUnitFactory, EncoderDataForControlUnitFactory>();
			// The interface ITerminalModuleForControlUnit has no Factory suffix, but it is bound
			// to TerminalModuleFactory.
			RegisterSingletonType<Shared.CE.Infrastructure.Factories.Interfaces.ITerminalModuleForControlUnit, TerminalModuleFactory>();
			// DC link voltage calculation is served by an axis-side factory interface.
			RegisterSingletonType<Shared.Axis.Infrastructure.Factories.IDcLinkVoltageCalculatorFactory, DcLinkVoltageCalculatorFactory>();
			// This is also written relative to Desktop: DCLink.Infrastructure resolves to the
			// Desktop DC link factories that the using directives import.
			RegisterSingletonType<DCLink.Infrastructure.Factories.IAxisPropertyContainerFactory, AxisPropertyContainerFactory>();
			// The DC link assignment interface comes from Shared.DCLink, while its implementation
			// comes from the Shared.Axis factories.
			RegisterSingletonType<Shared.DCLink.Infrastructure.Factories.Interfaces.IAxisDataForDcLinkAssignmentFactory, Shared.Axis.Infrastructure.Factories.AxisDataForDcLinkAssignmentFactory>();
			// The next three converter factories are written in full, so each binds to the Desktop
			// converter class named in the line.
			RegisterSingletonType<IExpansionMotorModuleDataFactory, Desktop.Converter.Infrastructure.Factories.MotorModule.ExpansionMotorModuleDataFactory>();
			RegisterSingletonType<IMotorModuleInputFactory, Desktop.Converter.Infrastructure.Factories.Common.MotorModuleInputFactory>();
			RegisterSingletonType<IMotorModuleDataForLineModuleCombiFactory, Desktop.Converter.Infrastructure.Factories.MotorModule.MotorModuleDataForLineModuleCombiFactory>();
			// The motor module portfolio settings provider sits beside the motor module factories.
			// The general portfolio selection settings provider factory is registered separately
			// further down.
			RegisterSingletonType<IMotorModulePortfolioSelectionSettingsProvider, MotorModulePortfolioSelectionSettingsProvider>();
			// The updated motor base-type provider factory takes its interface from the converter
			// factory interfaces.
			RegisterSingletonType<Shared.Converter.Infrastructure.Factories.Interfaces.IUpdatedMotorBaseTypeProviderFactory, UpdatedMotorBaseTypeProviderFactory>();
			// The CU update-article factory is registered here, apart from the motor, converter
			// and control unit update-article factories further down.
			RegisterSingletonType<ICuNewUpdateArticleControllerFactory, CuNewUpdateArticleControllerFactory>();
			// LinearMotorDimSpecsControllerFactory receives this input factory and passes it to
			// every controller it creates, together with the traversing-distance job.
			RegisterSingletonType<Shared.Load.Infrastructure.Adapter.Interfaces.ICalculateTraversingDistanceInputFactory, Desktop.Load.Infrastructure.Factories.CalculateTraversingDistanceInputFactory>();
			// The braking resistor factory is declared in the Shared.Motor domain interfaces and
			// implemented by DriveSystemBrakingResistorFactory.
			RegisterSingletonType<Shared.Motor.DomainServices.Interfaces.IDriveSystemBrakingResistorFactory, DriveSystemBrakingResistorFactory>();
			// The four converter calculation helpers are bound with full namespaces, and in each
			// line the interface and class share one namespace.
			RegisterSingletonType<Shared.Converter.ApplicationServices.MotorModule.CommonCalculations.IMotorModuleCalculationHelper, Shared.Converter.ApplicationServices.MotorModule.CommonCalculations.MotorModuleCalculationHelper>();
			RegisterSingletonType<Shared.Converter.ApplicationServices.LineModule.CommonCalculations.ILineModuleCalculationHelper, Shared.Converter.ApplicationServices.LineModule.CommonCalculations.LineModuleCalculationHelper>();
			RegisterSingletonType<Shared.Converter.ApplicationServices.LineModule.CommonCalculations.IParallelLineModuleCalculationHelper, Shared.Converter.ApplicationServices.LineModule.CommonCalculations.ParallelLineModuleCalculationHelper>();
			// This IAxisValidator belongs to the line module calculations. It is a different
			// binding from IAxisValidationChecks, which is registered a little later.
			RegisterSingletonType<Shared.Converter.ApplicationServices.LineModule.CommonCalculations.IAxisValidator, Shared.Converter.ApplicationServices.LineModule.CommonCalculations.AxisValidator>();
			// The portfolio products provider and the axis transformer are bound to classes from
			// the imported axis domain services.
			RegisterSingletonType<IPortfolioProductsProvider, PortfolioProductsProvider>();
			RegisterSingletonType<IAxisTransformer, AxisTransformer>();
			// Rotary motors use MotorVoltageDeterminator. Linear motors use the separate 4Linear
			// interface on the next line.
			RegisterSingletonType<IMotorVoltageDeterminator, MotorVoltageDeterminator>();
			RegisterSingletonType<IMotorVoltageDeterminator4Linear, MotorVoltageDeterminator4Linear>();
			// The dim spec data provider binds the Shared motor infrastructure interface to the
			// class of the same name there.
			RegisterSingletonType<Shared.Motor.Infrastructure.Interfaces.IDimSpecDataProvider, Shared.Motor.Infrastructure.DimSpecDataProvider>();
			// MotorDataFactory again: with the three interfaces above and the load distribution
			// one below, it backs five interfaces.
			RegisterSingletonType<IMotorDataProviderForAxisFactory, MotorDataFactory>();
			// Control modes for the axis come from MotorControlModeProviderFactory.
			RegisterSingletonType<IMotorControlModeProviderForAxisFactory, MotorControlModeProviderFactory>();
			// Motor-converter combination checks come from the axis validation checks class. The
			// motor side depends on the axis implementation through this interface.
			RegisterSingletonType<Shared.Motor.DomainServices.Interfaces.ICheckMotorConverterCombination, Shared.Axis.DomainServices.AxisValidationChecks>();
			// This is the fifth interface backed by MotorDataFactory: motor data for load
			// distribution.
			RegisterSingletonType<IMotorDataForLoadDistributionFactory, MotorDataFactory>();
			// The axis voltage calculator factory is registered here. The axis voltage service
			// pair and its broker come later.
			RegisterSingletonType<IAxisVoltageCalculatorFactory, AxisVoltageCalculatorFactory>();
			// Two IConfigInputBuilderFactory interfaces exist, one in Shared.Motor and one in
			// Shared.Converter. Both sides are written in full, so each reaches its own
			// ConfigInputBuilderFactory class.
			RegisterSingletonType<Shared.Motor.Infrastructure.Interfaces.Factories.IConfigInputBuilderFactory, Desktop.Motor.Infrastructure.Factories.ConfigInputBuilderFactory>();
			RegisterSingletonType<Shared.Converter.Infrastructure.Factories.Interfaces.IConfigInputBuilderFactory, Desktop.Converter.Infrastructure.Factories.Common.ConfigInputBuilderFactory>();
			// Line modules have their own config input builder, apart from the general converter
			// one above.
			RegisterSingletonType<Shared.Converter.Infrastructure.Factories.Interfaces.ILineModuleConfigInputBuilderFactory, Desktop.Converter.Infrastructure.Factories.LineModule.LineModuleConfigInputBuilderFactory>();
			// Control units get a config input builder and, on the next line, a separate input
			// factory for axis assignment.
			RegisterSingletonType<IControlUnitConfigInputBuilderFactory, ControlUnitConfigInputBuilderFactory>();
			RegisterSingletonType<IControlUnitConfigInput4AxisAssignmentFactory, ControlUnitConfigInput4AxisAssignmentFactory>();
			// The general config context mapper and the motor-specific one are separate
			// registrations with separate classes.
			RegisterSingletonType<IConfigContextMapper, ConfigContextMapper>();
			RegisterSingletonType<IMotorConfigContextMapper, MotorConfigContextMapper>();
			// Frequency converter config contexts and general input config contexts each have
			// their own interface.
			RegisterSingletonType<IFreqConvConfigContexts, FreqConvConfigContexts>();
			RegisterSingletonType<IGeneralInputsConfigContexts, GeneralInputsConfigContexts>();
			// Motor data for control units goes through MotorDataProviderForCuFactory.
			RegisterSingletonType<IMotorDataForControlUnitFactory, MotorDataProviderForCuFactory>();
			// The drive system OptionsViewModel takes this factory and, on each check, asks it for
			// an operational-data checker by axis id.
			RegisterSingletonType<IOpDataAvailabilityCheckerFactory, OpDataAvailabilityCheckerFactory>();
			// Date and time come from an injected provider, so consumers never need to read the
			// clock directly.
			RegisterSingletonType<Shared.Common.DomainModel.Commons.DateTime.IDateTimeProvider, Shared.Common.DomainModel.Commons.DateTime.DateTimeProvider>();
			// Axis validation checks. The motor-side combination interface above is bound to
			// Shared.Axis.DomainServices.AxisValidationChecks.
			RegisterSingletonType<IAxisValidationChecks, AxisValidationChecks>();
			// Motor-converter combination checks and frequency converter validation checks each
			// have their own class.
			RegisterSingletonType<IMotorConverterCombinationChecks, MotorConverterCombinationChecks>();
			RegisterSingletonType<IFreqConvValidationChecks, FreqConvValidationChecks>();

			// The command provider has a single interface and implementation.
			RegisterSingletonType<ICommandProvider, CommandProvider>();

			// Line modules read cable data through CableDataForLineModuleFactory.
			RegisterSingletonType<ICableDataForLineModuleFactory, CableDataForLineModuleFactory>();

			// The product series feature filter is spelled with its full namespace.
			RegisterSingletonType<IProductSeriesFeatureFilter, Shared.Common.Infrastructure.Commons.ProductSeriesFeatureFilter>();

			// Globalization infrastructure
			var sizerDesktopGlobalization = new SizerDesktopGlobalization(ServiceProvider.GetService<ISizerLogging>());
			// This one globalization object is registered under three interfaces, so culture,
			// globalization and the desktop-specific view all share the same state.
			RegisterInstance<ICultureProvider>(sizerDesktopGlobalization);
			RegisterInstance<ISizerGlobalization>(sizerDesktopGlobalization);
			RegisterInstance<ISizerDesktopGlobalization>(sizerDesktopGlobalization);

			// Cross cutting instances singleton
			var navigationService = new SizerNavigationService();
			// Each cross-cutting service below is created once and registered under a general and
			// a Sizer-specific interface. Both names return the same object, so state set through
			// one is seen through the other.
			RegisterInstance<INavigationService>(navigationService);
			RegisterInstance<ISizerNavigationService>(navigationService);
			var pluginPopupService = new SizerPluginPopupService();
			RegisterInstance<IPluginPopupService>(pluginPopupService);
			RegisterInstance<ISizerPluginPopUpService>(pluginPopupService);
			var nameService = new SizerNameService();
			RegisterInstance<INameService>(nameService);
			RegisterInstance<Desktop.Common.PlugIn.Types.ISizerNameService>(nameService);
			var statusCalculationService = new SizerStatusCalculationService();
			RegisterInstance<IStatusCalculationService>(statusCalculationService);
			RegisterInstance<ISizerStatusCalculationService>(statusCalculationService);
			// The status calculation object gets a third interface, IStatusCalculationService from
			// another plug-in namespace, so all three names share one object.
			RegisterInstance<Cyravex.Plugin.IStatusCalculationService>(statusCalculationService);
			var plcConfiguration = new SizerPlcConfiguration();
			RegisterInstance<IPlcConfiguration>(plcConfiguration);
			// The PLC configuration is the last of the hand-built cross-cutting objects, also
			// bound under a general and a Sizer-specific interface.
			RegisterInstance<ISizerPlcConfiguration>(plcConfiguration);

			//update article
			RegisterSingletonType<INewUpdateMotorArticleControllerFactory, NewUpdateMotorArticleControllerFactory>();
			// Update-article controller factories for the motor, converter and control unit,
			// registered as singletons.
			RegisterSingletonType<INewUpdateConverterArticleControllerFactory, NewUpdateConverterArticleControllerFactory>();
			// The motor factory above is the one that LinearMotorDimSpecsControllerFactory takes
			// and passes to every controller it creates.
			RegisterSingletonType<INewUpdateControlUnitArticleControllerFactory, NewUpdateControlUnitArticleControllerFactory>();

			// Converters & CE
			RegisterSingletonType<IConverterForDcLinkFactory, ConverterDataFactory>();
			// ConverterDataFactory serves the DC link, axis, motor, control unit and general
			// converter data interfaces.
			RegisterSingletonType<IConverterForAxisFactory, ConverterDataFactory>();
			// ConverterDataFactory also serves the motor-side converter data interface, which is
			// written with its Shared.Motor namespace.
			RegisterSingletonType<Shared.Motor.Infrastructure.Interfaces.Factories.IConverterDataProviderFactory, ConverterDataFactory>();
			// Control units read converter data through ConverterDataFactory as well.
			RegisterSingletonType<IConverterForControlUnitFactory, ConverterDataFactory>();
			// Drive systems get their own converter data provider factory instead of
			// ConverterDataFactory.
			RegisterSingletonType<Shared.Motor.Infrastructure.Interfaces.Factories.IConverterDataProviderForDriveSystemFactory, ConverterDataProviderForDriveSystemFactory>();
			// The dimensioning calculator is registered here for the general interface, and for
			// the DC link interface a few lines down.
			RegisterSingletonType<IConverterDimensioningCalculatorFactory, ConverterDimensioningCalculatorFactory>();
			// ConverterDimensioningCalculatorFactory backs both the general and the DC link
			// dimensioning interface.
			RegisterSingletonType<IConverterDimensioningCalculatorForDcLinkFactory, ConverterDimensioningCalculatorFactory>();
			// Converter current for drive systems has its own calculator factory, with its
			// interface written under Shared.Motor.
			RegisterSingletonType<Shared.Motor.Infrastructure.Interfaces.Factories.IConverterCurrentCalculatorForDriveSystemFactory, ConverterCurrentCalculatorForDriveSystemFactory>();
			// The general IConverterDataFactory is the fifth interface bound to
			// ConverterDataFactory.
			RegisterSingletonType<IConverterDataFactory, ConverterDataFactory>();
			// Frequency converter data and motor module data each have their own data factory.
			// MotorModuleDataFactory gains two combi interfaces just below.
			RegisterSingletonType<IFreqConvDataFactory, FreqConvDataFactory>();
			RegisterSingletonType<IMotorModuleDataFactory, MotorModuleDataFactory>();
			// Permissible cable length providers come in three forms: a general one here, one for
			// drive systems next, and a frequency converter one for drive systems further down.
			RegisterSingletonType<IPermissibleCableLengthProviderFactory, PermissibleCableLengthProviderFactory>();
			RegisterSingletonType<IPermissibleCableLengthProvider4DriveSystemFactory, PermissibleCableLengthProvider4DriveSystemFactory>();
			// MotorModuleDataFactory also serves the combi and internal combi interfaces. Those
			// are used by line module combi calculations.
			RegisterSingletonType<IMotorModuleDataForCombiFactory, MotorModuleDataFactory>();
			RegisterSingletonType<Shared.Converter.DomainServices.Interfaces.LineModule.Combi.IInternalMotorModuleDataForCombiFactory, MotorModuleDataFactory>();
			// The line module data factory is followed by the line module print input and braking
			// module data factories.
			RegisterSingletonType<ILineModuleDataFactory, LineModuleDataFactory>();
			RegisterSingletonType<ILineModuleDetailsInputFactoryForPrint, LineModuleDetailsInputFactoryForPrint>();
			RegisterSingletonType<IBrakingModuleDataFactory, BrakingModuleDataFactory>();
			// Selected converter info has a general variant and a drive-system variant, each with
			// its own interface.
			RegisterSingletonType<ISelectedConverterInfoFactory, SelectedConverterInfoFactory>();
			RegisterSingletonType<IFCPermissibleCableLengthProvider4DriveSystemFactory, FCPermissibleCableLengthProvider4DriveSystemFactory>();
			RegisterSingletonType<ISelectedConverterInfoFactory4DriveSystem, SelectedConverterInfoFactory4DriveSystem>();
			// Converter data for power cables takes three registrations: general, drive system,
			// and an interface provider.
			RegisterSingletonType<IConverterDataForPowerCablesFactory, ConverterDataFactoryForPowerCables>();
			RegisterSingletonType<IConverterDataForDriveSystemPowerCablesFactory, ConverterDataForDriveSystemPowerCablesFactory>();
			RegisterSingletonType<IConverterDataForPowerCablesInterfaceProvider, ConverterDataForPowerCablesInterfaceProvider>();
			// Print detail inputs for converters and motor modules each have their own factory.
			RegisterSingletonType<IConverterDetailsInputFactoryForPrint, ConverterDetailsInputFactoryForPrint>();
			// The CPU pulse frequency limit for converters has its own factory.
			RegisterSingletonType<ICpuPulseFrequencyLimitForConverterFactory, CpuPulseFrequencyLimitForConverterFactory>();
			RegisterSingletonType<IMotorModuleDetailsInputFactoryForPrint, MotorModuleDetailsInputFactoryForPrint>();
			// Frequency converters and motor modules each have their own article description
			// factory.
			RegisterSingletonType<IFreqConvArticleDescriptionFactory, FreqConvArticleDescriptionFactory>();
			RegisterSingletonType<IMotorModuleArticleDescriptionFactory, MotorModuleArticleDescriptionFactory>();
			// This covers topology availability for frequency converters. The DQ and Cu topology
			// availability providers are registered later.
			RegisterSingletonType<IFreqConvTopologyAvailabilityProviderFactory, FreqConvTopologyAvailabilityProviderFactory>();
			// The dimensioning specifications factory serves the converter side.
			RegisterSingletonType<IDimensioningSpecificationsFactory, DimensioningSpecificationsFactory>();
			// The low output frequency and IGBT data provider factory has a single registration.
			RegisterSingletonType<ILowOutputFrequencyAndIgbtDataProviderFactory, LowOutputFrequencyAndIgbtDataProviderFactory>();
			// This is the general portfolio selection settings provider factory, apart from the
			// motor module provider above.
			RegisterSingletonType<IPortfolioSelectionSettingsProviderFactory, PortfolioSelectionSettingsProviderFactory>();
			// The motor module 24 V factory is fully qualified to pick the Desktop converter
			// implementation.
			RegisterSingletonType<IMotorModule24VDataFactory, Desktop.Converter.Infrastructure.Factories.MotorModule.MotorModule24VDataFactory>();

			// Rules engine for adapters, shared as one singleton.
			RegisterSingletonType<IAdapterRulesEngine, AdapterRulesEngine>();

			// The config context builder factory is registered as a singleton.
			RegisterSingletonType<IConfigContextBuilderFactory, ConfigContextBuilderFactory>();

			// Motor Config Controllers
			RegisterSingletonType<Motor.UI.Backend.IRepairNonGearedMotorConfigControllerFactory, Motor.UI.Backend.RepairNonGearedMotorConfigControllerFactory>();
			// Repair config controller factories, one per product type. Each pairs an interface
			// and its implementation from the same namespace.
			RegisterSingletonType<Desktop.Motor.UI.Backend.LinearMotor.IRepairLinearMotorConfigControllerFactory, Desktop.Motor.UI.Backend.LinearMotor.RepairLinearMotorConfigControllerFactory>();
			RegisterSingletonType<Motor.UI.Backend.GearedMotor.IRepairGearedMotorConfigControllerFactory, Motor.UI.Backend.GearedMotor.RepairGearedMotorConfigControllerFactory>();
			RegisterSingletonType<Desktop.Motor.UI.Backend.DriveSystem.IRepairDriveSystemConfigControllerFactory, Desktop.Motor.UI.Backend.DriveSystem.RepairDriveSystemConfigControllerFactory>();
			RegisterSingletonType<Desktop.Motor.UI.Backend.AdapterGearedMotor.IRepairAdapterGearedMotorConfigControllerFactory, Desktop.Motor.UI.Backend.AdapterGearedMotor.RepairAdapterGearedMotorConfigControllerFactory>();
			// The converter repair factories are written relative to Desktop, while several motor
			// repair factories above are written in full.
			RegisterSingletonType<Converter.UI.Backend.FrequencyConverter.Controllers.IRepairFreqConfConfigControllerFactory, Converter.UI.Backend.FrequencyConverter.Controllers.RepairFreqConfConfigControllerFactory>();
			RegisterSingletonType<Converter.UI.Backend.MotorModule.Controllers.IRepairMotorModuleConfigControllerFactory, Converter.UI.Backend.MotorModule.Controllers.RepairMotorModuleConfigControllerFactory>();
			RegisterSingletonType<Converter.UI.Backend.LineModule.Controllers.IRepairLineModuleConfigControllerFactory, Converter.UI.Backend.LineModule.Controllers.RepairLineModuleConfigControllerFactory>();
            // The control unit repair factory closes the list, giving one repair factory per
            // product type.
            RegisterSingletonType<Desktop.CE.UI.Backend.ControlUnitControllers.IRepairControlUnitConfigControllerFactory, Desktop.CE.UI.Backend.ControlUnitControllers.RepairControlUnitConfigControllerFactory>();

			// The project is scoped, so each container scope gets its own project, not one shared
			// for the whole application.
			_netContainer.AddScoped<Shared.Project.Infrastructure.Adapter.Interfaces.IProject, Desktop.Project.Infrastructure.Adapter.Project>();
			// The read-only view resolves through IProject in the same scope, so it is the same
			// object as the writable project in that scope. Registering the implementation here
			// directly would create a second project per scope.
			_netContainer.AddScoped<Shared.Project.Infrastructure.Adapter.Interfaces.IReadOnlyProject>(x => x.GetRequiredService<Shared.Project.Infrastructure.Adapter.Interfaces.IProject>());
			// Most application services are registered twice: once as a service job and once as
			// the service base it wraps. Adding a service usually needs both lines.
			RegisterSingletonType<IServiceJobEx<CreateMotionProfileCurvesInput, CreateMotionProfileCurvesResult>, CreateMotionProfileCurvesServiceJob>();
			// This is the service-base half of the motion profile curves pair, written with full
			// names. The job half is the line before it.
			RegisterSingletonType<Shared.Common.ApplicationServices.Commons.IServiceBase<Shared.Load.ApplicationServices.MotionProfile.SS_CreateMotionProfileCurves.CreateMotionProfileCurvesInput, Shared.Load.ApplicationServices.MotionProfile.SS_CreateMotionProfileCurves.CreateMotionProfileCurvesResult>, Shared.Load.ApplicationServices.MotionProfile.SS_CreateMotionProfileCurves.SS_CreateMotionProfileCurves>();
			// Load characteristic curves, object data and general inertia are each bound through
			// their own ISS_ interface, without a job line.
			RegisterSingletonType<ISS_CreateLoadCharacteristicCurves, SS_CreateLoadCharacteristicCurves>();
			RegisterSingletonType<ISS_CalculateObjectData, SS_CalculateObjectData>();
			RegisterSingletonType<ISS_CalculateGeneralInertia, SS_CalculateGeneralInertia>();
			// For load cycle data validation, the job comes first here and the service base
			// follows on the next line.
			RegisterSingletonType<IServiceJobEx<ValidateLoadCycleDataInput, ValidateLoadCycleDataResult>, ValidateLoadCycleDataServiceJob>();
			RegisterSingletonType<Shared.Common.ApplicationServices.Commons.IServiceBase<Shared.Load.ApplicationServices.Common.VS_ValidateLoadCycleData.ValidateLoadCycleDataInput, Shared.Load.ApplicationServices.Common.VS_ValidateLoadCycleData.ValidateLoadCycleDataResult>, Shared.Load.ApplicationServices.Common.VS_ValidateLoadCycleData.VS_ValidateLoadCycleData>();
			// Mechanical system validation and calculation follow the same order: job first, then
			// service base.
			RegisterSingletonType<IServiceJobEx<ValidateMechanicalSystemInput, ValidateMechanicalSystemResult>, ValidateMechanicalSystemServiceJob>();
			RegisterSingletonType<Shared.Common.ApplicationServices.Commons.IServiceBase<Shared.Load.ApplicationServices.MechanicalSystems.VS_ValidateMechanicalSystem.ValidateMechanicalSystemInput, Shared.Load.ApplicationServices.MechanicalSystems.VS_ValidateMechanicalSystem.ValidateMechanicalSystemResult>, Shared.Load.ApplicationServices.MechanicalSystems.VS_ValidateMechanicalSystem.VS_ValidateMechanicalSystem>();
			RegisterSingletonType<IServiceJobEx<CalculateMechanicalSystemInput, CalculateMechanicalSystemResult>, CalculateMechanicalSystemServiceJob>();
			RegisterSingletonType<Shared.Common.ApplicationServices.Commons.IServiceBase<Shared.Load.ApplicationServices.MechanicalSystems.SS_CalculateMechanicalSystem.CalculateMechanicalSystemInput, Shared.Load.ApplicationServices.MechanicalSystems.SS_CalculateMechanicalSystem.CalculateMechanicalSystemResult>, Shared.Load.ApplicationServices.MechanicalSystems.SS_CalculateMechanicalSystem.SS_CalculateMechanicalSystem>();
			// Motion profile validation is also registered as a job plus a service base.
			RegisterSingletonType<IServiceJobEx<ValidateMotionProfileInput, ValidateMotionProfileResult>, ValidateMotionProfileServiceJob>();
			RegisterSingletonType<Shared.Common.ApplicationServices.Commons.IServiceBase<Shared.Load.ApplicationServices.MotionProfile.VS_ValidateMotionProfile.ValidateMotionProfileInput, Shared.Load.ApplicationServices.MotionProfile.VS_ValidateMotionProfile.ValidateMotionProfileResult>, Shared.Load.ApplicationServices.MotionProfile.VS_ValidateMotionProfile.VS_ValidateMotionProfile>();
			// Gearbox comparison data is bound only through ISS_GetGearboxDataForCompare.
			RegisterSingletonType<ISS_GetGearboxDataForCompare, SS_GetGearboxDataForCompare>();
			// Registered with RegisterType instead of as a singleton, unlike its neighbours.
			RegisterType<Shared.Axis.Infrastructure.Adapter.Interfaces.ICombinationsServiceCaller, Axis.UI.Backend.PortfolioControllers.Helpers.CombinationsServiceCaller>();
			// Load characteristic validation has an IVS_ interface and no job.
			RegisterSingletonType<IVS_ValidateLoadCharacteristic, VS_ValidateLoadCharacteristic>();
			// This is the start configuration service base. The same interface and class are
			// registered again with the configuration services further down.
			RegisterSingletonType<Shared.Common.ApplicationServices.Commons.IServiceBase<Shared.Common.ApplicationServices.General.SS_StartConfiguration.StartConfigurationInput, Shared.Common.ApplicationServices.General.SS_StartConfiguration.StartConfigurationResult>, Shared.Common.ApplicationServices.General.SS_StartConfiguration.SS_StartConfiguration>();
			// Radial force calculation and radial force validation each have their own interface.
			RegisterSingletonType<IVS_CalculateRadialForce, VS_CalculateRadialForce>();
			RegisterSingletonType<ISS_ValidateRadialForce, SS_ValidateRadialForce>();
			// Also registered with RegisterType instead of as a singleton.
			RegisterType<IVS_ValidateMotorConverterConfigCombination, VS_ValidateMotorConverterConfigCombination>();
			// Group drive validation is bound through IVS_ValidateGroupDrive; its broker is
			// registered with the other brokers.
			RegisterSingletonType<IVS_ValidateGroupDrive, VS_ValidateGroupDrive>();
			// Motor-gearbox validation is registered as a job plus a service base. The service
			// base has its interface written in full, with the class from the imports.
			RegisterSingletonType<IServiceJobEx<ValidateMotorGearboxInput, ValidateMotorGearboxResult>, ValidateMotorGearboxServiceJob>();
			RegisterSingletonType<Shared.Common.ApplicationServices.Commons.IServiceBase<Shared.Axis.ApplicationServices.VS_ValidateMotorGearbox.ValidateMotorGearboxInput, Shared.Axis.ApplicationServices.VS_ValidateMotorGearbox.ValidateMotorGearboxResult>, VS_ValidateMotorGearbox>();
			// Control mode validation is bound through IVS_ValidateControlModes; its broker is
			// registered with the other brokers.
			RegisterSingletonType<IVS_ValidateControlModes, VS_ValidateControlModes>();
			// Constant load recalculation follows the same job-plus-service pairing, written with
			// full namespaces.
			RegisterSingletonType<IServiceJobEx<Shared.Load.ApplicationServices.ConstantLoad.SS_RecalculateConstantLoad.RecalculateConstantLoadInput, Shared.Load.ApplicationServices.ConstantLoad.SS_RecalculateConstantLoad.RecalculateConstantLoadResult>, Shared.Load.ApplicationServices.ConstantLoad.SS_RecalculateConstantLoad.RecalculateConstantLoadServiceJob>();
			// This is the service-base half of the constant load pair.
			RegisterSingletonType<Shared.Common.ApplicationServices.Commons.IServiceBase<Shared.Load.ApplicationServices.ConstantLoad.SS_RecalculateConstantLoad.RecalculateConstantLoadInput, Shared.Load.ApplicationServices.ConstantLoad.SS_RecalculateConstantLoad.RecalculateConstantLoadResult>, Shared.Load.ApplicationServices.ConstantLoad.SS_RecalculateConstantLoad.SS_RecalculateConstantLoad>();
			// DRIVE-CLiQ services for topology validation, cable choice, accessories, generation
			// and providers.
			RegisterSingletonType<IVS_ValidateDriveCliqTopology, VS_ValidateDriveCliqTopology>();
            // The cable-by-config service and the cable options service each have their own
            // interface.
            RegisterSingletonType<ISS_GetDriveCliqCableByConfig, SS_GetDriveCliqCableByConfig>();
            RegisterSingletonType<ISS_GetDriveCliqCableOptions, SS_GetDriveCliqCableOptions>();
            // The accessory service and the accessory options service each have their own
            // interface.
            RegisterSingletonType<ISS_GetDriveCliqAccessory, SS_GetDriveCliqAccessory>();
            RegisterSingletonType<ISS_GetDriveCliqAccessoryOptions, SS_GetDriveCliqAccessoryOptions>();
            // The topology generation service is bound through ISS_GenerateDriveCliqTopology.
            RegisterSingletonType<ISS_GenerateDriveCliqTopology, SS_GenerateDriveCliqTopology>();
			// Recommended DQ cables have their own service.
			RegisterSingletonType<ISS_GetRecommendedDQCables, SS_GetRecommendedDQCables>();
            // Provider queries and topology queries close this group.
            RegisterSingletonType<ISS_GetDriveCliqProviders, SS_GetDriveCliqProviders>();
            RegisterSingletonType<ISS_GetDriveCliqTopology, SS_GetDriveCliqTopology>();
			// Endpoint adapters map each device type into the DRIVE-CLiQ endpoint model. The
			// matching endpoint factories follow.
			RegisterSingletonType<IControlUnitEndpointAdapter, Desktop.CE.PlugIn.Types.ControlUnit.DriveCliq.ControlUnitEndpointAdapter>();
			// Terminal modules take their endpoint adapter from the same control unit DriveCliq
			// plug-in namespace as control units.
			RegisterSingletonType<ITerminalModuleEndpointAdapter, Desktop.CE.PlugIn.Types.ControlUnit.DriveCliq.TerminalModuleEndpointAdapter>();
			RegisterSingletonType<Shared.Converter.Infrastructure.Adapter.Interfaces.FrequencyConverter.IFreqConvEndpointAdapter, Desktop.Converter.PlugIn.Types.FrequencyConverter.FreqConvEndpointAdapter>();
			RegisterSingletonType<Shared.Converter.Infrastructure.Adapter.Interfaces.LineModule.ILineModuleEndpointAdapter, Desktop.Converter.PlugIn.Types.LineModule.LineModuleEndpointAdapter>();
			// The line module 24 V adapter sits in this endpoint group, but it is a 24 V adapter,
			// not an endpoint adapter.
			RegisterSingletonType<Shared.Converter.Infrastructure.Adapter.Interfaces.LineModule.ILineModule24VAdapter, Desktop.Converter.PlugIn.Types.LineModule.LineModule24VAdapter>();
			// Motors, cables and cable 24 V consumers take their adapters from their own plug-in
			// types.
			RegisterSingletonType<IMotorEndpointAdapter, Motor.PlugIn.Types.MotorEndpointAdapter>();
			RegisterSingletonType<ICableEndpointAdapter, Cable.PlugIn.Types.CableEndpointAdapter>();
			RegisterSingletonType<ICable24ConsumerAdapter, Cable.PlugIn.Types.Cable24ConsumerAdapter>();
			RegisterSingletonType<Shared.Converter.Infrastructure.Adapter.Interfaces.MotorModule.IMotorModuleEndpointAdapter, Converter.PlugIn.Types.MotorModule.MotorModuleEndpointAdapter>();
			// The hub endpoint adapter comes from the DQ plug-in types.
			RegisterSingletonType<IHubEndpointAdapter, Desktop.DQ.PlugIn.Types.HubEndpointAdapter>();
			// Endpoint factories follow, one per device type. Several are written in full so each
			// reaches its Desktop implementation.
			RegisterSingletonType<IControlUnitEndpointFactory, ControlUnitEndpointFactory>();
			RegisterSingletonType<Shared.DQ.Infrastructure.Factories.Interfaces.EndpointFactories.ILineModuleEndpointFactory, Desktop.Converter.Infrastructure.Factories.LineModule.LineModuleEndpointFactory>();
			RegisterSingletonType<IAxisEndpointFactory, AxisEndpointFactory>();
			RegisterSingletonType<Shared.DQ.Infrastructure.Factories.Interfaces.EndpointFactories.IHubEndpointFactory, Desktop.DQ.Infrastructure.Factories.HubEndpointFactory>();
			RegisterSingletonType<Shared.DQ.Infrastructure.Factories.Interfaces.EndpointFactories.IMotorEndpointFactory, Desktop.Motor.Infrastructure.Factories.MotorEndpointFactory>();
			RegisterSingletonType<Shared.DQ.Infrastructure.Factories.Interfaces.EndpointFactories.IMotorModuleEndpointFactory, Desktop.Converter.Infrastructure.Factories.MotorModule.MotorModuleEndpointFactory>();
			RegisterSingletonType<ICableEndpointFactory, Cable.Infrastructure.Factories.CableEndpointFactory>();
			RegisterSingletonType<IFreqConvEndpointFactory, Converter.Infrastructure.Factories.FrequencyConverter.FreqConvEndpointFactory>();
			// The frequency converter DQ info factory closes the endpoint factories.
			RegisterSingletonType<IFreqConvDqInfoFactory, Desktop.Converter.Infrastructure.Factories.FrequencyConverter.FreqConvDqInfoFactory>();
			// Five completers are registered under the same interface. A consumer resolving this
			// interface as a collection depends on all five being present.
			RegisterSingletonType<IDriveCliqEndpointCompleter, Shared.Database.Infrastructure.Adapters.DriveCliqEndpointCompleters.DefaultEndpointCompleter>();
			RegisterSingletonType<IDriveCliqEndpointCompleter, Shared.Database.Infrastructure.Adapters.DriveCliqEndpointCompleters.ControlUnitEndpointCompleter>();
			RegisterSingletonType<IDriveCliqEndpointCompleter, Shared.Database.Infrastructure.Adapters.DriveCliqEndpointCompleters.MotorEndpointCompleter>();
			RegisterSingletonType<IDriveCliqEndpointCompleter, Shared.Database.Infrastructure.Adapters.DriveCliqEndpointCompleters.FreqConvEndpointCompleter>();
			RegisterSingletonType<IDriveCliqEndpointCompleter, Shared.Database.Infrastructure.Adapters.DriveCliqEndpointCompleters.LineModuleEndpointCompleter>();
			// DQDataFactory serves the control electronics, DC link 24 V and motor module
			// DRIVE-CLiQ data interfaces.
			RegisterSingletonType<IDriveCliqForCeDataFactory, DQDataFactory>();
			// The DC link 24 V interface comes from the Desktop common factory interfaces and is
			// written in full.
			RegisterSingletonType<Desktop.Common.Infrastructure.Factories.Interfaces.IDriveCliqForDcLink24VFactory, DQDataFactory>();
			RegisterSingletonType<Shared.Converter.Infrastructure.Factories.Interfaces.IDriveCliqForMomoDataFactory, DQDataFactory>();
			// The DQ provider factories cover endpoints, connections, topology availability,
			// topology, arrangement info and event subscriptions.
			RegisterSingletonType<IDQEndpointProviderFactory, DQEndpointProviderFactory>();
			RegisterSingletonType<IDQConnectionProviderFactory, DQConnectionProviderFactory>();
			RegisterSingletonType<IDQTopologyAvailabilityProviderFactory, DQTopologyAvailabilityProviderFactory>();
			RegisterSingletonType<IDQTopologyProviderFactory, DQTopologyProviderFactory>();
			RegisterSingletonType<IDQArrangementInfoProviderFactory, DQArrangementInfoProviderFactory>();
			RegisterSingletonType<IDQEventSubscriptionManagerFactory, DQEventSubscriptionManagerFactory>();
			// CmcExportFactory is registered among the DQ factories.
			RegisterSingletonType<ICmcExportFactory, CmcExportFactory>();
            // The topology validation provider factory and the cable provider factory follow.
            RegisterSingletonType<IDQTopologyValidationProviderFactory, DQTopologyValidationProviderFactory>();
			RegisterSingletonType<IDQCableProviderFactory, DQCableProviderFactory>();
			// Predefined connections have their own provider factory.
			RegisterSingletonType<IPredefinedConnectionsProviderFactory, PredefinedConnectionsProviderFactory>();
			// Electrical braking ramp validation is bound with full namespaces on both sides.
			RegisterSingletonType<Shared.Load.ApplicationServices.MotionProfile.VS_ValidateElectricalBrakingRampData.IVS_ValidateElectricalBrakingRampData, Shared.Load.ApplicationServices.MotionProfile.VS_ValidateElectricalBrakingRampData.VS_ValidateElectricalBrakingRampData>();
			// Frequency converter, motor module and line module services, each as a job and
			// service-base pair where one exists.
			RegisterSingletonType<IServiceJobEx<ValidateFreqConvInput, ValidateFreqConvResult>, ValidateFreqConvServiceJob>();
			// This is the service base of the frequency converter validation pair. The job is the
			// line before it.
			RegisterSingletonType<IServiceBase<ValidateFreqConvInput, ValidateFreqConvResult>, VS_ValidateFreqConv>();
			// Motor module validation is registered as a job and service base pair.
			RegisterSingletonType<IServiceJobEx<ValidateMotorModuleInput, ValidateMotorModuleResult>, ValidateMotorModuleServiceJob>();
			RegisterSingletonType<IServiceBase<ValidateMotorModuleInput, ValidateMotorModuleResult>, VS_ValidateMotorModule>();
			// Frequency converter details are registered as a job and service base pair.
			RegisterSingletonType<IServiceJobEx<GetFreqConvDetailsInput, GetFreqConvDetailsResult>, GetFreqConvDetailsServiceJob>();
			RegisterSingletonType<IServiceBase<GetFreqConvDetailsInput, GetFreqConvDetailsResult>, SS_GetFreqConvDetails>();
			// Finding suitable frequency converters is registered as a job and service base pair.
			RegisterSingletonType<IServiceJobEx<FindSuitableFreqConvsInput, FindSuitableFreqConvsResult>, FindSuitableFreqConvsServiceJob>();
			RegisterSingletonType<IServiceBase<FindSuitableFreqConvsInput, FindSuitableFreqConvsResult>, SS_FindSuitableFreqConvs>();
			// Restoring a frequency converter after load is bound only through an ISS_ interface.
			RegisterSingletonType<ISS_RestoreFreqConvAfterLoad, SS_RestoreFreqConvAfterLoad>();
			// The converter's developer-details service is written in full, which keeps it apart
			// from the motor's DEV_GetDetails4Developer registered later.
			RegisterSingletonType<Shared.Converter.ApplicationServices.FrequencyConverter.SS_DEV_GetDetails4Developer.ISS_DEV_GetDetails4Developer, Shared.Converter.ApplicationServices.FrequencyConverter.SS_DEV_GetDetails4Developer.SS_DEV_GetDetails4Developer>();
			// The product series filter exists separately for frequency converters, motor modules,
			// line modules and motors, each in its own namespace. Keep the full namespaces so the
			// input and result types do not mix.
			RegisterSingletonType<IServiceJobEx<Shared.Converter.ApplicationServices.FrequencyConverter.SS_GetProductSeriesFilter.GetProductSeriesFilterInput, Shared.Converter.ApplicationServices.FrequencyConverter.SS_GetProductSeriesFilter.GetProductSeriesFilterResult>, Shared.Converter.ApplicationServices.FrequencyConverter.SS_GetProductSeriesFilter.GetProductSeriesFilterServiceJob>();
			// This is the service base for the frequency converter series filter.
			RegisterSingletonType<IServiceBase<Shared.Converter.ApplicationServices.FrequencyConverter.SS_GetProductSeriesFilter.GetProductSeriesFilterInput, Shared.Converter.ApplicationServices.FrequencyConverter.SS_GetProductSeriesFilter.GetProductSeriesFilterResult>, Shared.Converter.ApplicationServices.FrequencyConverter.SS_GetProductSeriesFilter.SS_GetProductSeriesFilter>();
			// Auxiliary current consumption is registered as a job and service base pair.
			RegisterSingletonType<IServiceJobEx<GetAuxiliaryCurrentConsumptionInput, GetAuxiliaryCurrentConsumptionResult>, GetAuxiliaryCurrentConsumptionServiceJob>();
			RegisterSingletonType<IServiceBase<GetAuxiliaryCurrentConsumptionInput, GetAuxiliaryCurrentConsumptionResult>, SS_GetAuxiliaryCurrentConsumption>();
			// Order-list data for frequency converters and for motor modules each go through an
			// ISS_ interface.
			RegisterSingletonType<ISS_GetFreqConvData4OrderList, SS_GetFreqConvData4OrderList>();
			RegisterSingletonType<ISS_GetMotorModuleData4OrderList, SS_GetMotorModuleData4OrderList>();
			// Finding a frequency converter by order number is registered as a job first and a
			// service base second.
			RegisterSingletonType<IServiceJobEx<Shared.Converter.ApplicationServices.FrequencyConverter.SS_FindFreqConvByOrderNumber.FindFreqConvByOrderNumberInput, Shared.Converter.ApplicationServices.FrequencyConverter.SS_FindFreqConvByOrderNumber.FindFreqConvByOrderNumberResult>, Shared.Converter.ApplicationServices.FrequencyConverter.SS_FindFreqConvByOrderNumber.FindFreqConvByOrderNumberServiceJob>();
			RegisterSingletonType<Shared.Common.ApplicationServices.Commons.IServiceBase<Shared.Converter.ApplicationServices.FrequencyConverter.SS_FindFreqConvByOrderNumber.FindFreqConvByOrderNumberInput, Shared.Converter.ApplicationServices.FrequencyConverter.SS_FindFreqConvByOrderNumber.FindFreqConvByOrderNumberResult>, Shared.Converter.ApplicationServices.FrequencyConverter.SS_FindFreqConvByOrderNumber.SS_FindFreqConvByOrderNumber>();
			// Finding suitable motor modules is registered as a job and service base pair.
			RegisterSingletonType<IServiceJobEx<FindSuitableMotorModulesInput, FindSuitableMotorModulesResult>, FindSuitableMotorModulesServiceJob>();
			RegisterSingletonType<IServiceBase<FindSuitableMotorModulesInput, FindSuitableMotorModulesResult>, SS_FindSuitableMotorModules>();
			// For motor module details, the result type comes from
			// Shared.Converter.ApplicationServices.Common and is written in full.
			RegisterSingletonType<IServiceJobEx<GetMotorModuleDetailsInput, Shared.Converter.ApplicationServices.Common.GetMotorModuleDetailsResult>, GetMotorModuleDetailsServiceJob>();
			RegisterSingletonType<IServiceBase<GetMotorModuleDetailsInput, Shared.Converter.ApplicationServices.Common.GetMotorModuleDetailsResult>, SS_GetMotorModuleDetails>();
			// The motor module product series filter pair is kept apart from the other series
			// filters by its full namespaces.
			RegisterSingletonType<IServiceJobEx<Shared.Converter.ApplicationServices.MotorModule.SS_GetProductSeriesFilter.GetProductSeriesFilterInput, Shared.Converter.ApplicationServices.MotorModule.SS_GetProductSeriesFilter.GetProductSeriesFilterResult>, Shared.Converter.ApplicationServices.MotorModule.SS_GetProductSeriesFilter.GetProductSeriesFilterServiceJob>();
			RegisterSingletonType<IServiceBase<Shared.Converter.ApplicationServices.MotorModule.SS_GetProductSeriesFilter.GetProductSeriesFilterInput, Shared.Converter.ApplicationServices.MotorModule.SS_GetProductSeriesFilter.GetProductSeriesFilterResult>, Shared.Converter.ApplicationServices.MotorModule.SS_GetProductSeriesFilter.SS_GetProductSeriesFilter>();
			// Axis validation for print and axis assignment order come from the line module combi
			// services.
			RegisterSingletonType<ISS_GetAxisValidationForPrint, SS_GetAxisValidationForPrint>();
			RegisterSingletonType<ISS_GetAxisAssignmentOrder, SS_GetAxisAssignmentOrder>();
			// The line module services for finding, details, consumption, validation and axis
			// validation each have their own interface.
			RegisterSingletonType<ISS_FindSuitableLineModules, SS_FindSuitableLineModules>();
			RegisterSingletonType<ISS_GetLineModuleDetails, SS_GetLineModuleDetails>();
			RegisterSingletonType<ISS_GetLineModuleAndAimConsumption, SS_GetLineModuleAndAimConsumption>();
			RegisterSingletonType<IVS_ValidateLineModule, VS_ValidateLineModule>();
			RegisterSingletonType<IVS_AxisValidation, VS_AxisValidation>();
			// The line module series filter is bound through an ISS_ interface, not the
			// job-plus-service-base form that the other three series filters use.
			RegisterSingletonType<Shared.Converter.ApplicationServices.LineModule.SS_GetProductSeriesFilter.ISS_GetProductSeriesFilter, Shared.Converter.ApplicationServices.LineModule.SS_GetProductSeriesFilter.SS_GetProductSeriesFilter>();
			// Dimensioning specifications are registered as a job and service base pair.
			RegisterSingletonType<IServiceJobEx<GetDimensioningSpecificationsInput, GetDimensioningSpecificationsResult>, GetDimensioningSpecificationsServiceJob>();
			RegisterSingletonType<IServiceBase<GetDimensioningSpecificationsInput, GetDimensioningSpecificationsResult>, SS_GetDimensioningSpecifications>();
			// Motor module 24 V consumption is registered as a job and service base pair.
			RegisterSingletonType<IServiceJobEx<GetMotorModule24VConsumptionInput, GetMotorModule24VConsumptionResult>, GetMotorModule24VConsumptionServiceJob>();
			RegisterSingletonType<IServiceBase<GetMotorModule24VConsumptionInput, GetMotorModule24VConsumptionResult>, SS_GetMotorModule24VConsumption>();
			// Motor module consumers are registered as a job and service base pair. Line module
			// consumers follow with an ISS_ interface.
			RegisterSingletonType<IServiceJobEx<GetMotorModuleConsumersInput, GetMotorModuleConsumersResult>, GetMotorModuleConsumersServiceJob>();
			RegisterSingletonType<IServiceBase<GetMotorModuleConsumersInput, GetMotorModuleConsumersResult>, SS_GetMotorModuleConsumers>();
			RegisterSingletonType<ISS_GetLineModuleConsumers, SS_GetLineModuleConsumers>();
			// Registered with RegisterType instead of as a singleton.
			RegisterType<IConverterAppRequirementFactory, FreqConvRequirementFactory>();
			// Product series combination validation is bound through
			// IVS_ValidateProductSeriesCombination.
			RegisterSingletonType<IVS_ValidateProductSeriesCombination, VS_ValidateProductSeriesCombination>();
			// The image id service is bound through ISS_GetImageId.
			RegisterSingletonType<ISS_GetImageId, SS_GetImageId>();
			// Cable connection services for power and signal connections, cable lists and length,
			// current and signal checks.
			RegisterSingletonType<ISS_GetPossibleConnections, SS_GetPossibleConnections>();
			// Power connection variants and signal connection variants each have their own
			// service.
			RegisterSingletonType<ISS_GetPossiblePowerConnectionVariants, SS_GetPossiblePowerConnectionVariants>();
			RegisterSingletonType<ISS_GetPossibleSignalConnectionVariants, SS_GetPossibleSignalConnectionVariants>();
			// Possible DMS encoder types have their own service.
			RegisterSingletonType<ISS_GetPossibleDmsEncoderTypes, SS_GetPossibleDmsEncoderTypes>();
			// The length, signal and current checks each have their own details service.
			RegisterSingletonType<ISS_GetPowerConnectionLengthCheckDetails, SS_GetPowerConnectionLengthCheckDetails>();
			RegisterSingletonType<ISS_GetSignalConnLengthCheckDetails, SS_GetSignalConnLengthCheckDetails>();
			RegisterSingletonType<ISS_GetSignalConnSignalCheckDetails, SS_GetSignalConnSignalCheckDetails>();
			RegisterSingletonType<ISS_GetCurrentCheckDetails, SS_GetCurrentCheckDetails>();
			// Basic power cables, additional power cables and signal cables each have their own
			// service.
			RegisterSingletonType<ISS_GetBasicPowerCables, SS_GetBasicPowerCables>();
			RegisterSingletonType<ISS_GetAddPowerCables, SS_GetAddPowerCables>();
			RegisterSingletonType<ISS_GetSignalCables, SS_GetSignalCables>();
			// Cable connection validation is bound through IVS_ValidateCableConnections; its
			// broker is registered with the other brokers.
			RegisterSingletonType<IVS_ValidateCableConnections, VS_ValidateCableConnections>();
			// Motor search, validation and detail jobs. Several of these job registrations appear
			// again further down with identical types.
			RegisterSingletonType<IServiceJobEx<FindSuitableMotorsInput, FindSuitableMotorsResult>, FindSuitableMotorsServiceJob>();
			RegisterSingletonType<IServiceJobEx<FindSuitableGearedMotorsInput, FindSuitableGearedMotorsResult>, FindSuitableGearedMotorsServiceJob>();
			RegisterSingletonType<IServiceJobEx<FindSuitableAdapterGearedMotorsInput, FindSuitableAdapterGearedMotorsResult>, FindSuitableAdapterGearedMotorsServiceJob>();
			// The linear motor find-suitable job is written in full, and the same line appears
			// again in the linear motor block below.
			RegisterSingletonType<IServiceJobEx<Shared.Motor.ApplicationServices.LinearMotor.SS_FindSuitableLinearMotors.FindSuitableLinearMotorsInput, Shared.Motor.ApplicationServices.LinearMotor.SS_FindSuitableLinearMotors.FindSuitableLinearMotorsResult>, Shared.Motor.ApplicationServices.LinearMotor.SS_FindSuitableLinearMotors.FindSuitableLinearMotorsServiceJob>();
			RegisterSingletonType<IServiceJobEx<FindSuitableDriveSystemsInput, FindSuitableDriveSystemsResult>, FindSuitableDriveSystemsServiceJob>();
			// These are the validation jobs for motors, geared motors, adapter geared motors,
			// linear motors and drive systems.
			RegisterSingletonType<IServiceJobEx<ValidateMotorInput, ValidateMotorResult>, ValidateMotorServiceJob>();
			RegisterSingletonType<IServiceJobEx<ValidateGearedMotorInput, ValidateGearedMotorResult>, ValidateGearedMotorServiceJob>();
			RegisterSingletonType<IServiceJobEx<ValidateAdapterGearedMotorInput, ValidateAdapterGearedMotorResult>, ValidateAdapterGearedMotorServiceJob>();
			RegisterSingletonType<IServiceJobEx<Shared.Motor.ApplicationServices.LinearMotor.VS_ValidateLinearMotor.ValidateLinearMotorInput, Shared.Motor.ApplicationServices.LinearMotor.VS_ValidateLinearMotor.ValidateLinearMotorResult>, Shared.Motor.ApplicationServices.LinearMotor.VS_ValidateLinearMotor.ValidateLinearMotorServiceJob>();
			RegisterSingletonType<IServiceJobEx<ValidateDriveSystemInput, ValidateDriveSystemResult>, ValidateDriveSystemServiceJob>();
			// The motor developer-details job and its service base come next.
			RegisterSingletonType<IServiceJobEx<DEV_GetDetails4DeveloperInput, DEV_GetDetails4DeveloperResult>, DEV_GetDetails4DeveloperServiceJob>();
			RegisterSingletonType<IServiceBase<DEV_GetDetails4DeveloperInput, DEV_GetDetails4DeveloperResult>, SS_DEV_GetDetails4Developer>();
			// Two alien-motor jobs share the same input type. They differ only by result type,
			// which selects the registration.
			RegisterSingletonType<IServiceJobEx<Shared.Motor.ApplicationServices.Alien.AlienMotorDetailsAndValidateInput, Shared.Motor.ApplicationServices.Alien.SS_GetAlienMotorDetails.GetAlienMotorDetailsResult>, Shared.Motor.ApplicationServices.Alien.SS_GetAlienMotorDetails.GetAlienMotorDetailsServiceJob>();
			RegisterSingletonType<IServiceJobEx<Shared.Motor.ApplicationServices.Alien.AlienMotorDetailsAndValidateInput, Shared.Motor.ApplicationServices.Alien.VS_ValidateAlienMotor.ValidateAlienMotorResult>, Shared.Motor.ApplicationServices.Alien.VS_ValidateAlienMotor.ValidateAlienMotorServiceJob>();
			// The linear motor jobs follow, each written in full: find by order number, find
			// suitable, default and force factors, application requirements, order list and
			// details.
			RegisterSingletonType<IServiceJobEx<Shared.Motor.ApplicationServices.LinearMotor.SS_FindLinearMotorByOrderNumber.FindLinearMotorByOrderNumberInput, Shared.Motor.ApplicationServices.LinearMotor.SS_FindLinearMotorByOrderNumber.FindLinearMotorByOrderNumberResult>, Shared.Motor.ApplicationServices.LinearMotor.SS_FindLinearMotorByOrderNumber.FindLinearMotorByOrderNumberServiceJob>();
			RegisterSingletonType<IServiceJobEx<Shared.Motor.ApplicationServices.LinearMotor.SS_FindSuitableLinearMotors.FindSuitableLinearMotorsInput, Shared.Motor.ApplicationServices.LinearMotor.SS_FindSuitableLinearMotors.FindSuitableLinearMotorsResult>, Shared.Motor.ApplicationServices.LinearMotor.SS_FindSuitableLinearMotors.FindSuitableLinearMotorsServiceJob>();
			RegisterSingletonType<IServiceJobEx<Shared.Motor.ApplicationServices.LinearMotor.SS_GetDefaultFactorsForSimpleSelectionLinear.GetDefaultFactorsForSimpleSelectionLinearInput, Shared.Motor.ApplicationServices.LinearMotor.SS_GetDefaultFactorsForSimpleSelectionLinear.GetDefaultFactorsForSimpleSelectionLinearResult>, Shared.Motor.ApplicationServices.LinearMotor.SS_GetDefaultFactorsForSimpleSelectionLinear.GetDefaultFactorsForSimpleSelectionLinearServiceJob>();
			RegisterSingletonType<IServiceJobEx<Shared.Motor.ApplicationServices.LinearMotor.SS_GetForceFactorForSimpleSelectionLinear.GetForceFactorForSimpleSelectionLinearInput, Shared.Motor.ApplicationServices.LinearMotor.SS_GetForceFactorForSimpleSelectionLinear.GetForceFactorForSimpleSelectionLinearResult>, Shared.Motor.ApplicationServices.LinearMotor.SS_GetForceFactorForSimpleSelectionLinear.GetForceFactorForSimpleSelectionLinearServiceJob>();
			RegisterSingletonType<IServiceJobEx<Shared.Motor.ApplicationServices.LinearMotor.SS_GetLinearApplicationRequirements.GetLinearApplicationRequirementsInput, Shared.Motor.ApplicationServices.LinearMotor.SS_GetLinearApplicationRequirements.GetLinearApplicationRequirementsResult>, Shared.Motor.ApplicationServices.LinearMotor.SS_GetLinearApplicationRequirements.GetLinearApplicationRequirementsServiceJob>();
			RegisterSingletonType<IServiceJobEx<Shared.Motor.ApplicationServices.LinearMotor.SS_GetLinearMotorDataForOrderList.GetLinearMotorDataForOrderListInput, Shared.Motor.ApplicationServices.LinearMotor.SS_GetLinearMotorDataForOrderList.GetLinearMotorDataForOrderListResult>, Shared.Motor.ApplicationServices.LinearMotor.SS_GetLinearMotorDataForOrderList.GetLinearMotorDataForOrderListServiceJob>();
			RegisterSingletonType<IServiceJobEx<Shared.Motor.ApplicationServices.LinearMotor.SS_GetLinearMotorDetails.GetLinearMotorDetailsInput, Shared.Motor.ApplicationServices.LinearMotor.SS_GetLinearMotorDetails.GetLinearMotorDetailsResult>, Shared.Motor.ApplicationServices.LinearMotor.SS_GetLinearMotorDetails.GetLinearMotorDetailsServiceJob>();
			// From here the remaining motor jobs run roughly in alphabetical order of their input
			// type.
			RegisterSingletonType<IServiceJobEx<FindAdapterGearedMotorByOrderNumberInput, FindAdapterGearedMotorByOrderNumberResult>, FindAdapterGearedMotorByOrderNumberServiceJob>();
			RegisterSingletonType<IServiceJobEx<FindGearedMotorByOrderNumberInput, FindGearedMotorByOrderNumberResult>, FindGearedMotorByOrderNumberServiceJob>();
			RegisterSingletonType<IServiceJobEx<FindMotorByOrderNumberInput, FindMotorByOrderNumberResult>, FindMotorByOrderNumberServiceJob>();
			RegisterSingletonType<IServiceJobEx<FindSuitableAdapterGearedMotorsInput, FindSuitableAdapterGearedMotorsResult>, FindSuitableAdapterGearedMotorsServiceJob>();
			RegisterSingletonType<IServiceJobEx<FindSuitableDriveSystemsInput, FindSuitableDriveSystemsResult>, FindSuitableDriveSystemsServiceJob>();
			RegisterSingletonType<IServiceJobEx<FindSuitableGearedMotorsInput, FindSuitableGearedMotorsResult>, FindSuitableGearedMotorsServiceJob>();
			RegisterSingletonType<IServiceJobEx<FindSuitableMotorsInput, FindSuitableMotorsResult>, FindSuitableMotorsServiceJob>();
			RegisterSingletonType<IServiceJobEx<GetAdapterGearedMotorDataForOrderListInput, GetAdapterGearedMotorDataForOrderListResult>, GetAdapterGearedMotorDataForOrderListServiceJob>();
			RegisterSingletonType<IServiceJobEx<GetAdapterGearedMotorDetailsInput, GetAdapterGearedMotorDetailsResult>, GetAdapterGearedMotorDetailsServiceJob>();
			RegisterSingletonType<IServiceJobEx<GetApplicationRequirementsInput, GetApplicationRequirementsResult>, GetApplicationRequirementsServiceJob>();
			RegisterSingletonType<IServiceJobEx<GetAvailableAdapterGearedMotorInput, GetAvailableAdapterGearedMotorResult>, GetAvailableAdapterGearedMotorServiceJob>();
			RegisterSingletonType<IServiceJobEx<GetAvailableGearedMotorInput, GetAvailableGearedMotorResult>, GetAvailableGearedMotorServiceJob>();
			RegisterSingletonType<IServiceJobEx<GetDefaultFactorsForSimpleSelectionInput, GetDefaultFactorsForSimpleSelectionResult>, GetDefaultFactorsForSimpleSelectionServiceJob>();
			RegisterSingletonType<IServiceJobEx<GetDefaultFactorsForSimpleSelectionOfDriveSystemsInput, GetDefaultFactorsForSimpleSelectionOfDriveSystemsResult>, GetDefaultFactorsForSimpleSelectionOfDriveSystemsServiceJob>();
			RegisterSingletonType<IServiceJobEx<GetDriveSystemDataForOrderListInput, GetDriveSystemDataForOrderListResult>, GetDriveSystemDataForOrderListServiceJob>();
			RegisterSingletonType<IServiceJobEx<GetDriveSystemDetailsInput, GetDriveSystemDetailsResult>, GetDriveSystemDetailsServiceJob>();
			// The gearbox series filter job comes next.
			RegisterSingletonType<IServiceJobEx<GetGearboxSeriesFilterInput, GetGearboxSeriesFilterResult>, GetGearboxSeriesFilterServiceJob>();
			RegisterSingletonType<IServiceJobEx<GetGearedMotorDataForOrderListInput, GetGearedMotorDataForOrderListResult>, GetGearedMotorDataForOrderListServiceJob>();
			RegisterSingletonType<IServiceJobEx<GetGearedMotorDetailsInput, GetGearedMotorDetailsResult>, GetGearedMotorDetailsServiceJob>();
			RegisterSingletonType<IServiceJobEx<GetMotorDataForOrderListInput, GetMotorDataForOrderListResult>, GetMotorDataForOrderListServiceJob>();
			RegisterSingletonType<IServiceJobEx<GetMotorDetailsInput, GetMotorDetailsResult>, GetMotorDetailsServiceJob>();
			// The motor product series filter job is written in full, which keeps it apart from
			// the converter series filters.
			RegisterSingletonType<IServiceJobEx<Shared.Motor.ApplicationServices.SS_GetProductSeriesFilter.GetProductSeriesFilterInput, Shared.Motor.ApplicationServices.SS_GetProductSeriesFilter.GetProductSeriesFilterResult>, Shared.Motor.ApplicationServices.SS_GetProductSeriesFilter.GetProductSeriesFilterServiceJob>();
			RegisterSingletonType<IServiceJobEx<GetTorqueFactorForSimpleSelectionInput, GetTorqueFactorForSimpleSelectionResult>, GetTorqueFactorForSimpleSelectionServiceJob>();
			RegisterSingletonType<IServiceJobEx<GetTorqueFactorForSimpleSelectionOfDriveSystemsInput, GetTorqueFactorForSimpleSelectionOfDriveSystemsResult>, GetTorqueFactorForSimpleSelectionOfDriveSystemsServiceJob>();
			// This job gets the updated selected base type.
			RegisterSingletonType<IServiceJobEx<GetUpdatedSelectedMotorBaseTypeInput, GetUpdatedSelectedMotorBaseTypeResult>, GetUpdatedSelectedMotorBaseTypeServiceJob>();
			// Service-base implementations behind the motor jobs above.
			RegisterSingletonType<IServiceBase<GetApplicationRequirementsInput, GetApplicationRequirementsResult>, SS_GetApplicationRequirements>();
			// The find-suitable service bases follow for motors, geared motors, adapter geared
			// motors and linear motors.
			RegisterSingletonType<IServiceBase<FindSuitableMotorsInput, FindSuitableMotorsResult>, SS_FindSuitableMotors>();
			RegisterSingletonType<IServiceBase<FindSuitableGearedMotorsInput, FindSuitableGearedMotorsResult>, SS_FindSuitableGearedMotors>();
			RegisterSingletonType<IServiceBase<FindSuitableAdapterGearedMotorsInput, FindSuitableAdapterGearedMotorsResult>, SS_FindSuitableAdapterGearedMotors>();
			RegisterSingletonType<IServiceBase<Shared.Motor.ApplicationServices.LinearMotor.SS_FindSuitableLinearMotors.FindSuitableLinearMotorsInput, Shared.Motor.ApplicationServices.LinearMotor.SS_FindSuitableLinearMotors.FindSuitableLinearMotorsResult>, Shared.Motor.ApplicationServices.LinearMotor.SS_FindSuitableLinearMotors.SS_FindSuitableLinearMotors>();
			// The details service bases follow for motors, geared motors and adapter geared
			// motors.
			RegisterSingletonType<IServiceBase<GetMotorDetailsInput, GetMotorDetailsResult>, SS_GetMotorDetails>();
			RegisterSingletonType<IServiceBase<GetGearedMotorDetailsInput, GetGearedMotorDetailsResult>, SS_GetGearedMotorDetails>();
			RegisterSingletonType<IServiceBase<GetAdapterGearedMotorDetailsInput, GetAdapterGearedMotorDetailsResult>, SS_GetAdapterGearedMotorDetails>();
			// The available-product service bases follow for geared motors and adapter geared
			// motors.
			RegisterSingletonType<IServiceBase<GetAvailableGearedMotorInput, GetAvailableGearedMotorResult>, SS_GetAvailableGearedMotor>();
			RegisterSingletonType<IServiceBase<GetAvailableAdapterGearedMotorInput, GetAvailableAdapterGearedMotorResult>, SS_GetAvailableAdapterGearedMotor>();
			// The validation service bases follow for motors, geared motors and adapter geared
			// motors. Linear motor validation comes further down.
			RegisterSingletonType<IServiceBase<ValidateMotorInput, ValidateMotorResult>, VS_ValidateMotor>();
			RegisterSingletonType<IServiceBase<ValidateGearedMotorInput, ValidateGearedMotorResult>, VS_ValidateGearedMotor>();
			RegisterSingletonType<IServiceBase<ValidateAdapterGearedMotorInput, ValidateAdapterGearedMotorResult>, VS_ValidateAdapterGearedMotor>();
			// ProductFilterController receives this service and calls it synchronously to rebuild
			// its product series entries.
			RegisterSingletonType<IServiceBase<Shared.Motor.ApplicationServices.SS_GetProductSeriesFilter.GetProductSeriesFilterInput, Shared.Motor.ApplicationServices.SS_GetProductSeriesFilter.GetProductSeriesFilterResult>, Shared.Motor.ApplicationServices.SS_GetProductSeriesFilter.SS_GetProductSeriesFilter>();
			// This is the gearbox series filter service base.
			RegisterSingletonType<IServiceBase<GetGearboxSeriesFilterInput, GetGearboxSeriesFilterResult>, SS_GetGearboxSeriesFilter>();
			// The simple selection factors follow: default factors and the torque factor.
			RegisterSingletonType<IServiceBase<GetDefaultFactorsForSimpleSelectionInput, GetDefaultFactorsForSimpleSelectionResult>, SS_GetDefaultFactorsForSimpleSelection>();
			RegisterSingletonType<IServiceBase<GetTorqueFactorForSimpleSelectionInput, GetTorqueFactorForSimpleSelectionResult>, SS_GetTorqueFactorForSimpleSelection>();
			// The order-list service bases follow for motors, linear motors, geared motors and
			// adapter geared motors.
			RegisterSingletonType<IServiceBase<GetMotorDataForOrderListInput, GetMotorDataForOrderListResult>, SS_GetMotorDataForOrderList>();
			RegisterSingletonType<IServiceBase<Shared.Motor.ApplicationServices.LinearMotor.SS_GetLinearMotorDataForOrderList.GetLinearMotorDataForOrderListInput, Shared.Motor.ApplicationServices.LinearMotor.SS_GetLinearMotorDataForOrderList.GetLinearMotorDataForOrderListResult>, Shared.Motor.ApplicationServices.LinearMotor.SS_GetLinearMotorDataForOrderList.SS_GetLinearMotorDataForOrderList>();
			RegisterSingletonType<IServiceBase<GetGearedMotorDataForOrderListInput, GetGearedMotorDataForOrderListResult>, SS_GetGearedMotorDataForOrderList>();
			RegisterSingletonType<IServiceBase<GetAdapterGearedMotorDataForOrderListInput, GetAdapterGearedMotorDataForOrderListResult>, SS_GetAdapterGearedMotorDataForOrderList>();
			// Finding products by order number for development is bound through its ISS_
			// interface.
			RegisterSingletonType<ISS_DEV_FindProductsByOrdernumber, SS_DEV_FindProductsByOrdernumber>();
			// The find-by-order-number service bases follow for motors, geared motors and adapter
			// geared motors.
			RegisterSingletonType<IServiceBase<FindMotorByOrderNumberInput, FindMotorByOrderNumberResult>, SS_FindMotorByOrderNumber>();
			RegisterSingletonType<IServiceBase<FindGearedMotorByOrderNumberInput, FindGearedMotorByOrderNumberResult>, SS_FindGearedMotorByOrderNumber>();
			RegisterSingletonType<IServiceBase<FindAdapterGearedMotorByOrderNumberInput, FindAdapterGearedMotorByOrderNumberResult>, SS_FindAdapterGearedMotorByOrderNumber>();
			// This service base gets the updated selected base type.
			RegisterSingletonType<IServiceBase<GetUpdatedSelectedMotorBaseTypeInput, GetUpdatedSelectedMotorBaseTypeResult>, SS_GetUpdatedSelectedMotorBaseType>();
			// Load data measurement points are bound through ISS_GetLoadDataMeasurementPoints.
			RegisterSingletonType<ISS_GetLoadDataMeasurementPoints, SS_GetLoadDataMeasurementPoints>();
			// The linear motor service bases follow, each written in full.
			RegisterSingletonType<IServiceBase<Shared.Motor.ApplicationServices.LinearMotor.SS_GetDefaultFactorsForSimpleSelectionLinear.GetDefaultFactorsForSimpleSelectionLinearInput, Shared.Motor.ApplicationServices.LinearMotor.SS_GetDefaultFactorsForSimpleSelectionLinear.GetDefaultFactorsForSimpleSelectionLinearResult>, Shared.Motor.ApplicationServices.LinearMotor.SS_GetDefaultFactorsForSimpleSelectionLinear.SS_GetDefaultFactorsForSimpleSelectionLinear>();
			RegisterSingletonType<IServiceBase<Shared.Motor.ApplicationServices.LinearMotor.SS_GetForceFactorForSimpleSelectionLinear.GetForceFactorForSimpleSelectionLinearInput, Shared.Motor.ApplicationServices.LinearMotor.SS_GetForceFactorForSimpleSelectionLinear.GetForceFactorForSimpleSelectionLinearResult>, Shared.Motor.ApplicationServices.LinearMotor.SS_GetForceFactorForSimpleSelectionLinear.SS_GetForceFactorForSimpleSelectionLinear>();
			RegisterSingletonType<IServiceBase<Shared.Motor.ApplicationServices.LinearMotor.SS_GetLinearMotorDetails.GetLinearMotorDetailsInput, Shared.Motor.ApplicationServices.LinearMotor.SS_GetLinearMotorDetails.GetLinearMotorDetailsResult>, Shared.Motor.ApplicationServices.LinearMotor.SS_GetLinearMotorDetails.SS_GetLinearMotorDetails>();
			RegisterSingletonType<IServiceBase<Shared.Motor.ApplicationServices.LinearMotor.VS_ValidateLinearMotor.ValidateLinearMotorInput, Shared.Motor.ApplicationServices.LinearMotor.VS_ValidateLinearMotor.ValidateLinearMotorResult>, Shared.Motor.ApplicationServices.LinearMotor.VS_ValidateLinearMotor.VS_ValidateLinearMotor>();
			RegisterSingletonType<IServiceBase<Shared.Motor.ApplicationServices.LinearMotor.SS_FindLinearMotorByOrderNumber.FindLinearMotorByOrderNumberInput, Shared.Motor.ApplicationServices.LinearMotor.SS_FindLinearMotorByOrderNumber.FindLinearMotorByOrderNumberResult>, Shared.Motor.ApplicationServices.LinearMotor.SS_FindLinearMotorByOrderNumber.SS_FindLinearMotorByOrderNumber>();
			RegisterSingletonType<IServiceBase<Shared.Motor.ApplicationServices.LinearMotor.SS_GetLinearApplicationRequirements.GetLinearApplicationRequirementsInput, Shared.Motor.ApplicationServices.LinearMotor.SS_GetLinearApplicationRequirements.GetLinearApplicationRequirementsResult>, Shared.Motor.ApplicationServices.LinearMotor.SS_GetLinearApplicationRequirements.SS_GetLinearApplicationRequirements>();
			// Linear motor UI controller and strategy factories.
			RegisterSingletonType<ILinearMotorDimSpecsControllerFactory, Desktop.Motor.UI.Backend.LinearMotor.LinearMotorDimSpecsControllerFactory>();
			// After the dim specs factory, this block adds base type list, details, strategy,
			// factors, selected base type, configuration, options, order-number search and
			// requirements factories for linear motors.
			RegisterSingletonType<ILinearMotorBaseTypeListControllerFactory, Desktop.Motor.UI.Backend.LinearMotor.LinearMotorBaseTypeListControllerFactory>();
			RegisterSingletonType<ILinearMotorDetailsControllerFactory, Desktop.Motor.UI.Backend.LinearMotor.LinearMotorDetailsControllerFactory>();
			RegisterSingletonType<ILinearMotorDetailsControllerStrategyFactory, Desktop.Motor.UI.Backend.LinearMotor.LinearMotorDetailsControllerStrategyFactory>();
			RegisterSingletonType<ILinearMotorBaseTypeListControllerStrategyFactory, Desktop.Motor.UI.Backend.LinearMotor.LinearMotorBaseTypeListControllerStrategyFactory>();
			RegisterSingletonType<ISelectedLinearMotorFactorsControllerFactory, Desktop.Motor.UI.Backend.LinearMotor.SelectedLinearMotorFactorsControllerFactory>();
			RegisterSingletonType<ILinearMotorSelectedBaseTypeControllerFactory, Desktop.Motor.UI.Backend.LinearMotor.LinearMotorSelectedBaseTypeControllerFactory>();
			RegisterSingletonType<ILinearMotorConfigurationControllerFactory, Desktop.Motor.UI.Backend.LinearMotor.LinearMotorConfigurationControllerFactory>();
			RegisterSingletonType<ILinearMotorOptionsControllerFactory, Desktop.Motor.UI.Backend.LinearMotor.LinearMotorOptionsControllerFactory>();
			RegisterSingletonType<ISearchLinearMotorOrderNumberDialogControllerFactory, Desktop.Motor.UI.Backend.LinearMotor.SearchLinearMotorOrderNumberDialogControllerFactory>();
			RegisterSingletonType<ILinearRequirementsControllerFactory, Desktop.Motor.UI.Backend.LinearMotor.LinearRequirementsControllerFactory>();
			RegisterSingletonType<ILinearRequirementsControllerStrategyFactory, Desktop.Motor.UI.Backend.LinearMotor.LinearRequirementsControllerStrategyFactory>();
			// The product filter controller factory comes from the common motor backend, not the
			// linear one.
			RegisterSingletonType<IProductFilterControllerFactory, Motor.UI.Backend.Common.ProductFilterControllerFactory>();
			// The update context handler factory is bound here.
			RegisterSingletonType<IControllerUpdateContextHandlerFactory, ControllerUpdateContextHandlerFactory>();
			// The start configuration strategy factory comes from the linear motor backend.
			RegisterSingletonType<IStartConfigurationControllerStrategyFactory, Desktop.Motor.UI.Backend.LinearMotor.StartConfigurationControllerStrategyFactory>();
			// The requirements controller and its strategy factory come from the common motor
			// backend.
			RegisterSingletonType<IRequirementsControllerStrategyFactory, Motor.UI.Backend.Common.RequirementsControllerStrategyFactory>();
			RegisterSingletonType<IRequirementsControllerFactory, Motor.UI.Backend.Common.RequirementsControllerFactory>();
			// The alien motor service bases share one input type and are told apart by result
			// type, matching the job pair above.
			RegisterSingletonType<IServiceBase<Shared.Motor.ApplicationServices.Alien.AlienMotorDetailsAndValidateInput, Shared.Motor.ApplicationServices.Alien.SS_GetAlienMotorDetails.GetAlienMotorDetailsResult>, Shared.Motor.ApplicationServices.Alien.SS_GetAlienMotorDetails.SS_GetAlienMotorDetails>();
			// This is the alien motor validation service base.
			RegisterSingletonType<IServiceBase<Shared.Motor.ApplicationServices.Alien.AlienMotorDetailsAndValidateInput, Shared.Motor.ApplicationServices.Alien.VS_ValidateAlienMotor.ValidateAlienMotorResult>, Shared.Motor.ApplicationServices.Alien.VS_ValidateAlienMotor.VS_ValidateAlienMotor>();
			// IControllerFactory is bound to the Alien backend's ControllerFactory, written in
			// full.
			RegisterSingletonType<IControllerFactory, Desktop.Motor.UI.Backend.Alien.ControllerFactory>();
			// This is the Alien details controller strategy factory.
			RegisterSingletonType<IDetailsControllerStrategyFactory, Desktop.Motor.UI.Backend.Alien.DetailsControllerStrategyFactory>();
			// The Hydra result factory is registered here. The Hydra calculator comes a little
			// later.
			RegisterSingletonType<IHydraResultFactory, HydraResultFactory>();
			// Gearbox descriptors have their own factory.
			RegisterSingletonType<IGearboxDescriptorFactory, GearboxDescriptorFactory>();
			// Safety encoder checks for alien motors have their own factory.
			RegisterSingletonType<IAlienMotorSafetyEncoderChecksFactory, AlienMotorSafetyEncoderChecksFactory>();
			// The configuration updater comes from the motor plug-in types.
			RegisterSingletonType<Desktop.Motor.PlugIn.Types.IConfigurationUpdater, Desktop.Motor.PlugIn.Types.ConfigurationUpdater>();
			// Drive system service bases behind the drive system jobs.
			RegisterSingletonType<IServiceBase<FindSuitableDriveSystemsInput, FindSuitableDriveSystemsResult>, SS_FindSuitableDriveSystems>();
			// The drive system service bases for details, factors, validation and order list
			// follow.
			RegisterSingletonType<IServiceBase<GetDriveSystemDetailsInput, GetDriveSystemDetailsResult>, SS_GetDriveSystemDetails>();
			RegisterSingletonType<IServiceBase<GetDefaultFactorsForSimpleSelectionOfDriveSystemsInput, GetDefaultFactorsForSimpleSelectionOfDriveSystemsResult>, SS_GetDefaultFactorsForSimpleSelectionOfDriveSystems>();
			RegisterSingletonType<IServiceBase<GetTorqueFactorForSimpleSelectionOfDriveSystemsInput, GetTorqueFactorForSimpleSelectionOfDriveSystemsResult>, SS_GetTorqueFactorForSimpleSelectionOfDriveSystems>();
			RegisterSingletonType<IServiceBase<ValidateDriveSystemInput, ValidateDriveSystemResult>, VS_ValidateDriveSystem>();
			RegisterSingletonType<IServiceBase<GetDriveSystemDataForOrderListInput, GetDriveSystemDataForOrderListResult>, SS_GetDriveSystemDataForOrderList>();
			// Ramp-up calculation, its calculator, controller and strategy factories.
			RegisterSingletonType<ISS_CalculateRampUp, SS_CalculateRampUp>();
			// The ramp-up calculator, controller and strategy factories follow.
			RegisterSingletonType<IRampUpCalculatorFactory, RampUpCalculatorFactory>();
			RegisterSingletonType<IRampUpControllerFactory, RampUpControllerFactory>();
			RegisterSingletonType<IRampUpControllerStrategyFactory, RampUpControllerStrategyFactory>();
			// Product migrators for motors and for cables follow.
			RegisterSingletonType<IProductMigratorFactory, MotorProductMigratorFactory>();
            // The cable migrator is bound to a class named CableProductMigrationFactory.
            RegisterSingletonType<ICableProductMigratorFactory, Cable.UI.Backend.MigrateProducts.CableProductMigrationFactory>();
			// The Hydra calculator is bound through IHydraCalculator.
			RegisterSingletonType<IHydraCalculator, HydraCalculator>();
			// Gearbox checks and the speed utilization calculator each have their own factory.
			RegisterSingletonType<IGearboxChecksFactory, GearboxChecksFactory>();
			RegisterSingletonType<ISpeedUtilizationCalculatorFactory, SpeedUtilizationCalculatorFactory>();
			// General configuration services: get, change and start configuration.
			RegisterSingletonType<IServiceJobEx<Shared.Common.ApplicationServices.General.SS_GetConfiguration.GetConfigurationInput, Shared.Common.ApplicationServices.General.SS_GetConfiguration.GetConfigurationResult>, Shared.Common.ApplicationServices.General.SS_GetConfiguration.GetConfigurationServiceJob>();
			// This is the get-configuration service base. The drive system OptionsViewModel
			// receives it and builds both its motor and its converter get state machines from it.
			RegisterSingletonType<Shared.Common.ApplicationServices.Commons.IServiceBase<Shared.Common.ApplicationServices.General.SS_GetConfiguration.GetConfigurationInput, Shared.Common.ApplicationServices.General.SS_GetConfiguration.GetConfigurationResult>, Shared.Common.ApplicationServices.General.SS_GetConfiguration.SS_GetConfiguration>();
			// Change configuration is registered as a pair. OptionsViewModel receives the service
			// base for its motor change and converter change state machines.
			RegisterSingletonType<IServiceJobEx<ChangeConfigurationInput, ChangeConfigurationResult>, ChangeConfigurationServiceJob>();
			RegisterSingletonType<IServiceBase<ChangeConfigurationInput, ChangeConfigurationResult>, SS_ChangeConfiguration>();
			// Start configuration is registered as a pair. Its service base feeds the
			// OptionsViewModel reset state machines and the second state machine of its motor
			// change controller.
			RegisterSingletonType<IServiceJobEx<StartConfigurationInput, StartConfigurationResult>, StartConfigurationServiceJob>();
			RegisterSingletonType<IServiceBase<StartConfigurationInput, StartConfigurationResult>, SS_StartConfiguration>();
			// The article update service is bound through ISS_UpdateArticles.
			RegisterSingletonType<ISS_UpdateArticles, SS_UpdateArticles>();
			// The configuration results provider factories for motor and converter each have their
			// interface in their own Shared namespace.
			RegisterSingletonType<Shared.Motor.Infrastructure.Interfaces.Factories.IConfigurationResultsProviderFactory, Motor.Infrastructure.Factories.ConfigurationResultsProviderFactory>();
			RegisterSingletonType<Shared.Converter.Infrastructure.Factories.Interfaces.IConfigurationResultsProviderFactory, Converter.Infrastructure.Factories.ConfigurationResultsProviderFactory>();
			// DC link services for assignment, arrangement, power data, capacitance, braking
			// resistor and CSM data.
			RegisterSingletonType<Shared.DCLink.ApplicationServices.VS_ValidateDCLink.IVS_ValidateDcLinkAssignment, Shared.DCLink.ApplicationServices.VS_ValidateDCLink.VS_ValidateDcLinkAssignment>();
			// Power group data is bound through ISS_GetPowerGroupData.
			RegisterSingletonType<Shared.DCLink.ApplicationServices.SS_GetPowerGroupData.ISS_GetPowerGroupData, Shared.DCLink.ApplicationServices.SS_GetPowerGroupData.SS_GetPowerGroupData>();
			// The DC link arrangement has a get service and a validation service.
			RegisterSingletonType<Shared.DCLink.ApplicationServices.SS_GetDcLinkArrangement.ISS_GetDcLinkArrangement, Shared.DCLink.ApplicationServices.SS_GetDcLinkArrangement.SS_GetDcLinkArrangement>();
			RegisterSingletonType<Shared.DCLink.ApplicationServices.VS_ValidateDcLinkArrangement.IVS_ValidateDcLinkArrangement, Shared.DCLink.ApplicationServices.VS_ValidateDcLinkArrangement.VS_ValidateDcLinkArrangement>();
			// Power data calculation and Csm data each have their own service.
			RegisterSingletonType<Shared.DCLink.ApplicationServices.VS_CalculatePowerData.IVS_CalculatePowerData, Shared.DCLink.ApplicationServices.VS_CalculatePowerData.VS_CalculatePowerData>();
			RegisterSingletonType<Shared.DCLink.ApplicationServices.SS_GetCsmData.ISS_GetCsmData, Shared.DCLink.ApplicationServices.SS_GetCsmData.SS_GetCsmData>();
			// Total capacitance and power suitability validation each have their own service.
			RegisterSingletonType<Shared.DCLink.ApplicationServices.VS_CalculateTotalCapacitance.IVS_CalculateTotalCapacitance, Shared.DCLink.ApplicationServices.VS_CalculateTotalCapacitance.VS_CalculateTotalCapacitance>();
			RegisterSingletonType<Shared.DCLink.ApplicationServices.VS_ValidateDcLinkPowerSuitability.IVS_ValidateDcLinkPowerSuitability, Shared.DCLink.ApplicationServices.VS_ValidateDcLinkPowerSuitability.VS_ValidateDcLinkPowerSuitability>();
			// Braking resistor config data, braking module catalog data and braking resistor
			// validation each have their own service.
			RegisterSingletonType<Shared.DCLink.ApplicationServices.SS_GetBrakingResistorConfigData.ISS_GetBrakingResistorConfigData, Shared.DCLink.ApplicationServices.SS_GetBrakingResistorConfigData.SS_GetBrakingResistorConfigData>();
			RegisterSingletonType<Shared.DCLink.ApplicationServices.SS_GetBrakingModuleCatalogData.ISS_GetBrakingModuleCatalogData, Shared.DCLink.ApplicationServices.SS_GetBrakingModuleCatalogData.SS_GetBrakingModuleCatalogData>();
			RegisterSingletonType<Shared.DCLink.ApplicationServices.VS_ValidateDcLinkBrakingResistor.IVS_ValidateDcLinkBrakingResistor, Shared.DCLink.ApplicationServices.VS_ValidateDcLinkBrakingResistor.VS_ValidateDcLinkBrakingResistor>();
			// The DC link 24 V services and jobs here mostly use RegisterType, not singletons.
			// Device details and the consumer-groups service base are the exceptions.
			RegisterType<IServiceBase<Shared.DCLink.ApplicationServices.DcLink24V.VS_ValidateDcLink24VGroups.ValidateDcLink24VGroupsInput, Shared.DCLink.ApplicationServices.DcLink24V.VS_ValidateDcLink24VGroups.ValidateDcLink24VGroupsResult>, Shared.DCLink.ApplicationServices.DcLink24V.VS_ValidateDcLink24VGroups.VS_ValidateDcLink24VGroups>();
			// The job for the 24 V group validation also uses RegisterType.
			RegisterType<IServiceJobEx<Shared.DCLink.ApplicationServices.DcLink24V.VS_ValidateDcLink24VGroups.ValidateDcLink24VGroupsInput, Shared.DCLink.ApplicationServices.DcLink24V.VS_ValidateDcLink24VGroups.ValidateDcLink24VGroupsResult>, Shared.DCLink.ApplicationServices.DcLink24V.VS_ValidateDcLink24VGroups.ValidateDcLink24VGroupsServiceJob>();
			// The consumer groups service base is a singleton, paired with a job registered
			// through RegisterType.
			RegisterSingletonType<IServiceBase<Shared.DCLink.ApplicationServices.DcLink24V.SS_Get24VConsumerGroups.Get24VConsumerGroupsInput, Shared.DCLink.ApplicationServices.DcLink24V.SS_Get24VConsumerGroups.Get24VConsumerGroupsResult>, Shared.DCLink.ApplicationServices.DcLink24V.SS_Get24VConsumerGroups.SS_Get24VConsumerGroups>();
			RegisterType<IServiceJobEx<Shared.DCLink.ApplicationServices.DcLink24V.SS_Get24VConsumerGroups.Get24VConsumerGroupsInput, Shared.DCLink.ApplicationServices.DcLink24V.SS_Get24VConsumerGroups.Get24VConsumerGroupsResult>, Shared.DCLink.ApplicationServices.DcLink24V.SS_Get24VConsumerGroups.Get24VConsumerGroupsServiceJob>();
			// Device details keep both halves of the pair as singletons.
			RegisterSingletonType<IServiceBase<Shared.DCLink.ApplicationServices.DcLink24V.SS_GetDeviceDetails.GetDeviceDetailsInput, Shared.DCLink.ApplicationServices.DcLink24V.SS_GetDeviceDetails.GetDeviceDetailsResult>, Shared.DCLink.ApplicationServices.DcLink24V.SS_GetDeviceDetails.SS_GetDeviceDetails>();
			RegisterSingletonType<IServiceJobEx<Shared.DCLink.ApplicationServices.DcLink24V.SS_GetDeviceDetails.GetDeviceDetailsInput, Shared.DCLink.ApplicationServices.DcLink24V.SS_GetDeviceDetails.GetDeviceDetailsResult>, Shared.DCLink.ApplicationServices.DcLink24V.SS_GetDeviceDetails.GetDeviceDetailsServiceJob>();
			// View data, group creation and bridge consumer groups use RegisterType for both
			// halves.
			RegisterType<IServiceBase<Shared.DCLink.ApplicationServices.DcLink24V.SS_GetDcLink24VViewData.GetDcLink24VViewDataInput, Shared.DCLink.ApplicationServices.DcLink24V.SS_GetDcLink24VViewData.GetDcLink24VViewDataResult>, Shared.DCLink.ApplicationServices.DcLink24V.SS_GetDcLink24VViewData.SS_GetDcLink24VViewData>();
			RegisterType<IServiceJobEx<Shared.DCLink.ApplicationServices.DcLink24V.SS_GetDcLink24VViewData.GetDcLink24VViewDataInput, Shared.DCLink.ApplicationServices.DcLink24V.SS_GetDcLink24VViewData.GetDcLink24VViewDataResult>, Shared.DCLink.ApplicationServices.DcLink24V.SS_GetDcLink24VViewData.GetDcLink24VViewDataServiceJob>();
			RegisterType<IServiceBase<Shared.DCLink.ApplicationServices.DcLink24V.SS_Create24VGroups.Create24VGroupsInput, Shared.DCLink.ApplicationServices.DcLink24V.SS_Create24VGroups.Create24VGroupsResult>, Shared.DCLink.ApplicationServices.DcLink24V.SS_Create24VGroups.SS_Create24VGroups>();
			RegisterType<IServiceJobEx<Shared.DCLink.ApplicationServices.DcLink24V.SS_Create24VGroups.Create24VGroupsInput, Shared.DCLink.ApplicationServices.DcLink24V.SS_Create24VGroups.Create24VGroupsResult>, Shared.DCLink.ApplicationServices.DcLink24V.SS_Create24VGroups.Create24VGroupsServiceJob>();
			RegisterType<IServiceBase<Shared.DCLink.ApplicationServices.DcLink24V.SS_CreateConsumerGroupsFor24vBridges.CreateConsumerGroupsFor24VBridgesInput, Shared.DCLink.ApplicationServices.DcLink24V.SS_CreateConsumerGroupsFor24vBridges.CreateConsumerGroupsFor24VBridgesResult>, Shared.DCLink.ApplicationServices.DcLink24V.SS_CreateConsumerGroupsFor24vBridges.SS_CreateConsumerGroupsFor24VBridges>();
			// The job registered here is the class named CreateConsumerGroupsFor24VBridges,
			// without a ServiceJob suffix.
			RegisterType<IServiceJobEx<Shared.DCLink.ApplicationServices.DcLink24V.SS_CreateConsumerGroupsFor24vBridges.CreateConsumerGroupsFor24VBridgesInput, Shared.DCLink.ApplicationServices.DcLink24V.SS_CreateConsumerGroupsFor24vBridges.CreateConsumerGroupsFor24VBridgesResult>, Shared.DCLink.ApplicationServices.DcLink24V.SS_CreateConsumerGroupsFor24vBridges.CreateConsumerGroupsFor24VBridges>();
			// The capacitor module pair is registered with both halves as singletons.
			RegisterSingletonType<IServiceJobEx<Shared.DCLink.ApplicationServices.SS_GetCapacitorModule.GetCapacitorModuleInput, Shared.DCLink.ApplicationServices.SS_GetCapacitorModule.GetCapacitorModuleResult>, Shared.DCLink.ApplicationServices.SS_GetCapacitorModule.GetCapacitorModuleServiceJob>();
			RegisterSingletonType<IServiceBase<Shared.DCLink.ApplicationServices.SS_GetCapacitorModule.GetCapacitorModuleInput, Shared.DCLink.ApplicationServices.SS_GetCapacitorModule.GetCapacitorModuleResult>, Shared.DCLink.ApplicationServices.SS_GetCapacitorModule.SS_GetCapacitorModule>();
			// DC link capacitance validation is registered as a pair.
			RegisterSingletonType<IServiceJobEx<Shared.DCLink.ApplicationServices.VS_ValidateDcLinkCapacitance.ValidateDcLinkCapacitanceInput, Shared.DCLink.ApplicationServices.VS_ValidateDcLinkCapacitance.ValidateDcLinkCapacitanceResult>, Shared.DCLink.ApplicationServices.VS_ValidateDcLinkCapacitance.ValidateDcLinkCapacitanceServiceJob>();
			RegisterSingletonType<IServiceBase<Shared.DCLink.ApplicationServices.VS_ValidateDcLinkCapacitance.ValidateDcLinkCapacitanceInput, Shared.DCLink.ApplicationServices.VS_ValidateDcLinkCapacitance.ValidateDcLinkCapacitanceResult>, Shared.DCLink.ApplicationServices.VS_ValidateDcLinkCapacitance.VS_ValidateDcLinkCapacitance>();
			// For DC link assignment, the service base comes before the job here.
			RegisterSingletonType<IServiceBase<Shared.DCLink.ApplicationServices.SS_GetDcLinkAssignment.GetDcLinkAssignmentInput, Shared.DCLink.ApplicationServices.SS_GetDcLinkAssignment.GetDcLinkAssignmentResult>, Shared.DCLink.ApplicationServices.SS_GetDcLinkAssignment.SS_GetDcLinkAssignment>();
			RegisterSingletonType<IServiceJobEx<Shared.DCLink.ApplicationServices.SS_GetDcLinkAssignment.GetDcLinkAssignmentInput, Shared.DCLink.ApplicationServices.SS_GetDcLinkAssignment.GetDcLinkAssignmentResult>, Shared.DCLink.ApplicationServices.SS_GetDcLinkAssignment.GetDcLinkAssignmentServiceJob>();
			// DCLinkDataFactory backs the line module, control unit and DRIVE-CLiQ DC link
			// interfaces.
			RegisterSingletonType<IDCLinkForLineModuleFactory, DCLink.Infrastructure.Factories.DCLinkDataFactory>();
			// Control units and DQ reach DCLinkDataFactory through their own interfaces.
			RegisterSingletonType<IDCLinkForCuDataFactory, DCLink.Infrastructure.Factories.DCLinkDataFactory>();
			RegisterSingletonType<IDcLinkProviderForDQFactory, DCLink.Infrastructure.Factories.DCLinkDataFactory>();
			// The dim spec provider factory, the arrangement input collector and the arrangement
			// item factory follow.
			RegisterSingletonType<DCLink.Infrastructure.Factories.IDimSpecProviderFactory, DCLink.Infrastructure.Factories.DimSpecProviderFactory>();
			RegisterSingletonType<IArrangementInputCollector, DCLink.Infrastructure.Factories.ArrangementInputCollector>();
			RegisterSingletonType<IArrangementItemFactory, ArrangementItemFactory>();
			// The Csm data provider input factory and the Csm data provider follow.
			RegisterSingletonType<DCLink.Infrastructure.Factories.ICsmDataProviderInputFactory, DCLink.Infrastructure.Factories.CsmDataProviderInputFactory>();
			RegisterSingletonType<ICsmDataProvider, CsmDataProvider>();
			// These two 24 V collectors use RegisterType instead of singleton registration.
			RegisterType<DCLink.Infrastructure.Factories.IDcLink24VConsumerGroupDataCollector, DCLink.Infrastructure.Factories.DcLink24VConsumerDataCollector>();
			RegisterType<DCLink.Infrastructure.Factories.ICsm24VConsumerGroupDataCollector, DCLink.Infrastructure.Factories.Csm24VConsumerGroupDataCollector>();
			// The DC link brokers follow, one per DC link validation or calculation, all written
			// in full.
			RegisterSingletonType<Desktop.DCLink.Infrastructure.Broker.CalculatePowerDataBroker.ICalculatePowerDataBroker, Desktop.DCLink.Infrastructure.Broker.CalculatePowerDataBroker.CalculatePowerDataBroker>();
			RegisterSingletonType<Desktop.DCLink.Infrastructure.Broker.ValidateDCLinkBroker.IValidateDcLinkAssignmentBroker, Desktop.DCLink.Infrastructure.Broker.ValidateDCLinkBroker.ValidateDcLinkAssignmentBroker>();
			RegisterSingletonType<Desktop.DCLink.Infrastructure.Broker.ValidateDcLinkArrangementBroker.IValidateDcLinkArrangementBroker, Desktop.DCLink.Infrastructure.Broker.ValidateDcLinkArrangementBroker.ValidateDcLinkArrangementBroker>();
			RegisterSingletonType<Desktop.DCLink.Infrastructure.Broker.ValidateDcLink24VGroups.IValidateDcLink24VGroupsBroker, Desktop.DCLink.Infrastructure.Broker.ValidateDcLink24VGroups.ValidateDcLink24VGroupsBroker>();
			RegisterSingletonType<Desktop.DCLink.Infrastructure.Broker.ValidateDcLinkPowerSuitabilityBroker.IValidateDcLinkPowerSuitabilityBroker, Desktop.DCLink.Infrastructure.Broker.ValidateDcLinkPowerSuitabilityBroker.ValidateDcLinkPowerSuitabilityBroker>();
			RegisterSingletonType<Desktop.DCLink.Infrastructure.Broker.ValidateDcLinkBrakingResistorBroker.IValidateDcLinkBrakingResistorBroker, Desktop.DCLink.Infrastructure.Broker.ValidateDcLinkBrakingResistorBroker.ValidateDcLinkBrakingResistorBroker>();
			RegisterSingletonType<Desktop.DCLink.Infrastructure.Broker.CalculateTotalCapacitanceBroker.ICalculateTotalCapacitanceBroker, Desktop.DCLink.Infrastructure.Broker.CalculateTotalCapacitanceBroker.CalculateTotalCapacitanceBroker>();
			RegisterSingletonType<Desktop.DCLink.Infrastructure.Broker.ValidateDcLinkCapacitanceBroker.IValidateDcLinkCapacitanceBroker, Desktop.DCLink.Infrastructure.Broker.ValidateDcLinkCapacitanceBroker.ValidateDcLinkCapacitanceBroker>();
			// The arrangement adapter comes from the DC link plug-in types.
			RegisterSingletonType<IDcLinkArrangementAdapter, DCLink.PlugIn.Types.DcLinkArrangementAdapter>();
			// The Csm temporary id provider and the capacitance validator follow.
			RegisterSingletonType<ICsmTemporaryIdProvider, CsmTemporaryIdProvider>();
			RegisterSingletonType<IDcLinkCapacitanceValidator, DcLinkCapacitanceValidator>();
			// Control electronics validations and assignment services, each as a service base plus
			// job pair.
			RegisterSingletonType<Shared.Common.ApplicationServices.Commons.IServiceBase<Shared.CE.ApplicationServices.VS_ControlElectronicsValidation.ControlElectronicsValidationInput, Shared.CE.ApplicationServices.VS_ControlElectronicsValidation.ControlElectronicsValidationResult>, Shared.CE.ApplicationServices.VS_ControlElectronicsValidation.VS_ControlElectronicsValidation>();
			// This is the job half of the CE validation pair.
			RegisterSingletonType<IServiceJobEx<ControlElectronicsValidationInput, ControlElectronicsValidationResult>, ControlElectronicsValidationServiceJob>();
			// Cross control unit validation is registered as a pair.
			RegisterSingletonType<Shared.Common.ApplicationServices.Commons.IServiceBase<Shared.CE.ApplicationServices.VS_CrossControlUnitValidation.CrossControlUnitValidationInput, Shared.CE.ApplicationServices.VS_CrossControlUnitValidation.CrossControlUnitValidationResult>, Shared.CE.ApplicationServices.VS_CrossControlUnitValidation.VS_CrossControlUnitValidation>();
			RegisterSingletonType<IServiceJobEx<CrossControlUnitValidationInput, CrossControlUnitValidationResult>, CrossControlUnitValidationServiceJob>();
			// Control unit validation is registered as a pair.
			RegisterSingletonType<Shared.Common.ApplicationServices.Commons.IServiceBase<Shared.CE.ApplicationServices.VS_ControlUnitValidation.ControlUnitValidationInput, Shared.CE.ApplicationServices.VS_ControlUnitValidation.ControlUnitValidationResult>, Shared.CE.ApplicationServices.VS_ControlUnitValidation.VS_ControlUnitValidation>();
			RegisterSingletonType<IServiceJobEx<ControlUnitValidationInput, ControlUnitValidationResult>, ControlUnitValidationServiceJob>();
			// Axis control mode, frequency limit and safety licence validations are each
			// registered as a service base plus job.
			RegisterSingletonType<IServiceBase<ValidateAxisControlModeInput, ValidateAxisControlModeResult>, VS_AxisControlModeValidation>();
			RegisterSingletonType<IServiceJobEx<ValidateAxisControlModeInput, ValidateAxisControlModeResult>, AxisControlModeValidationServiceJob>();
			RegisterSingletonType<IServiceBase<AxisFrequencyLimitValidationInput, AxisFrequencyLimitValidationResult>, VS_AxisFrequencyLimitValidation>();
			RegisterSingletonType<IServiceJobEx<AxisFrequencyLimitValidationInput, AxisFrequencyLimitValidationResult>, AxisFrequencyLimitValidationServiceJob>();
			RegisterSingletonType<IServiceBase<SafetyLicenceValidationInput, SafetyLicenceValidationResult>, VS_SafetyLicenceValidation>();
			RegisterSingletonType<IServiceJobEx<SafetyLicenceValidationInput, SafetyLicenceValidationResult>, SafetyLicenceValidationServiceJob>();
			// Control unit inputs and outputs are registered as a pair.
			RegisterSingletonType<IServiceBase<GetControlUnitInAndOutputsInput, GetControlUnitInAndOutputsResult>, SS_GetControlUnitInAndOutputs>();
			RegisterSingletonType<IServiceJobEx<GetControlUnitInAndOutputsInput, GetControlUnitInAndOutputsResult>, GetControlUnitInAndOutputsServiceJob>();
			// Assignment and reassignment targets are each registered as a pair.
			RegisterSingletonType<IServiceBase<AssignmentInput, AssignmentResult>, SS_Assignment>();
			RegisterSingletonType<IServiceJobEx<AssignmentInput, AssignmentResult>, AssignmentServiceJob>();
			RegisterSingletonType<IServiceBase<GetReassignmentTargetsInput, GetReassignmentTargetsResult>, SS_GetReassignmentTargets>();
			RegisterSingletonType<IServiceJobEx<GetReassignmentTargetsInput, GetReassignmentTargetsResult>, GetReassignmentTargetsServiceJob>();
			// The function module container factory is bound here.
			RegisterSingletonType<IFunctionModuleContainerFactory, FunctionModuleContainerFactory>();
			// The suitability detail factory comes from the shared UI backend.
			RegisterSingletonType<Shared.Common.UI.Backend.Suitability.ISuitabilityDetailFactory, Shared.Common.UI.Backend.Suitability.SuitabilityDetailFactory>();
			// The assignment data collector comes from the CE control unit controllers.
			RegisterSingletonType<IAssignmentDataCollector, Desktop.CE.UI.Backend.ControlUnitControllers.Assignment.AssignmentDataCollector>();
			// ControlElectronicsDataFactory serves the axis, line module and DQ terminal module
			// interfaces.
			RegisterSingletonType<ICuDataForAxisFactory, CE.Infrastructure.Factories.ControlElectronicsDataFactory>();
			RegisterSingletonType<ICuDataForLineModuleFactory, CE.Infrastructure.Factories.ControlElectronicsDataFactory>();
			RegisterSingletonType<ITerminalModuleProviderForDQFactory, CE.Infrastructure.Factories.ControlElectronicsDataFactory>();
			// The control unit config factory and the control unit topology availability provider
			// factory follow.
			RegisterSingletonType<IControlUnitConfigFactory, ControlUnitConfigFactory>();
			RegisterSingletonType<ICuTopologyAvailabilityProviderFactory, CE.Infrastructure.Factories.ControlUnitTopologyAvailabilityProviderFactory>();
			// The CE 24 V data factory is bound through ICe24VDataFactory.
			RegisterSingletonType<ICe24VDataFactory, Ce24VDataFactory>();
			// CuDataFactory serves the validation, reassignment and utilization data interfaces.
			RegisterSingletonType<ICuValidationDataFactory, CuDataFactory>();
			RegisterSingletonType<ICuReassignmentDataFactory, CuDataFactory>();
			RegisterSingletonType<IUtilizationDataFactory, CuDataFactory>();
			// The control unit assignment helper comes from the CE plug-in types.
			RegisterSingletonType<IControlUnitAssignmentHelper, Desktop.CE.PlugIn.Types.ControlUnitAssignmentHelper>();
			// The CPU data provider is bound through ICPUDataProvider.
			RegisterSingletonType<ICPUDataProvider, CPUDataProvider>();
			// Consumer group consumption uses RegisterType for both the service and its job.
			RegisterType<IServiceBase<ConsumerGroupConsumptionsInput, ConsumerGroupConsumptionsResult>, SS_ConsumerGroupConsumptions>();
			RegisterType<IServiceJobEx<ConsumerGroupConsumptionsInput, ConsumerGroupConsumptionsResult>, ConsumerGroupConsumptionsServiceJob>();
			// The terminal module provider is a singleton, right after two RegisterType lines.
			RegisterSingletonType<ITerminalModuleProvider, TerminalModuleProvider>();
			// The DRIVE-CLiQ UI controllers use RegisterType, unlike the singleton hub property
			// provider and selection manager between them.
			RegisterType<Desktop.DQ.UI.Backend.Interfaces.IDriveCliqController, DriveCliqController>();
			RegisterType<Desktop.DQ.UI.Backend.Interfaces.ITopologyController, TopologyController>();
			RegisterType<Desktop.DQ.UI.Backend.Interfaces.IHubsController, HubsController>();
			// The hub property provider is a singleton placed among the controllers.
			RegisterSingletonType<Shared.DQ.DomainServices.Interfaces.IHubPropertyProvider, HubPropertyProvider>();
			RegisterType<Desktop.DQ.UI.Backend.Interfaces.IAdditionalArticlesController, AdditionalArticlesController>();
			RegisterType<Desktop.DQ.UI.Backend.Interfaces.ISuitabilityDetailsController, SuitabilityDetailsController>();
			// The selection manager is also a singleton.
			RegisterSingletonType<IDriveCliqSelectionManager, DriveCliqSelectionManager>();
			// The controller strategy factories follow for DQ providers, topology, generation,
			// recommended cables and cable by config.
			RegisterSingletonType<IGetDQProvidersControllerStrategyFactory, Desktop.DQ.UI.Backend.ControllerContext.Factories.GetDQProvidersControllerStrategyFactory>();
			RegisterSingletonType<IGetDQTopologyControllerStrategyFactory, Desktop.DQ.UI.Backend.ControllerContext.Factories.GetDQTopologyControllerStrategyFactory>();
			RegisterSingletonType<IGenerateDQTopologyControllerStrategyFactory, Desktop.DQ.UI.Backend.ControllerContext.Factories.GenerateDQTopologyControllerStrategyFactory>();
			RegisterSingletonType<IGetRecommendedDQCablesControllerStrategyFactory, Desktop.DQ.UI.Backend.ControllerContext.Factories.GetRecommendedDQCablesControllerStrategyFactory>();
			RegisterSingletonType<IGetDQCableByConfigControllerStrategyFactory, Desktop.DQ.UI.Backend.ControllerContext.Factories.GetDQCableByConfigControllerStrategyFactory>();
			// The domain factories for endpoint arranging, topology generation, hub creation and
			// endpoint filtering all come from Shared.DQ domain services.
			RegisterSingletonType<IEndpointArrangerFactory, Shared.DQ.DomainServices.EndpointArrangement.EndpointArrangerFactory>();
			RegisterSingletonType<ITopologyGeneratorFactory, Shared.DQ.DomainServices.TopologyGeneration.TopologyGeneratorFactory>();
			RegisterSingletonType<IHubCreatorFactory, Shared.DQ.DomainServices.TopologyGeneration.HubCreatorFactory>();
			RegisterSingletonType<IEndpointFilterFactory, Shared.DQ.DomainServices.EndpointFilter.EndpointFilterFactory>();
			// These property-container and CPU validation factories use RegisterType.
			RegisterType<IExtendedAxisPropertyContainerFactory, ExtendedAxisPropertyContainerFactory>();
			// Line module property containers use RegisterType.
			RegisterType<IExtendedLineModulePropertyContainerFactory, ExtendedLineModulePropertyContainerFactory>();
			// CPU validation data uses RegisterType.
			RegisterType<ICpuValidationDataFactory, CpuValidationDataFactory>();
			// Validation and calculation brokers in the desktop layer, one per domain validation.
			RegisterSingletonType<IValidateMotorBroker, Desktop.Motor.Infrastructure.Broker.ValidateMotor.ValidateMotorBroker>();
			// The linear motor validation broker is kept apart from the general motor one above.
			RegisterSingletonType<IValidateLinearMotorBroker, Desktop.Motor.Infrastructure.Broker.ValidateLinearMotor.ValidateLinearMotorBroker>();
			RegisterSingletonType<IValidateAlienMotorBroker, Desktop.Motor.Infrastructure.Broker.ValidateAlienMotor.ValidateAlienMotorBroker>();
			RegisterSingletonType<IValidateGearedMotorBroker, Desktop.Motor.Infrastructure.Broker.ValidateGearedMotor.ValidateGearedMotorBroker>();
			RegisterSingletonType<IValidateAdapterGearedMotorBroker, Desktop.Motor.Infrastructure.Broker.ValidateAdapterGearedMotor.ValidateAdapterGearedMotorBroker>();
			// The drive system validation broker is bound here.
			RegisterSingletonType<IValidateDriveSystemBroker, Desktop.Motor.Infrastructure.Broker.ValidateDriveSystem.ValidateDriveSystemBroker>();
            RegisterSingletonType<IValidateFreqConvBroker, Desktop.Converter.Infrastructure.Broker.FrequencyConverter.ValidateFreqConv.ValidateFreqConvBroker>();
			// The brokers for motor and frequency converter combinations, config combinations and
			// motor-gearbox come from the axis infrastructure.
			RegisterSingletonType<IValidateMotorFreqConvCombinationBroker, Desktop.Axis.Infrastructure.Broker.ValidateMotorFreqConvCombination.ValidateMotorFreqConvCombinationBroker>();
			RegisterSingletonType<IValidateMotorFreqConvConfigCombinationBroker, Desktop.Axis.Infrastructure.Broker.ValidateMotorFreqConvConfigCombination.ValidateMotorFreqConvConfigCombinationBroker>();
			RegisterSingletonType<IValidateMotorGearboxBroker, Desktop.Axis.Infrastructure.Broker.ValidateMotorGearboxBroker.ValidateMotorGearboxBroker>();
			// The cable connections validation broker is bound here.
			RegisterSingletonType<IValidateCableConnectionsBroker, Desktop.Cable.Infrastructure.Broker.ValidateCableConnectionsBroker>();
			// The load brokers follow: mechanical system, motion profile, load cycle data, brake,
			// load characteristic and radial force.
			RegisterSingletonType<IValidateMechanicalSystemBroker, Desktop.Load.Infrastructure.Broker.MechanicalSystems.ValidateMechanicalSystem.ValidateMechanicalSystemBroker>();
			RegisterSingletonType<IValidateMotionProfileBroker, Desktop.Load.Infrastructure.Broker.MechanicalSystems.ValidateMotionProfile.ValidateMotionProfileBroker>();
			RegisterSingletonType<ICreateLoadCycleDataBroker, Desktop.Load.Infrastructure.Broker.Common.CreateLoadCycleDataBroker.CreateLoadCycleDataBroker>();
			RegisterSingletonType<IValidateBrakeBroker, Desktop.Load.Infrastructure.Broker.MechanicalSystems.ValidateBrake.ValidateBrakeBroker>();
			RegisterSingletonType<IValidateLoadCharacteristicBroker, Desktop.Load.Infrastructure.Broker.MechanicalSystems.ValidateLoadCharacteristicBroker.ValidateLoadCharacteristicBroker>();
			RegisterSingletonType<ICalculateRadialForceBroker, Desktop.Load.Infrastructure.Broker.MechanicalSystems.CalculateRadialForceBroker.CalculateRadialForceBroker>();
			// IValidateConverterBroker is implemented by the motor module validation broker.
			RegisterSingletonType<IValidateConverterBroker, Desktop.Converter.Infrastructure.Broker.MotorModule.ValidateMotorModule.ValidateMotorModuleBroker>();
			// The line module validation broker and the axis validation broker follow.
			RegisterSingletonType<IValidateLineModuleBroker, Desktop.Converter.Infrastructure.Broker.LineModule.ValidateLineModule.ValidateLineModuleBroker>();
			RegisterSingletonType<IAxisValidationBroker, Desktop.Converter.Infrastructure.Broker.LineModule.AxisValidation.AxisValidationBroker>();
			// The CE brokers follow for control unit, cross control unit, control mode, frequency
			// limit and safety licence.
			RegisterSingletonType<IValidateControlUnitBroker, Desktop.CE.Infrastructure.Broker.ValidationBroker.ValidateControlUnitBroker>();
			RegisterSingletonType<IValidateCrossControlUnitBroker, Desktop.CE.Infrastructure.Broker.CrossControlUnitValidation.ValidateCrossControlUnitBroker>();
			RegisterSingletonType<IValidateAxisControlModeBroker, Desktop.CE.Infrastructure.Broker.AxisControlModeValidation.ValidateAxisControlModeBroker>();
			RegisterSingletonType<IAxisFrequencyLimitValidationBroker, Desktop.CE.Infrastructure.Broker.AxisFrequencyLimitValidation.AxisFrequencyLimitValidationBroker>();
			RegisterSingletonType<IValidateSafetyLicenceBroker, Desktop.CE.Infrastructure.Broker.SafetyLicenceValidation.ValidateSafetyLicenceBroker>();
			// The axis voltage broker is bound here.
			RegisterSingletonType<ICalculateAxisVoltageBroker, Desktop.Axis.Infrastructure.Broker.CalculateAxisVoltageBroker.CalculateAxisVoltageBroker>();
			// The DQ topology validation broker is bound here.
			RegisterSingletonType<IValidateDriveCliqTopologyBroker, Desktop.DQ.Infrastructure.Broker.DriveCliqTopologyValidation.ValidateDriveCliqTopologyBroker>();
			// The CE validation broker is bound here.
			RegisterSingletonType<IValidateControlElectronicsBroker, Desktop.CE.Infrastructure.Broker.ControlElectronicsValidation.ValidateControlElectronicsBroker>();
			// The group drive and control modes brokers close the broker group.
			RegisterSingletonType<IValidateGroupDriveBroker, Desktop.Axis.Infrastructure.Broker.ValidateGroupDriveBroker.ValidateGroupDriveBroker>();
			RegisterSingletonType<IValidateControlModesBroker, Desktop.Axis.Infrastructure.Broker.ValidateControlModesBroker.ValidateControlModesBroker>();
			// Change set observers, one per product area, all singletons.
			RegisterSingletonType<ICommonChangeSetObserver, Desktop.Common.PlugIn.Types.Observer.CommonChangeSetObserver>();
			// The product change-set observer comes from Desktop common plug-in types.
			RegisterSingletonType<IProductChangeSetObserver, Desktop.Common.PlugIn.Types.Observer.ProductChangeSetObserver>();
			// The motor and alien motor observers come from the motor plug-in types.
			RegisterSingletonType<IMotorChangeSetObserver, Motor.PlugIn.Types.Observer.MotorChangeSetObserver>();
			RegisterSingletonType<IAlienMotorChangeSetObserver, Motor.PlugIn.Types.Observer.AlienMotorChangeSetObserver>();
			// The axis and project observers follow.
			RegisterSingletonType<IAxisChangeSetObserver, Axis.PlugIn.Types.Observer.AxisChangeSetObserver>();
			RegisterSingletonType<IProjectChangeSetObserver, Project.PlugIn.Types.ProjectChangeSetObserver>();
			// The DriveCliq and cable observers follow.
			RegisterSingletonType<IDriveCliqChangeSetObserver, DQ.PlugIn.Types.DriveCliqChangeSetObserver>();
			RegisterSingletonType<ICableChangeSetObserver, Cable.PlugIn.Types.CableChangeSetObserver>();
			// The converter observers for line modules, motor modules and frequency converters are
			// written relative to Desktop.
			RegisterSingletonType<Converter.Infrastructure.Adapter.Interfaces.ILineModuleChangeSetObserver, Converter.PlugIn.Types.LineModule.LineModuleChangeSetObserver>();
			RegisterSingletonType<Converter.Infrastructure.Adapter.Interfaces.IMotorModuleChangeSetObserver, Converter.PlugIn.Types.MotorModule.MotorModuleChangeSetObserver>();
			RegisterSingletonType<Converter.Infrastructure.Adapter.Interfaces.IFrequencyConverterChangeSetObserver, Converter.PlugIn.Types.FrequencyConverter.FrequencyConverterChangeSetObserver>();
			// The DC link and braking module observers follow.
			RegisterSingletonType<DCLink.Infrastructure.Adapter.IDcLinkChangeSetObserver, DCLink.PlugIn.Types.Observer.DcLinkChangeSetObserver>();
			RegisterSingletonType<DCLink.Infrastructure.Adapter.IBrakingModuleChangeSetObserver, DCLink.PlugIn.Types.Observer.BrakingModuleChangeSetObserver>();
			// The CE group and control unit observers follow.
			RegisterSingletonType<IControlElectronicsGroupChangeSetObserver, CE.PlugIn.Types.ControlElectronics.ControlElectronicsGroupChangeSetObserver>();
			RegisterSingletonType<IControlUnitChangeSetObserver, CE.PlugIn.Types.ControlUnit.ControlUnitChangeSetObserver>();
			// The control electronics observer comes from the Project plug-in types, not from CE.
			RegisterSingletonType<IControlElectronicsChangeSetObserver, Project.PlugIn.Types.ControlElectronicsChangeSetObserver>();
			// The CE 24 V observer is bound here.
			RegisterSingletonType<IControlElectronics24VChangeSetObserver, CE.PlugIn.Types.ControlElectronics24V.ControlElectronics24VChangeSetObserver>();
			// The load observers follow: load distribution, load, load group, load cycle,
			// mechanical system and motion profile.
			RegisterSingletonType<Load.Infrastructure.Adapter.Interfaces.ILoadDistributionChangeSetObserver, Load.PlugIn.Types.LoadDistributionChangeSetObserver>();
			RegisterSingletonType<Load.Infrastructure.Adapter.Interfaces.ILoadChangeSetObserver, Load.PlugIn.Types.LoadChangeSetObserver>();
			RegisterSingletonType<Load.Infrastructure.Adapter.Interfaces.ILoadGroupChangeSetObserver, Load.PlugIn.Types.LoadGroupChangeSetObserver>();
			RegisterSingletonType<Load.Infrastructure.Adapter.Interfaces.ILoadCycleChangeSetObserver, Load.PlugIn.Types.LoadCycleChangeSetObserver>();
			RegisterSingletonType<Load.Infrastructure.Adapter.Interfaces.IMechanicalSystemChangeSetObserver, Load.PlugIn.Types.MechanicalSystemChangeSetObserver>();
			RegisterSingletonType<Load.Infrastructure.Adapter.Interfaces.IMotionProfileChangeSetObserver, Load.PlugIn.Types.MotionProfileChangeSetObserver>();
			// The Cpd observer is written in full, in the Desktop.Plugin namespace.
			RegisterSingletonType<Desktop.Plugin.Cpd.ICpdChangeSetObserver, Desktop.Plugin.Cpd.CpdChangeSetObserver>();
			// The ramp-up observer comes from the axis plug-in types.
			RegisterSingletonType<IRampUpChangeSetObserver, Axis.PlugIn.Types.RampUp.RampUpChangeSetObserver>();
			// The multi-axis observer closes the list.
			RegisterSingletonType<IMultiAxisChangeSetObserver, Multiaxis.Plugin.Types.Observer.MultiAxisChangeSetObserver>();

			// The observer and its usage checks are scoped like the project, so each scope
			// observes its own project.
			_netContainer.AddScoped<IObserverUsageChecks, ObserverUsageChecks>();
			// ISizerObserver is bound to the class directly. The IChangeObserver line below reuses
			// this per-scope object instead of creating another.
			_netContainer.AddScoped<ISizerObserver, Desktop.Common.PlugIn.Types.Observer.SizerObserver>();
			// IChangeObserver resolves through ISizerObserver in the same scope, so both names
			// return one observer per scope.
			_netContainer.AddScoped<IChangeObserver>(x => x.GetRequiredService<ISizerObserver>());
			// Motor curve data and derater factories used by motor calculations.
			RegisterSingletonType<IMotorCurveDataProvider, MotorCurveDataProvider>();
			// Standard, linear and thermal curve data each have their own class.
			RegisterSingletonType<IStandardMotorCurveData, StandardMotorCurveData>();
			RegisterSingletonType<ILinearMotorCurveData, LinearMotorCurveData>();
			RegisterSingletonType<IThermalMotorCurveData, ThermalMotorCurveData>();
			// The derater factory provider is followed by the standard, linear and thermal-model
			// derater factories.
			RegisterSingletonType<IDeraterFactoryProvider, DeraterFactoryProvider>();
			RegisterSingletonType<IStandardDeraterFactory, StandardDeraterFactory>();
			RegisterSingletonType<ILinearDeraterFactory, LinearDeraterFactory>();
			// The catalog data row builder is bound here.
			RegisterSingletonType<ICatalogDataRowBuilder, CatalogDataRowBuilder>();
			RegisterSingletonType<IThermalModelDeraterFactory, ThermalModelDeraterFactory>();
			// The rated point provider is bound here.
			RegisterSingletonType<IRatedPointProvider, RatedPointProvider>();
			// DimensioningSpecificationChecks serves both the motor and the gearbox dimensioning
			// interface.
			RegisterSingletonType<IMotorDimSpecChecks, DimensioningSpecificationChecks>();
			// Linear motors use LinearDimSpecChecks, not DimensioningSpecificationChecks.
			RegisterSingletonType<ILinearMotorDimSpecChecks, LinearDimSpecChecks>();
			RegisterSingletonType<IGearboxDimSpecChecks, DimensioningSpecificationChecks>();
			// The motor dim spec check functions are bound here.
			RegisterSingletonType<IMotorDimSpecCheckFunctions, MotorDimSpecCheckFunctions>();
			// DimSpecChecker4FindSuitables likewise backs both the motor and the gearbox
			// find-suitable checks.
			RegisterSingletonType<IMotorDimSpecChecks4FindSuitable, DimSpecChecker4FindSuitables>();
			RegisterSingletonType<IGearboxDimSpecChecks4FindSuitable, DimSpecChecker4FindSuitables>();
			// Systemic data at the gearbox has its own provider.
			RegisterSingletonType<ISystemicDataAtGearboxProvider, SystemicDataAtGearboxProvider>();
			// The connection helper comes from the alien motor domain services.
			RegisterSingletonType<IConnectionHelper, ConnectionHelper>();
			// Registered with RegisterType instead of as a singleton.
			RegisterType<ILoad4DimensioningNotificationHandlerFactory, Load4DimensioningNotificationHandlerFactory>();
			// All loads at a stage have their own factory.
			RegisterSingletonType<IAllLoadsAtStageFactory, AllLoadsAtStageFactory>();
			// The load data providers for linear motors follow: simple selection and general.
			RegisterSingletonType<ISimpleSelectionLoadDataProviderForLinearMotorsFactory, SimpleSelectionLoadDataProviderForLinearMotorsFactory>();
			RegisterSingletonType<Shared.Motor.Infrastructure.Interfaces.Factories.ILoadDataProviderForLinearMotorsFactory, LoadDataProviderForLinearMotorsFactory>();
			// The load data providers for rotary motors follow: simple selection, mechanical
			// system and general.
			RegisterSingletonType<ISimpleSelectionLoadDataProviderForRotaryMotorsFactory, SimpleSelectionLoadDataProviderForRotaryMotorsFactory>();
			RegisterSingletonType<IMechanicalSystemLoadDataProviderForRotaryMotorsFactory, MechanicalSystemLoadDataProviderForRotaryMotorsFactory>();
			RegisterSingletonType<Shared.Motor.Infrastructure.Interfaces.Factories.ILoadDataProviderForRotaryMotorsFactory, LoadDataProviderForRotaryMotorsFactory>();
			// The load cycle for dimensioning controller strategy factory is bound here.
			RegisterSingletonType<ICreateLoadCycle4DimensioningControllerStrategyFactory, CreateLoadCycle4DimensioningControllerStrategyFactory>();
			// Load cycle calculation is registered as a pair.
			RegisterSingletonType<IServiceJobEx<CalculateLoadCycleServiceInput, CalculateLoadCycleServiceResult>, CalculateLoadCycleServiceJob>();
			RegisterSingletonType<IServiceBase<CalculateLoadCycleServiceInput, CalculateLoadCycleServiceResult>, SS_CalculateLoadCycle>();
			// The print template and data collector selectors pick between the motor and the drive
			// system variants.
			RegisterSingletonType<IPrintTemplateSelectorForNewDataCollector, UseMotorOrDriveSystemTemplateForNewDataCollector>();
			RegisterSingletonType<IPrintDataCollectorSelectorForNewDataCollector, UseMotorOrDriveSystemDataCollectorForNewDataCollector>();
			// Load data on motor output details is bound through its ISS_ interface.
			RegisterSingletonType<ISS_GetLoadDataOnMotorOutputDetails, SS_GetLoadDataOnMotorOutputDetails>();
			// Unit conversion and unit group info come from the unit handling library. Unit
			// globalization comes from the desktop side.
			RegisterSingletonType<IUnitConverter, Siemens.Sizer.UnitHandling.UnitConverter>();
			// Unit group info comes from the unit handling library.
			RegisterSingletonType<IUnitGroupInfo, Siemens.Sizer.UnitHandling.UnitGroupInfo>();
			// Unit globalization comes from Desktop common globalization.
			RegisterSingletonType<IUnitGlobalization, Desktop.Common.Infrastructure.Globalization.UnitGlobalization>();
			// The curve and image creators for printing use RegisterType instead of singletons.
			RegisterType<ICurveCreator, Desktop.DCLink.UI.Printing.DcLinkCurveCreator>();
            // Load cycle curves use the NewGen creator.
            RegisterType<ILoadCycleCurveCreator, LoadCycleCurveCreatorNewGen>();
            // Motor curves use the speed curve creator.
            RegisterType<IMotorCurveCreator, Desktop.Motor.UI.Printing.MotorSpeedCurveCreator>();
			// Motion profile curves also use a NewGen creator.
			RegisterType<IMotionProfileCurveCreator, Load.UI.Frontend.MotionProfile.MotionProfileCurveCreatorNewGen>();

			// The DQ topology image creator and connections table creator come from DQ printing.
			RegisterType<Desktop.DQ.Infrastructure.Factories.Interfaces.IDqTopologyImageCreator, Desktop.DQ.UI.Printing.DqTopologyImageCreator>();
			RegisterType<Desktop.DQ.Infrastructure.Factories.Interfaces.IDqConnectionsTableCreator, Desktop.DQ.UI.Printing.DqConnectionsTableCreator>();

			// Data source factories for the printed report, one per section.
			RegisterSingletonType<IAxisDataSourceFactory, AxisDataSourceFactory>();
			// The converter, frequency converter and DC link data sources follow.
			RegisterSingletonType<IConverterDataSourceFactory, Converter.Infrastructure.PrintingNewGen.ConverterDataSourceFactory>();
			RegisterSingletonType<IFreqConvDataSourceFactory, Converter.Infrastructure.PrintingNewGen.FreqConvDataSourceFactory>();
			RegisterSingletonType<IDcLinkDataSourceFactory, Desktop.DCLink.UI.PrintingNewGen.DcLinkDataSourceFactory>();
			// The load data sources follow: mechanical systems, spindle and motion profile.
			RegisterSingletonType<IMechanicalSystemsDataSourceFactory, Desktop.Load.UI.PrintingNewGen.MechanicalSystemsDataSourceFactory>();
			RegisterSingletonType<ISpindleDataSourceFactory, Desktop.Load.UI.PrintingNewGen.SpindleDataSourceFactory>();
			RegisterSingletonType<IMotionProfileDataSourceFactory, Desktop.Load.UI.PrintingNewGen.MotionProfileDataSourceFactory>();
			// The motor data source is bound here.
			RegisterSingletonType<IMotorDataSourceFactory, Desktop.Motor.UI.PrintingNewGen.MotorDataSourceFactory>();
			// The overview and common overview data sources follow.
			RegisterSingletonType<IOverviewDataSourceFactory, OverviewDataSourceFactory>();
			RegisterSingletonType<ICommonOverviewDataSourceFactory, CommonOverviewDataSourceFactory>();
			// The line module, CE, load cycle, motor module, control unit and DriveCliq data
			// sources follow.
			RegisterSingletonType<ILineModuleDataSourceFactory, Converter.Infrastructure.PrintingNewGen.LineModuleDataSourceFactory>();
			RegisterSingletonType<IControlElectronicsDataSourceFactory, CE.Infrastructure.Printing.ControlElectronicsDataSourceFactory>();
			RegisterSingletonType<ILoadCycleDataSourceFactory, Desktop.Load.UI.PrintingNewGen.LoadCycleDataSourceFactory>();
			RegisterSingletonType<IMotorModuleDataSourceFactory, Converter.Infrastructure.PrintingNewGen.MotorModuleDataSourceFactory>();
			RegisterSingletonType<IControlUnitDataSourceFactory, CE.Infrastructure.Printing.ControlUnitDataSourceFactory>();
			RegisterSingletonType<IDriveCliqDataSourceFactory, DQ.Infrastructure.Printing.DriveCliqDataSourceFactory>();
			// The helpers for converter, line module and motion profile data sources follow.
			RegisterSingletonType<IConverterDataSourceHelper, Converter.Infrastructure.PrintingNewGen.ConverterDataSourceHelper>();
			RegisterSingletonType<ILineModuleDataSourceHelper, Converter.Infrastructure.PrintingNewGen.LineModuleDataSourceHelper>();
			RegisterSingletonType<IMotionProfileDataSourceHelperFactory, Load.UI.PrintingNewGen.MotionProfileDataSourceHelperFactory>();
			// NonGearedInfoExtractor is registered for three different source types through the
			// generic interface. Geared and adapter-geared extractors follow the same pattern.
			RegisterSingletonType<INonGearedInfoExtractor<Shared.Motor.ApplicationServices.SS_GetMotorDataForOrderList.GetMotorDataForOrderListResult>, NonGearedInfoExtractor>();
			RegisterSingletonType<INonGearedInfoExtractor<Shared.Motor.DomainModel.MotorBaseTypeData>, NonGearedInfoExtractor>();
			RegisterSingletonType<INonGearedInfoExtractor<Shared.Motor.ApplicationServices.SS_FindAdapterGearedMotorByOrderNumber.MotorInfo>, NonGearedInfoExtractor>();
			RegisterSingletonType<IGearedInfoExtractor<Shared.Motor.ApplicationServices.SS_GetGearedMotorDataForOrderList.GetGearedMotorDataForOrderListResult>, GearedInfoExtractor>();
			RegisterSingletonType<IGearedInfoExtractor<Shared.Motor.DomainModel.GearedMotor.GearedMotorOrDriveSystemData>, GearedInfoExtractor>();
			// Linear motors have their own non-generic extractor.
			RegisterSingletonType<ILinearMotorInfoExtractor, LinearMotorInfoExtractor>();
			RegisterSingletonType<IAdapterGearedInfoExtractor<Shared.Motor.ApplicationServices.SS_GetAdapterGearedMotorDataForOrderList.GetAdapterGearedMotorDataForOrderListResult>, AdapterGearedInfoExtractor>();
			RegisterSingletonType<IAdapterGearedInfoExtractor<Shared.Motor.ApplicationServices.SS_FindAdapterGearedMotorByOrderNumber.GearboxAndAdapterInfo>, AdapterGearedInfoExtractor>();
			// The additional product info extractor is bound here.
			RegisterSingletonType<IAdditionalProductInfoExtractor, AdditionalProductInfoExtractor>();
			// The article descriptions for non-geared, linear and geared motors follow.
			RegisterSingletonType<INonGearedArticleDescription, NonGearedArticleDescription>();
			RegisterSingletonType<ILinearMotorArticleDescription, LinearMotorArticleDescription>();
			RegisterSingletonType<IGearedArticleDescription, GearedArticleDescription>();
			// The general IArticleDescription is bound to the non-geared description.
			RegisterSingletonType<IArticleDescription, NonGearedArticleDescription>();
			// The adapter and gearbox, additional, and additional linear descriptions follow.
			RegisterSingletonType<IAdapterAndGearBoxArticleDescription, AdapterAndGearBoxArticleDescription>();
			RegisterSingletonType<IAdditionalProductDescription, AdditionalProductDescription>();
			RegisterSingletonType<IAdditionalLinearProductDescription, AdditionalLinearProductDescription>();
			// MotorOrderListHelper provides the article description text builder.
			RegisterSingletonType<IArticleDescriptionTextBuilder, MotorOrderListHelper>();
			// The power cable default info provider factory is written with its Desktop.Cable
			// interface namespace.
			RegisterSingletonType<Desktop.Cable.Infrastructure.Adapter.Interfaces.IPowerCableDefaultInfoProviderFactory, PowerCableDefaultInfoProviderFactory>();
			// Power cable info and selected power cable info each have their own factory.
			RegisterSingletonType<IPowerCableInfoProviderFactory, Cable.Infrastructure.Factories.PowerCableInfoProviderFactory>();
			RegisterSingletonType<ISelectedPowerCableInfoProviderFactory, Cable.Infrastructure.Factories.SelectedPowerCableInfoProviderFactory>();
			// The auxiliary interfaces factory is bound here.
			RegisterSingletonType<IAuxiliaryInterfacesFactory, AuxiliaryInterfacesFactory>();
			// Both DRIVE-CLiQ connection providers for cables are bound to stub classes.
			RegisterSingletonType<IDqConnectionCommandProviderFactory, DqConnectionCommandProviderFactoryStub>();
			RegisterSingletonType<IDqConnectionInfoProviderFactory, DqConnectionInfoProviderFactoryStub>();
			// The cable connection controller factories follow for general, axis and project.
			RegisterSingletonType<ICableConnectionControllerFactory, CableConnectionControllerFactory>();
			RegisterSingletonType<IAxisCableConnectionControllerFactory, AxisCableConnectionControllerFactory>();
			RegisterSingletonType<IProjectCableConnectionControllerFactory, ProjectCableConnectionControllerFactory>();
			// The power connection selection factories follow: dialog, selection, cable and
			// pre-selection.
			RegisterSingletonType<IPowerConnectionSelectionDialogControllerFactory, PowerConnectionSelectionDialogControllerFactory>();
			RegisterSingletonType<IPowerConnectionSelectionControllerFactory, PowerConnectionSelectionControllerFactory>();
			RegisterSingletonType<IPowerConnectionSelectionCableControllerFactory, PowerConnectionSelectionCableControllerFactory>();
			RegisterSingletonType<IPowerConnectionSelectionPreSelectionControllerFactory, PowerConnectionSelectionPreSelectionControllerFactory>();
			// Power connection details follow, with length checks and current checks.
			RegisterSingletonType<IPowerConnectionDetailsControllerFactory, PowerConnectionDetailsControllerFactory>();
			RegisterSingletonType<IPowerConnectionDetailsLengthCheckControllerFactory, PowerConnectionDetailsLengthCheckControllerFactory>();
			RegisterSingletonType<IPowerConnectionDetailsCurrentCheckControllerFactory, PowerConnectionDetailsCurrentCheckControllerFactory>();
			// The settings providers for power and signal connections follow.
			RegisterSingletonType<IPowerConnectionSettingsProvider, PowerConnectionSettingsProvider>();
			RegisterSingletonType<ISignalConnectionSettingsProvider, SignalConnectionSettingsProvider>();
			// The signal connection selection factories follow.
			RegisterSingletonType<ISignalConnectionSelectionPreSelectionControllerFactory, SignalConnectionSelectionPreSelectionControllerFactory>();
			RegisterSingletonType<ISignalConnectionSelectionCableControllerFactory, SignalConnectionSelectionCableControllerFactory>();
			// The connection articles factories follow: general, selected and additional.
			RegisterSingletonType<IConnectionArticlesControllerFactory, ConnectionArticlesControllerFactory>();
			RegisterSingletonType<ISignalConnectionSelectionDialogControllerFactory, SignalConnectionSelectionDialogControllerFactory>();
			RegisterSingletonType<IConnectionArticlesSelectedArticlesControllerFactory, ConnectionArticlesSelectedArticlesControllerFactory>();
			RegisterSingletonType<IConnectionArticlesAddAdditionalArticlesControllerFactory, ConnectionArticlesAddAdditionalArticlesControllerFactory>();
			RegisterSingletonType<ISignalConnectionSelectionControllerFactory, SignalConnectionSelectionControllerFactory>();
			// Signal connection details follow, with length checks and signal checks.
			RegisterSingletonType<ISignalConnectionDetailsControllerFactory, SignalConnectionDetailsControllerFactory>();
			RegisterSingletonType<ISignalConnectionDetailsLengthCheckControllerFactory, SignalConnectionDetailsLengthCheckControllerFactory>();
			RegisterSingletonType<ISignalConnectionDetailsSignalCheckControllerFactory, SignalConnectionDetailsSignalCheckControllerFactory>();
			// The permissible signal cable length provider factory is bound here.
			RegisterSingletonType<IPermissibleSignalCableLengthProviderFactory, PermissibleSignalCableLengthProviderFactory>();
			// Encoder evaluation has three bindings: general, drive system and interface provider.
			RegisterSingletonType<IEncoderEvaluationFactory, Shared.CE.Infrastructure.Factories.EncoderEvaluationFactoryImpl>();
			RegisterSingletonType<Shared.Motor.Infrastructure.Interfaces.Factories.IEncoderEvaluationForDriveSystemFactory, EncoderEvaluationForDriveSystemFactory>();
			RegisterSingletonType<IEncoderEvaluationInterfaceProvider, EncoderEvaluationInterfaceProvider>();
			// The country selection job class is spelled GetCountrySelectioServiceJob. Keep it
			// exactly as written, because the class carries that name.
			RegisterSingletonType<Shared.Common.ApplicationServices.Commons.IServiceBase<Shared.Axis.ApplicationServices.SS_GetCountrySelection.GetCountrySelectionInput, Shared.Axis.ApplicationServices.SS_GetCountrySelection.GetCountrySelectionResult>, Shared.Axis.ApplicationServices.SS_GetCountrySelection.SS_GetCountrySelection>();
			RegisterSingletonType<Shared.Common.ApplicationServices.Commons.ServiceBaseEx.IServiceJobEx<Shared.Axis.ApplicationServices.SS_GetCountrySelection.GetCountrySelectionInput, Shared.Axis.ApplicationServices.SS_GetCountrySelection.GetCountrySelectionResult>, Shared.Axis.ApplicationServices.SS_GetCountrySelection.GetCountrySelectioServiceJob>();
			// Axis voltage calculation is registered as a pair.
			RegisterSingletonType<Shared.Common.ApplicationServices.Commons.IServiceBase<CalculateAxisVoltageInput, CalculateAxisVoltageResult>, VS_CalculateAxisVoltage>();
			RegisterSingletonType<IServiceJobEx<CalculateAxisVoltageInput, CalculateAxisVoltageResult>, CalculateAxisVoltageServiceJob>();
			// The product series combinations interfaces say SeriesAndCombinations, while the
			// classes say SeriesCombinations.
			RegisterSingletonType<IServiceBase<GetPossibleProductSeriesAndCombinationsInput, GetPossibleProductSeriesAndCombinationsResult>, SS_GetPossibleProductSeriesCombinations>();
			RegisterSingletonType<IServiceJobEx<GetPossibleProductSeriesAndCombinationsInput, GetPossibleProductSeriesAndCombinationsResult>, GetPossibleProductSeriesCombinationsServiceJob>();
			// Axis transformation is registered as a pair.
			RegisterSingletonType<IServiceBase<TransformAxisInput, TransformAxisResult>, SS_TransformAxis>();
			RegisterSingletonType<IServiceJobEx<TransformAxisInput, TransformAxisResult>, TransformAxisServiceJob>();
			// Discretized load is registered as a pair, and the job class is named
			// CalculateDiscretizedLoadJob.
			RegisterSingletonType<Shared.Common.ApplicationServices.Commons.IServiceBase<Shared.Load.ApplicationServices.Common.SS_CalculateDiscretizedLoad.CalculateDiscretizedLoadInput, Shared.Load.ApplicationServices.Common.SS_CalculateDiscretizedLoad.CalculateDiscretizedLoadResult>, Shared.Load.ApplicationServices.Common.SS_CalculateDiscretizedLoad.SS_CalculateDiscretizedLoad>();
			RegisterSingletonType<IServiceJobEx<CalculateDiscretizedLoadInput, CalculateDiscretizedLoadResult>, CalculateDiscretizedLoadJob>();
			// This is the job that LinearMotorDimSpecsControllerFactory receives for traversing
			// distances.
			RegisterSingletonType<IServiceJobEx<CalculateTraversingDistanceInput, CalculateTraversingDistanceResult>, CalculateTraversingDistanceJob>();
			// Load cycle for dimensioning is registered as a pair.
			RegisterSingletonType<IServiceBase<Shared.Load.ApplicationServices.LoadCycle.SS_CreateLoadCycle4Dimensioning.CreateLoadCycle4DimensioningInput, Shared.Load.ApplicationServices.LoadCycle.SS_CreateLoadCycle4Dimensioning.CreateLoadCycle4DimensioningResult>, Shared.Load.ApplicationServices.LoadCycle.SS_CreateLoadCycle4Dimensioning.SS_CreateLoadCycle4Dimensioning>();
			RegisterSingletonType<IServiceJobEx<CreateLoadCycle4DimensioningInput, CreateLoadCycle4DimensioningResult>, Shared.Load.ApplicationServices.LoadCycle.SS_CreateLoadCycle4Dimensioning.CreateLoadCycle4DimensioningServiceJob>();
			// Motion profile calculation is registered as a pair.
			RegisterSingletonType<IServiceBase<CalculateMotionProfileInput, CalculateMotionProfileResult>, SS_CalculateMotionProfile>();
			RegisterSingletonType<IServiceJobEx<CalculateMotionProfileInput, CalculateMotionProfileResult>, CalculateMotionProfileServiceJob>();
			// The drive system OptionsViewModel receives this factory and passes it to its base.
			RegisterSingletonType<IConfigHelpDataFactory, ConfigHelpDataFactory>();
            // Registered with RegisterType instead of as singletons.
            RegisterType<IDownloadableDatasheet, DownloadableDatasheet>();
            // The service infrastructure is registered through RegisterType.
            RegisterType<IServiceInfrastructure, ServiceInfrastructure>();

			// One Mediator instance serves as the graph change dispatcher for the whole container.
			RegisterInstance<Shared.Plugin.Mediator.IGraphChangeDispatcher>(new Shared.Plugin.Mediator.Mediator());
            // This read-only group repeats some registrations made near the top of the method and
            // adds property, motor, portfolio and axis read-only access.
            RegisterSingletonType<IReadOnlyPropertyPersistence, Shared.Common.PlugIn.Persistence.TstReadOnlyPropertyPersistence>();
            // This is the read-only motor persistence.
            RegisterSingletonType<Shared.Motor.Infrastructure.Interfaces.Persistence.IReadOnlyMotorPersistence, Shared.Motor.Infrastructure.Persistence.ReadOnlyMotorPersistence>();
            // This is the read-only portfolio persistence.
            RegisterSingletonType<IReadOnlyPortfolioPersistence, ReadOnlyPortfolioPersistence>();
            RegisterSingletonType<IReadOnlyArticlePersistence, ReadOnlyArticlePersistence>();
            RegisterSingletonType<IReadOnlyObjectManager, ReadOnlyObjectManager>();
            // This is the read-only axis object manager.
            RegisterSingletonType<IReadOnlyAxisObjectManager, ReadOnlyAxisObjectManager>();
            RegisterSingletonType<IReadOnlyArticleObjectManager, ReadOnlyArticleObjectManager>();
            // The same generic factory interface is closed over two provider types: motor control
            // modes and converter control modes.
            RegisterSingletonType<Shared.Axis.Infrastructure.Interfaces.Factories.ISupportedControlModesProviderFactory<Shared.Motor.Infrastructure.Interfaces.IMotorSupportedControlModesProvider>, Shared.Motor.Infrastructure.Factories.MotorSupportedControlModesProviderFactory>();
            // The converter control modes provider factory is bound here.
            RegisterSingletonType<Shared.Axis.Infrastructure.Interfaces.Factories.ISupportedControlModesProviderFactory<Shared.Motor.Infrastructure.Interfaces.IConverterSupportedControlModesProvider>, Shared.Converter.Infrastructure.Factories.ConverterSupportedControlModesProviderFactory>();

			// Exporter factories for project, axis, motor and converter.
			RegisterSingletonType<IProjectExporterFactory, Desktop.Project.Infrastructure.ProjectExport.ProjectExporterFactory>();
			// The axis exporter factory is bound here.
			RegisterSingletonType<IAxisExporterFactory, AxisExporterFactory>();
			// The motor exporter factory is bound here.
			RegisterSingletonType<IMotorExporterFactory, MotorExporterFactory>();
			// The converter exporter factory is written relative to Desktop.
			RegisterSingletonType<IConverterExporterFactory, Converter.Infrastructure.ProjectExport.ConverterExporterFactory>();

			// Returns the same builder so the caller can chain further setup.
			return this;
		}

	}
}
