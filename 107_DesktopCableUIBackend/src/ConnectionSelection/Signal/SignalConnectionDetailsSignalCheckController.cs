/*
 * Computes the signal-check verdict for one signal connection of an axis: motor encoder,
 * temperature or one of two direct measuring systems. UpdateContent gathers the current selection,
 * the order numbers of its cable articles, the selected motor and converter, an encoder
 * evaluation, the project-wide SMC40 situation, the axis's safety portfolio settings and the
 * signal types of all four connection slots, sends them synchronously to the signal-check service
 * and caches the result. GetSignalCheckDetailsData reads that cache, so it must follow
 * UpdateContent. The slot properties merge values stored on the axis with the selection being
 * edited, and GetConnectionTypes lists the slots whose type is known.
 */
using System;
using System.Collections.Generic;
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Common;
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Common.SettingsProvider;
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Signal;
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Signal.SettingsProvider;
using Desktop.Cable.UI.Common.ConnectionSelection.Common;
using Desktop.Cable.UI.Common.ConnectionSelection.Signal;

using Shared.Cable.ApplicationServices.Common;
using Shared.Cable.ApplicationServices.SS_GetSignalConnSignalCheckDetails;
using Shared.Cable.DomainModel;
using Shared.Cable.DomainModel.ConnectionSelection.Signal;
using Shared.Cable.DomainServices;
using Shared.Cable.DomainServices.Interfaces;
using Shared.Cable.Infrastructure.Adapter.Interfaces;
using Shared.Cable.Infrastructure.Factories.Interfaces;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Globalization;

namespace Desktop.Cable.UI.Backend.ConnectionSelection.Signal;

public class SignalConnectionDetailsSignalCheckController : ISignalConnectionDetailsSignalCheckController
{
    /// <summary>
    /// Initializes a new instance of the <see cref="SignalConnectionDetailsSignalCheckController"/> class.
    /// </summary>
    /// <param name="getSignalConnSignalCheckDetails">Get the signal check details for the cable service.</param>
    /// <param name="selectedMotorInfoFactory">Get the selected motor info for the cable service.</param>
    /// <param name="selectedConverterInfoFactory">Get the selected converter info for the cable service.</param>
    /// <param name="encoderEvaluationInterfaceProvider">Get the encoder evaluation for the cable service.</param>
    /// <param name="axis">The axis for the cable connection.</param>
    /// <param name="settingsProvider">The settings provider for the signal cable connection.</param>
    /// <param name="cableConnectionType">The cable connection type for the signal cable connection.</param>
    /// <param name="globalization">The sizer globalization.</param>
    public SignalConnectionDetailsSignalCheckController(
        ISS_GetSignalConnSignalCheckDetails            getSignalConnSignalCheckDetails,
        ISelectedMotorInfoFactory                       selectedMotorInfoFactory,
        ISelectedConverterInfoFactory                   selectedConverterInfoFactory,
        IEncoderEvaluationInterfaceProvider             encoderEvaluationInterfaceProvider,
        Shared.Axis.Infrastructure.Adapter.Interfaces.IReadOnlyAxis        axis,
        ISignalConnectionSettingsProvider               settingsProvider,
        CableConnectionType                             cableConnectionType,
        ISizerGlobalization                             globalization)
    {
        // The service, factories, axis and settings provider are null-checked here.
        GetSignalConnSignalCheckDetails        = getSignalConnSignalCheckDetails ?? throw new ArgumentNullException(nameof(getSignalConnSignalCheckDetails));
        SelectedMotorInfoFactory               = selectedMotorInfoFactory        ?? throw new ArgumentNullException(nameof(selectedMotorInfoFactory));
        SelectedConverterInfoFactory           = selectedConverterInfoFactory    ?? throw new ArgumentNullException(nameof(selectedConverterInfoFactory));
        // Stored without null checks; this provider and the globalization below are used only when
        // the service input is built.
        EncoderEvaluationInterfaceProvider     = encoderEvaluationInterfaceProvider;
        Axis = axis ?? throw new ArgumentNullException(nameof(axis));
        SettingsProvider = settingsProvider ?? throw new ArgumentNullException(nameof(settingsProvider));
        CableConnectionType                    = cableConnectionType;
        Globalization                          = globalization;
    }

