/*
 * Wraps one axis group of the project graph and exposes its devices, settings and validation data
 * to the plug-in layer. The constructor builds the portfolio, load distribution, load, cable and
 * ramp-up adapters once, and shares the graph group, session storage and change dispatcher with
 * them. Motor, alien motor, frequency converter and motor module wrappers are instead created anew
 * on each Get call, from the first device of the matching device type. Reads go straight to the
 * graph or to session storage. Graph writes run inside named SizerCommand instances, and the
 * InTransaction and graph-taking overloads expect the caller to pass the graph of an open command.
 * Validation states and results, and combi slot data for internal motor modules, live under fixed
 * string keys, so a getter and its setter must use the same key and value type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using Desktop.Axis.PlugIn.Interfaces;
using Desktop.Axis.PlugIn.Types.LoadDistribution.GantryGroup;
using Desktop.Axis.PlugIn.Types.LoadDistribution.MainSubGroup;
using Desktop.Axis.PlugIn.Types.Portfolio;
using Desktop.Axis.PlugIn.Types.RampUp;
using Desktop.Cable.PlugIn.Types;
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.ConfigContextMapper;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.PlugIn.Types;
using Desktop.Common.PlugIn.Types.ArticleProperties;
using Desktop.Common.PlugIn.Types.Extensions;
using Desktop.Common.PlugIn.Types.ProductAdapter;
using Desktop.Converter.PlugIn.Types.FrequencyConverter;
using Desktop.Converter.PlugIn.Types.LineModule;
using Desktop.Converter.PlugIn.Types.MotorModule;
using Desktop.Load.PlugIn.Types;
using Desktop.Motor.PlugIn.Types;
using Desktop.Motor.PlugIn.Types.Alien;
using Cyravex.Plugin;
using Newtonsoft.Json;
using Siemens.Sizer.ConfigurationEngineInterface;
using Siemens.Sizer.ConfigurationEngineInterface.Implementation;
using Double = Siemens.Sizer.Significance.Compare.Double;
using Shared.Axis.ApplicationServices.VS_ValidateControlModes;
using Shared.Axis.ApplicationServices.VS_ValidateMotorConverterConfigCombination;
using Shared.Axis.DomainModel;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Axis.Infrastructure.Axis.Persistence;
using Shared.Axis.Infrastructure.Interfaces.Axis.Persistence;
using Shared.Axis.Infrastructure.Interfaces.Factories;
using Shared.Axis.Infrastructure.Interfaces.Navigators;
using Shared.Axis.Infrastructure.Interfaces.Portfolio.Persistence;
using Shared.Axis.Infrastructure.Portfolio.Persistence;
using Shared.Cable.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Axis;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.UpdateArticle;
using Shared.Common.DomainModel.Commons.Validation.ControlModeValidation;
using Shared.Common.DomainServices.Commons.UpdateArticle;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.ConfigContextMapper;
using Shared.Common.Infrastructure.Commons.InstanceProvider;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Common.Infrastructure.Commons.ObjectManager;
using Shared.Common.Infrastructure.Commons.Persistence;
using Shared.Common.Infrastructure.Commons.ProjectNavigation;
using Shared.Common.Infrastructure.Commons.ProductAdapter;
using Shared.Common.Infrastructure.Commons.SizerVersionHelper;
using Shared.Common.Infrastructure.Globalization;
using Shared.Common.Infrastructure.Adapter.Interfaces.RampUp;
using Shared.Common.PlugIn;
using Shared.Common.PlugIn.Accessors;
using Shared.Common.PlugIn.Accessors.Abstractions;
using Shared.Common.PlugIn.Article;
using Shared.Common.PlugIn.ObjectManager;
using Shared.Common.PlugIn.Persistence;
using Shared.Common.PlugIn.SizerVersionControl;
using Shared.Common.PlugIn.TSTServices;
using Shared.Converter.DomainModel;
using Shared.Converter.DomainModel.Common.Validation;
using Shared.Converter.DomainModel.FrequencyConverter;
using Shared.Converter.DomainModel.LineModule;
using Shared.Converter.DomainModel.MotorModule;
using Shared.Converter.DomainServices.Common.ConfigurationConsequences;
using Shared.Converter.Infrastructure.Adapter.Interfaces.Common;
using Shared.Converter.Infrastructure.Adapter.Interfaces.FrequencyConverter;
using Shared.Converter.Infrastructure.Adapter.Interfaces.MotorModule;
using Shared.Load.ApplicationServices.Common.SS_CalculateTraversingDistance;
using Shared.Load.DomainModel.LoadCharacteristic.DomainObjects;
using Shared.Load.Infrastructure.Adapter.Interfaces;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainModel.Enums.AlienMotor;
using Shared.Motor.DomainModel.LinearMotor;
using Shared.Motor.DomainModel.LoadData;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.Infrastructure.Adapter.Interfaces;
using Shared.Motor.Infrastructure.Adapter.Interfaces.Alien;
using Shared.Motor.Infrastructure.Factories.AlienMotor;
using Shared.Motor.Infrastructure.Factories.DriveSystem;
using Shared.Motor.Infrastructure.Factories.Motor;
using Shared.Motor.Infrastructure.Interfaces;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Shared.Motor.Infrastructure.Interfaces.Persistence;
using Shared.Motor.Infrastructure.Interfaces.Persistence.AlienMotor;
using Shared.Motor.Infrastructure.Interfaces.Persistence.LinearMotor;
using Shared.Motor.Infrastructure.Persistence;
using Shared.Motor.Infrastructure.Persistence.AlienMotor;
using Shared.Motor.Infrastructure.Persistence.LinearMotor;
using Shared.Motor.DomainServices.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Shared.Plugin.GraphChanges;
using Shared.Plugin.Mediator;

// ReSharper disable LoopCanBeConvertedToQuery because the lambdas look quite complex in LINQ

namespace Desktop.Axis.PlugIn.Types;

/// <summary>
/// Axis adapter
/// </summary>
public class Axis: IAxis, IRampUpLoadInfo
{
	#region LazyInitializedValues

	/// <summary>
	/// Built once in the constructor with GetMotor passed as a delegate, and handed out both as
	/// IPortfolioSettings and as its read-only view; most drive-type, supply-system and
	/// motor-solution decisions below read from it.
	/// </summary>
	private readonly PortfolioSettings _portfolioSettings;


	/// <summary>
	/// Built once in the constructor with gantry and main-sub structure manipulators; its IsGantry
	/// and IsMainSub checks decide whether the gantry and main-sub queries below return null.
	/// </summary>
	private readonly LoadDistributionSettings _loadDistributionSettings;

	/// <summary>
	/// Created once and returned by GetCable for the lifetime of this adapter, unlike the device
	/// wrappers, which are rebuilt on each call.
	/// </summary>
	private readonly Desktop.Cable.PlugIn.Types.Cable _cable;

	/// <summary>
	/// The same instance is returned by both the read-only and the writable ramp-up getters.
	/// </summary>
	private readonly RampUpAdapter _rampUpAdapter;

	#endregion

	/// <summary>
	/// Maps portfolio settings onto the values the frequency converter config context expects; only
	/// GetFreqConvConfigContextParameters uses it.
	/// </summary>
	private readonly ConfigContextMapper _configContextMapper;

	private readonly LoadAdapter _loadAdapter;

	/// <summary>
	/// Taken from the project's ControlElectronics in the constructor; used when a control mode
	/// change must also update the control unit articles.
	/// </summary>
	private readonly IControlElectronicsAdapter _controlElectronicsAdapter;

	/// <summary>
	/// Project that holds this axis; used to reach control units, the partner axes of gantry or
	/// main-sub groups, and motion control data.
	/// </summary>
	private readonly IProject Project;

	/// <summary>
	/// Shared with the sub-adapters and device wrappers, so graph changes such as DC-link and axis
	/// type changes reach the same listeners.
	/// </summary>
	private readonly IGraphChangeDispatcher _graphChangeDispatcher;

	/// <summary>
	/// The axis group in the graph; every id, name, device lookup and stored property of this
	/// adapter is read from it, and commands obtain writers for it.
	/// </summary>
	protected readonly IReadOnlyExtensibleGroup _axis;

	protected IBackendServiceContainer TstServices;

	protected IInstanceProvider InstanceProvider;

	/// <summary>
	/// Session storage taken from the backend services. Validation states and results, the overview
	/// filter flag and combi pulse data are kept here under fixed string keys, apart from the graph
	/// values that commands write.
	/// </summary>
	protected readonly IPersistentStorage Storage;

	protected readonly ISizerGlobalization SizerGlobalization;

	/// <summary>
	/// Resolved in the constructor; CreateMotor asks it for axis data before opening its command.
	/// </summary>
	protected readonly IAxisDataForMotorFactory AxisDataForMotorFactory;

	private IFeatureToggleState FeatureToggleState { get; }

	/// <summary>
	/// Read-only property access, handed to the device wrappers and sub-adapters built from this
	/// axis.
	/// </summary>
	private IReadOnlyPropertyPersistence ReadOnlyPropertyPersistence { get; }

	public IPortfolioSettings GetPortfolioSettings()
	{
		return _portfolioSettings;
	}

	public ILoadDistributionSettings GetLoadDistributionSettings()
	{
		return _loadDistributionSettings;
	}

	public ILoadAdapter GetLoadAdapter()
	{
		return _loadAdapter;
	}

	/// <summary>
	/// Explicit read-only interface members return the same instances as the public getters, only
	/// typed as their read-only views.
	/// </summary>
	IReadOnlyPortfolioSettings IReadOnlyAxis.GetPortfolioSettings()
	{
		return GetPortfolioSettings();
	}

	IReadOnlyLoadDistributionSettings IReadOnlyAxis.GetLoadDistributionSettings()
	{
		return GetLoadDistributionSettings();
	}

	IReadOnlyLoadAdapter IReadOnlyAxis.GetLoadAdapter()
	{
		return GetLoadAdapter();
	}

	public string Id => _axis.Id;

	public string Name => _axis.GetName();

	/// <summary>
	/// Empty string, not null, when the axis has no parent group.
	/// </summary>
	public string ParentId => _axis.GetParent()?.Id ?? string.Empty;

	public string Notes => GetNotes();

	/// <summary>
	/// Resolved in the constructor and passed to each of the motor, drive system and alien motor
	/// device factories below.
	/// </summary>
	public ISupportedControlModesProviderFactory<IMotorSupportedControlModesProvider> MotorSupportedControlModeProviderFactory { get; }

	public ISupportedControlModesProviderFactory<IConverterSupportedControlModesProvider> ConverterSupportedControlModeProviderFactory { get; }


	public Axis(IReadOnlyExtensibleGroup axis, IProject project,
		IReadOnlyPropertyPersistence readOnlyPropertyPersistence, IBackendServiceContainer tstServices, IInstanceProvider instanceProvider)
	{
		Project = project;
		ReadOnlyPropertyPersistence = readOnlyPropertyPersistence;
		// A null axis, service container or instance provider throws ArgumentNullException, as
		// does a globalization service that resolves to null. These fields are set before the
		// sub-adapters are built, because each adapter receives them as constructor arguments.
		_axis = axis ?? throw new ArgumentNullException(nameof(axis));
		TstServices = tstServices ?? throw new ArgumentNullException(nameof(tstServices));
		InstanceProvider = instanceProvider ?? throw new ArgumentNullException(nameof(instanceProvider));
		SizerGlobalization = InstanceProvider.Resolve<ISizerDesktopGlobalization>();
		ArgumentNullException.ThrowIfNull(SizerGlobalization);
		Storage = tstServices.SessionStorage;
		_graphChangeDispatcher = instanceProvider.Resolve<IGraphChangeDispatcher>();
		FeatureToggleState = instanceProvider.Resolve<IFeatureToggleState>();
		_controlElectronicsAdapter = Project.ControlElectronics;
		AxisDataForMotorFactory = instanceProvider.Resolve<IAxisDataForMotorFactory>();
		_configContextMapper = new ConfigContextMapper(new GeneralInputsConfigContexts(), new FreqConvConfigContexts());

		// PortfolioSettings gets GetMotor as a delegate rather than a motor instance, so it reads
		// the motor device at the moment it needs it.
		_portfolioSettings = new PortfolioSettings(_axis, Storage, GetMotor, Project, _graphChangeDispatcher,
			InstanceProvider.Resolve<IProductSeriesFeatureFilter>(), ReadOnlyPropertyPersistence);
		// Both structure manipulators share the dispatcher and globalization, and are used only
		// through the load distribution settings built next.
		var gantryStructureManipulator = new GantryStructureManipulator(_graphChangeDispatcher, SizerGlobalization);
		var mainSubStructureManipulator = new MainSubStructureManipulator(_graphChangeDispatcher, SizerGlobalization);
		_loadDistributionSettings = new LoadDistributionSettings(tstServices, gantryStructureManipulator, mainSubStructureManipulator, _axis, _graphChangeDispatcher);
		_loadAdapter = new LoadAdapter(_axis, ReadOnlyPropertyPersistence, tstServices, instanceProvider);
		// The cable and ramp-up adapters read and write through the same graph and session storage
		// as this class.
		_cable = new Desktop.Cable.PlugIn.Types.Cable(_axis, TstServices.Graph, Storage, _graphChangeDispatcher);
		_rampUpAdapter = new RampUpAdapter(_axis, TstServices.Graph, Storage);

		FeatureToggleState = InstanceProvider.Resolve<IFeatureToggleState>();
		MotorSupportedControlModeProviderFactory = InstanceProvider.Resolve<ISupportedControlModesProviderFactory<IMotorSupportedControlModesProvider>>();
		ConverterSupportedControlModeProviderFactory = InstanceProvider.Resolve<ISupportedControlModesProviderFactory<IConverterSupportedControlModesProvider>>();
	}

	/// <summary>
	/// Returns the type of construction stored on the first DC-link connection whose target is this
	/// axis. With no such connection, or no stored value, the enum default comes back, because both
	/// FirstOrDefault and GetValueOrDefault fall back to default.
	/// </summary>
	public TypeOfConstruction GetMotorModuleTypeOfConstruction()
	{
		// motor module types of construction are stored in the corresponding connections, as this is the point where they start their way

		var connections = _axis
			.GetLogicalConnections(LogicalConnectionGuids.DcLinkAxisConnection)
			.Where(
				x => x.Target.Id == _axis.Id);

		// we pick the first one as the only source of the type of construction has to be a knife pair (not for ext. control unit)
		return connections.Select(
				x => x.RestoreEnum<TypeOfConstruction>("DCLinkTypeOfConstruction").GetValueOrDefault())
			.FirstOrDefault();
	}

	/// <summary>
	/// Returns the source id of the first control-unit-to-axis connection, or an empty string when
	/// there is none. Any exception while reading connections is swallowed and also yields an empty
	/// string, so callers test the result with IsNullOrEmpty.
	/// </summary>
	public string GetAssignedControlUnitId()
	{
		try
		{
			var logicalConnectionWrapper = new LogicalConnectionWrapper(_axis, LogicalConnectionGuids.ControlUnitAxisConnection);
			var logicalConnection = logicalConnectionWrapper.GetConnections().FirstOrDefault();
			if (logicalConnection == null)
			{
				return String.Empty;
			}
			return logicalConnection.Source.Id;
		}
		catch (Exception)
		{
			return String.Empty;
		}
	}

	/// <summary>
	/// With no assigned control unit the result is None and the project is not queried; otherwise
	/// the control unit is looked up by id.
	/// </summary>
	public ControlUnitGeneration GetCuGeneration()
	{
		var controlUnitId = GetAssignedControlUnitId();
		if (string.IsNullOrEmpty(controlUnitId))
		{
			return ControlUnitGeneration.None;
		}
		var cu = Project.ControlElectronics.GetControlUnit(controlUnitId);
		return cu.GetControlUnitGeneration();
	}

	public ControlMode GetSelectedControlMode()
	{
		// A missing ControlMode property reads as ControlMode.None.
		return _axis.RestoreEnum<ControlMode>("ControlMode") ?? ControlMode.None;
	}

	public IEnumerable<ControlMode> GetSupportedControlModes()
	{
		// Falls back to every ControlMode value when the stored validation info, or its
		// SupportedControlModes, is null. Before any validation has been stored,
		// GetControlModesValidationResult returns an empty info object.
		return GetControlModesValidationResult()?.SupportedControlModes ?? Enum.GetValues<ControlMode>();
	}

	/// <summary>
	/// Walks up the parent chain, pushing names on a stack, then pops them so the array runs from
	/// the root down to the axis. Example: axis A1 in group G2 in root group G1 gives [G1, G2, A1],
	/// and parentId is the id of G2, the first parent met. With no parent the array is [A1] and
	/// parentId is empty.
	/// </summary>
	public (string[] fullPath, string parentId) GetFullPathAndParentId()
	{
		IReadOnlyGroup group = _axis;
		var stack = new Stack<string>();
		var list = new List<string>();
		var parentId = string.Empty;
		stack.Push(group.GetName()); // add axis name
		do
		{
			group = group.GetParent();
			if (group != null)
			{
				// use store first group id
				if (string.IsNullOrEmpty(parentId))
				{
					parentId = group.Id;
				}

				stack.Push(group.GetName());
			}
		} while (group != null);

		while (stack.Count > 0)
		{
			var item = stack.Pop();
			list.Add(item);
		}
		return (list.ToArray(), parentId);
	}

	public void ChangeName(string name)
	{
		// Leaves the graph untouched, and opens no command, when the new name equals the current
		// one.
		if (name == Name)
		{
			return;
		}

		new SizerCommand("ID_Command_ChangeAxisName",
			graphAccessor => { SerializationHelperCommons.StoreString(graphAccessor.GetWriter(_axis), "Name", name); }).Execute();
	}

	public void ChangeNotes(string notes)
	{
		// Same guard as ChangeName: the stored ItemNotes value is compared before the new notes
		// are written in a command.
		if (notes == Notes)
		{
			return;
		}

		new SizerCommand("ID_Command_ChangeAxisName",
			graphAccessor => { SerializationHelperCommons.StoreString(graphAccessor.GetWriter(_axis), "ItemNotes", notes); }).Execute();
	}

	public void SetMotorFreqConvCombinationValidationState(ValidationState validationState)
	{
		// Uninitialized means not computed yet, so it may only come from a missing key, never from an
		// explicit write.
		if (validationState == ValidationState.Uninitialized)
		{
			throw new ArgumentException("Setting an uninitialized validation state is not allowed", nameof(validationState));
		}

		// Writes the state as an int under MotorFreqConvCombi_VS only when it differs from the
		// stored value, so repeating a state does not touch storage.
		if (validationState != GetMotorFreqConvCombinationValidationState())
		{
			Storage.SetValue(_axis, "MotorFreqConvCombi_VS", (int)validationState);
		}
	}

	public void SetMotorFreqConvCombinationValidationResult(ValidationResult validationResult)
	{
		// Stored as an int under MotorFreqConvCombi_VR, and only when it differs from the value
		// read back.
		if (validationResult != GetMotorFreqConvCombinationValidationResult())
		{
			Storage.SetValue(_axis, "MotorFreqConvCombi_VR", (int)validationResult);
		}
	}

	public void SetFreqConvAndUpdateMotor(FreqConvBasetypeInformation freqConvBasetypeInformation,
		IConfiguration freqConvConfiguration, MotorBasetypeInformation motorBaseTypeInformation,
		IConfiguration motorConfiguration, IConfiguration? adapterGearboxConfiguration = null)
	{
		// Every check runs against the read-only graph before any command is opened. A command
		// opens only if at least one of the eight update flags is set, and inside it each part is
		// written only when its flag says the stored data differs. First throws if the axis has no
		// frequency converter or no rotary motor device.
		var motor = GetMotor();
		var converter = GetFrequencyConverter();
		var isDeleteNeeded4FreqConvNonConfigDqArticles = converter.IsDeleteNeeded4FreqConvNonConfigDqArticles(freqConvConfiguration);
		var isFreqConvUpdateNeeded = GetFrequencyConverter().IsUpdateNeeded4FreqConvBaseTypeInformation(freqConvBasetypeInformation);
		// read only frequency converter is automatically fetched by device type
		var readOnlyFreqConv = _axis
			.GetDevices()
			.First(
				x => x.DeviceType.DeviceTypeId == FrequencyConverterDeviceType.GetInstance().DeviceTypeId);
		// A null configuration passes null order numbers to the article helper.
		var freqConvArticles = ArticleSerializationHelper.GetArticlesWithQuantities(freqConvConfiguration?.OrderNumbers);
		var isFreqConvArticlesUpdateNeeded = ArticleSerializationHelper.CheckIfUpdateNeeded4Articles(readOnlyFreqConv, freqConvArticles);
		// DQ container data come from the converter configuration consequence and are compared
		// with the container already stored on the converter.
		var converterConseq = ExtractConverterConfigurationConsequences.ExtractDimensioningData(freqConvConfiguration?.ConfigConsequence);
		var isFreqConvUpdateNeeded4DqContainer = converter.IsUpdateNeeded4FreqConvDqContainer(converterConseq);
		var isMotorUpdateNeeded = motor.IsUpdateNeeded4MotorBaseTypeInformation(motorBaseTypeInformation);
		// read only motor is automatically fetched by device type
		var readOnlyMotor = _axis
			.GetDevices()
			.First(x =>
				x.DeviceType.DeviceTypeId == RotaryMotorDeviceType.GetInstance().DeviceTypeId);
		// A linear motor axis counts as one motor; otherwise the load distribution supplies the
		// motor count used for the article quantities.
		var numberOfMotors = IsAxis4LinearMotor() ? 1 : GetLoadDistributionSettings().GetNumberOfMotors();
		// The manufacturer name is passed on only when the info's flag is not set; with the flag
		// set, or with no manufacturer info at all, null is passed.
		var motorManufacturerName = motorBaseTypeInformation.MotorManufacturerInfo?.IsSiemens == true ? null : motorBaseTypeInformation.MotorManufacturerInfo?.ManufacturerName;
		var gearboxManufacturerName = motorBaseTypeInformation.GearboxManufacturerInfo?.IsSiemens == true ? null : motorBaseTypeInformation.GearboxManufacturerInfo?.ManufacturerName;
		var articles4Motor = ArticleSerializationHelper.GetAllArticlesFromConfigResults(motorConfiguration, motorManufacturerName, numberOfMotors);
		var articles4AdapterGb = ArticleSerializationHelper.GetAllArticlesFromConfigResults(adapterGearboxConfiguration, gearboxManufacturerName, numberOfMotors);

		// The device name is the primary order number with hyphens added, cut to at most 95
		// characters. A 120-character result keeps its first 95, a 40-character one stays whole,
		// and null stays null.
		var newDeviceName = ArticleWithQuantity.AddHyphens(motorConfiguration?.OrderNumbers?.PrimaryOrderNumber);
		newDeviceName = newDeviceName?.Substring(0, Math.Min(newDeviceName.Length, 95));
		var isUpdateNeeded4DeviceName = motor.IsUpdateNeeded4DeviceName(newDeviceName);
		var updateNeeded4MotorArticles =
			ArticleSerializationHelper.CheckIfUpdateNeeded4NonDqArticlesInContainer(readOnlyMotor, "Motor", articles4Motor);
		var updateNeeded4AdapterGbArticles =
			ArticleSerializationHelper.CheckIfUpdateNeeded4NonDqArticlesInContainer(readOnlyMotor, "AdapterGearbox", articles4AdapterGb);
		// The drive train network is rebuilt whenever the motor or adapter gearbox articles
		// change.
		var updateNeededForDriveTrainNetwork = updateNeeded4MotorArticles || updateNeeded4AdapterGbArticles;
		var isDriveTrain = DriveTrainNetworkHelper.IsDriveTrainConfigured(readOnlyMotor, adapterGearboxConfiguration?.ConfigConsequence);
		var atexLabel = DriveTrainNetworkHelper.GetAtexLabelFromConfiguration(readOnlyMotor, motorConfiguration?.ConfigConsequence);

		if (isFreqConvUpdateNeeded || isFreqConvArticlesUpdateNeeded || isFreqConvUpdateNeeded4DqContainer || isDeleteNeeded4FreqConvNonConfigDqArticles ||
			isMotorUpdateNeeded || isUpdateNeeded4DeviceName || updateNeeded4MotorArticles || updateNeeded4AdapterGbArticles)
		{
			new SizerCommand("ID_SetFreqConvSelectionAndOptions", graphAccessor =>
			{
				// The writable motor is fetched first because the drive train update near the end
				// needs it.
				var writableMotor = graphAccessor.GetWriter(readOnlyMotor);
				if (isUpdateNeeded4DeviceName)
				{
					motor.SetDeviceNameInTransaction(graphAccessor, newDeviceName);
				}

				// update the basetype information
				if (isMotorUpdateNeeded)
				{
					motor.SetBaseTypeInformationInTransaction(graphAccessor, motorBaseTypeInformation);
				}

				// no updates are bubbled up the hierarchy, so we have to do this manually once all nested changes have been done
				if (updateNeeded4MotorArticles)
				{
					motor.UpdateArticlesInTransaction("Motor", articles4Motor, graphAccessor);
				}

				if (updateNeeded4AdapterGbArticles)
				{
					motor.UpdateArticlesInTransaction("AdapterGearbox", articles4AdapterGb, graphAccessor);
				}

				// read only freqconv is automatically fetched by device type
				var writableFreqConv = graphAccessor.GetWriter(readOnlyFreqConv);

				// update basetype information
				if (isFreqConvUpdateNeeded)
				{
					converter.SetBaseTypeInformationInTransaction(freqConvBasetypeInformation, graphAccessor);
					// After the base type changes, a parent group that is a coupled single-axis DC
					// link is told, through a DcLinkComponentChange in the same transaction, that
					// this converter was added.
					var group = _axis.GetParent();
					if (group != null && group.IsCoupledSingleAxisDcLink())
					{
						_graphChangeDispatcher.Dispatch(
							new DcLinkComponentChange(graphAccessor, group.Id)
							{
								AddedConverters = new[] { readOnlyFreqConv.Id }
							});
					}
				}

				if (isFreqConvArticlesUpdateNeeded)
				{
					// Additional article properties come from the converter configuration
					// consequence; a null configuration passes null to the factory.
					var articlePropertiesFactory = new ConverterArticlePropertiesFactory(freqConvConfiguration?.ConfigConsequence);
					converter.UpdateFreqConvArticlesInTransaction(
						freqConvArticles,
						writableFreqConv,
						graphAccessor,
						articlePropertiesFactory.CreateAdditionalPropertiesForConverter);
				}

				// update DQ-container
				if (isFreqConvUpdateNeeded4DqContainer)
				{
					converter.UpdateFreqConvDqContainerInTransaction(writableFreqConv,
						converterConseq,
						graphAccessor);
				}

				// update drivetrain network, as article might have changed
				if (updateNeededForDriveTrainNetwork)
				{
					// Runs after the article updates, so it works on the new motor and gearbox
					// articles.
					DriveTrainNetworkHelper.UpdateDriveTrainNetworks(graphAccessor, writableMotor, isDriveTrain, atexLabel, numberOfMotors);
				}

				// delete old no longer configurable DQ-articles if requested
				if (isDeleteNeeded4FreqConvNonConfigDqArticles)
				{
					// Deletion runs last, after the base type, the articles and the DQ container
					// have been written.
					converter.DeleteFreqConvNonConfigDqArticlesAndExternalDqConnectionsInTransaction(graphAccessor, writableFreqConv);
				}
			}).Execute();
		}
	}

	/// <summary>
	/// Follows SetFreqConvAndUpdateMotor for the motor side only, and adds brake, gearbox type and
	/// simple-selection load factors. Each of these is written only when it is supplied and differs
	/// from the stored value. On an ELV integrated axis the drive system device stands for the
	/// motor, otherwise the rotary motor device does; First throws if that device is missing.
	/// </summary>
	public void SetMotorWithOptions(
		MotorBasetypeInformation motorBaseTypeInformation,
		LoadFactorsForSimpleSelection? loadFactorsForSimpleSelection,
		IConfiguration motorConfiguration,
		IConfiguration? adapterGearboxConfiguration = null,
		bool? brakeRequired = null,
		GearboxType? gearboxType = null)
	{
		var motor = GetMotor();
		var isMotorUpdateNeeded = motor.IsUpdateNeeded4MotorBaseTypeInformation(motorBaseTypeInformation);
		// read only motor is automatically fetched by device type
		var readOnlyMotor = _axis.GetDevices().First(
			x =>
				IsAxis4ElvIntegrated()
					? x.DeviceType.DeviceTypeId == DriveSystemDeviceType.GetInstance().DeviceTypeId
					: x.DeviceType.DeviceTypeId == RotaryMotorDeviceType.GetInstance().DeviceTypeId);

		var numberOfMotors = IsAxis4LinearMotor() ? 1 : GetLoadDistributionSettings().GetNumberOfMotors();
		var motorManufacturerName = motorBaseTypeInformation.MotorManufacturerInfo?.IsSiemens == true ? null : motorBaseTypeInformation.MotorManufacturerInfo?.ManufacturerName;
		var gearboxManufacturerName = motorBaseTypeInformation.GearboxManufacturerInfo?.IsSiemens == true ? null : motorBaseTypeInformation.GearboxManufacturerInfo?.ManufacturerName;
		var articles4Motor = ArticleSerializationHelper.GetAllArticlesFromConfigResults(motorConfiguration, motorManufacturerName, numberOfMotors);
		var articles4AdapterGb = ArticleSerializationHelper.GetAllArticlesFromConfigResults(adapterGearboxConfiguration, gearboxManufacturerName, numberOfMotors);
		var newDeviceName = ArticleWithQuantity.AddHyphens(motorConfiguration?.OrderNumbers?.PrimaryOrderNumber);
		newDeviceName = newDeviceName?.Substring(0, Math.Min(newDeviceName.Length, 95));
		var isUpdateNeeded4DeviceName = motor.IsUpdateNeeded4DeviceName(newDeviceName);
		var isUpdateNeeded4MotorArticles =
			ArticleSerializationHelper.CheckIfUpdateNeeded4NonDqArticlesInContainer(readOnlyMotor, "Motor", articles4Motor);
		var isUpdateNeeded4AdapterGbArticles =
			ArticleSerializationHelper.CheckIfUpdateNeeded4NonDqArticlesInContainer(readOnlyMotor, "AdapterGearbox", articles4AdapterGb);
		// Load factors count only when they are supplied and differ from the stored ones.
		var isUpdateNeeded4MotorLoadFactors = loadFactorsForSimpleSelection != null
		                                      && motor.IsUpdateNeeded4SimpleSelectionFactors(loadFactorsForSimpleSelection);
		var updateNeededForDriveTrainNetwork = isUpdateNeeded4MotorArticles || isUpdateNeeded4AdapterGbArticles;
		var isDriveTrain = DriveTrainNetworkHelper.IsDriveTrainConfigured(readOnlyMotor, adapterGearboxConfiguration?.ConfigConsequence);
		var atexLabel = DriveTrainNetworkHelper.GetAtexLabelFromConfiguration(readOnlyMotor, motorConfiguration?.ConfigConsequence);

		// A null brakeRequired or gearboxType means leave unchanged, and a value equal to the
		// current one also leads to no write.
		var isUpdateNeededForBrakeRequired = (brakeRequired.HasValue &&
		                                      brakeRequired != motor.GetIsBrakeRequired());
		var isUpdateNeededForGearboxType = (gearboxType.HasValue &&
		                                      gearboxType != motor.GetGearboxType());

		// A change that touches only the load factors also opens a command.
		if (isUpdateNeeded4DeviceName || isMotorUpdateNeeded || isUpdateNeeded4MotorArticles ||
			isUpdateNeeded4AdapterGbArticles || isUpdateNeededForBrakeRequired || isUpdateNeededForGearboxType ||
			isUpdateNeeded4MotorLoadFactors)
		{
			new SizerCommand("ID_SetMotorSelectionAndOptions", graphAccessor =>
			{
				// read only motor is automatically fetched by device type
				var writableMotor = graphAccessor.GetWriter(readOnlyMotor);

				// update the device name
				if (isUpdateNeeded4DeviceName)
				{
					motor.SetDeviceNameInTransaction(graphAccessor, newDeviceName);
				}

				// update the basetype information
				if (isMotorUpdateNeeded)
				{
					motor.SetBaseTypeInformationInTransaction(graphAccessor, motorBaseTypeInformation);
				}

				// no updates are bubbled up the hierarchy, so we have to do this manually once all nested changes have been done
				if (isUpdateNeeded4MotorArticles)
				{
					motor.UpdateArticlesInTransaction("Motor", articles4Motor, graphAccessor);
				}

				if (isUpdateNeeded4AdapterGbArticles)
				{
					motor.UpdateArticlesInTransaction("AdapterGearbox", articles4AdapterGb, graphAccessor);
				}

				if (isUpdateNeeded4MotorLoadFactors)
				{
					// The flag can only be true when loadFactorsForSimpleSelection is non-null,
					// which the null-forgiving operator relies on.
					motor.SetLoadFactorsForSimpleSelectionInTransaction(
						graphAccessor,
						loadFactorsForSimpleSelection!);
				}

				if (updateNeededForDriveTrainNetwork)
				{
					DriveTrainNetworkHelper.UpdateDriveTrainNetworks(graphAccessor, writableMotor, isDriveTrain, atexLabel, numberOfMotors);
				}

				if (isUpdateNeededForBrakeRequired)
				{
					// The flag implies HasValue, so the cast unwraps a real value; the same holds
					// for the gearbox type below.
					motor.SetBrakeRequiredInTransaction(graphAccessor, (bool)brakeRequired!);
				}

				if (isUpdateNeededForGearboxType)
				{
					motor.SetGearboxTypeInTransaction(graphAccessor, (GearboxType)gearboxType!);
				}
			}).Execute();
		}
	}

	public void SetMigratedMotorProductAndItsSeries(string migratedFullBaseType, string migratedFullArticle, int seriesIdOfMigratedMotor)
	{
		// The series containing the migrated motor's series id is marked as checked in a freshly
		// read portfolio selection before the command opens. Inside the command the migrated
		// product is written and the whole motor series list is stored as JSON under MotorOptions.
		// If no series contains the id, the list is stored as read.
		var portfolioData = GetPortfolioSelectionData();
		var migratedMotorSeries = portfolioData.MotorSeries.FirstOrDefault(s => s.SeriesIds.Contains(seriesIdOfMigratedMotor));
		if (migratedMotorSeries != null)
		{
			migratedMotorSeries.IsChecked = true;
		}

		var motor = GetMotor();
		new SizerCommand("Sizer_ID_MigrateMotorProduct", graphAccessor =>
		{
			motor.SetMigratedMotorProductInTransaction(graphAccessor, migratedFullBaseType, migratedFullBaseType, migratedFullArticle);

			var axisWriter = graphAccessor.GetWriter(_axis);
			var serializer = new BaseListSerializer<PossibleOptionBase>();
			// The series list is serialized through a BaseListSerializer for PossibleOptionBase
			// items, the same way in all three migration methods.
			var possibleOptionsJson = JsonConvert.SerializeObject(portfolioData.MotorSeries, serializer);
			SerializationHelperCommons.StoreString(axisWriter, "MotorOptions", possibleOptionsJson);
		}).Execute();
	}

	/// <summary>
	/// Same sequence as SetMigratedMotorProductAndItsSeries, but passes the separate data-id base
	/// type to the geared motor writer.
	/// </summary>
	public void SetMigratedGearedMotorProductAndItsSeries(string migratedFullBaseType, string migratedDataIdBaseType, string migratedFullArticle, int seriesIdOfMigratedMotor)
	{
		var portfolioData = GetPortfolioSelectionData();
		var migratedMotorSeries = portfolioData.MotorSeries.FirstOrDefault(s => s.SeriesIds.Contains(seriesIdOfMigratedMotor));
		if (migratedMotorSeries != null)
		{
			migratedMotorSeries.IsChecked = true;
		}

		var motor = GetMotor();
		new SizerCommand("Sizer_ID_MigrateMotorProduct", graphAccessor =>
		{
			motor.SetMigratedGearedMotorProductInTransaction(graphAccessor, migratedFullBaseType, migratedDataIdBaseType, migratedFullArticle);

			var axisWriter = graphAccessor.GetWriter(_axis);
			var serializer = new BaseListSerializer<PossibleOptionBase>();
			var possibleOptionsJson = JsonConvert.SerializeObject(portfolioData.MotorSeries, serializer);
			SerializationHelperCommons.StoreString(axisWriter, "MotorOptions", possibleOptionsJson);
		}).Execute();
	}

	/// <summary>
	/// Unlike the other two migration methods, the portfolio data is read inside the command, and
	/// MotorOptions is stored only when a series id is given. With null, only the motor and gearbox
	/// products are written. First throws if the axis has no rotary motor device.
	/// </summary>
	public void SetMigratedAdapterGearedMotorProductAndItsSeries(string migratedFullBaseTypeMotor, string migratedFullArticleMotor, string migratedFullArticleGearbox, int? seriesIdOfMigratedMotor)
	{
		var readOnlyMotor = _axis.GetDevices().First(
			x => x.DeviceType.DeviceTypeId == RotaryMotorDeviceType.GetInstance().DeviceTypeId);
		var motor = GetMotor();
		new SizerCommand("Sizer_ID_MigrateMotorProduct", graphAccessor =>
		{
			var writableMotor = graphAccessor.GetWriter(readOnlyMotor);
			motor.SetMigratedAdapterGearedMotorProductInTransaction(writableMotor, graphAccessor, migratedFullBaseTypeMotor, migratedFullBaseTypeMotor, migratedFullArticleMotor, migratedFullArticleGearbox);

			var axisWriter = graphAccessor.GetWriter(_axis);
			if (seriesIdOfMigratedMotor != null)
			{
				var portfolioData = GetPortfolioSelectionData();
				var migratedMotorSeries = portfolioData.MotorSeries.FirstOrDefault(s => s.SeriesIds.Contains(seriesIdOfMigratedMotor!.Value));
				if (migratedMotorSeries != null)
				{
					migratedMotorSeries.IsChecked = true;
				}

				var serializer = new BaseListSerializer<PossibleOptionBase>();
				var possibleOptionsJson = JsonConvert.SerializeObject(portfolioData.MotorSeries, serializer);
				SerializationHelperCommons.StoreString(axisWriter, "MotorOptions", possibleOptionsJson);
			}
		}).Execute();
	}

	public void DeleteMotorFreqConvCombinationValidationResult()
	{
		// Both keys are removed in one batch; afterwards the state reads back as Uninitialized and
		// the result as __Uninitialized__.
		var storageChanges = new[] {
			PersistentStorageChange.Remove(_axis, "MotorFreqConvCombi_VS"),
			PersistentStorageChange.Remove(_axis, "MotorFreqConvCombi_VR")
		};

		Storage.MakeBatchChanges(storageChanges);
	}

	public void RemoveDevice(string? deviceId)
	{
		// Null or empty ids return at once; an id not found in the graph inside the command
		// removes nothing.
		if (string.IsNullOrEmpty(deviceId))
		{
			return;
		}

		new SizerCommand("ID_Command_DeleteDevice",
			graphAccessor =>
			{
				var device = graphAccessor.GetDevice(deviceId);
				if (device == null)
				{
					return;
				}

				graphAccessor.Remove(device);
			}).Execute();
	}

	public bool GetAxisIsFilteredInOverview()
	{
		// False when the key was never stored.
		if (Storage.TryGetValue<bool>(_axis, "Axis_IsFilteredInOverview", out var boolValue))
		{
			return boolValue;
		}

		return false;
	}

	public ValidationState GetMotorFreqConvCombinationValidationState()
	{
		if (Storage.TryGetValue<int>(_axis, "MotorFreqConvCombi_VS", out var intValue))
		{
			return (ValidationState)intValue;
		}

		// A missing key reads as Uninitialized, which is how a deleted or never-computed state shows up.
		return ValidationState.Uninitialized;
	}

	public ValidationResult GetMotorFreqConvCombinationValidationResult()
	{
		if (Storage.TryGetValue<int>(_axis, "MotorFreqConvCombi_VR", out var intValue))
		{
			return (ValidationResult)intValue;
		}

		// A missing key reads as not calculated (uninitialized).
		return ValidationResult.__Uninitialized__;
	}

	public AxisType? GetAxisType()
	{
		// Null when no AxisType is stored.
		AxisType? result = null;
		AxisType? value = _axis.RestoreEnum<AxisType>("AxisType");
		if (value != null)
		{
			result = (AxisType)value;
		}

		return result;
	}

	public string GetNotes()
	{
		return _axis.RestoreString("ItemNotes"); // persisted user notes of this axis
	}

	/// <summary>
	/// Return the config context params.
	/// </summary>
	/// <returns>The config context parameters.</returns>
	public Dictionary<string, object> GetMotorConfigContextParameters()
	{
		// The checks run in this order: a Linear motor solution wins, then a non-geared motor
		// type, then a direct gearbox motor type. Any other case gets an empty dictionary.
		if (_portfolioSettings.GetMotorPortfolioSelectionSettings().MotorSolution == MotorSolution.Linear)
		{
			return GetLinearMotorConfigContextParametersInternal();
		}

		if (_portfolioSettings.GetGearBoxForPortfolio().MotorTypeIsNonGearedMotor)
		{
			return GetMotorConfigContextParametersInternal();
		}

		if (_portfolioSettings.GetGearBoxForPortfolio().MotorTypeIsDirectGearBoxMotor)
		{
			return GetGearedMotorConfigContextParametersInternal();
		}

		return new Dictionary<string, object>();
	}

	/// <summary>
	/// Return drive system motor speed config context params.
	/// </summary>
	/// <returns>The config context parameters.</returns>
	public Dictionary<string, object> GetDriveSystemMotorConfigContextParameters()
	{
		// Drive systems use the plain motor context, the same one as the non-geared branch above.
		return GetMotorConfigContextParametersInternal();
	}

	public Dictionary<string, object> GetMotorConfigContextParameters4AdapterGearedMotor()
	{
		return GetMotorConfigContextParametersInternal();
	}

	/// <summary>
	/// Resolves the builder factory and the current culture on every call and builds the config
	/// input with an empty list of controller inputs. It returns the context dictionary, or a new
	/// empty dictionary when the input, its context or the dictionary is null. The other config
	/// context helpers below follow this pattern and differ only in the builder method and its
	/// arguments.
	/// </summary>
	private Dictionary<string, object> GetMotorConfigContextParametersInternal()
	{
		var motorConfigInputBuilderFactory = InstanceProvider.Resolve<IConfigInputBuilderFactory>();
		var currentCulture = InstanceProvider.Resolve<ISizerDesktopGlobalization>().GetCurrentCulture();
		var configInput = motorConfigInputBuilderFactory
			.CreateForMotor(Id,
				new List<IConfigInputFromController>(),
				currentCulture)
			.CreateConfigInput();

		return (Dictionary<string, object>)(configInput?.ConfigContext?.ContextDictionary ??
											new Dictionary<string, object>());
	}

	private Dictionary<string, object> GetLinearMotorConfigContextParametersInternal()
	{
		var motorConfigInputBuilderFactory = InstanceProvider.Resolve<IConfigInputBuilderFactory>();
		var currentCulture = InstanceProvider.Resolve<ISizerDesktopGlobalization>().GetCurrentCulture();
		// The current motor's linear motor dim specs are the extra builder input.
		var linearMotorDimSpecs = GetMotor()!.GetLinearMotorDimSpecs();
		var configInput = motorConfigInputBuilderFactory
			.CreateForLinearMotor(Id,
				linearMotorDimSpecs,
				new List<IConfigInputFromController>(),
				currentCulture)
			.CreateConfigInput();

		return (Dictionary<string, object>)(configInput?.ConfigContext?.ContextDictionary ??
											new Dictionary<string, object>());
	}

	private Dictionary<string, object> GetGearedMotorConfigContextParametersInternal()
	{
		var motorConfigInputBuilderFactory = InstanceProvider.Resolve<IConfigInputBuilderFactory>();
		var currentCulture = InstanceProvider.Resolve<ISizerDesktopGlobalization>().GetCurrentCulture();
		var configInput = motorConfigInputBuilderFactory
			.CreateForGearedMotor(Id,
				new List<IConfigInputFromController>(),
				currentCulture)
			.CreateConfigInput();

		return (Dictionary<string, object>)(configInput?.ConfigContext?.ContextDictionary ??
											new Dictionary<string, object>());
	}

	/// <summary>
	/// Return the config context params for start config.
	/// </summary>
	/// <returns>The config context parameters.</returns>
	public Dictionary<string, object> GetMotorConfigContextParameters4StartConfig(MotorProductDataId motorDataId, int converterSeriesId)
	{
		// Has no linear branch: anything other than a non-geared or direct gearbox motor type gets
		// an empty dictionary.
		if (_portfolioSettings.GetGearBoxForPortfolio().MotorTypeIsNonGearedMotor)
		{
			return GetMotorConfigContextParameters4StartConfigInternal(motorDataId);
		}

		if (_portfolioSettings.GetGearBoxForPortfolio().MotorTypeIsDirectGearBoxMotor)
		{
			return GetGearedMotorConfigContextParameters4StartConfigInternal(motorDataId);
		}

		return new Dictionary<string, object>();
	}

	/// <summary>
	/// Return drive system motor param context config params for start config.
	/// </summary>
	/// <returns>The config context parameters.</returns>
	public Dictionary<string, object> GetDriveSystemMotorConfigContextParameters4StartConfig(MotorProductDataId motorDataId)
	{
		// Drive systems reuse the non-geared start configuration context.
		return GetMotorConfigContextParameters4StartConfigInternal(motorDataId);
	}

	/// <summary>
	/// Return the config context params for start config motor of geared motor packages in adapter solutions.
	/// </summary>
	/// <returns>The config context parameters.</returns>
	public Dictionary<string, object> GetMotorConfigContextParameters4AdapterGearedMotor4StartConfig(MotorProductDataId motorDataId, int converterSeriesId)
	{
		return GetMotorConfigContextParameters4StartConfigInternal(motorDataId);
	}

	private Dictionary<string, object> GetMotorConfigContextParameters4StartConfigInternal(MotorProductDataId motorDataId)
	{
		// Start configuration variant: the given motor product data id goes to the builder
		// alongside the axis id.
		var motorConfigInputBuilderFactory = InstanceProvider.Resolve<IConfigInputBuilderFactory>();
		var currentCulture = InstanceProvider.Resolve<ISizerDesktopGlobalization>().GetCurrentCulture();
		var configInput = motorConfigInputBuilderFactory
			.CreateForMotor4StartConfig(Id,
				motorDataId,
				new List<IConfigInputFromController>(),
				currentCulture)
			.CreateConfigInput();

		return (Dictionary<string, object>)(configInput?.ConfigContext?.ContextDictionary ??
											new Dictionary<string, object>());
	}

	private Dictionary<string, object> GetGearedMotorConfigContextParameters4StartConfigInternal(MotorProductDataId motorDataId)
	{
		var motorConfigInputBuilderFactory = InstanceProvider.Resolve<IConfigInputBuilderFactory>();
		var currentCulture = InstanceProvider.Resolve<ISizerDesktopGlobalization>().GetCurrentCulture();
		var configInput = motorConfigInputBuilderFactory
			.CreateForGearedMotor4StartConfig(Id,
				motorDataId,
				new List<IConfigInputFromController>(),
				currentCulture)
			.CreateConfigInput();

		return (Dictionary<string, object>)(configInput?.ConfigContext?.ContextDictionary ??
											new Dictionary<string, object>());
	}

	public Dictionary<string, object> GetLinearMotorConfigContextParameters4StartConfig(LinearMotorProductDataId motorDataId, int converterSeriesId)
	{
		// Throws InvalidOperationException unless the portfolio motor solution is Linear.
		if (_portfolioSettings.GetMotorSolution() != MotorSolution.Linear)
		{
			throw new InvalidOperationException("Call only allowed for linear motors.");
		}

		var motorConfigInputBuilderFactory = InstanceProvider.Resolve<IConfigInputBuilderFactory>();
		var currentCulture = InstanceProvider.Resolve<ISizerDesktopGlobalization>().GetCurrentCulture();
		var configInput = motorConfigInputBuilderFactory
			.CreateForLinearMotor4StartConfig(Id,
				motorDataId,
				new List<IConfigInputFromController>(),
				currentCulture)
			.CreateConfigInput();

		return (Dictionary<string, object>)(configInput?.ConfigContext?.ContextDictionary ??
											new Dictionary<string, object>());
	}

	public Dictionary<string, object> GetLinearMotorConfigContextParameters()
	{
		if (_portfolioSettings.GetMotorSolution() != MotorSolution.Linear)
		{
			throw new InvalidOperationException("Call only allowed for linear motors.");
		}

		var motorConfigInputBuilderFactory = InstanceProvider.Resolve<IConfigInputBuilderFactory>();
		var currentCulture = InstanceProvider.Resolve<ISizerDesktopGlobalization>().GetCurrentCulture();
		// With no motor, null dim specs are passed to the builder.
		var linearMotorDimSpecs = GetMotor()?.GetLinearMotorDimSpecs();
		var configInput = motorConfigInputBuilderFactory
			.CreateForLinearMotor(Id,
				linearMotorDimSpecs,
				new List<IConfigInputFromController>(),
				currentCulture)
			.CreateConfigInput();

		return (Dictionary<string, object>)(configInput?.ConfigContext?.ContextDictionary ??
											new Dictionary<string, object>());
	}


	public Dictionary<string, object> GetGearboxConfigContextParameters4AdapterGearedMotor()
	{
		// Builds the adapter gearbox context for this axis; an empty dictionary comes back when
		// the builder yields no context.
		var emptyDictionary = new Dictionary<string, object>();
		var motorConfigInputBuilderFactory = InstanceProvider.Resolve<IConfigInputBuilderFactory>();
		var currentCulture = InstanceProvider.Resolve<ISizerDesktopGlobalization>().GetCurrentCulture();
		var configInput = motorConfigInputBuilderFactory
			.CreateForAdapterGearbox(Id,
				new List<IConfigInputFromController>(),
				currentCulture)
			.CreateConfigInput();

		return (Dictionary<string, object>)(configInput?.ConfigContext?.ContextDictionary ??
											emptyDictionary);
	}

	/// <summary>
	/// Return the config context parameters for the start config.
	/// </summary>
	public Dictionary<string, object> GetGearboxConfigContextParameters4AdapterGearedMotor4StartConfig(MotorProductDataId motorDataId, int converterSeriesId)
	{
		var emptyDictionary = new Dictionary<string, object>();
		var motorConfigInputBuilderFactory = InstanceProvider.Resolve<IConfigInputBuilderFactory>();
		var currentCulture = InstanceProvider.Resolve<ISizerDesktopGlobalization>().GetCurrentCulture();
		var configInput = motorConfigInputBuilderFactory
			.CreateForAdapterGearbox4StartConfig(Id,
				motorDataId,
				new List<IConfigInputFromController>(),
				currentCulture)
			.CreateConfigInput();

		return (Dictionary<string, object>)(configInput?.ConfigContext?.ContextDictionary ??
											emptyDictionary);
	}

	private Dictionary<string, object> GetFreqConvConfigContextParameters()
	{
		// Collects supply, ambient, explosion protection, certificate, control and installation
		// settings from the portfolio, and maps most of them through the config context mapper.
		// Converter-specific entries are added only when a frequency converter exists.
		var calculationPoint = _portfolioSettings.GetAmbientConditions4FrequencyConverter();
		var regenerativeFunction = _portfolioSettings.GetPortfolioRegenerativeBrake();
		var numberOfPhases = _portfolioSettings.GetMainsPhases();
		// Both supply voltages are converted to int before mapping.
		var supplyVoltage = Convert.ToInt32(_portfolioSettings.GetStandardVoltageOfSupplySystem().Value);
		var permanentlyDivergentSupplyVoltage = Convert.ToInt32(_portfolioSettings.GetPermanentlyDivergentSupplyVoltage().Value);
		var frequency = _portfolioSettings.GetFrequency();
		var fieldbusInterface = _configContextMapper.GeneralInputsConfigContexts.FieldbusInterface(_portfolioSettings.GetPortfolioFieldbus());
		var safetyFunctions = _configContextMapper.GeneralInputsConfigContexts.SafetyFunctions(_portfolioSettings.GetSafetyFunctions());
		var motionControl = _configContextMapper.GeneralInputsConfigContexts.MotionControlRequirements(_portfolioSettings.GetPortfolioMotionControl());
		var speedControlMode = _configContextMapper.GeneralInputsConfigContexts.SpeedControlMode(_portfolioSettings.GetPortfolioSpeedControl());
		var converter = GetFrequencyConverter();
		var installationAltitude = calculationPoint.InstallationAltitude;
		var ambientTemperature = calculationPoint.AmbientTemperature;
		var minimalExplosionDust = _configContextMapper.GeneralInputsConfigContexts.MinimalExplosionProtectionDust(_portfolioSettings.GetExplosionProtectionDust());
		var minimalExplosionGas = _configContextMapper.GeneralInputsConfigContexts.MinimalExplosionProtectionGas(_portfolioSettings.GetExplosionProtectionGas());
		var standardSupplySystem = _configContextMapper.GeneralInputsConfigContexts.StandardSupplySystem(supplyVoltage, numberOfPhases, frequency);
		// The lowest supply voltage entry is the permanently divergent supply voltage.
		var lowestSupplyVoltage = permanentlyDivergentSupplyVoltage;
		var maxDCLinkVoltage = converter?.GetMaxDcLinkVoltage();
		var defaultVPM = GetDefaultVPM();
		// Default_VPM stays false unless the converter reports a maximum DC-link voltage and a
		// DefaultVPM exists. Then the significance-based Double.IsEqual picks VPM410 for 410 and
		// VPM820 for 820, and any other voltage leaves it false.
		var default_VPM = false;
		if (maxDCLinkVoltage.HasValue && defaultVPM != null)
		{
			if (Double.IsEqual(maxDCLinkVoltage.Value, 410))
			{
				default_VPM = defaultVPM.VPM410;
			}
			else if (Double.IsEqual(maxDCLinkVoltage.Value, 820))
			{
				default_VPM = defaultVPM.VPM820;
			}
		}
		var motorTechnology = GetMotorTechnology();
		// True only for reluctance motor technology.
		var reluctanceMotorSupport = motorTechnology == MotorTechnology.Reluctance;
		var cert = _configContextMapper.GeneralInputsConfigContexts.Certificates(_portfolioSettings.GetProductCertificates());
		var regenerativeMode = _configContextMapper.FreqConvConfigContexts.RegenerativeMode(regenerativeFunction);
		var installation =
			_configContextMapper.GeneralInputsConfigContexts.Installation(_portfolioSettings.GetPortfolioInstallation(),
				_portfolioSettings.GetPortfolioFcMounting(),
				_portfolioSettings.GetAxisDriveType());

		var dictionary = new Dictionary<string, object>
		{
			{ ConfigContextList.FieldbusInterface, fieldbusInterface },
			{ ConfigContextList.SafetyFunctions, safetyFunctions },
			{ ConfigContextList.MotionControlRequirements, motionControl },
			{ ConfigContextList.SpeedControlMode, speedControlMode },
			{ ConfigContextList.InstallationAltituteFrequencyConverter, installationAltitude },
			{ ConfigContextList.AmbientTemperatureFrequencyConverter, ambientTemperature },
			{ ConfigContextList.MinimalExplosionProtectionGas, minimalExplosionGas },
			{ ConfigContextList.MinimalExplosionProtectionDust, minimalExplosionDust },
			{ ConfigContextList.StandardSupplySystem, standardSupplySystem },
			{ ConfigContextList.LowestSupplyVoltage, lowestSupplyVoltage },
			{ ConfigContextList.ReluctanceMotorSupport, reluctanceMotorSupport },
			{ ConfigContextList.Certificates, cert },
			{ ConfigContextList.RegenerativeMode, regenerativeMode },
			{ ConfigContextList.Default_VPM, default_VPM },
			{ ConfigContextList.Installation, installation },
			{ ConfigContextList.MotorTechnology, _configContextMapper.GeneralInputsConfigContexts.MotorTechnology(motorTechnology) }
		};

		// Without a frequency converter, neither pulse frequency nor custom braking resistor is
		// added.
		if (converter != null)
		{
			var pulseFrequency = converter.GetSelectedPulseFrequency();
			// A null or non-positive pulse frequency leaves the entry out, because the lifted
			// comparison with 0 is false for null.
			if (pulseFrequency > 0)
			{
				dictionary.Add(ConfigContextList.PulseFrequency,
					_configContextMapper.FreqConvConfigContexts.PulseFrequency(pulseFrequency.Value));
			}
			dictionary.Add(ConfigContextList.CustomBrakingResistor, converter.IsCustomBrakingResistorSelected());
		}

		return dictionary;
	}

	public Dictionary<string, object> GetDriveSystemConverterConfigContextParameters()
	{
		// Starts from the frequency converter context, then replaces the converter's custom
		// braking resistor entry with the drive system motor's own flag. With no motor the entry
		// is left out entirely, and SeriesID is set to 0 when the base dictionary lacks it.
		var motor = GetMotor();
		var dictionary = GetFreqConvConfigContextParameters();
		if (dictionary.ContainsKey(ConfigContextList.CustomBrakingResistor))
		{
			dictionary.Remove(ConfigContextList.CustomBrakingResistor); // special handling for drive system
		}

		if (motor != null)
		{
			dictionary.Add(ConfigContextList.CustomBrakingResistor, motor.IsDriveSystemCustomBrakingResistorSelected());
		}

		if (!dictionary.ContainsKey(ConfigContextList.SeriesID))
		{
			dictionary.Add(ConfigContextList.SeriesID, 0); // set default value to 0
		}

		return dictionary;
	}

	public PortfolioSelectionData GetPortfolioSelectionData()
	{
		return PortfolioSelectionAdapterHelper.GetPortfolioSelectionData(_portfolioSettings);
	}

	public bool IsAxis4DriveSystem()
	{
		// A multi axis (motor module) never counts as a drive system, whatever the graph reports.
		if (_portfolioSettings.GetAxisDriveType() == AxisDriveType.MultiAxis)
		{
			return false;
		}

		return _axis.IsAxis4DriveSystem();
	}

	public bool IsAxis4LinearMotor()
	{
		return _portfolioSettings.GetMotorSolution() == MotorSolution.Linear;
	}

	public bool IsAxis4LowVoltageSupplySystem()
	{
		return _portfolioSettings.GetStandardSupplySystem().IsLowVoltage();
	}

	public bool IsAxis4ExtraLowVoltageSupplySystem()
	{
		return _portfolioSettings.GetStandardSupplySystem().IsExtraLowVoltage();
	}

	public bool IsAxis4ElvIntegrated()
	{
		// Requires both an extra-low-voltage supply system and the ELV integrated drive type;
		// either one alone gives false.
		return IsAxis4ExtraLowVoltageSupplySystem() && _portfolioSettings.GetAxisDriveType() == AxisDriveType.ExtraLowVoltageIntegratedAxis;
	}

	public bool IsAxisWithLinearTechnology()
	{
		// For an alien motor the answer is its linear technology flag, or false when no alien
		// motor device exists; otherwise it is whether the portfolio's motor solution is Linear.
		return IsAxisWithAlienMotor()
			? GetAlienMotor()?.GetIsLinearTechnology() ?? false
			: _portfolioSettings.GetMotorSolution() == MotorSolution.Linear;
	}

	public IMotor? GetMotor()
	{
		// Takes the first device of rotary motor or drive system type and wraps it in a new Motor
		// adapter on each call, or returns null when neither exists. Two calls give two separate
		// wrapper instances over the same device.
		var motorDevice = _axis.GetDevices().FirstOrDefault(
			device => device.DeviceType.DeviceTypeId == RotaryMotorDeviceType.GetInstance().DeviceTypeId ||
				      device.DeviceType.DeviceTypeId == DriveSystemDeviceType.GetInstance().DeviceTypeId);
		if (motorDevice == null)
		{
			return null;
		}

		return new Desktop.Motor.PlugIn.Types.Motor(motorDevice,
			ReadOnlyPropertyPersistence,
			TstServices,
			InstanceProvider);
	}


	public IAlienMotor? GetAlienMotor()
	{
		// Same lookup for the alien motor device type, also wrapped anew on each call.
		var motorDevice = _axis.GetDevices().FirstOrDefault(
			device => device.DeviceType.DeviceTypeId == AlienMotorDeviceType.GetInstance().DeviceTypeId);
		if (motorDevice == null)
		{
			return null;
		}

		return new AlienMotor(motorDevice,
			ReadOnlyPropertyPersistence,
			TstServices,
			InstanceProvider);
	}

	public ICable GetCable()
	{
		return _cable;
	}

	public IReadOnlyRampUpAdapter GetReadOnlyRampUpAdapter()
	{
		return _rampUpAdapter;
	}

	public IRampUpAdapter GetRampUpAdapter()
	{
		return _rampUpAdapter;
	}

	public IFrequencyConverter? GetFrequencyConverter()
	{
		var freqConvDevice = _axis.GetDevices().FirstOrDefault(
			device => device.DeviceType.DeviceTypeId == FrequencyConverterDeviceType.GetInstance().DeviceTypeId);
		if (freqConvDevice == null)
		{
			return null;
		}

		// The low-voltage flag is read from the portfolio at call time and passed into the new
		// wrapper.
		return new FrequencyConverter(_portfolioSettings.GetStandardSupplySystem().IsLowVoltage(), freqConvDevice, TstServices, InstanceProvider,
			ReadOnlyPropertyPersistence, _graphChangeDispatcher);
	}

	public IMotorModule? GetMotorModule()
	{
		var motorModuleDevice = _axis.GetDevices().FirstOrDefault(
			device => device.DeviceType.DeviceTypeId == MotorModuleDeviceType.GetInstance().DeviceTypeId);
		if (motorModuleDevice == null)
		{
			return null;
		}

		return new MotorModule(motorModuleDevice, TstServices, InstanceProvider, ReadOnlyPropertyPersistence, _graphChangeDispatcher);
	}

	IReadOnlyMotorModule? IReadOnlyAxis.GetMotorModule()
	{
		return GetMotorModule();
	}

	public IConverter? GetConverter()
	{
		// Single-axis drive types get the frequency converter and every other drive type gets the
		// motor module; null when that device is missing.
		return _portfolioSettings.GetAxisDriveType().IsSingleAxis()
			? GetFrequencyConverter()
			: GetMotorModule();
	}

	IReadOnlyConverter? IReadOnlyAxis.GetConverter()
	{
		return GetConverter();
	}

	public IMotor? CreateMotor()
	{
		// The traversing distance service, run without cancellation, and the axis data lookup both
		// finish before the command opens and are handed into it; the new motor is then looked up
		// again through GetMotor.
		var dimSpecDataProvider = InstanceProvider.Resolve<IDimSpecDataProvider>();
		var factory = InstanceProvider.Resolve<ICalculateTraversingDistanceInputFactory>();
		var service =
			InstanceProvider
				.Resolve<
					IServiceJobEx<CalculateTraversingDistanceInput,
						CalculateTraversingDistanceResult>>();
		var input = factory.Create(_axis.Id);
		var traversingDistanceResult = service.Execute(input, null, CancellationToken.None);
		var axisDataForMotors = AxisDataForMotorFactory.GetAxisDataForMotor(Id);

		new SizerCommand("ID_AddMotor", graph =>
		{
			var axisId = _axis.Id;
			CreateMotor(graph, axisId, dimSpecDataProvider, traversingDistanceResult, axisDataForMotors);
		}).Execute();
		return GetMotor();
	}

	/// <summary>
	/// Create a motor for an axis and its options.
	/// </summary>
	/// <param name="graph">The graph accessor</param>
	public string CreateMotor(IGraph graph, string axisId, IDimSpecDataProvider dimSpecDataProvider, CalculateTraversingDistanceResult calculateTraversingDistanceResult,
		IAxisDataForMotors axisDataForMotors)
	{
		// Builds a persistence stack over the given graph, so this overload must run inside an
		// open command. The rotary motor device factory then creates the device under this axis,
		// with a name generated from the ID_Motor key, and the new object id is returned.
		var versionInfo = TstVersionInfoProvider.GetWriteVersionInfo(graph);
		IPropertyPersistence propertyPersistence = new TstPropertyPersistence(graph);
		IMotorPersistence motorPersistence = new MotorPersistence(propertyPersistence);
		IReadOnlyPortfolioPersistence readOnlyPortfolioPersistence = new ReadOnlyPortfolioPersistence(propertyPersistence);
		ILinearMotorPersistence linearMotorPersistence = new LinearMotorPersistence(propertyPersistence, FeatureToggleState);
		IFilterPersistence filterPersistence = new FilterPersistence(propertyPersistence);
		var persistenceAccessor = new PersistenceAccessor();
		persistenceAccessor.Set(propertyPersistence);
		IAxisPersistence axisPersistence = new AxisPersistence(persistenceAccessor);

		var graphAccessor = new GraphAccessor();
		graphAccessor.Set(graph);

		var objectManager = new SizerObjectManager(graphAccessor);
		var currentAxis = new SizerAxis(axisId);
		var factory = new RotaryMotorDeviceFactory(dimSpecDataProvider, calculateTraversingDistanceResult.TraversingDistance, objectManager, versionInfo,
			readOnlyPortfolioPersistence, motorPersistence, linearMotorPersistence, filterPersistence, axisPersistence,
			MotorSupportedControlModeProviderFactory, ConverterSupportedControlModeProviderFactory);
		var deviceName = new TstSizerNameService(TstServices.NameService, graphAccessor).CreateName(currentAxis, "ID_Motor");

		return factory.CreateDevice(currentAxis, deviceName).ObjectId;
	}

	public IAlienMotor? CreateAlienMotor()
	{
		// Same pattern as CreateMotor, without traversing distance or dim spec data.
		new SizerCommand("ID_AddMotor", graph =>
		{
			var axisId = _axis.Id;
			CreateAlienMotor(graph, axisId, TstServices.NameService);
		}).Execute();
		return GetAlienMotor();
	}

	/// <summary>
	/// Create an alien motor for an axis and its options.
	/// </summary>
	public string CreateAlienMotor(IGraph graph, string axisId, INameService nameService)
	{
		// Uses the name service passed in, whereas the other create overloads take it from
		// TstServices.
		var versionInfo = TstVersionInfoProvider.GetWriteVersionInfo(graph);
		IPropertyPersistence propertyPersistence = new TstPropertyPersistence(graph);
		IAlienMotorPersistence alienMotorPersistence = new AlienMotorPersistence(propertyPersistence);
		IReadOnlyPortfolioPersistence readOnlyPortfolioPersistence = new ReadOnlyPortfolioPersistence(propertyPersistence);
		var persistenceAccessor = new PersistenceAccessor();
		persistenceAccessor.Set(propertyPersistence);
		IAxisPersistence axisPersistence = new AxisPersistence(persistenceAccessor);

		var graphAccessor = new GraphAccessor();
		graphAccessor.Set(graph);

		var objectManager = new SizerObjectManager(graphAccessor);
		var currentAxis = new SizerAxis(axisId);
		var factory = new AlienMotorDeviceFactory(objectManager, versionInfo,
			alienMotorPersistence, readOnlyPortfolioPersistence, axisPersistence,
			MotorSupportedControlModeProviderFactory, ConverterSupportedControlModeProviderFactory);
		var deviceName = new TstSizerNameService(nameService, graphAccessor).CreateName(currentAxis, "ID_Motor");

		return factory.CreateDevice(currentAxis, deviceName).ObjectId;
	}

	public IMotor? CreateDriveSystem()
	{
		// The dim spec provider and the ELV integrated flag are resolved inside the command, and
		// the axis id is taken from the writer.
		new SizerCommand("ID_AddDriveSystem", graph =>
		{
			var axis = graph.GetWriter(_axis);
			var dimSpecDataProvider = InstanceProvider.Resolve<IDimSpecDataProvider>();
			var isElvIntegrated = IsAxis4ElvIntegrated();
			CreateDriveSystem(graph, axis.Id, dimSpecDataProvider, isElvIntegrated);
		}).Execute();
		return GetMotor();
	}

	public string CreateDriveSystem(IGraph graph, string axisId, IDimSpecDataProvider dimSpecDataProvider, bool isElvIntegrated)
	{
		// Must run inside an open command, like the other graph overloads. isElvIntegrated goes to
		// the drive system factory, and the name comes from the ID_DriveSystem key.
		var versionInfo = TstVersionInfoProvider.GetWriteVersionInfo(graph);
		IPropertyPersistence propertyPersistence = new TstPropertyPersistence(graph);
		IReadOnlyPortfolioPersistence readOnlyPortfolioPersistence = new ReadOnlyPortfolioPersistence(propertyPersistence);
		IMotorPersistence motorPersistence = new MotorPersistence(propertyPersistence);
		IFilterPersistence filterPersistence = new FilterPersistence(propertyPersistence);
		var persistenceAccessor = new PersistenceAccessor();
		persistenceAccessor.Set(propertyPersistence);
		IAxisPersistence axisPersistence = new AxisPersistence(persistenceAccessor);

		var graphAccessor = new GraphAccessor();
		graphAccessor.Set(graph);

		var objectManager = new SizerObjectManager(graphAccessor);
		var currentAxis = new SizerAxis(axisId);
		var factory = new DriveSystemDeviceFactory(dimSpecDataProvider, isElvIntegrated, objectManager, versionInfo, readOnlyPortfolioPersistence, motorPersistence,
			filterPersistence, axisPersistence, MotorSupportedControlModeProviderFactory, ConverterSupportedControlModeProviderFactory);
		var deviceName = new TstSizerNameService(TstServices.NameService, graphAccessor).CreateName(currentAxis, "ID_DriveSystem");

		return factory.CreateDevice(currentAxis, deviceName).ObjectId;
	}

	public IFrequencyConverter? CreateFrequencyConverter()
	{
		// Creates the device under the writable axis, then looks it up through
		// GetFrequencyConverter, which returns null if no device of that type is found.
		new SizerCommand("ID_AddFrequencyConverter", graphAccessor =>
		{
			var axis = graphAccessor.GetWriter(_axis);
			var versionInfo = TstVersionInfoProvider.GetWriteVersionInfo(graphAccessor);
			IPropertyPersistence propertyPersistence = new TstPropertyPersistence(graphAccessor);
			PluginDeviceFactory factory = new FrequencyConverterDeviceFactory(TstServices.NameService, versionInfo, propertyPersistence);
			factory.CreateDevice(axis, "ID_FrequencyConverter");
		}).Execute();
		return GetFrequencyConverter();
	}

	public IMotorModule? CreateMotorModule()
	{
		// Same as CreateFrequencyConverter for the motor module device type.
		new SizerCommand("ID_AddMotorModule", graphAccessor =>
		{
			var axis = graphAccessor.GetWriter(_axis);
			var versionInfo = TstVersionInfoProvider.GetWriteVersionInfo(graphAccessor);
			IPropertyPersistence propertyPersistence = new TstPropertyPersistence(graphAccessor);
			PluginDeviceFactory factory = new MotorModuleDeviceFactory(TstServices.NameService, versionInfo, propertyPersistence);
			factory.CreateDevice(axis, "ID_MotorModule");
		}).Execute();
		return GetMotorModule();
	}

	/// <summary>
	/// Delete the motor that is assigned in the current configuration of the axis.
	/// </summary>
	public void DeleteSelectedMotor()
	{
		// Picks the drive system device on an ELV integrated axis and the rotary motor device
		// otherwise, and First throws if it is missing. The motor wrapper deletes the device and
		// its options inside the command.
		var motorToDelete = _axis.GetDevices().First(
			x =>
				IsAxis4ElvIntegrated()
					? x.DeviceType.DeviceTypeId == DriveSystemDeviceType.GetInstance().DeviceTypeId
					: x.DeviceType.DeviceTypeId == RotaryMotorDeviceType.GetInstance().DeviceTypeId);
		var motor = GetMotor();
		new SizerCommand("ID_Command_DeleteSelectedMotor", graphAccessor =>
		{
			var writableMotor = graphAccessor.GetWriter(motorToDelete);
			motor.DeleteSelectedMotorAndOptionsInTransaction(writableMotor, graphAccessor);
		}).Execute();
	}

	/// <summary>
	/// Sets the axis type.
	/// </summary>
	public void SetAxisType(AxisType axisType)
	{
		// The local function runs inside the command. It stores the type first, then dispatches
		// AxisTypeChanged with this adapter, the axis id, the new type and the assigned control
		// unit id, so listeners receive the same graph.
		SizerCommand.CreateAndExecute("ID_Command_ChangedAxisType", Changed);

		void Changed(IGraph graph)
		{
			SetAxisTypeInTransaction(graph, axisType);

			var cuId = GetAssignedControlUnitId();
			_graphChangeDispatcher.Dispatch(new AxisTypeChanged(graph, this, Id, axisType, cuId));
		}
	}

	/// <summary>
	/// Sets the <paramref name="axisType"/> to the specified axis in transaction.
	/// </summary>
	/// <param name="graph">The graph for transaction.</param>
	/// <param name="axisType">The axis type to be writing in the graph.</param>
	/// <exception cref="ArgumentNullException"></exception>
	public void SetAxisTypeInTransaction(IGraph graph, AxisType axisType)
	{
		// Throws for a null graph; the enum is written through a writer of that graph, so the
		// caller's command owns the change.
		ArgumentNullException.ThrowIfNull(graph);
		var writableAxis = graph.GetWriter(_axis);
		SerializationHelperCommons.StoreEnum(writableAxis, "AxisType", axisType);
	}

	/// <summary>
	/// Remove axis type.
	/// </summary>
	public void RemoveAxisType()
	{
		new SizerCommand("ID_Command_ChangedAxisType",
			graphAccessor => { RemoveAxisTypeInTransaction(graphAccessor); }).Execute();
	}

	/// <summary>
	/// Remove the axis type in transaction.
	/// </summary>
	/// <param name="graph">The graph for transaction.</param>
	///  <exception cref="ArgumentNullException"></exception>
	public void RemoveAxisTypeInTransaction(IGraph graph)
	{
		// Throws for a null graph; the stored AxisType is deleted through that graph's writer,
		// after which GetAxisType returns null.
		ArgumentNullException.ThrowIfNull(graph);
		var writableAxis = graph.GetWriter(_axis);
		SerializationHelperCommons.DeleteEnum(writableAxis, "AxisType");
	}

	public int GetSelectedFreqConvSeriesId()
	{
		// when motor module is internal, return the assigned series id
		var isMotorModule = _portfolioSettings.GetAxisDriveType() == AxisDriveType.MultiAxis;
		if (isMotorModule && IsMotorModuleInternal())
		{
			return GetCombiSlotData()?.SeriesId ?? -1;
		}

		var converter = isMotorModule ? GetMotorModule() : (IReadOnlyBaseConverter)GetFrequencyConverter();

		return converter?.GetSelectedBaseTypeSeriesId() ?? -1;
	}

	public string? GetAssignedDcLinkId()
	{
		// Source id of the first DC-link connection, or null when there is none.
		var logicalConnectionWrapper = new LogicalConnectionWrapper(_axis, LogicalConnectionGuids.DcLinkAxisConnection);
		var logicalConnection = logicalConnectionWrapper.GetConnections().FirstOrDefault();
		return logicalConnection?.Source.Id;
	}

	/// <summary>
	/// Check whether an axis is assigned to an Combi. For this the AxisType under Condition have to be set.
	/// </summary>
	public bool IsCombi()
	{
		// An axis without a combi slot gives null, and UNKNOWN also counts as not assigned.
		var combiAssignement = GetCombiSlotType();
		return combiAssignement != null && combiAssignement != CombiSlotType.UNKNOWN;
	}

	public bool IsMotorSelected()
	{
		// An alien motor counts as selected only when its validation is Done and its dimensioning
		// status reports complete motor data. Any other motor counts as selected once a base type
		// data id is stored.
		return IsAxisWithAlienMotor()
			? GetAlienMotor()?.GetValidateMotorValidationState() == ValidationState.Done &&
			  GetAlienMotor()?.GetAlienMotorDimensioningStatus().Ok_MotorDataComplete == ValidationResult.Ok
			: GetMotor()?.GetSelectedBaseTypeDataId() != null;
	}

	public ValidationState GetValidateMotorValidationState()
	{
		return IsAxisWithAlienMotor()
			? GetAlienMotor()?.GetValidateMotorValidationState() ?? ValidationState.Uninitialized
			: GetMotor()?.GetValidateMotorValidationState() ?? ValidationState.Uninitialized;
	}

	public string GetMotorId()
	{
		// Empty string when the relevant motor device is missing.
		return IsAxisWithAlienMotor() ? GetAlienMotor()?.Id ?? string.Empty :
			GetMotor()?.Id ?? string.Empty;
	}

	public DefaultVPM? GetDefaultVPM()
	{
		// Null when the relevant motor is missing.
		return IsAxisWithAlienMotor()
			? GetAlienMotor()?.GetDefaultVPM()
			: GetMotor()?.GetDefaultVPM();
	}

	public MotorTechnology GetMotorTechnology()
	{
		// Alien motors map RotaryAsynchronous to Asynchronous and every other technology, or a
		// missing alien motor, to Synchron. Other motors report the technology from their basic
		// data, with Synchron as fallback.
		if (IsAxisWithAlienMotor())
		{
			var alienTechnology = GetAlienMotor()?.GetTechnology();
			if (alienTechnology == Technology.RotaryAsynchronous)
			{
				return MotorTechnology.Asynchronous;
			}

			return MotorTechnology.Synchron;
		}

		return GetMotor()?.GetMotorBasicData()?.MotorTechnology ?? MotorTechnology.Synchron;
	}

	public string? GetAssignedLineModuleId()
	{
		// Source of the combi line module assignment connection, or null when the axis is not in a
		// combi.
		return GetCombiLogicalConnection()?.Source.Id;
	}

	/// <summary>
	/// Check whether a converter or a motor module is selected for this axis
	/// Internal motor module is not configured or selected explicitly, but is selected automatically
	/// </summary>
	/// <returns>true, if a converter or motor module is selected.</returns>
	public bool IsConverterSelected()
	{
		// An internal motor module is chosen automatically, so it counts as selected without
		// reading any converter.
		var hasInternalMotorModule = IsMotorModuleInternal();
		if (hasInternalMotorModule)
		{
			return true;
		}

		var converter = GetConverter();
		return converter?.GetSelectedBaseTypeOrderNumber() != null;
	}

	public CombiSlotType? GetCombiSlotType()
	{
		return GetCombiSlotData()?.Type;
	}

	public string? GetCombiMotorModuleOrderNumber()
	{
		// Reads the order number stored on the combi connection; null when there is no such
		// connection.
		var logicalConnection = GetCombiLogicalConnection();
		if (logicalConnection == null)
		{
			return null;
		}

		return
			logicalConnection.RestoreString(
				"CombiInternalMotorModuleOrderNumber");
	}

	/// <summary>
	/// Check whether an axis is assigned to an Combi with an internal motor module
	/// </summary>
	/// <returns>A <see cref="bool"/> which indicates, whether an axis is assigned to an Combi with an internal motor module</returns>
	public bool IsMotorModuleInternal()
	{
		// No combi slot means no internal motor module.
		var combiSlot = GetCombiSlotData();
		if (combiSlot == null)
		{
			return false;
		}

		return combiSlot.Type.IsInternal();
	}

	/// <summary>
	/// Check whether an axis is assigned to an Combi with an motor module expansion
	/// </summary>
	/// <returns>A <see cref="bool"/> which indicates, whether an axis is assigned to an Combi with a motor module expansion</returns>
	public bool IsMotorModuleExpansion()
	{
		var combiSlot = GetCombiSlotData();
		if (combiSlot == null)
		{
			return false;
		}

		return combiSlot.Type.IsExpansion();
	}

	/// <summary>
	/// Get original motor module info
	/// </summary>
	/// <returns>The original motor module info</returns>
	public MotorModuleInfo? GetOriginalMotorModuleInfo()
	{
		var logicalConnection = GetCombiLogicalConnection();
		if (logicalConnection == null)
		{
			return null;
		}

		// Reads the original motor module slot JSON from the combi connection; a missing
		// connection or a missing value gives null.
		var combiAssignmentSlotJson =
			logicalConnection.RestoreString(
				"CombiAssignmentSlotMomo");
		if (combiAssignmentSlotJson == null)
		{
			return null;
		}

		var motorModuleSlot = JsonConvert.DeserializeObject<OriginalMotorModule>(combiAssignmentSlotJson);
		var articles = motorModuleSlot.Config.SelectMany(x => x.Articles).ToArray();
		// When no configuration has articles, the info keeps the order number and series id but
		// has no order numbers.
		if (!articles.Any())
		{
			var motorModuleInfo4OriginalMoMos = new MotorModuleInfo
			{
				OrderNumber = motorModuleSlot.OrderNumber,
				SeriesId = motorModuleSlot.SeriesId,
				OrderNumbers = null
			};
			return motorModuleInfo4OriginalMoMos;
		}

		var orderNumberWithQuantity = new List<IOrderNumberWithQuantity>();
		string? primaryOrderNumber = null;
		// The last PrimaryProduct article becomes the primary order number, each AdditionalProduct
		// is added with quantity 0, and other article types are skipped. Example: [primary A,
		// additional B, additional C] gives primary A and the additional list [B, C].
		foreach (var articleWithProperties in articles)
		{
			if (articleWithProperties.Type == ArticleType.PrimaryProduct)
			{
				primaryOrderNumber = articleWithProperties.OrderNumber;
			}
			else if (articleWithProperties.Type == ArticleType.AdditionalProduct)
			{
				orderNumberWithQuantity.Add(new OrderNumberWithQuantity(null, null, articleWithProperties.OrderNumber, 0));
			}
		}
		var motorModuleInfo = new MotorModuleInfo
		{
			OrderNumber = motorModuleSlot.OrderNumber, SeriesId = motorModuleSlot.SeriesId,
			OrderNumbers = new OrderNumbers(primaryOrderNumber, orderNumberWithQuantity, primaryOrderNumber)
		};
		return motorModuleInfo;
	}

	/// <summary>
	/// Gets the selected pulse frequency of the assigned motor module.
	/// </summary>
	/// <returns>A <see cref="int"/> which holds the selected pulsed frequency.</returns>
	public int? GetSelectedPulseFrequency()
	{
		var combiAssignmentSlot = GetCombiSlotData();
		// With no combi slot, or with a motor module expansion, the converter's own pulse
		// frequency is returned; an internal module uses the value stored in the combi slot.
		if (combiAssignmentSlot == null || combiAssignmentSlot.Type.IsExpansion())
		{
			return GetConverter()?.GetSelectedPulseFrequency();
		}
		return combiAssignmentSlot.SelectedPulseFrequency;
	}

	/// <summary>
	/// Gets the actual pulse frequency of the assigned motor module.
	/// </summary>
	/// <returns>A <see cref="int"/> which holds the actual pulsed frequency.</returns>
	public double? GetActualPulseFrequency()
	{
		// 2058780 check whether it is internal combi
		var combiAssignmentSlot = GetCombiSlotData();
		if (combiAssignmentSlot == null || combiAssignmentSlot.Type.IsExpansion())
		{
			return GetConverter()?.GetActualPulseFrequency();
		}
		// Internal motor modules read the actual pulse frequency from session storage under
		// CombiActualPulseFrequency, keyed by the axis id.
		Storage.TryGetValue<double?>(_axis.Id, "CombiActualPulseFrequency", out var actualPulseFrequency);
		return actualPulseFrequency;
	}

	/// <summary>
	/// Gets new adjusted rated power for internal motor module.
	/// </summary>
	/// <returns>A <see cref="int"/> which holds new adjusted rated power.</returns>
	public double? GetAdjustedRatedPowerForInternalMoMo()
	{
		var combiAssignmentSlot = GetCombiSlotData();
		// Only internal combi motor modules have an adjusted rated power; every other case returns
		// null.
		if (combiAssignmentSlot == null || combiAssignmentSlot.Type.IsExpansion())
		{
			return null;
		}
		Storage.TryGetValue<double?>(_axis.Id, "CombiAdjustedRatedPower", out var adjustedRatedPower);
		return adjustedRatedPower;
	}

	/// <summary>
	/// Gets a collection of available pulse frequencies of the assigned motor module.
	/// </summary>
	/// <returns>A <see cref="List{int?}"/> which holds the available pulsed frequencies.</returns>
	public IEnumerable<int?> GetAvailablePulseFrequencies()
	{
		var isInternalMoMo = IsMotorModuleInternal();
		// Internal modules read a stored JSON list of frequencies and give an empty sequence when
		// none is stored. Other axes defer to the converter, which gives null when there is no
		// converter.
		if (!isInternalMoMo)
		{
			return GetConverter()?.GetAvailablePulseFrequencies();
		}

		if (Storage.TryGetValue<string>(_axis.Id, "CombiAvailablePulseFrequencies", out var result))
		{
			return result.DeserializeData<List<int?>>();
		}

		return Enumerable.Empty<int?>();
	}

	/// <summary>
	/// Set the required pulse frequency to the motor module
	/// </summary>
	/// <param name="pulseFrequency">The required <see cref="int?"/> pulse frequency.</param>
	public void SetRequiredPulseFrequency(int? pulseFrequency)
	{
		var isInternalMoMo = IsMotorModuleInternal();
		// Non-internal axes defer to the converter. For an internal module the combi slot JSON is
		// rewritten with the same type and series id and the new pulse frequency, and only when
		// that frequency differs from the current selection.
		if (!isInternalMoMo)
		{
			GetConverter()?.SetRequiredPulseFrequency(pulseFrequency);
		}
		else if (GetSelectedPulseFrequency() != pulseFrequency)
		{
			var logicalConnection = GetCombiLogicalConnection();
			new SizerCommand("ID_Command_SetRequiredPulseFrequency", _ =>
			{
				var jsonCombiAssignmentSlot = SerializationHelperCommons.RestoreString(logicalConnection, "CombiAssignmentSlot");
				var combiAssignmentSlot = JsonConvert.DeserializeObject<CombiAssignmentSlotPersistence>(jsonCombiAssignmentSlot);
				jsonCombiAssignmentSlot = JsonConvert.SerializeObject(new CombiAssignmentSlotPersistence(combiAssignmentSlot.Type, combiAssignmentSlot.SeriesId, pulseFrequency));
				SerializationHelperCommons.StoreString(logicalConnection, "CombiAssignmentSlot", jsonCombiAssignmentSlot);
			}).Execute();
		}
	}

	/// <summary>
	/// Gets the pulse frequency validation result.
	/// </summary>
	/// <returns>A <see cref="int?"/> which holds the validation result.</returns>
	public ValidationResult? GetPulseFrequencyValidationResult()
	{
		var isInternalMoMo = IsMotorModuleInternal();
		if (!isInternalMoMo)
		{
			return GetConverter()?.GetPulseFrequencyValidationResult();
		}

		// Only the applicability result of the stored pulse frequency dimensioning status is
		// returned; null when none is stored.
		if (Storage.TryGetValue<DimensioningStatusPulseFrequency>(_axis.Id, "CombiPulseFrequencyValidationResult", out var result))
		{
			return result.Ok_Applicability;
		}
		return null;
	}

	/// <summary>
	/// Gets the minimum pulse frequency for the assigned motor module.
	/// </summary>
	/// <returns>A <see cref="int"/> which holds the minimum settable frequency.</returns>
	public double? GetCombiMinPulseFrequency()
	{
		var isMoMo = IsMotorModuleInternal();
		// Non-internal axes ask the motor module, not the frequency converter, so an axis without
		// a motor module device yields null.
		if (!isMoMo)
		{
			return GetMotorModule()?.GetMinPulseFrequency();
		}

		Storage.TryGetValue<double>(_axis.Id, "CombiMinPulseFrequency", out var result);
		return result;
	}

	/// <summary>
	/// Gets the maximum pulse frequency for the assigned motor module.
	/// </summary>
	/// <returns>A <see cref="int"/> which holds the maximum settable frequency.</returns>
	public double? GetCombiMaxPulseFrequency()
	{
		var isMoMo = IsMotorModuleInternal();
		// Mirrors GetCombiMinPulseFrequency, using the CombiMaxPulseFrequency key.
		if (!isMoMo)
		{
			return GetMotorModule()?.GetMaxPulseFrequency();
		}

		Storage.TryGetValue<double>(_axis.Id, "CombiMaxPulseFrequency", out var result);
		return result;
	}

	public int? GetCombiSeriesId()
	{
		return GetCombiSlotData()?.SeriesId;
	}

	private CombiAssignmentSlot? GetCombiSlotData()
	{
		// Deserializes the CombiAssignmentSlot JSON from the combi connection on every call, or
		// returns null when the axis has no combi connection. IsCombi, IsMotorModuleInternal and
		// the pulse frequency methods all go through here.
		var logicalConnection = GetCombiLogicalConnection();
		if (logicalConnection == null)
		{
			return null;
		}

		return
			JsonConvert.DeserializeObject<CombiAssignmentSlot>(logicalConnection.RestoreString(
				"CombiAssignmentSlot"));
	}

	private ILogicalConnection? GetCombiLogicalConnection()
	{
		// Only the first line-module-combi assignment connection is used.
		var combiAxis4LineAssignmentConnectionWrapper =
			new LogicalConnectionWrapper(_axis, LogicalConnectionGuids.LineModuleCombiAxisAssignmentConnection);
		var combiAxis4LineAssignmentConnection = combiAxis4LineAssignmentConnectionWrapper.GetConnections().FirstOrDefault();
		return combiAxis4LineAssignmentConnection;
	}

	/// <summary>
	/// Get the parent's path names of this axis.
	/// </summary>
	public string GetGroupPath()
	{
		// The result lists parent ids, root first, each followed by a slash, and leaves out the
		// axis itself. Example: an axis under group p under root r gives "r/p/"; an axis without a
		// parent gives an empty string.
		var sb = new StringBuilder();

		BuildGroupPathRecoursive(_axis, sb);

		return sb.ToString();
	}

	/// <summary>
	/// Recursive function to build the full name of the groups to the root.
	/// </summary>
	private void BuildGroupPathRecoursive(IReadOnlyGroup group, StringBuilder sb)
	{
		var parent = group.GetParent();
		if (parent == null)
		{
			return;
		}

		// Stops endless recursion when a group reports itself as its own parent.
		if (parent.Id == group.Id)
		{
			throw new InvalidOperationException("GetParent() returns this");
		}

		sb.Insert(0, parent.Id + "/");
		BuildGroupPathRecoursive(parent, sb);
	}

	/// <summary>
	/// Get the parent's path names of this axis.
	/// </summary>
	public IEnumerable<string> GetGroupPathNames()
	{
		// Same walk as GetGroupPath, but collects the group names root first, without separators.
		var r = new List<string>();

		BuildGroupPathNamesRecoursive(_axis, r);

		return r;
	}

	/// <summary>
	/// Recursive function to build the full name of the groups to the root.
	/// </summary>
	private static void BuildGroupPathNamesRecoursive(IReadOnlyGroup group, IList<string> groups)
	{
		var parent = group.GetParent();
		if (parent == null)
		{
			return;
		}

		if (parent.Id == group.Id)
		{
			throw new InvalidOperationException("GetParent() returns this");
		}

		groups.Insert(0, parent.GetName());
		BuildGroupPathNamesRecoursive(parent, groups);
	}

	IReadOnlyMotor? IReadOnlyAxis.GetMotor()
	{
		return GetMotor();
	}

	IReadOnlyAlienMotor? IReadOnlyAxis.GetAlienMotor()
	{
		return GetAlienMotor();
	}

	IReadOnlyCable IReadOnlyAxis.GetCable()
	{
		return GetCable();
	}

	public bool IsFrequencyConverterSelected()
	{
		return GetFrequencyConverter()?.GetSelectedBaseTypeDataId() != null;
	}

	IReadOnlyFrequencyConverter? IReadOnlyAxis.GetFrequencyConverter()
	{
		return GetFrequencyConverter();
	}

	public IReadOnlyProduct? GetProduct(ProductType type)
	{
		// Wraps the id of the matching device in a Product over the session graph. For Motor, the
		// portfolio decides between the alien motor and the regular motor; a missing device or any
		// other product type gives null.
		switch (type)
		{
			case ProductType.Motor:
					if (IsAxisWithAlienMotor())
					{
					var alienMotor = GetAlienMotor();
					if (alienMotor != null)
					{
						return new Product(alienMotor.Id, TstServices.Graph);
					}
				}
				else
				{
					var motor = GetMotor();
					if (motor != null)
					{
						return new Product(motor.Id, TstServices.Graph);
					}
				}

				break;
			case ProductType.FreqConv:
				var freqConv = GetFrequencyConverter();
				if (freqConv != null)
				{
					return new Product(freqConv.Id, TstServices.Graph);
				}

				break;
			case ProductType.MoMo:
				var motorModule = GetMotorModule();
				if (motorModule != null)
				{
					return new Product(motorModule.Id, TstServices.Graph);
				}

				break;
			default:
				return null;
		}

		return null;
	}

	/// <summary>
	/// Return the axis of the gantry axis pair that is not this axis.
	/// </summary>
	/// <returns>Null, if the pair does not exist</returns>
	public IReadOnlyAxis? GetOtherGantryAxis()
	{
		// Only for gantry groups: the first axis id in the group scope that differs from this
		// axis's id names the partner.
		if (_loadDistributionSettings.IsGantry() == false)
		{
			return null;
		}

		var otherGantyAxisId = Project.GetAxisIdsFromScopeOfGroup(Id).FirstOrDefault(id => id != Id);
		return Project.GetAxis(otherGantyAxisId);
	}

	public bool? IsLeadingAxis()
	{
		// Null outside a gantry group; inside one, the graph flag decides.
		if (_loadDistributionSettings.IsGantry() == false)
		{
			return null;
		}

		return _axis.IsLeadingAxis();
	}

	/// <summary>
	/// Return true if this axis is in a gantry or main sub group.
	/// </summary>
	public bool IsLoadDistributionAxis()
	{
		// Read directly from the graph group, not from the load distribution settings.
		return _axis.IsGantryAxis() || _axis.IsMainSubAxis();
	}

	public bool? IsMainAxis()
	{
		if (_loadDistributionSettings.IsMainSub() == false)
		{
			return null;
		}

		return _axis.IsMainAxis();
	}

	public IReadOnlyAxis? GetOtherMainSubAxis()
	{
		// Same as GetOtherGantryAxis, but gated on the main-sub check.
		if (_loadDistributionSettings.IsMainSub() == false)
		{
			return null;
		}

		var otherAxisId =
			Project.GetAxisIdsFromScopeOfGroup(Id).FirstOrDefault(id => id != Id);
		return Project.GetAxis(otherAxisId);
	}

	public void SetMotorConverterConfigCombinationValidationResult(ValidateMotorConverterConfigCombinationResult? motorFreqConvConfigCombinationResult)
	{
		// Serializes the configuration constraints of the result, or null for a null result, and
		// stores them unless Equals against the stored list reports a match.
		if (!GetMotorConverterConfigCombinationValidationResult().Equals(motorFreqConvConfigCombinationResult?.ConfigCombinationConstraints))
		{
			Storage.SetValue(_axis, "MotorFreqConvConfigCombinations_ValidationResult", (motorFreqConvConfigCombinationResult?.ConfigCombinationConstraints).SerializeData());
		}
	}

	public void SetMotorConverterConfigCombinationValidationState(ValidationState validationState)
	{
		// Stored as an int and written only on change.
		if (GetMotorConverterConfigCombinationValidationState() != validationState)
		{
			Storage.SetValue(_axis, "MotorFreqConvConfigCombinations_ValidationState", (int)validationState);
		}
	}

	public void DeleteMotorConverterConfigCombinationValidationState()
	{
		Storage.Remove(_axis, "MotorFreqConvConfigCombinations_ValidationState");
	}

	/// <inheritdoc/>
	public void SetSelectedControlMode(ControlMode controlMode, IEnumerable<UpdatedDeviceArticles>? updatedDeviceArticles)
	{
		// No command opens when the mode is unchanged. Inside the command the mode is stored as an
		// int. When updated device articles are given, the control unit articles are updated in
		// the same transaction from the default control unit data, the assigned control unit id
		// and the axis's motion control info.
		var currentControlMode = GetSelectedControlMode();
		if (controlMode == currentControlMode)
		{
			return;
		}

		new SizerCommand("Sizer_ID_Command_ChangedAxisControlMode", graphAccessor =>
		{
			var writableAxis = graphAccessor.GetWriter(_axis);
			writableAxis.StoreInt("ControlMode", (int)controlMode);

			if (updatedDeviceArticles != null)
			{
				ControlUnitData? defaultControlUnitData = _controlElectronicsAdapter.GetDefaultControlUnitData(string.Empty);
				// 2144540: moved retrieval of CU here to bypass retrieving it in article services
				var currentCuId = GetAssignedControlUnitId();

				var motionControlInfo = Project.GetMotionControlFromAxis(Id);
				_controlElectronicsAdapter.UpdateControlUnitArticlesInTransaction(graphAccessor, currentCuId, updatedDeviceArticles, defaultControlUnitData, motionControlInfo);
			}
		}).Execute();
	}

	/// <summary>
	/// Update ControlMode. Only call from service code!
	/// </summary>
	public void SetSelectedControlModeWithinTransaction(IPropertyContainer writableAxis, ControlMode controlMode)
	{
		// The caller must pass a writer from an open transaction; the current mode is read from
		// that writer before the comparison.
		var currentControlMode = writableAxis.RestoreEnum<ControlMode>("ControlMode");
		if (currentControlMode == controlMode)
		{
			return;
		}

		writableAxis.StoreInt("ControlMode", (int)controlMode);
	}

	/// <inheritdoc/>
	public void SetCmcTopoNameInTransaction(IGraph? graph, string topoName)
	{
		// Writes only when the stored topo name differs from the new one.
		var writable = graph?.GetWriter(_axis);
		if (writable.RestoreString("CmcExportTopoName") == topoName)
		{
			return;
		}

		writable.StoreString("CmcExportTopoName", topoName);
	}

	/// <inheritdoc/>
	public string GetCmcTopoName()
	{
		// Empty string when no topo name is stored.
		return _axis.RestoreString("CmcExportTopoName") ?? string.Empty;
	}

	public void SetControlModesValidationResult(ValidateControlModesResult? controlModesValidationResult)
	{
		// A null result leaves the stored value as it is rather than removing it.
		if (controlModesValidationResult == null)
		{
			return;
		}

		Storage.SetValue(_axis, "ValidationResult_SelectedControlMode",
			JsonConvert.SerializeObject(controlModesValidationResult.ControlModeValidationInfo));
	}

	public ControlModeValidationInfo GetControlModesValidationResult()
	{
		// Missing or empty JSON yields a new, empty info object instead of null.
		Storage.TryGetValue<string>(_axis, "ValidationResult_SelectedControlMode", out var jsonString);
		var result = new ControlModeValidationInfo();
		if (string.IsNullOrEmpty(jsonString))
		{
			return result;
		}
		result = JsonConvert.DeserializeObject<ControlModeValidationInfo>(jsonString);

		return result;
	}

	/// <summary>
	/// Deletes the control mode validation result.
	/// </summary>
	public void DeleteControlModesValidationResult()
	{
		Storage.Remove(_axis, "ValidationResult_SelectedControlMode");
	}

	/// <summary>
	/// Sets the control modes validation state.
	/// </summary>
	/// <param name="validationState">The validation state.</param>
	public void SetControlModesValidationState(ValidationState validationState)
	{
		// Stored as an int and written only on change.
		if (GetControlModesValidationState() != validationState)
		{
			Storage.SetValue(_axis, "ValidationState_SelectedControlMode", (int)validationState);
		}
	}

	/// <summary>
	/// Gets the control modes validation state.
	/// </summary>
	/// <returns>The validation state.</returns>
	public ValidationState GetControlModesValidationState()
	{
		Storage.TryGetValue<int>(_axis, "ValidationState_SelectedControlMode", out var validationState);
		return (ValidationState)validationState;
	}

	public void DeleteControlModesValidationState()
	{
		Storage.Remove(_axis, "ValidationState_SelectedControlMode");
	}

	/// <summary>
	/// Deletes the motor converter config combination validation result.
	/// </summary>
	public void DeleteMotorConverterConfigCombinationValidationResult()
	{
		Storage.Remove(_axis, "MotorFreqConvConfigCombinations_ValidationResult");
	}

	/// <inheritdoc/>
	public List<MotorConverterConfCombination> GetMotorConverterConfigCombinationValidationResult()
	{
		// The stored JSON string is handed to DeserializeData even when the key is missing.
		Storage.TryGetValue<string>(_axis, "MotorFreqConvConfigCombinations_ValidationResult", out var jsonString);

		return jsonString.DeserializeData<List<MotorConverterConfCombination>>();
	}

	/// <summary>
	/// Gets the motor converter config combination validation state.
	/// </summary>
	/// <returns>The validation state.</returns>
	public ValidationState GetMotorConverterConfigCombinationValidationState()
	{
		Storage.TryGetValue<int>(_axis, "MotorFreqConvConfigCombinations_ValidationState", out var validationState);
		return (ValidationState)validationState;
	}

	/// <summary>
	/// Gets a flag which indicates whether the resulted gearboxes are different.
	/// </summary>
	/// <returns>A boolean which indicates whether the resulted gearboxes are different.</returns>
	public bool? GetMainSubGearboxesIsDifferent()
	{
		Storage.TryGetValue<bool?>(_axis, "GearboxIsDifferent", out var value);

		return value;
	}

	/// <summary>
	/// Set the flag of flag which indicates whether the resulted gearboxes are different.
	/// </summary>
	public void SetMainSubGearboxesIsDifferent(bool gearboxIsDifferent)
	{
		// Only true is ever stored; false deletes the key, so afterwards the getter returns null
		// rather than false. Example: old true and new false removes the key, and old null with
		// new false also reaches the delete, since null differs from false.
		var gearboxIsDifferentOld = GetMainSubGearboxesIsDifferent();
		if (gearboxIsDifferentOld == gearboxIsDifferent)
		{
			return;
		}
		if (gearboxIsDifferent)
		{
			Storage.SetValue(_axis, "GearboxIsDifferent", true);
		}
		else
		{
			DeleteMainSubGearboxesIsDifferent();
		}
	}

	/// <summary>
	/// Removes flag which indicating whether the gearboxes of main-sub axes are different from the cache.
	/// </summary>
	public void DeleteMainSubGearboxesIsDifferent()
	{
		Storage.Remove(_axis, "GearboxIsDifferent");
	}

	public ProductType GetConverterProductType()
	{
		// A multi axis maps to the motor module product type, and every other drive type to the
		// frequency converter.
		var axisDriveType = GetPortfolioSettings().GetAxisDriveType();
		return axisDriveType == AxisDriveType.MultiAxis
			? ProductType.MoMo
			: ProductType.FreqConv;
	}

	public string? GetMotorDeviceId()
	{
		// for drive system the motor is set as well as for non drive system
		return IsAxisWithAlienMotor() ? GetAlienMotor()?.Id : GetMotor()?.Id;
	}

	public bool IsAxisWithAlienMotor()
	{
		// Null portfolio settings count as no alien motor.
		return GetPortfolioSettings()?.IsAlienMotor() ?? false;
	}

	public IRampUpLoadInfo GetRampUpLoadInfo()
	{
		// This adapter implements IRampUpLoadInfo itself, so it returns itself.
		return this;
	}

	/// <summary>
	/// Is the axis a load characteristic axis,
	/// but not a spindle and not a simple selection?
	/// </summary>
	public bool IsLoadCharacteristicLoadButNotSpindle()
	{
		// False when there is no load group, when it has a spindle with load points, or when no
		// valid load characteristic data exists; only after these checks is the simple selection
		// flag tested.
		var loadAdapter = GetLoadAdapter();
		ILoadGroup? loadGroup = loadAdapter?.GetLoadGroup();
		if (loadGroup == null)
		{
			return false;
		}
		if (loadGroup.HasSpindleWithLoadPointsLoadType())
		{
			return false;
		}
		LoadCharacteristicData? loadCharacteristicData = loadGroup.GetLastValidLoadCharacteristicsData();
		if (loadCharacteristicData == null)
		{
			return false;
		}
		// Only check IsSimpleSelection if it is a load characteristic.
		return loadCharacteristicData.IsSimpleSelection == false;
	}

	public bool IsUnderMultiAxisGroup()
	{
		// Resolves the project from the instance provider and looks up multi axis groups by both
		// the parent id and this axis's own id; either match counts.
		var project = InstanceProvider.Resolve<IProject>();
		var parentMultiAxis = project.GetMultiAxisByChildGroup(ParentId);
		var ownMultiAxis = project.GetMultiAxisByChildGroup(Id);
		return parentMultiAxis != null || ownMultiAxis != null;
	}

	public AxisKind GetAxisKind()
	{
		// Builds a fresh snapshot on each call, so later changes to the axis do not show in an
		// AxisKind already returned.
		return new AxisKind()
		{
			DriveType = _portfolioSettings.GetAxisDriveType(),
			IsCombi = IsCombi(),
			IsGantry = _axis.IsGantryAxis(),
			IsMainSub = _axis.IsMainSubAxis(),
		};
	}

	public string? GetMotorName()
	{
		// Empty string, not null, when no motor or drive system device exists.
		var motor = GetMotor();
		if (motor == null)
		{
			return string.Empty;
		}
		return motor.Name;
	}
}
