/*
 * Builds one ValidateCableConnectionsInput from an axis's stored cable selections, the motor,
 * converter and encoder data, the cabinet options, the load distribution and the safety settings.
 * It also writes the validation result and state back onto the axis cable, and raises InputChanged
 * when observed objects change. RegisterForEvents subscribes to the change observer for the axis
 * ID and for the current motor or alien motor, converter and load IDs. Notify re-subscribes when
 * those objects are replaced and then raises InputChanged. GetInputData reads each connection type
 * through static helpers that all funnel into CreateConnectionLengthInfosFromStoredData. The
 * stored IDs are the shared state; they change only through the paired Register/UnRegister
 * helpers, which keep at most one subscription per kind.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Desktop.Common.Infrastructure.Broker;
using Desktop.Common.Infrastructure.Commons.Observer;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Cable.ApplicationServices.VS_ValidateCableConnections;
using Shared.Cable.DomainModel;
using Shared.Cable.DomainServices;
using Shared.Cable.DomainServices.Interfaces;
using Shared.Cable.Infrastructure.Adapter.Interfaces;
using Shared.Cable.Infrastructure.Factories.Interfaces;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.Infrastructure.Commons.NumericValue;

using ProductInfo = Shared.Cable.ApplicationServices.Common.SelectedProductInfoAtCableEnds;
namespace Desktop.Cable.Infrastructure.Broker;

/// <summary>
/// Acts both as the strategy that supplies and receives validation data and as the listener that
/// the change observer calls through Notify.
/// </summary>
public class ValidateCableConnectionsBrokerStrategy : IBrokerStrategy<ValidateCableConnectionsInput, ValidateCableConnectionsResult>, IChangeNotifiable
{
   /// <summary>
   /// Registered under the axis ID. HandleAxisChanges checks exactly these six IDs: 20001 and 20002
   /// re-subscribe the motor, 20013 the alien motor, and 20005, 20017 and 20018 the converter.
   /// </summary>
   private readonly HashSet<int> _axisNotifications = new() { 
      20013, 
      20001, 
      20002,
      20005,
      20017,
      20018
   };

   /// <summary>
   /// Registered under the axis ID. Any one of these IDs in a notification makes HandleAxisChanges
   /// move the load subscription to the current load.
   /// </summary>
   private readonly HashSet<int> _loadCreationNotifications = new() { 
      60001, 
      60003,
      60002 
   };

   /// <summary>
   /// Registered under the current motor ID instead of the axis ID, and only while the axis has a
   /// regular motor.
   /// </summary>
   private readonly HashSet<int> _motorNotifications = new() { 
      30009
   };

   /// <summary>
   /// Registered under the alien motor ID, and only while RegisterForEvents or a 20013 notification
   /// finds an alien motor.
   /// </summary>
   private readonly HashSet<int> _alienMotorNotifications = new() { 
      31000 
   };

   /// <summary>
   /// Registered under the current converter ID. A converter notification only leads to
   /// InputChanged; it does not re-subscribe anything.
   /// </summary>
   private readonly HashSet<int> _converterNotifications = new() { 
      40005
   };

   /// <summary>
   /// Registered under the axis ID. No ID in this set or the next two sets is inspected in
   /// HandleAxisChanges; these only trigger InputChanged through Notify.
   /// </summary>
   private readonly HashSet<int> _cableNotifications = new()
   {
      50001
   };

   private readonly HashSet<int> _portfolioNotifications = new()
   {
      20115
   };
   
   private readonly HashSet<int> _loadDistributionNotifications = new()
   {
      60600,
      60603,
      60605
   };

   /// <summary>
   /// Registered under the ID of the load used for dimensioning, which RegisterEventsOnLoadChange
   /// tracks in LoadId.
   /// </summary>
   private readonly HashSet<int> _loadNotifications = new()
   {
      60120
   };

   /// <summary>
   /// Stores the collaborators only; no subscriptions are made until RegisterForEvents is called.
   /// </summary>
   public ValidateCableConnectionsBrokerStrategy(
      IAxis axis, 
      ISelectedMotorInfoFactory selectedMotorInfoFactory, 
      ISelectedConverterInfoFactory selectedConverterInfoFactory, 
      ISelectedConverterInfoFactory4DriveSystem selectedConverterInfoFactory4DriveSystem, 
      IPermissibleCableLengthProviderFactory permissibleCableLengthProviderFactory, 
      IPermissibleCableLengthProvider4DriveSystemFactory permissibleCableLengthProviderFactory4DriveSystem,
      IPermissibleSignalCableLengthProviderFactory permissibleSignalCableLengthProviderFactory,
      IMotorDataForPowerCablesFactory motorDataForPowerCablesFactory, 
      IConverterDataForPowerCablesInterfaceProvider converterDataForPowerCablesInterfaceProvider, 
      IEncoderEvaluationInterfaceProvider encoderEvaluationInterfaceProvider,
      IChangeObserver changeObserver,
      CultureInfo cultureInfo)
   {
      Axis = axis;
      SelectedMotorInfoFactory = selectedMotorInfoFactory;
      SelectedConverterInfoFactory = selectedConverterInfoFactory;
      SelectedConverterInfoFactory4DriveSystem = selectedConverterInfoFactory4DriveSystem;
      PermissibleCableLengthProviderFactory = permissibleCableLengthProviderFactory;
      PermissibleCableLengthProviderFactory4DriveSystem = permissibleCableLengthProviderFactory4DriveSystem;
      PermissibleSignalCableLengthProviderFactory = permissibleSignalCableLengthProviderFactory;
      MotorDataForPowerCablesFactory = motorDataForPowerCablesFactory;
      ConverterDataForPowerCablesInterfaceProvider = converterDataForPowerCablesInterfaceProvider;
      EncoderEvaluationInterfaceProvider = encoderEvaluationInterfaceProvider;
      ChangeObserver = changeObserver;
      CultureInfo = cultureInfo;
      // AlienMotorId starts empty, while MotorId, ConverterId and LoadId start null. Both states
      // count as "not registered" because every unregister helper tests with string.IsNullOrEmpty.
      AlienMotorId = string.Empty;
   }

   private IAxis Axis { get; }
   /// <summary>
   /// Protected with a setter so derived classes can use RegisterEventsOnLoadChange and
   /// UnRegisterEventsOnLoadChange; it holds the only load ID currently subscribed, or empty.
   /// </summary>
   protected string LoadId { get; set; }
   private string AlienMotorId { get; set; }
   private string MotorId { get; set; }
   private string ConverterId { get; set; }
   protected IChangeObserver ChangeObserver { get; set; }

   public ISelectedMotorInfoFactory SelectedMotorInfoFactory { get; }
   public ISelectedConverterInfoFactory SelectedConverterInfoFactory { get; }
   public ISelectedConverterInfoFactory4DriveSystem SelectedConverterInfoFactory4DriveSystem { get; }
   private IPermissibleCableLengthProviderFactory PermissibleCableLengthProviderFactory { get; }
   private IPermissibleCableLengthProvider4DriveSystemFactory PermissibleCableLengthProviderFactory4DriveSystem { get; }
   private IPermissibleSignalCableLengthProviderFactory PermissibleSignalCableLengthProviderFactory { get; }
   private IMotorDataForPowerCablesFactory MotorDataForPowerCablesFactory { get; }
   private IConverterDataForPowerCablesInterfaceProvider ConverterDataForPowerCablesInterfaceProvider { get; }
   private IEncoderEvaluationInterfaceProvider EncoderEvaluationInterfaceProvider { get; }
   private CultureInfo CultureInfo { get; }

   public event EventHandler InputChanged;

   /// <summary>
   /// Must run before any notification can arrive. It makes five registrations under the axis ID,
   /// then one under the motor or alien motor, converter and load IDs that exist at this moment.
   /// </summary>
   public void RegisterForEvents()
   {
      ChangeObserver.Register(this, Axis.Id, _axisNotifications);
      ChangeObserver.Register(this, Axis.Id, _loadCreationNotifications);
      ChangeObserver.Register(this, Axis.Id, _portfolioNotifications);
      ChangeObserver.Register(this, Axis.Id, _loadDistributionNotifications);
      ChangeObserver.Register(this, Axis.Id, _cableNotifications);

      // Only one of the two motor kinds is subscribed. A missing object gives an empty ID, which
      // the register helper skips.
      if (Axis.IsAxisWithAlienMotor())
         RegisterForAlienMotorNotifications(Axis.GetAlienMotor()?.Id ?? string.Empty);
      else
         RegisterForMotorNotifications(Axis.GetMotor()?.Id ?? string.Empty);

      // The load ID may be null here; RegisterEventsOnLoadChange treats null like empty and
      // registers nothing.
      RegisterForConverterNotifications(Axis.GetConverter()?.Id ?? string.Empty);
      RegisterEventsOnLoadChange(Axis.GetLoadAdapter()?.Load4Dimensioning?.Id);
   }

   /// <summary>
   /// Releases the per-object subscriptions first, each of which also clears its stored ID, and
   /// then calls UnRegister once for the axis ID under which RegisterForEvents made its five
   /// registrations.
   /// </summary>
   public void UnregisterFromEvents()
   {
      UnRegisterEventsOnLoadChange();
      UnRegisterForAlienMotorNotifications();
      UnRegisterForMotorNotifications();
      UnRegisterForConverterNotifications();
      ChangeObserver.UnRegister(this, Axis.Id);
   }

   /// <summary>
   /// Reads everything fresh from the axis on each call and caches nothing. A missing cable still
   /// gives a complete input: every helper returns empty ConnectionLengthInfos, and the connection
   /// list stays empty.
   /// </summary>
   public ValidateCableConnectionsInput GetInputData()
   {
      var cable = Axis.GetCable();
      var selectedMotorInfo = SelectedMotorInfoFactory.GetSelectedMotorInfo(Axis.Id);
      // Drive-system axes use the dedicated converter info factory. The same switch selects the
      // power cable length provider on the next line.
      var selectedConverterInfo = Axis.IsAxis4DriveSystem() ? SelectedConverterInfoFactory4DriveSystem.GetSelectedConverterInfo(Axis.Id) : SelectedConverterInfoFactory.GetSelectedConverterInfo(Axis.Id);
      var cableLengthProviders = Axis.IsAxis4DriveSystem() ? PermissibleCableLengthProviderFactory4DriveSystem.GetPermissibleCableLengthProvider(Axis.Id, CultureInfo) 
                                                                                                 : PermissibleCableLengthProviderFactory.GetPermissibleCableLengthProvider(Axis.Id, CultureInfo);

      var motorDataForPowerCables = MotorDataForPowerCablesFactory.GetMotorDataForPowerCables(Axis.Id);

      var converterDataForPowerCables = ConverterDataForPowerCablesInterfaceProvider.GetConverterDataForPowerCables(Axis.Id);

      // The ambient temperature is passed as null when the axis has no cable.
      var currentChecker = new CurrentChecker(motorDataForPowerCables, converterDataForPowerCables, cable?.GetPowerCableAmbientTemperature());

      // Falls back to S120MoMoPowerConnectorType.Default when there is no cable or no stored
      // connector type.
      var powerConnectorType = cable?.GetPowerConnectorType() ?? S120MoMoPowerConnectorType.Default;

      // Only connection types with a stored selection are added, so the validation sees just the
      // connections the user configured. Power is added only when its infos report at least one
      // cable.
      var connectionLengthInfos = new List<(CableConnectionType cableConnectionType, ConnectionLengthInfos connectionInfo)>();

      var powerConnectionInfos = GetPowerConnectionInfos(cable);
      if (powerConnectionInfos.HasAnyCable)
         connectionLengthInfos.Add((CableConnectionType.Power, powerConnectionInfos));

      var (signalConnectionInfos, signalCableType) = GetSignalConnectionInfoAndType(cable);
      // A length provider is created for every connection type even when nothing is stored. In
      // that case it receives the order number of the empty infos' basic cable.
      var signalCableLengthProvider = PermissibleSignalCableLengthProviderFactory.Create(selectedMotorInfo, selectedConverterInfo, signalConnectionInfos.BasicCable.CableOrderNumber);
      if (cable?.IsSignalConnectionSelectionStored() == true)
         connectionLengthInfos.Add((CableConnectionType.Signal, signalConnectionInfos));

      var brakeConnectionInfos = GetBrakeConnectionInfo(cable);
      var brakeCableLengthProvider = PermissibleSignalCableLengthProviderFactory.Create(selectedMotorInfo, selectedConverterInfo, brakeConnectionInfos.BasicCable.CableOrderNumber);
      if (cable?.IsBrakeConnectionSelectionStored() == true)
         connectionLengthInfos.Add((CableConnectionType.Brake, brakeConnectionInfos));

      var (temperatureConnectionInfos, temperatureCableType) = GetTemperatureConnectionInfoAndType(cable);
      var temperatureCableLengthProvider = PermissibleSignalCableLengthProviderFactory.Create(selectedMotorInfo, selectedConverterInfo, temperatureConnectionInfos.BasicCable.CableOrderNumber);
      if (cable?.IsTemperatureConnectionSelectionStored() == true)
         connectionLengthInfos.Add((CableConnectionType.Temperature, temperatureConnectionInfos));

      var (dms1ConnectionInfos, dms1EncoderType, dms1SignalCableType, dms1UseSecondSmxSlot, dms1UseAsSingleSafetyEncoder, dms1UseAsDualSafetyEncoder) = GetDms1ConnectionInfo(cable);
      // Length providers for the two direct measurement systems are built from the encoder type
      // and the converter only, without the motor info.
      var dms1CableLengthProvider = PermissibleSignalCableLengthProviderFactory.CreateForDms( selectedConverterInfo, dms1EncoderType, dms1ConnectionInfos.BasicCable.CableOrderNumber);
      if (cable?.IsDms1ConnectionSelectionStored() == true)
         connectionLengthInfos.Add((CableConnectionType.DirectMeasurementSystem1, dms1ConnectionInfos));

      var (dms2ConnectionInfos, dms2EncoderType, dms2SignalCableType, dms2UseSecondSmxSlot, dms2UseAsSingleSafetyEncoder, dms2UseAsDualSafetyEncoder) = GetDms2ConnectionInfo(cable);
      var dms2CableLengthProvider = PermissibleSignalCableLengthProviderFactory.CreateForDms(selectedConverterInfo, dms2EncoderType, dms2ConnectionInfos.BasicCable.CableOrderNumber);
      if (cable?.IsDms2ConnectionSelectionStored() == true)
         connectionLengthInfos.Add((CableConnectionType.DirectMeasurementSystem2, dms2ConnectionInfos));

      var encoderEvaluation = EncoderEvaluationInterfaceProvider.CreateEncoderEvaluation(Axis.Id, CultureInfo);

      var selectedCabinetOptionSmcInfo = GetSelectedCabinetOptionSmcInfo();
      
      // Defaults to None when no settings exist. When both IsGantry and IsMainSub are true,
      // MainSub wins because it is checked second.
      var loadDistributionType = LoadDistributionType.None;
      if (Axis.GetLoadDistributionSettings() is not null)
      {
         if (Axis.GetLoadDistributionSettings()?.IsGantry() ?? false)
            loadDistributionType = LoadDistributionType.Gantry;
         
         if (Axis.GetLoadDistributionSettings()?.IsMainSub() ?? false)
            loadDistributionType = LoadDistributionType.MainSub;
      }

      // The portfolio settings are read three times and are not null-checked, unlike the load
      // distribution settings above.
      var safetyPortfolioSettings = new SelectedSafetyPortfolioSettings(
         Axis.GetPortfolioSettings().GetSafetyFunctions(),
         Axis.GetPortfolioSettings().GetSafetyActualValueSensing(),
         Axis.GetPortfolioSettings().GetSafetyIntegrityLevel());
      
      return new ValidateCableConnectionsInput(
         new ProductInfo(selectedMotorInfo, selectedConverterInfo),
         
         new PermissibleCableLengthProviders(
            cableLengthProviders, 
            signalCableLengthProvider,
            brakeCableLengthProvider,
            temperatureCableLengthProvider,
            dms1CableLengthProvider,
            dms2CableLengthProvider),
         
         currentChecker, 
         connectionLengthInfos, 
         new SignalConnectionsTypeProperties(
            signalCableType,
            temperatureCableType,
            dms1EncoderType,
            dms1SignalCableType,
            dms1UseSecondSmxSlot,
            dms1UseAsSingleSafetyEncoder,
            dms1UseAsDualSafetyEncoder,
            dms2EncoderType,
            dms2SignalCableType,
            dms2UseSecondSmxSlot,
            dms2UseAsSingleSafetyEncoder,
            dms2UseAsDualSafetyEncoder),
         encoderEvaluation, 
         powerConnectorType,
         selectedCabinetOptionSmcInfo,
         loadDistributionType, 
         safetyPortfolioSettings);
   }

   /// <summary>
   /// With no frequency converter, all three cabinet option values are their type defaults.
   /// </summary>
   private SelectedCabinetOptionSmcProperties GetSelectedCabinetOptionSmcInfo()
   {
      var frequencyConverter = Axis.GetFrequencyConverter();
      if (frequencyConverter is null)
         return new SelectedCabinetOptionSmcProperties(default, default, default);

      var (pmOption, smotionOption, monitoringFunction) = frequencyConverter.GetSelectedCabinetOptionSmcInfo();

      return new SelectedCabinetOptionSmcProperties(pmOption, smotionOption, monitoringFunction);
   }

   /// <summary>
   /// Returns empty infos when there is no cable, no stored power selection or no segmentation
   /// type. Otherwise it reads a minimum length only for the parts the segmentation contains. For
   /// example, a segmentation with two extensions fetches the basic, first and second extension
   /// lengths and leaves the third null.
   /// </summary>
   internal static ConnectionLengthInfos GetPowerConnectionInfos(IReadOnlyCable? cableAdapter)
   {
      if (cableAdapter is null)
         return new ConnectionLengthInfos();

      if (!cableAdapter.IsPowerConnectionSelectionStored())
         return new ConnectionLengthInfos();

      var segmentationType = cableAdapter.GetPowerCableSegmentationType();
      if (!segmentationType.HasValue)
         return new ConnectionLengthInfos();

      var extensionCount = segmentationType.Value.ExtensionCount();

      var hasAdapterCable = segmentationType.Value.HasAdapterCable();

      var minLengthBasic = cableAdapter.GetPowerBasicCableMinLength();
      var minLengthAdapter = hasAdapterCable ? cableAdapter.GetPowerAdapterCableMinLength() : null;
      var minLengthExt1 = extensionCount >= 1 ? cableAdapter.GetPowerFirstExtensionCableMinLength() : null;
      var minLengthExt2 = extensionCount >= 2 ? cableAdapter.GetPowerSecondExtensionCableMinLength() : null;
      var minLengthExt3 = extensionCount >= 3 ? cableAdapter.GetPowerThirdExtensionCableMinLength() : null;
      // The articles are materialised once, so each of the five order-number lookups walks the
      // same list.
      var articles = cableAdapter.GetPowerConnectionArticles().ToList();

      return CreateConnectionLengthInfosFromStoredData(segmentationType.Value, minLengthBasic, minLengthAdapter, minLengthExt1, minLengthExt2, minLengthExt3, articles);
   }

   /// <summary>
   /// The signal type is read as soon as a selection is stored, so the caller can get a real type
   /// together with empty infos. That happens when the segmentation is missing or has no cable.
   /// </summary>
   internal static (ConnectionLengthInfos connectionInfos, SignalConnectionType signalType) GetSignalConnectionInfoAndType(IReadOnlyCable? cableAdapter)
   {
      var signalCableType = SignalConnectionType.UNKNOWN;
      if (cableAdapter is null)
         return (new ConnectionLengthInfos(), signalCableType);

      if (!cableAdapter.IsSignalConnectionSelectionStored())
         return (new ConnectionLengthInfos(), signalCableType);

      signalCableType = cableAdapter.GetSignalConnectionType();
      var segmentationType = cableAdapter.GetSignalCableSegmentationType();
      if (!segmentationType.HasValue)
         return (new ConnectionLengthInfos(), signalCableType);

      var minLengthBasic = cableAdapter.GetSignalBasicCableMinLength();
      var hasCable = segmentationType.Value.HasCable();
      var extensionCount = segmentationType.Value.ExtensionCount();

      var hasAdapterCable = segmentationType.Value.HasAdapterCable();
      var minLengthAdapter = hasAdapterCable ? cableAdapter.GetSignalAdapterCableMinLength() : null;
      var minLengthExt1 = extensionCount >= 1 ? cableAdapter.GetSignalFirstExtensionCableMinLength() : null;
      var minLengthExt2 = extensionCount >= 2 ? cableAdapter.GetSignalSecondExtensionCableMinLength() : null;
      var minLengthExt3 = extensionCount >= 3 ? cableAdapter.GetSignalThirdExtensionCableMinLength() : null;
      var articles = cableAdapter.GetSignalConnectionArticles().ToList();

      return (hasCable
         ? CreateConnectionLengthInfosFromStoredData(
            segmentationType.Value, minLengthBasic, minLengthAdapter,
            minLengthExt1, minLengthExt2, minLengthExt3, 
            articles)
         : new ConnectionLengthInfos(), signalCableType);
   }

   /// <summary>
   /// The brake connection has no stored segmentation; it is always treated as Basic, with only the
   /// basic length and no adapter or extension parts.
   /// </summary>
   internal static ConnectionLengthInfos GetBrakeConnectionInfo(IReadOnlyCable? cableAdapter)
   {
      if (cableAdapter is null)
         return new ConnectionLengthInfos();

      if (!cableAdapter.IsBrakeConnectionSelectionStored())
         return new ConnectionLengthInfos();

      var minLengthBasic = cableAdapter.GetBrakeBasicCableMinLength();
      var articles = cableAdapter.GetBrakeConnectionArticles().ToList();

      return CreateConnectionLengthInfosFromStoredData(CableSegmentationType.Basic, minLengthBasic, null, null, null, null, articles);
   }

   /// <summary>
   /// Differs from the signal helper in that the basic length is fetched only when the segmentation
   /// has a basic cable. If it has none, minLengthBasic stays null and
   /// CreateConnectionLengthInfosFromStoredData returns empty infos even though hasCable may be
   /// true.
   /// </summary>
   internal static (ConnectionLengthInfos connectionInfos, SignalConnectionType signalType) GetTemperatureConnectionInfoAndType(IReadOnlyCable? cableAdapter)
   {
      var signalCableType = SignalConnectionType.UNKNOWN;
      if (cableAdapter is null)
         return (new ConnectionLengthInfos(), signalCableType);

      if (!cableAdapter.IsTemperatureConnectionSelectionStored())
         return (new ConnectionLengthInfos(), signalCableType);

      signalCableType = cableAdapter.GetTemperatureConnectionType();
      var segmentationType = cableAdapter.GetTemperatureCableSegmentationType();
      if (!segmentationType.HasValue)
         return (new ConnectionLengthInfos(), signalCableType);

      var hasCable = segmentationType.Value.HasCable();
      var extensionCount = segmentationType.Value.ExtensionCount();
      var hasBasicCable = segmentationType.Value.HasBasicCable();

      var hasAdapterCable = segmentationType.Value.HasAdapterCable();

      var minLengthBasic = hasBasicCable ? cableAdapter.GetTemperatureBasicCableMinLength() : null;
      var minLengthAdapter = hasAdapterCable ? cableAdapter.GetTemperatureAdapterCableMinLength() : null;
      var minLengthExt1 = extensionCount >= 1 ? cableAdapter.GetTemperatureFirstExtensionCableMinLength() : null;
      var minLengthExt2 = extensionCount >= 2 ? cableAdapter.GetTemperatureSecondExtensionCableMinLength() : null;
      var minLengthExt3 = extensionCount >= 3 ? cableAdapter.GetTemperatureThirdExtensionCableMinLength() : null;
      var articles = cableAdapter.GetTemperatureConnectionArticles().ToList();

      return (hasCable
         ? CreateConnectionLengthInfosFromStoredData(segmentationType.Value, minLengthBasic, minLengthAdapter, minLengthExt1, minLengthExt2, minLengthExt3, articles )
         : new ConnectionLengthInfos(), signalCableType);
   }

   /// <summary>
   /// Encoder type, signal type and the three slot and safety flags are returned whenever a
   /// selection is stored, even when the segmentation is missing or NoCable and the infos come back
   /// empty. Before a selection is stored, the defaults are Unknown, UNKNOWN and false.
   /// </summary>
   internal static (ConnectionLengthInfos connectionInfos, EncoderType encoderType, SignalConnectionType signalType, bool useSecondSmxSlot, bool useAsSingleSafetyEncoder, bool useAsDualSafetyEncoder) GetDms1ConnectionInfo(IReadOnlyCable? cableAdapter)
   {
      var encoderType = EncoderType.Unknown;
      var signalCableType = SignalConnectionType.UNKNOWN;
      var useSecondSmxSlot = false;
      var useAsSingleSafetyEncoder = false;
      var useAsDualSafetyEncoder = false;
      if (cableAdapter is null)
         return (new ConnectionLengthInfos(), encoderType, signalCableType, useSecondSmxSlot, useAsSingleSafetyEncoder, useAsDualSafetyEncoder);

      if (!cableAdapter.IsDms1ConnectionSelectionStored())
         return (new ConnectionLengthInfos(), encoderType, signalCableType, useSecondSmxSlot, useAsSingleSafetyEncoder, useAsDualSafetyEncoder);

      encoderType = cableAdapter.GetDms1EncoderType();
      signalCableType = cableAdapter.GetDms1ConnectionType();
      useSecondSmxSlot = cableAdapter.GetDms1UseSecondSmxSlot();
      useAsSingleSafetyEncoder = cableAdapter.GetDms1UseAsSingleSafetyEncoder();
      useAsDualSafetyEncoder = cableAdapter.GetDms1UseAsDualSafetyEncoder();

      var segmentationType = cableAdapter.GetDms1CableSegmentationType();
      if (!segmentationType.HasValue || segmentationType == CableSegmentationType.NoCable)
         return (new ConnectionLengthInfos(), encoderType, signalCableType, useSecondSmxSlot, useAsSingleSafetyEncoder, useAsDualSafetyEncoder);

      var minLengthBasic = cableAdapter.GetDms1BasicCableMinLength();
      
      var hasCable = segmentationType.Value.HasCable();
      var extensionCount = segmentationType.Value.ExtensionCount();

      // Direct measurement connections never pass an adapter length, so their adapter part is
      // always built from null.
      NumericInputValue? minLengthAdapter = null;
      var minLengthExt1 = extensionCount >= 1 ? cableAdapter.GetDms1FirstExtensionCableMinLength() : null;
      var minLengthExt2 = extensionCount >= 2 ? cableAdapter.GetDms1SecondExtensionCableMinLength() : null;
      var minLengthExt3 = extensionCount >= 3 ? cableAdapter.GetDms1ThirdExtensionCableMinLength() : null;
      var articles = cableAdapter.GetDms1ConnectionArticles().ToList();

      return (hasCable
         ? CreateConnectionLengthInfosFromStoredData(segmentationType.Value,minLengthBasic, minLengthAdapter, minLengthExt1, minLengthExt2, minLengthExt3, articles)
         : new ConnectionLengthInfos(), encoderType, signalCableType, useSecondSmxSlot, useAsSingleSafetyEncoder, useAsDualSafetyEncoder);
   }
   /// <summary>
   /// Same steps as GetDms1ConnectionInfo, reading the second direct measurement system's stored
   /// values.
   /// </summary>
   internal static (ConnectionLengthInfos connectionInfos, EncoderType encoderType, SignalConnectionType signalType, bool useSecondSmxSlot, bool useAsSingleSafetyEncoder, bool useAsDualSafetyEncoder) GetDms2ConnectionInfo(IReadOnlyCable? cableAdapter)
   {
      var encoderType = EncoderType.Unknown;
      var signalCableType = SignalConnectionType.UNKNOWN;
      var useSecondSmxSlot = false;
      var useAsSingleSafetyEncoder = false;
      var useAsDualSafetyEncoder = false;
      if (cableAdapter is null)
         return (new ConnectionLengthInfos(), encoderType, signalCableType, useSecondSmxSlot, useAsSingleSafetyEncoder, useAsDualSafetyEncoder);

      if (!cableAdapter.IsDms2ConnectionSelectionStored())
         return (new ConnectionLengthInfos(), encoderType, signalCableType, useSecondSmxSlot, useAsSingleSafetyEncoder, useAsDualSafetyEncoder);

      encoderType = cableAdapter.GetDms2EncoderType();
      signalCableType = cableAdapter.GetDms2ConnectionType();
      useSecondSmxSlot = cableAdapter.GetDms2UseSecondSmxSlot();
      useAsSingleSafetyEncoder = cableAdapter.GetDms2UseAsSingleSafetyEncoder();
      useAsDualSafetyEncoder = cableAdapter.GetDms2UseAsDualSafetyEncoder();
      var segmentationType = cableAdapter.GetDms2CableSegmentationType();
      if (!segmentationType.HasValue || segmentationType == CableSegmentationType.NoCable)
         return (new ConnectionLengthInfos(), encoderType, signalCableType, useSecondSmxSlot, useAsSingleSafetyEncoder, useAsDualSafetyEncoder);

      var minLengthBasic = cableAdapter.GetDms2BasicCableMinLength();
      
      var hasCable = segmentationType.Value.HasCable();
      var extensionCount = segmentationType.Value.ExtensionCount();
      
      NumericInputValue? minLengthAdapter = null;
      var minLengthExt1 = extensionCount >= 1 ? cableAdapter.GetDms2FirstExtensionCableMinLength() : null;
      var minLengthExt2 = extensionCount >= 2 ? cableAdapter.GetDms2SecondExtensionCableMinLength() : null;
      var minLengthExt3 = extensionCount >= 3 ? cableAdapter.GetDms2ThirdExtensionCableMinLength() : null;
      var articles = cableAdapter.GetDms2ConnectionArticles().ToList();

      return (hasCable
         ? CreateConnectionLengthInfosFromStoredData(segmentationType.Value,minLengthBasic, minLengthAdapter, minLengthExt1, minLengthExt2, minLengthExt3, articles)
         : new ConnectionLengthInfos(), encoderType, signalCableType, useSecondSmxSlot, useAsSingleSafetyEncoder, useAsDualSafetyEncoder);
   }

   /// <summary>
   /// Shared by all connection helpers. A basic length without a domain value makes the whole
   /// connection empty, whatever the other parts hold.
   /// </summary>
   private static ConnectionLengthInfos CreateConnectionLengthInfosFromStoredData(CableSegmentationType segmentationType, NumericInputValue? minLengthBasic, NumericInputValue? minLengthAdapter, NumericInputValue? minLengthExt1, NumericInputValue? minLengthExt2, NumericInputValue? minLengthExt3, IList<CableArticleInformation> articles)
   {
      if (minLengthBasic?.DomainValue is not { })
         return new ConnectionLengthInfos();

      // When the segmentation reports no cable, the parts keep their lengths but get empty order
      // numbers, and absent parts become ConnectionPartLengthInfo.Empty(). The power helper can
      // reach this branch because it does not test HasCable first.
      if (!segmentationType.HasCable())
      {
         return new ConnectionLengthInfos(
               segmentationType,
               new ConnectionPartLengthInfo(minLengthBasic.DomainValue.Value, String.Empty),
               minLengthAdapter?.DomainValue is { } ? new ConnectionPartLengthInfo(minLengthAdapter.DomainValue.Value, string.Empty) : ConnectionPartLengthInfo.Empty(),
               minLengthExt1?.DomainValue is { } ? new ConnectionPartLengthInfo(minLengthExt1.DomainValue.Value, string.Empty) : ConnectionPartLengthInfo.Empty(),
               minLengthExt2?.DomainValue is { } ? new ConnectionPartLengthInfo(minLengthExt2.DomainValue.Value, string.Empty) : ConnectionPartLengthInfo.Empty(),
               minLengthExt3?.DomainValue is { } ? new ConnectionPartLengthInfo(minLengthExt3.DomainValue.Value, string.Empty) : ConnectionPartLengthInfo.Empty());
      }

       // When the segmentation has a cable, each of the five parts is always constructed. Its
       // length may be null, and its order number comes from the first article of the matching
       // type, or is empty.
       return new ConnectionLengthInfos(
          segmentationType,
          new ConnectionPartLengthInfo(minLengthBasic.DomainValue, GetOrderNumber4ArticleOfType(articles, ArticleAtConnectionType.BasicCable)),
          new ConnectionPartLengthInfo(minLengthAdapter?.DomainValue, GetOrderNumber4ArticleOfType(articles, ArticleAtConnectionType.AdapterCable)),
          new ConnectionPartLengthInfo(minLengthExt1?.DomainValue, GetOrderNumber4ArticleOfType(articles, ArticleAtConnectionType.FirstExtensionCable)),
          new ConnectionPartLengthInfo(minLengthExt2?.DomainValue, GetOrderNumber4ArticleOfType(articles, ArticleAtConnectionType.SecondExtensionCable)),
          new ConnectionPartLengthInfo(minLengthExt3?.DomainValue, GetOrderNumber4ArticleOfType(articles, ArticleAtConnectionType.ThirdExtensionCable)));
   }

   /// <summary>
   /// Takes the first article whose connection type matches, so a duplicate type is ignored. The
   /// order number is returned with hyphens removed, and an empty string is returned when no
   /// article matches.
   /// </summary>
   internal static string GetOrderNumber4ArticleOfType(IEnumerable<CableArticleInformation> allArticles, ArticleAtConnectionType type)
   {
      var result = string.Empty;
      var articleMatchingType = allArticles.FirstOrDefault(x => x.ArticleAtConnectionType == type);
      if (articleMatchingType is not null)
         return ArticleWithQuantity.RemoveHyphens(articleMatchingType.OrderNumber);
      return result;
   }
   
   /// <summary>
   /// Axis is assigned in the constructor, so this is true whenever a non-null axis was passed.
   /// </summary>
   public bool IsCalculationNecessary()
   {
      return Axis is not null;
   }
   /// <summary>
   /// Always reports Pending; the inputs are not pre-checked here.
   /// </summary>
   public ValidationState GetStateOfInputs()
   {
      return ValidationState.Pending;
   }
   /// <summary>
   /// Stores the per-connection-type results on the axis cable. Unlike GetInputData, it does not
   /// handle a missing cable.
   /// </summary>
   public void SetValidationResult(ValidateCableConnectionsResult result)
   {
      Axis.GetCable().SetCableConnectionsValidationResult(result.Results4AllConnTypes);
   }
   public void DeleteValidationResult()
   {
      Axis.GetCable().DeleteCableConnectionsValidationResult();
   }
   /// <summary>
   /// Validation state lives on the cable and is overwritten through SetValidationState, so nothing
   /// is cleared here.
   /// </summary>
   public void DeleteValidationState()
   {
      // no behaviour needed
   }
   public void SetValidationState(ValidationState validationState)
   {
      Axis.GetCable().SetCableConnectionsValidationState(validationState);
   }
   /// <summary>
   /// Only the notification container for the axis ID drives re-subscription. InputChanged is then
   /// raised for every notification batch, including ones that concern only the motor, converter or
   /// load. A batch with a load creation ID therefore raises it twice, once from
   /// OnLoadCreatedOrRemoved and once here.
   /// </summary>
   public void Notify(IReadOnlySet<OccurredNotifications> notifications)
   {
      HandleAxisChanges(notifications.FirstOrDefault(notificationContainer => notificationContainer.ObjectId == Axis.Id));
      InputChanged?.Invoke(this, EventArgs.Empty);
   }

   /// <summary>
   /// The checks are independent, so one batch can re-subscribe the load, motor, alien motor and
   /// converter together. The load loop stops at the first matching ID so the load is re-subscribed
   /// once.
   /// </summary>
   protected virtual void HandleAxisChanges(OccurredNotifications? occurredNotifications)
   {
      if (occurredNotifications is null)
         return;

      foreach (var notificationId in _loadCreationNotifications)
         if (occurredNotifications.GetNotificationIds().Contains(notificationId))
         {
            OnLoadCreatedOrRemoved();
            break;
         }

      // A motor notification re-subscribes only the regular motor. An existing alien motor
      // subscription stays until a 20013 notification or UnregisterFromEvents.
      if (occurredNotifications.GetNotificationIds().Contains(20001) ||
          occurredNotifications.GetNotificationIds().Contains(20002))
         OnMotorCreatedOrRemoved();

      if (occurredNotifications.GetNotificationIds().Contains(20013))
         OnAlienMotorCreatedOrRemoved();

      if (occurredNotifications.GetNotificationIds().Contains(20005) ||
          occurredNotifications.GetNotificationIds().Contains(20017) ||
          occurredNotifications.GetNotificationIds().Contains(20018))
         OnConverterCreatedOrRemoved();
   }


   private void OnAlienMotorCreatedOrRemoved()
   {
      RegisterForAlienMotorNotifications(Axis.GetAlienMotor()?.Id ?? string.Empty);
   }

   private void OnMotorCreatedOrRemoved()
   {
      RegisterForMotorNotifications(Axis.GetMotor()?.Id ?? string.Empty);
   }

   private void OnConverterCreatedOrRemoved()
   {
      RegisterForConverterNotifications(Axis.GetConverter()?.Id ?? string.Empty);
   }

   /// <summary>
   /// Unsubscribes the old load before reading the current dimensioning load, so a removed load
   /// leaves LoadId empty.
   /// </summary>
   private void OnLoadCreatedOrRemoved()
   {
      UnRegisterEventsOnLoadChange();
      RegisterEventsOnLoadChange(Axis.GetLoadAdapter()?.Load4Dimensioning?.Id);
      InputChanged?.Invoke(this, EventArgs.Empty);
   }

   /// <summary>
   /// Always drops the previous subscription first, so switching or removing the alien motor never
   /// leaves a stale registration. An empty ID ends with nothing registered.
   /// </summary>
   private void RegisterForAlienMotorNotifications(string id)
   {
      UnRegisterForAlienMotorNotifications();

      if (String.IsNullOrEmpty(id)) return;

      AlienMotorId = id;
      ChangeObserver.Register(this, AlienMotorId, _alienMotorNotifications);
   }

   /// <summary>
   /// A no-op while no alien motor is registered. Clearing the ID afterwards stops a second call
   /// from unregistering again.
   /// </summary>
   private void UnRegisterForAlienMotorNotifications()
   {
      if (String.IsNullOrEmpty(AlienMotorId))
         return;

      ChangeObserver.UnRegister(this, AlienMotorId);
      AlienMotorId = String.Empty;
   }

   /// <summary>
   /// Same replace-then-register steps as the alien motor helper, keeping at most one motor
   /// subscription in MotorId.
   /// </summary>
   private void RegisterForMotorNotifications(string id)
   {
      UnRegisterForMotorNotifications();

      if (String.IsNullOrEmpty(id)) return;

      MotorId = id;
      ChangeObserver.Register(this, MotorId, _motorNotifications);
   }

   private void UnRegisterForMotorNotifications()
   {
      if (String.IsNullOrEmpty(MotorId))
         return;

      ChangeObserver.UnRegister(this, MotorId);
      MotorId = String.Empty;
   }



   /// <summary>
   /// Keeps at most one converter subscription in ConverterId. A null or empty ID leaves the
   /// converter unsubscribed.
   /// </summary>
   private void RegisterForConverterNotifications(string id)
   {
      UnRegisterForConverterNotifications();

      if (String.IsNullOrEmpty(id)) return;

      ConverterId = id;
      ChangeObserver.Register(this, ConverterId, _converterNotifications);
   }

   private void UnRegisterForConverterNotifications()
   {
      if (String.IsNullOrEmpty(ConverterId))
         return;

      ChangeObserver.UnRegister(this, ConverterId);
      ConverterId = String.Empty;
   }




   /// <summary>
   /// Replaces any earlier load subscription. A null ID, as passed when the axis has no load
   /// adapter or dimensioning load, leaves LoadId empty.
   /// </summary>
   protected void RegisterEventsOnLoadChange(string newLoadId)
   {
      UnRegisterEventsOnLoadChange();

      if (String.IsNullOrEmpty(newLoadId))
         return;

      LoadId = newLoadId;
      ChangeObserver.Register(this, LoadId, _loadNotifications);
   }
   protected void UnRegisterEventsOnLoadChange()
   {
      if (String.IsNullOrEmpty(LoadId))
         return;

      ChangeObserver.UnRegister(this, LoadId);
      LoadId = string.Empty;
   }

   /// <summary>
   /// Explicit interface implementation that returns the runtime type of this instance through
   /// object.GetType.
   /// </summary>
   Type IChangeNotifiable.GetType()
   {
      return GetType();
   }
}