    private Shared.Axis.Infrastructure.Adapter.Interfaces.IReadOnlyAxis Axis { get; }

    private ISignalConnectionSettingsProvider SettingsProvider { get; }

    private CableConnectionType                             CableConnectionType             { get; }
    private Shared.Common.Infrastructure.Globalization.ISizerGlobalization                           Globalization                   { get; }
    private ISS_GetSignalConnSignalCheckDetails             GetSignalConnSignalCheckDetails { get; }
    private ISelectedMotorInfoFactory                        SelectedMotorInfoFactory        { get; }
    private ISelectedConverterInfoFactory                    SelectedConverterInfoFactory    { get; }
    private IEncoderEvaluationInterfaceProvider              EncoderEvaluationInterfaceProvider { get; }
    /// <summary>
    /// Last service result; null until UpdateContent runs.
    /// </summary>
    private Shared.Cable.ApplicationServices.SS_GetSignalConnSignalCheckDetails.GetSignalConnSignalCheckDetailsResult? _getSignalCheckDetailsResult;

    public Shared.Cable.ApplicationServices.SS_GetSignalConnSignalCheckDetails.GetSignalConnSignalCheckDetailsResult? GetSignalCheckDetailsResult
    {
        get => _getSignalCheckDetailsResult;
        set
        {
            // Assigns only when the new value differs under default equality; nothing else reacts
            // to the change.
            if (!EqualityComparer<Shared.Cable.ApplicationServices.SS_GetSignalConnSignalCheckDetails.GetSignalConnSignalCheckDetailsResult?>.Default.Equals(_getSignalCheckDetailsResult, value))
            {
                _getSignalCheckDetailsResult = value;
            }
        }
    }


    private Shared.Cable.DomainModel.ConnectionSelection.Signal.SignalCheckDetails CreateConnectionSignalCheckDetails()
    {
        // The three partial results are combined through GetSumState into the first argument, and
        // the service's overall result is passed separately; with an empty cache this line throws
        // a NullReferenceException.
        return new Shared.Cable.DomainModel.ConnectionSelection.Signal.SignalCheckDetails(new[] {GetSignalCheckDetailsResult.OkSignalInterface, GetSignalCheckDetailsResult.OkCableSuitableForConnection, GetSignalCheckDetailsResult.OkConnectionValidAndSupported}.GetSumState(), GetSignalCheckDetailsResult.OverallSignalCheckResult);
    }

    public Shared.Cable.DomainModel.ConnectionSelection.Signal.SignalCheckDetails GetSignalCheckDetailsData()
    {
        return CreateConnectionSignalCheckDetails();
    }

    public void UpdateContent()
    {
        GetSignalCheckDetailsResult = CallService();
    }

    public GetSignalConnSignalCheckDetailsInput GetSignalConnSignalCheckDetailsInputData()
    {
        // A null selection yields empty order numbers instead of failing.
        var orderNumbersOfCableConnection = CollectOrderNumbersOfConnection(SettingsProvider.GetActualSignalConnectionSelection());

        var selectedMotorInfo            = SelectedMotorInfoFactory.GetSelectedMotorInfo(Axis.Id);
        var selectedConverterInfo        = SelectedConverterInfoFactory.GetSelectedConverterInfo(Axis.Id);
        // The encoder evaluation is created for this axis and the culture currently reported by
        // the globalization service.
        var encoderEvaluation            = EncoderEvaluationInterfaceProvider.CreateEncoderEvaluation(Axis.Id, Globalization.GetCurrentCulture());
        var signalConnectionProperties   = GetSignalConnectionProperties();
        var smc40Info                    = GetSmc40Info();
        
        // The portfolio settings are fetched anew for each of the three values passed on.
        var safetyPortfolioSettings = new SelectedSafetyPortfolioSettings(Axis.GetPortfolioSettings().GetSafetyFunctions(),
                                                                          Axis.GetPortfolioSettings().GetSafetyActualValueSensing(),
                                                                          Axis.GetPortfolioSettings().GetSafetyIntegrityLevel());


        return new GetSignalConnSignalCheckDetailsInput(new SelectedProductInfoAtCableEnds(selectedMotorInfo, selectedConverterInfo), CableConnectionType,
                                                        orderNumbersOfCableConnection, signalConnectionProperties, encoderEvaluation,
                                                        smc40Info, safetyPortfolioSettings);
    }

