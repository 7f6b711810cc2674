/*
 * Builds the length-check details shown for one signal cable connection of one axis. UpdateContent
 * assembles a service input from the current selection in the settings provider, the axis's
 * selected motor and converter and a permissible-length provider, sends it synchronously to the
 * length-check service and caches the result. GetConnectionLengthCheckDetails turns that cached
 * result into display rows, so UpdateContent must run first: before it the cache is null and
 * reading CheckResult throws a NullReferenceException. Whether a cable is present in the settings
 * decides if lengths and the verdict are reported or left empty.
 */
using System;
using System.Collections.Generic;
using Desktop.Cable.UI.Backend.ConnectionSelection.Common;
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Common;
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Common.SettingsProvider;
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Signal;
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Signal.SettingsProvider;
using Desktop.Cable.UI.Common.ConnectionSelection.Common;
using Desktop.Cable.UI.Common.ConnectionSelection.Signal;
using Desktop.Cable.Infrastructure.Globalization;

using Shared.Cable.ApplicationServices.Common;
using Shared.Cable.ApplicationServices.SS_GetSignalConnLengthCheckDetails;
using Shared.Cable.DomainModel;
using Shared.Cable.DomainModel.ConnectionSelection;
using Shared.Cable.DomainServices.Interfaces;
using Shared.Cable.Infrastructure.Adapter.Interfaces;
using Shared.Cable.Infrastructure.Factories.Interfaces;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;

namespace Desktop.Cable.UI.Backend.ConnectionSelection.Signal;

public class SignalConnectionDetailsLengthCheckController : ISignalConnectionDetailsLengthCheckController
{
    /// <summary>
    /// Initializes a new instance of the <see cref="SignalConnectionDetailsLengthCheckController"/> class.
    /// </summary>
    /// <param name="getSignalConnLengthCheckDetails">Get the cable length check details for the cable service.</param>
    /// <param name="selectedMotorInfoFactory">Get the selected motor info for the cable service.</param>
    /// <param name="selectedConverterInfoFactory">Get the selected converter info for the cable service.</param>
    /// <param name="permissibleCableLengthProviderFactory">Get the permissible cable length provider for the cable service.</param>
    /// <param name="axis">The axis for the cable connection.</param>
    /// <param name="settingsProvider">The settings provider for the signal cable connection.</param>
    /// <param name="cableConnectionType">The cable connection type for the signal cable connection.</param>
    public SignalConnectionDetailsLengthCheckController(
        ISS_GetSignalConnLengthCheckDetails             getSignalConnLengthCheckDetails,
        ISelectedMotorInfoFactory                       selectedMotorInfoFactory,
        ISelectedConverterInfoFactory                   selectedConverterInfoFactory,
        IPermissibleSignalCableLengthProviderFactory    permissibleCableLengthProviderFactory,
        Shared.Axis.Infrastructure.Adapter.Interfaces.IReadOnlyAxis        axis,
        ISignalConnectionSettingsProvider               settingsProvider,
        CableConnectionType                             cableConnectionType)
    {
        // Every reference dependency is null-checked here, so the other members use them without
        // checks; the enum value needs none.
        GetSignalConnLengthCheckDetails        = getSignalConnLengthCheckDetails ?? throw new ArgumentNullException(nameof(getSignalConnLengthCheckDetails));
        SelectedMotorInfoFactory               = selectedMotorInfoFactory        ?? throw new ArgumentNullException(nameof(selectedMotorInfoFactory));
        SelectedConverterInfoFactory           = selectedConverterInfoFactory    ?? throw new ArgumentNullException(nameof(selectedConverterInfoFactory));
        PermissibleCableLengthProviderFactory  = permissibleCableLengthProviderFactory ?? throw new ArgumentNullException(nameof(permissibleCableLengthProviderFactory));
        Axis = axis ?? throw new ArgumentNullException(nameof(axis));
        SettingsProvider = settingsProvider  ?? throw new ArgumentNullException(nameof(settingsProvider));
        CableConnectionType                    = cableConnectionType;
    }

    private Shared.Axis.Infrastructure.Adapter.Interfaces.IReadOnlyAxis Axis { get; }

    private ISignalConnectionSettingsProvider SettingsProvider { get; }

    private CableConnectionType                              CableConnectionType             { get; }
    private ISS_GetSignalConnLengthCheckDetails             GetSignalConnLengthCheckDetails { get; }
    private ISelectedMotorInfoFactory                        SelectedMotorInfoFactory        { get; }
    private ISelectedConverterInfoFactory                    SelectedConverterInfoFactory    { get; }
    private IPermissibleSignalCableLengthProviderFactory     PermissibleCableLengthProviderFactory { get; }
    /// <summary>
    /// Last service result; null until UpdateContent runs, then replaced as a whole on each call.
    /// </summary>
    private Shared.Cable.ApplicationServices.SS_GetSignalConnLengthCheckDetails.GetSignalConnLengthCheckDetailsResult? _getLengthCheckDetailsResult;

