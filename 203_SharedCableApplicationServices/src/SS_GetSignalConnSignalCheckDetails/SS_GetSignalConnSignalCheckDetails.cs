/*
 * Runs the signal check for one cable connection as a queued service job and gathers several
 * independent validations into one result. JobFunction first requires a motor and converter
 * selection, then picks a per-cable validator by connection type for interface, suitability and
 * validity. It builds a SignalCableOverallValidation over a new signal connection provider for the
 * encoder count, analog interface, Smc40 and DMS safety checks, while the DriveCLiQ encoder check
 * reads the encoder evaluation directly. Cancellation is checked after the per-cable stage and
 * again before the result is assembled.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading;
using Shared.Cable.ApplicationServices.Common;
using Shared.Cable.DomainModel;
using Shared.Cable.DomainServices;
using Shared.Cable.DomainServices.Interfaces;
using Shared.Cable.DomainServices.Interfaces.Database;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.ApplicationServices.Commons.TaskScheduling;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Siemens.Sizer.Significance;

namespace Shared.Cable.ApplicationServices.SS_GetSignalConnSignalCheckDetails;

public class SS_GetSignalConnSignalCheckDetails : ServiceBase<GetSignalConnSignalCheckDetailsInput, GetSignalConnSignalCheckDetailsResult>, ISS_GetSignalConnSignalCheckDetails
{
    /// <summary>
    /// Passed to ServiceBase with normal priority, the same as in the length check service.
    /// </summary>
    private const int MaxRequestTableSize = 5;

    private readonly IDBAdapterForCables _dbAdapterForCables;

    public SS_GetSignalConnSignalCheckDetails(IServiceInfrastructure serviceInfrastructure,
        IDBAdapterForCables dbAdapterForCables)
        : base(serviceInfrastructure, TaskPriority.Normal, MaxRequestTableSize)
    {
        _dbAdapterForCables = dbAdapterForCables;
    }

    protected override GetSignalConnSignalCheckDetailsResult JobFunction(GetSignalConnSignalCheckDetailsInput input,
        CancelableProgress<int> progress,
        CancellationToken cancelToken)
    {
        // A missing input, motor selection or converter selection ends the job early with Unknown
        // in every field.
        if (!CheckInputParameters(input))
        {
            return new GetSignalConnSignalCheckDetailsResult(ValidationResult.Unknown);
        }
        
        // Null for any connection type other than Signal, Temperature and the two DMS types, which
        // makes the three per-cable results below Unknown.
        ISignalCableProductValidation? signalCableValidator = CreateSignalCableValidator(
            input.ConnectionType, _dbAdapterForCables, input.SelectedProductInfo, input.SignalConnTypeProps);
        
        ValidationResult okSignalInterface =
            signalCableValidator?.ValidateSignalConnectionInterface() ?? ValidationResult.Unknown;
        ValidationResult okCableSuitableForConnection =
            signalCableValidator?.ValidateCableSuitability(input.OrderNumbersOfConnection.BasicCable,
                input.OrderNumbersOfConnection.AdapterCable, input.OrderNumbersOfConnection.Extensions) ?? ValidationResult.Unknown;
        
        var okConnectionValidAndSupported = signalCableValidator?.ValidateConnectionValidity() ?? ValidationResult.Unknown;

        cancelToken.ThrowIfCancellationRequested();
        
        // Whether the selected motor encoder type IsRealMotorEncoder is passed in as a flag; of
        // the encoder count results, the third element is discarded, while the DQ port check also
        // supplies its total encoder count for the aggregate.
        var signalCableOverallValidation = new SignalCableOverallValidation(
            new SignalConnectionProvider(_dbAdapterForCables, input.SelectedProductInfo.SelectionInfoMotor,
                input.SelectedProductInfo.SelectionInfoConverter),
            input.SignalConnTypeProps,
            input.EncoderEvaluation,
            input.Smc40Info,
            input.SelectedProductInfo.SelectionInfoMotor.GetSelectedMotorEncoderType().IsRealMotorEncoder(),
            input.SafetyPortfolioSettings
        );
        (ValidationResult okEncoderCountValidation,
                ValidationResult okMaxEncoderCountOnScalarValidation,
                _)
            = signalCableOverallValidation.ValidateMaxEncoderCount();
        (ValidationResult okEncoderCountOnDqPortValidation,
                ValidationResult okMaxEncoderCountOnScalarDqPortValidation,
                int totalNumberOfEncodersOnDqPortConnected,
                IEnumerable<CableConnectionType> connectionTypesWithExceededMaxConnectedEncoders)
            = signalCableOverallValidation.ValidateMaxEncoderCountOnDqPort();

        // Only the OkValidation part of the analog interface check is kept.
        ValidationResult okSignalInterfaceAnalogOkValidation =
            signalCableOverallValidation.ValidateAnalogSignalInterfaceUsage().OkValidation;

        // Both Smc40 checks run for every connection, but their outcomes count only when this
        // connection type appears in the slot 2 list; otherwise the slot result stays Irrelevant
        // and the too-many flag stays false.
        ValidationResult okSmc40Slot2UsageValidation = ValidationResult.Irrelevant;
        bool okTooManySmc40Result = false;
        var res = signalCableOverallValidation.ValidateSmc40Slot2Usages();
        bool tooManySmc40Result = signalCableOverallValidation.AreTooManySmc40Available().OkValidation;
        if(res.connectionTypesWithSmc40UsedInSlot2.Contains(input.ConnectionType))
        {
            okSmc40Slot2UsageValidation = res.validationResult;
            okTooManySmc40Result = tooManySmc40Result;
        }
            
        // DMS safety encoder settings are validated only when the connection type reports
        // IsDirectMeasuringSystem; every other connection keeps an Irrelevant result.
        var dmsSafetyEncoderValidationResult = new DmsSafetyEncoderValidationResults(ValidationResult.Irrelevant);
        if (input.ConnectionType.IsDirectMeasuringSystem())
        {
            dmsSafetyEncoderValidationResult = signalCableOverallValidation.ValidateDmsSafetyEncoderSettings();
        }

        // Applies to DriveCLiQ and to DMS1 or DMS2 whose configured connection type is SIG_DQ: Ok
        // when the evaluation allows a DriveCLiQ encoder, Error when it does not or is null,
        // Irrelevant otherwise; e.g. DMS2 with Dms2ConnectionType SIG_DQ and no evaluation gives
        // Error.
        ValidationResult ohkDriveCliqEncoderAllowedValidation = ValidationResult.Irrelevant;
        if (input.ConnectionType == CableConnectionType.DriveCLiQ)
        {
            ohkDriveCliqEncoderAllowedValidation = (input.EncoderEvaluation?.DriveCliqEncoderAllowed() ?? false) ? ValidationResult.Ok 
                : ValidationResult.Error;
        }
        else if (input is { ConnectionType: CableConnectionType.DirectMeasurementSystem1, SignalConnTypeProps.Dms1ConnectionType: SignalConnectionType.SIG_DQ }
                 or { ConnectionType: CableConnectionType.DirectMeasurementSystem2, SignalConnTypeProps.Dms2ConnectionType: SignalConnectionType.SIG_DQ })
        {
            ohkDriveCliqEncoderAllowedValidation = (input.EncoderEvaluation?.DriveCliqEncoderAllowed() ?? false) ? ValidationResult.Ok 
                : ValidationResult.Error;
        }

        cancelToken.ThrowIfCancellationRequested();

        // Arguments follow the OverallSignalConnValidationResult constructor order, with the DQ
        // port total as the only count passed.
        var overallSignalCheckResult = new OverallSignalConnValidationResult(
            okEncoderCountValidation,
            okMaxEncoderCountOnScalarValidation,
            okEncoderCountOnDqPortValidation,
            totalNumberOfEncodersOnDqPortConnected,
            okMaxEncoderCountOnScalarDqPortValidation,
            okSignalInterfaceAnalogOkValidation,
            false,
            okSmc40Slot2UsageValidation,
            okTooManySmc40Result,
            dmsSafetyEncoderValidationResult
        );

        return new GetSignalConnSignalCheckDetailsResult(
            okConnectionValidAndSupported,
            okCableSuitableForConnection,
            okSignalInterface,
            ohkDriveCliqEncoderAllowedValidation,
            overallSignalCheckResult
        );
    }

    /// <summary>
    /// Signal and Temperature use the motor and converter selection with their matching connection
    /// type from the properties; DMS1 and DMS2 use only the converter plus that system's encoder
    /// type and connection type. Any other type, DriveCLiQ included, gets null.
    /// </summary>
    internal static ISignalCableProductValidation? CreateSignalCableValidator(CableConnectionType connType,
        IDBAdapterForCables dbAdapterForCables,
        SelectedProductInfoAtCableEnds selectedProductInfo,
        SignalConnectionsTypeProperties signalConnProps)
    {
        switch (connType)
        {
            case CableConnectionType.Signal:
                return new SignalCableProductValidation(dbAdapterForCables, selectedProductInfo.SelectionInfoMotor, selectedProductInfo.SelectionInfoConverter,
                    null, signalConnProps.MotorEncoderConnectionType);

            case CableConnectionType.Temperature:
                return new SignalCableProductValidation(dbAdapterForCables, selectedProductInfo.SelectionInfoMotor, selectedProductInfo.SelectionInfoConverter,
                    null, signalConnProps.TemperatureConnectionType);

            case CableConnectionType.DirectMeasurementSystem1:
                return new SignalCableForDmsProductValidation(dbAdapterForCables, selectedProductInfo.SelectionInfoConverter, 
                    signalConnProps.Dms1EncoderType, null, signalConnProps.Dms1ConnectionType);

            case CableConnectionType.DirectMeasurementSystem2:
                return new SignalCableForDmsProductValidation(dbAdapterForCables, selectedProductInfo.SelectionInfoConverter, 
                    signalConnProps.Dms2EncoderType, null, signalConnProps.Dms2ConnectionType);
        }

        return null;
    }

    /// <summary>
    /// Returns false when the input, its motor selection or its converter selection is null;
    /// NotNullWhen tells the compiler that input is non-null after a true result.
    /// </summary>
    internal bool CheckInputParameters([NotNullWhen(true)] GetSignalConnSignalCheckDetailsInput? input)
    {
        if (input?.SelectedProductInfo.SelectionInfoMotor == null)
        {
            return false;
        }

        if (input?.SelectedProductInfo.SelectionInfoConverter == null)
        {
            return false;
        }
        
        return true;
    }
}