    /// <summary>
    /// Returns the project-wide SMC40 information for this axis and connection type, extended by
    /// the edited connection when that connection is itself an SMC40.
    /// </summary>
    private ISmc40InfoProvider GetSmc40Info()
    {
        var smc40InfoProvider =
            Axis.GetCable().GetProjectWideSmc40Info(Axis.Id, CableConnectionType);

        var tmpSelectedSignalConnectionSelection =
            SettingsProvider.GetActualSignalConnectionSelection().SignalPreSelection;

        // Only for SIG_SMC40 is a new provider created from the project-wide one together with the
        // selection's second-slot flag; otherwise the project-wide provider is returned unchanged.
        if (tmpSelectedSignalConnectionSelection.SignalConnectionType == SignalConnectionType.SIG_SMC40)
        {
            return Shared.Cable.DomainModel.Smc40InfoProvider.CreateFromAndAddSmc40(smc40InfoProvider,
                tmpSelectedSignalConnectionSelection.UseSecondSmxSlot);
        }

        return smc40InfoProvider;
    }

    /// <summary>
    /// Produces the signal types and encoder settings of all four slots of the axis, taking the
    /// slot this controller edits from the current selection and the rest from the axis.
    /// </summary>
    private SignalConnectionsTypeProperties GetSignalConnectionProperties()
    {
        var cableAdapterInterface = Axis.GetCable();

        // Connection types fall back to UNKNOWN when no selection is stored for the slot, while
        // encoder types and the slot and safety flags are read unconditionally.
        var motorEncoderConnectionType  = cableAdapterInterface.IsSignalConnectionSelectionStored() ? cableAdapterInterface.GetSignalConnectionType() : SignalConnectionType.UNKNOWN;
        var temperatureConnectionType   = cableAdapterInterface.IsTemperatureConnectionSelectionStored() ? cableAdapterInterface.GetTemperatureConnectionType() : SignalConnectionType.UNKNOWN;
        var dms1ConnectionType          = cableAdapterInterface.IsDms1ConnectionSelectionStored() ? cableAdapterInterface.GetDms1ConnectionType() : SignalConnectionType.UNKNOWN;
        var dms1EncoderType             = cableAdapterInterface.GetDms1EncoderType();
        var dms1UseSecondSmxSlot        = cableAdapterInterface.GetDms1UseSecondSmxSlot();
        var dms1UseAsSingleSafetyEncoder = cableAdapterInterface.GetDms1UseAsSingleSafetyEncoder();
        var dms1UseAsDualSafetyEncoder  = cableAdapterInterface.GetDms1UseAsDualSafetyEncoder();
        var dms2ConnectionType          = cableAdapterInterface.IsDms2ConnectionSelectionStored() ? cableAdapterInterface.GetDms2ConnectionType() : SignalConnectionType.UNKNOWN;
        var dms2EncoderType             = cableAdapterInterface.GetDms2EncoderType();
        var dms2UseSecondSmxSlot        = cableAdapterInterface.GetDms2UseSecondSmxSlot();
        var dms2UseAsSingleSafetyEncoder = cableAdapterInterface.GetDms2UseAsSingleSafetyEncoder();
        var dms2UseAsDualSafetyEncoder  = cableAdapterInterface.GetDms2UseAsDualSafetyEncoder();

        // Only the slot this controller edits is overwritten, so the service sees the edited value
        // beside the stored values of the other slots; for example, with DirectMeasurementSystem1
        // and a stored motor encoder selection, the motor encoder type comes from the axis and all
        // five DMS1 values from the settings. Connection types not listed keep the stored values
        // only.
        switch (CableConnectionType)
        {
        case CableConnectionType.Signal:
            // For the motor encoder and temperature slots only the connection type is replaced;
            // they carry no encoder type or slot and safety flags.
            motorEncoderConnectionType = SettingsProvider.GetActualSignalConnectionSelection().SignalPreSelection.SignalConnectionType;
            break;

        case CableConnectionType.Temperature:
            temperatureConnectionType = SettingsProvider.GetActualSignalConnectionSelection().SignalPreSelection.SignalConnectionType;
            break;

        case CableConnectionType.DirectMeasurementSystem1:
            // The selection is fetched from the settings provider once per value taken.
            dms1ConnectionType = SettingsProvider.GetActualSignalConnectionSelection().SignalPreSelection.SignalConnectionType;
            dms1EncoderType    = SettingsProvider.GetActualSignalConnectionSelection().SignalPreSelection.EncoderType;
            dms1UseSecondSmxSlot = SettingsProvider.GetActualSignalConnectionSelection().SignalPreSelection.UseSecondSmxSlot;
            dms1UseAsSingleSafetyEncoder = SettingsProvider.GetActualSignalConnectionSelection().SignalPreSelection.UsableAsSingleSafetyEncoder;
            dms1UseAsDualSafetyEncoder = SettingsProvider.GetActualSignalConnectionSelection().SignalPreSelection.UsableForDualEncoderSafety;

            break;

        case CableConnectionType.DirectMeasurementSystem2:
            dms2ConnectionType = SettingsProvider.GetActualSignalConnectionSelection().SignalPreSelection.SignalConnectionType;
            dms2EncoderType    = SettingsProvider.GetActualSignalConnectionSelection().SignalPreSelection.EncoderType;
            dms2UseSecondSmxSlot = SettingsProvider.GetActualSignalConnectionSelection().SignalPreSelection.UseSecondSmxSlot;
            dms2UseAsSingleSafetyEncoder = SettingsProvider.GetActualSignalConnectionSelection().SignalPreSelection.UsableAsSingleSafetyEncoder;
            dms2UseAsDualSafetyEncoder = SettingsProvider.GetActualSignalConnectionSelection().SignalPreSelection.UsableForDualEncoderSafety;

            break;
        }

        var signalConnectionProperties  = new SignalConnectionsTypeProperties(motorEncoderConnectionType, temperatureConnectionType,
                                                                              dms1EncoderType, dms1ConnectionType, dms1UseSecondSmxSlot, dms1UseAsSingleSafetyEncoder,
                                                                              dms1UseAsDualSafetyEncoder, dms2EncoderType, dms2ConnectionType, 
                                                                              dms2UseSecondSmxSlot, dms2UseAsSingleSafetyEncoder, dms2UseAsDualSafetyEncoder);
        return signalConnectionProperties;
    }