    public Shared.Cable.ApplicationServices.SS_GetSignalConnLengthCheckDetails.GetSignalConnLengthCheckDetailsResult? GetLengthCheckDetailsResult
    {
        get => _getLengthCheckDetailsResult;
        set
        {
            // Assigns only when the new value differs under default equality for the result type;
            // nothing else reacts to the change.
            if (!EqualityComparer<Shared.Cable.ApplicationServices.SS_GetSignalConnLengthCheckDetails.GetSignalConnLengthCheckDetailsResult?>.Default.Equals(_getLengthCheckDetailsResult, value))
            {
                _getLengthCheckDetailsResult = value;
            }
        }
    }

    private Shared.Cable.DomainModel.ConnectionSelection.LengthCheckDetails CreateConnectionLengthCheckDetails()
    {
        // Read from the settings when the rows are built, not when the result was cached; without
        // a cable, every value except the physical length is blanked and the verdict is not taken
        // from the service.
        var hasCableSegmentation = SettingsProvider.GetCableSegmentationType().HasCable();

        var cableLengths = new List<SingleDetailInfo>();

        foreach (var cableLength in GetLengthCheckDetailsResult.CheckResult.SelectedCableLengths)
        {
            // One row per selected cable length, labelled by the text id of the tuple's first
            // item; the length value is shown only when a cable is present, otherwise null.
            cableLengths.Add(new SingleDetailInfo(cableLength.Item1.GetTextId(), hasCableSegmentation ? cableLength.Item2.Value : null));
        }

        // The physical length is shown whether or not a cable is present.
        var physicalCableLength = new SingleDetailInfo(@"ID_PhysicalCableLength",
                                                    GetLengthCheckDetailsResult.CheckResult.PhysicalLength);

        var effectiveCableLength = new SingleDetailInfo(@"ID_EffectiveCableLength",
                                                    hasCableSegmentation ? GetLengthCheckDetailsResult.CheckResult.EffectiveLength : null);

        var permissibleCableLength = new SingleDetailInfo(@"ID_PermissibleCableLength",
                                                    hasCableSegmentation ? GetLengthCheckDetailsResult.CheckResult.PermissibleCableLength?.Value : null);

        var tmpResult = new Shared.Cable.DomainModel.ConnectionSelection.LengthCheckDetails(cableLengths, physicalCableLength, effectiveCableLength, permissibleCableLength,
                                                    hasCableSegmentation ? GetLengthCheckDetailsResult.CheckResult.CheckResult : ValidationResult.Unknown);

        return tmpResult;
    }


    /// <summary>
    /// Rebuilds the rows from the cached result on every call; no service request happens here.
    /// </summary>
    public Shared.Cable.DomainModel.ConnectionSelection.LengthCheckDetails GetConnectionLengthCheckDetails()
    {
        return CreateConnectionLengthCheckDetails();
    }

    public void UpdateContent()
    {
        GetLengthCheckDetailsResult = CallService();
    }

    public GetSignalConnLengthCheckDetailsInput GetSignalConnLengthCheckDetailsInputData()
    {
        // The selection comes from the settings provider, so the values being edited are checked
        // rather than only what is stored on the axis.
        var tmpFullSignalConnSelection = SettingsProvider.GetActualSignalConnectionSelection();
        var tmpCableSelection          = tmpFullSignalConnSelection.CableSelection;

        var cableConnectionInfos = new ConnectionLengthInfoHelper(false, tmpCableSelection).GetConnectionLengthInfos();
        // Stays empty unless a cable is present and a basic-cable article exists; the
        // permissible-length provider receives it either way.
        var orderNumberBasic = string.Empty;

        if (tmpCableSelection.CableSegmentationType.HasCable())
        {
            var basic = tmpCableSelection.CableArticles.Find(x => x.ArticleAtConnectionType == ArticleAtConnectionType.BasicCable);

            if (basic != null)
            {
                orderNumberBasic = ArticleWithQuantity.RemoveHyphens(basic.OrderNumber);
            }
        }

        var motor     = SelectedMotorInfoFactory.GetSelectedMotorInfo(Axis.Id);
        var converter = SelectedConverterInfoFactory.GetSelectedConverterInfo(Axis.Id);

        // Direct measuring system connections build the provider from the converter, the encoder
        // type of the selection and the basic order number, without the motor; all other
        // connection types use motor and converter.
        var permissibleCableLengthProvider = CableConnectionType.IsDirectMeasuringSystem() ?
                                                PermissibleCableLengthProviderFactory.CreateForDms(converter,
                                                                                                  tmpFullSignalConnSelection.SignalPreSelection.EncoderType,
                                                                                                  orderNumberBasic) :
                                                PermissibleCableLengthProviderFactory.Create(motor,
                                                                                             converter,
                                                                                             orderNumberBasic);

        // Motor and converter describe the two cable ends for the service.
        var selectedConnectionParts = new SelectedProductInfoAtCableEnds(motor, converter);

        return new GetSignalConnLengthCheckDetailsInput(cableConnectionInfos, selectedConnectionParts, permissibleCableLengthProvider);
    }

    private Shared.Cable.ApplicationServices.SS_GetSignalConnLengthCheckDetails.GetSignalConnLengthCheckDetailsResult CallService()
    {
        var checkInput = GetSignalConnLengthCheckDetailsInputData();
        // The request is synchronous; if it throws, the exception reaches the caller of
        // UpdateContent and the cache keeps its previous value.
        var result     = GetSignalConnLengthCheckDetails.RequestSync(checkInput);
        return result;
    }
}