    /// <summary>
    /// Lists the known slots in a fixed order, Signal, Temperature, DMS1, DMS2, skipping those
    /// whose type is UNKNOWN; for example, a stored motor encoder plus an edited DMS1 gives two
    /// entries, and with nothing known the list is empty.
    /// </summary>
    public IEnumerable<ValueTuple<CableConnectionType, SignalConnectionType>> GetConnectionTypes()
    {
        var connectionTypes     = new List<ValueTuple<CableConnectionType, SignalConnectionType>>();
        var connectionProperties = GetSignalConnectionProperties();

        if (connectionProperties.MotorEncoderConnectionType != SignalConnectionType.UNKNOWN)
            connectionTypes.Add(new ValueTuple<CableConnectionType, SignalConnectionType>(CableConnectionType.Signal, connectionProperties.MotorEncoderConnectionType));

        if (connectionProperties.TemperatureConnectionType != SignalConnectionType.UNKNOWN)
            connectionTypes.Add(new ValueTuple<CableConnectionType, SignalConnectionType>(CableConnectionType.Temperature, connectionProperties.TemperatureConnectionType));

        if (connectionProperties.Dms1ConnectionType != SignalConnectionType.UNKNOWN)
        {
            connectionTypes.Add(new ValueTuple<CableConnectionType, SignalConnectionType>(CableConnectionType.DirectMeasurementSystem1, connectionProperties.Dms1ConnectionType));
        }

        if (connectionProperties.Dms2ConnectionType != SignalConnectionType.UNKNOWN)
            connectionTypes.Add(new ValueTuple<CableConnectionType, SignalConnectionType>(CableConnectionType.DirectMeasurementSystem2, connectionProperties.Dms2ConnectionType));

        return connectionTypes;
    }


    /// <summary>
    /// Collects hyphen-free order numbers for the basic cable, the adapter cable and up to three
    /// extension cables of the selection.
    /// </summary>
    private static OrderNumbersOfCableConnection CollectOrderNumbersOfConnection(SignalConnectionSelection signalConnSelection)
    {
        var orderNumbersOfCableConnection = new OrderNumbersOfCableConnection(string.Empty, string.Empty, new List<string>());

        if (signalConnSelection == null)
        {
            return orderNumbersOfCableConnection;
        }

        var orderNumberBasic = string.Empty;
        var orderNumberAdapter = string.Empty;
        var orderNumbersAccessories = new List<string>();

        var cableSelection = signalConnSelection.CableSelection;

        // Without a cable all three results stay empty.
        if (cableSelection.CableSegmentationType.HasCable())
        {
            // Basic and adapter numbers are looked up only when the segmentation type includes
            // that kind of cable, and stay empty when no article is found.
            if (cableSelection.CableSegmentationType.HasBasicCable())
            {
                orderNumberBasic = GetOrderNumberFromArticleType(cableSelection.CableArticles, ArticleAtConnectionType.BasicCable);
            }

            if (cableSelection.CableSegmentationType.HasAdapterCable())
            {
                orderNumberAdapter = GetOrderNumberFromArticleType(cableSelection.CableArticles, ArticleAtConnectionType.AdapterCable);
            }

            // Extension cables are added in the order first, second, third and only when found;
            // for example, a basic cable plus a second extension gives the basic number, an empty
            // adapter number and a one-element accessory list.
            var orderNumberConnector2A = GetOrderNumberFromArticleType(cableSelection.CableArticles, ArticleAtConnectionType.FirstExtensionCable);
            if (!string.IsNullOrEmpty(orderNumberConnector2A))
            {
                orderNumbersAccessories.Add(orderNumberConnector2A);
            }
            var orderNumberConnector3 = GetOrderNumberFromArticleType(cableSelection.CableArticles, ArticleAtConnectionType.SecondExtensionCable);
            if (!string.IsNullOrEmpty(orderNumberConnector3))
            {
                orderNumbersAccessories.Add(orderNumberConnector3);
            }

            var orderNumberConnector4 = GetOrderNumberFromArticleType(cableSelection.CableArticles, ArticleAtConnectionType.ThirdExtensionCable);
            if (!string.IsNullOrEmpty(orderNumberConnector4))
            {
                orderNumbersAccessories.Add(orderNumberConnector4);
            }
        }

        return new OrderNumbersOfCableConnection(orderNumberBasic, orderNumberAdapter, orderNumbersAccessories);
    }

    /// <summary>
    /// Takes the first article of the requested type; a null list, no match or an empty order
    /// number all yield an empty string, otherwise the number without hyphens.
    /// </summary>
    private static string GetOrderNumberFromArticleType(List<CableArticleInformation> articles, ArticleAtConnectionType type2Find)
    {
        var art = articles?.Find(x => x.ArticleAtConnectionType == type2Find);

        if (art != null && !string.IsNullOrEmpty(art.OrderNumber))
        {
            return ArticleWithQuantity.RemoveHyphens(art.OrderNumber);
        }

        return string.Empty;
    }

    private Shared.Cable.ApplicationServices.SS_GetSignalConnSignalCheckDetails.GetSignalConnSignalCheckDetailsResult CallService()
    {
        // The request is synchronous; if it throws, UpdateContent does not assign and the previous
        // result stays cached.
        var checkInput    = GetSignalConnSignalCheckDetailsInputData();
        var result        = GetSignalConnSignalCheckDetails.RequestSync(checkInput);
        return result;
    }

}
