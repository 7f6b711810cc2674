/*
 * Validates the cable connections of one drive configuration and packs all findings into a single
 * result object. JobFunction first checks that the input carries every provider the listed
 * connection types need; if not, it returns a result built only from Unknown values and empty
 * lists. Otherwise ValidateCableConnection validates each connection on its own. It dispatches on
 * the connection type to power, signal, brake or DMS checks, which combine product checks and a
 * check of the summed cable length; power connections also get a current check. Overall signal
 * checks then write their findings back into those per-connection results, and cabinet, cable
 * existence and encoder safety checks fill the remaining fields. The cancellation token is checked
 * between steps, so a cancelled job throws instead of returning a partial result.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading;
using Shared.Cable.ApplicationServices.Common;
using Shared.Cable.DomainModel;
using Shared.Cable.DomainModel.Connections;
using Shared.Cable.DomainServices;
using Shared.Cable.DomainServices.CableGeneralDataProvider;
using Shared.Cable.DomainServices.Interfaces;
using Shared.Cable.DomainServices.Interfaces.Database;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.ApplicationServices.Commons.TaskScheduling;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Siemens.Sizer.Significance;

namespace Shared.Cable.ApplicationServices.VS_ValidateCableConnections
{
    /// <summary>
    /// JobFunction is the override that does the work for each request. The only state the class
    /// keeps is the cable database adapter, which every provider and validation built during a call
    /// uses.
    /// </summary>
    public class VS_ValidateCableConnections : ServiceBase<ValidateCableConnectionsInput, ValidateCableConnectionsResult>,
        IVS_ValidateCableConnections
    {
        /// <summary>
        /// Passed to the base service together with normal task priority; nothing else in this
        /// class reads it.
        /// </summary>
        private const int MaxRequestTableSize = 50;

        /// <summary>
        /// Set once in the constructor. Every provider, product validation and length accumulator
        /// created below reads cable data through this adapter.
        /// </summary>
        public IDBAdapterForCables DbAdapterForCables { get; }

        public VS_ValidateCableConnections(IServiceInfrastructure serviceInfrastructure,
            IDBAdapterForCables dbAdapterForCables)
            : base(serviceInfrastructure, TaskPriority.Normal, MaxRequestTableSize)
        {
            DbAdapterForCables = dbAdapterForCables;
        }

        protected override ValidateCableConnectionsResult JobFunction(ValidateCableConnectionsInput input,
            CancelableProgress<int> progress, CancellationToken cancelToken)
        {
            // These defaults are what the result carries when the input check fails or a branch
            // below is skipped: no per-connection entries, no missing cable types, Unknown
            // validities and encoder results built with Unknown.
            var connValidationResult4OneConns = new List<ConnValidationResult4OneConn>();
            var missingCableTypes = new List<CableConnectionType>();
            var signalConnTypesValidity = ValidationResult.Unknown;
            var hasAxisEncodersValidity = ValidationResult.Unknown;
            var encoderValidations = new DmsSafetyEncoderValidationResults(ValidationResult.Unknown);

            // When the check fails nothing is validated, but the result is still built below. The
            // input may even be null there, which is why LoadDistributionType is read with a
            // null-conditional and falls back to None.
            if (CheckInputParameters(input))
            {
                // Each connection yields exactly one entry, in input order. Duplicate connection
                // types produce duplicate entries, but the overall checks below update only the
                // first entry of a type because they look entries up with FirstOrDefault.
                foreach (var connection in input.Connections)
                {
                    var connValidationResult = ValidateCableConnection(connection.connectionType,
                        connection.lengthInfos, input, cancelToken);

                    connValidationResult4OneConns.Add(new ConnValidationResult4OneConn(connection.connectionType,
                        connValidationResult));

                    // Checked after each connection so that a long list can be abandoned early;
                    // cancellation throws OperationCanceledException and no result is returned.
                    cancelToken.ThrowIfCancellationRequested();
                }

                // These providers and flags are built once and shared by the overall validator,
                // the axis encoder check and the cable existence check.
                var signalConnectionProvider = new SignalConnectionProvider(DbAdapterForCables,
                    input.SelectedProductInfo.SelectionInfoMotor, input.SelectedProductInfo.SelectionInfoConverter);
                var powerConnectionInfoProvider = new PowerConnectionInfoProvider(DbAdapterForCables,
                    input.SelectedProductInfo.SelectionInfoMotor);
                // True only when the selected motor encoder type counts as a real motor encoder;
                // the overall validator receives this flag.
                var isMotorEncoderSelected = input.SelectedProductInfo.SelectionInfoMotor.GetSelectedMotorEncoderType()
                    .IsRealMotorEncoder();
                var isMotorSelected = input.SelectedProductInfo.SelectionInfoMotor.IsMotorAvailable();
                var isConverterSelected = input.SelectedProductInfo.SelectionInfoConverter.IsProductSelected();
                var validator = new SignalCableOverallValidation(signalConnectionProvider,
                    input.SignalConnTypeProperties, input.EncoderEvaluation, null,
                    isMotorEncoderSelected, input.SafetyPortfolioSettings);

                // The overall checks must run after the loop: they modify the
                // OverallSignalCheckResult of entries already in the list. A type the validator
                // reports as affected but which has no entry is skipped.
                ValidateOverallMaxEncoderCount(validator, connValidationResult4OneConns);
                ValidateOverallMaxEncoderCountOnDqPort(validator, connValidationResult4OneConns);
                ValidateOverallAnalogSignalInterfaceUsage(validator, connValidationResult4OneConns);
                ValidateOverallHasAxisMoreThanTwoEncoders(validator, connValidationResult4OneConns);
                // Unlike the four calls above, this result is kept on its own instead of being
                // written into the per-connection entries.
                hasAxisEncodersValidity = ValidateHasAxisEncoders(validator, input.LoadDistributionType, isMotorSelected);

                // Missing cable types are only determined when both a motor and a converter are
                // selected; otherwise the empty list from the top is reported.
                if (isMotorSelected && isConverterSelected)
                {
                    var cableExistenceValidation = new CableExistenceValidation(powerConnectionInfoProvider,
                        signalConnectionProvider, input.Connections);

                    missingCableTypes = cableExistenceValidation.GetMissingCableTypes().ToList();
                }

                cancelToken.ThrowIfCancellationRequested();
                // Runs whenever the input check passed, whichever products are selected.
                signalConnTypesValidity = validator.ValidateSelectedCabinetOptionSmcCount(input.SignalConnTypeProperties,
                    input.SelectedCabinetOptionSmcProperties);

                // Without a selected converter the encoder results keep the Unknown values set at
                // the top.
                if (isConverterSelected)
                {
                    encoderValidations = validator.ValidateDmsSafetyEncoderSettings();
                }
            }

            var allConnValidationResults = new ConnValidationResult4AllConn(
                connValidationResult4OneConns, missingCableTypes, signalConnTypesValidity, hasAxisEncodersValidity,
                input?.LoadDistributionType ?? LoadDistributionType.None, encoderValidations);

            return new ValidateCableConnectionsResult(allConnValidationResults);
        }

        /// <summary>
        /// Copies both results of the validator's maximum encoder count check into each entry whose
        /// type the validator reports as affected; entries of other types keep their values.
        /// </summary>
        private void ValidateOverallMaxEncoderCount(ISignalCableOverallValidation validator,
            List<ConnValidationResult4OneConn> results)
        {
            var (smc30Okay, smc40Okay, affectedTypes) = validator.ValidateMaxEncoderCount();
            foreach (var type in affectedTypes)
            {
                var result = results.FirstOrDefault(x => x.Type == type);
                if (result is not null)
                {
                    result.ConnValidationResult.OverallSignalCheckResult.OkMaxEncoderCount = smc30Okay;
                    result.ConnValidationResult.OverallSignalCheckResult.OkMaxEncoderCountPerAxis = smc40Okay;
                }
            }
        }

        /// <summary>
        /// Same pattern as ValidateOverallMaxEncoderCount, but three values are copied: the first
        /// check result, the number of supported ports reported by the validator, and the second
        /// check result.
        /// </summary>
        private void ValidateOverallMaxEncoderCountOnDqPort(ISignalCableOverallValidation validator,
            List<ConnValidationResult4OneConn> results)
        {
            var (dms1Okay, dms2Okay, maxDqPorts, affectedTypes) = validator.ValidateMaxEncoderCountOnDqPort();
            foreach (var type in affectedTypes)
            {
                var result = results.FirstOrDefault(x => x.Type == type);
                if (result is not null)
                {
                    result.ConnValidationResult.OverallSignalCheckResult.OkMaxEncoderCountOnDqPort = dms1Okay;
                    result.ConnValidationResult.OverallSignalCheckResult.NumberDqPortsSupported = maxDqPorts;
                    result.ConnValidationResult.OverallSignalCheckResult.OkDqSupported = dms2Okay;
                }
            }
        }

        private void ValidateOverallAnalogSignalInterfaceUsage(ISignalCableOverallValidation validator,
            List<ConnValidationResult4OneConn> results)
        {
            var (analogOkay, affectedTypes) = validator.ValidateAnalogSignalInterfaceUsage();
            foreach (var type in affectedTypes)
            {
                var result = results.FirstOrDefault(x => x.Type == type);
                if (result is not null)
                {
                    result.ConnValidationResult.OverallSignalCheckResult.OkAnalogSignalInterfaceUsageOfCu = analogOkay;
                }
            }
        }

        /// <summary>
        /// Unlike the other overall checks this one has no list of affected types: the same flag is
        /// written into every entry, power and brake entries included.
        /// </summary>
        private void ValidateOverallHasAxisMoreThanTwoEncoders(ISignalCableOverallValidation validator,
            List<ConnValidationResult4OneConn> results)
        {
            var hasMoreThanTwoEncoders = validator.HasAxisMoreThanTwoEncoders();
            foreach (var result in results)
            {
                result.ConnValidationResult.OverallSignalCheckResult.MoreThanTwoEncodersInAxis =
                    hasMoreThanTwoEncoders;
            }
        }

        /// <summary>
        /// Can only return Unknown or Ok, never Error. With no load distribution type or no
        /// selected motor, the validator is not asked at all.
        /// </summary>
        private static ValidationResult ValidateHasAxisEncoders(ISignalCableOverallValidation validator,
            LoadDistributionType loadDistributionType, bool isMotorSelected)
        {
            if (loadDistributionType == LoadDistributionType.None)
            {
                return ValidationResult.Unknown;
            }

            if (!isMotorSelected)
            {
                return ValidationResult.Unknown;
            }

            return validator.HasAxisEncoders() ? ValidationResult.Unknown : ValidationResult.Ok;
        }

        /// <summary>
        /// Returns true only when every provider that ValidateCableConnection will dereference for
        /// the listed connection types is present. NotNullWhen(true) lets callers use input without
        /// null checks after a true result. A provider may be null when no connection of its type
        /// is listed. Example: connections Power and Brake require the power and brake length
        /// providers plus the current checker, while the signal provider may be missing.
        /// </summary>
        internal bool CheckInputParameters
            ([NotNullWhen(true)] ValidateCableConnectionsInput input)
        {
            if (input is null)
            {
                return false;
            }

            // Basic structure
            if (input.SelectedProductInfo?.SelectionInfoMotor is null)
            {
                return false;
            }

            if (input.SelectedProductInfo?.SelectionInfoConverter is null)
            {
                return false;
            }

            // Power cable
            if (input.Connections.Any(x => x.connectionType == CableConnectionType.Power))
            {
                if (input.PermissibleCableLengthProviders.PermissiblePowerCableLengthProvider is null)
                {
                    return false;
                }

                if (input.CurrentChecker is null)
                {
                    return false;
                }
            }

            // Encoder cable
            if (input.Connections.Any(x => x.connectionType == CableConnectionType.Signal) &&
                input.PermissibleCableLengthProviders.PermissibleSignalCableLengthProvider is null)
            {
                return false;
            }

            // Brake cable
            if (input.Connections.Any(x => x.connectionType == CableConnectionType.Brake) &&
                input.PermissibleCableLengthProviders.PermissibleBrakeCableLengthProvider is null)
            {
                return false;
            }

            // Temperature cable
            if (input.Connections.Any(x => x.connectionType == CableConnectionType.Temperature) &&
                input.PermissibleCableLengthProviders.PermissibleTemperatureCableLengthProvider is null)
            {
                return false;
            }

            // DMS1 cable
            if (input.Connections.Any(x => x.connectionType == CableConnectionType.DirectMeasurementSystem1) &&
                input.PermissibleCableLengthProviders.PermissibleDms1CableLengthProvider is null)
            {
                return false;
            }

            // DMS2 cable
            if (input.Connections.Any(x => x.connectionType == CableConnectionType.DirectMeasurementSystem2) &&
                input.PermissibleCableLengthProviders.PermissibleDms2CableLengthProvider is null)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Hands each path only the parts of the input it needs. Temperature is validated like an
        /// encoder signal connection, with its own length provider and connection type.
        /// </summary>
        private ConnectionValidationResult ValidateCableConnection(CableConnectionType type,
            ConnectionLengthInfos info, ValidateCableConnectionsInput input, CancellationToken cancelToken)
        {
            switch (type)
            {
                case CableConnectionType.Power:
                    return ValidatePowerConnection(info, input.PowerConnectorType, input.SelectedProductInfo,
                        input.PermissibleCableLengthProviders.PermissiblePowerCableLengthProvider,
                        input.CurrentChecker, cancelToken);
                case CableConnectionType.Signal:
                    return ValidateSignalConnection(info, input.SelectedProductInfo,
                        input.PermissibleCableLengthProviders.PermissibleSignalCableLengthProvider,
                        input.EncoderEvaluation,
                        input.SignalConnTypeProperties.MotorEncoderConnectionType, cancelToken);
                case CableConnectionType.Brake:
                    return ValidateBrakeConnection(info, input.SelectedProductInfo,
                        input.PermissibleCableLengthProviders.PermissibleBrakeCableLengthProvider, cancelToken);
                case CableConnectionType.Temperature:
                    return ValidateSignalConnection(info, input.SelectedProductInfo,
                        input.PermissibleCableLengthProviders.PermissibleTemperatureCableLengthProvider,
                        input.EncoderEvaluation,
                        input.SignalConnTypeProperties.TemperatureConnectionType, cancelToken);
                case CableConnectionType.DirectMeasurementSystem1:
                    var dms1Result = ValidateDmsConnection(info, input.SelectedProductInfo,
                        input.PermissibleCableLengthProviders.PermissibleDms1CableLengthProvider,
                        input.EncoderEvaluation,
                        input.SignalConnTypeProperties.Dms1EncoderType,
                        input.SignalConnTypeProperties.Dms1ConnectionType, cancelToken);
                    // DMS1 gets an extra integrity check that compares its connection type with
                    // the temperature connection type, and this check is merged into the DMS1
                    // result.
                    var integrityValidationResult = ValidateSme12xIntegrity(input.SignalConnTypeProperties.Dms1ConnectionType,
                        input.SignalConnTypeProperties.TemperatureConnectionType);
                    return dms1Result.MergeIntoConnectionValidity(integrityValidationResult);
                case CableConnectionType.DirectMeasurementSystem2:
                    return ValidateDmsConnection(info, input.SelectedProductInfo,
                        input.PermissibleCableLengthProviders.PermissibleDms2CableLengthProvider,
                        input.EncoderEvaluation,
                        input.SignalConnTypeProperties.Dms2EncoderType,
                        input.SignalConnTypeProperties.Dms2ConnectionType, cancelToken);
            }

            // Reached only for connection types without a case above.
            return new ConnectionValidationResult();
        }

        /// <summary>
        /// Checks that an SME120 or SME125 DMS1 connection is paired with the matching temperature
        /// connection type. Example: SIG_SME125 with SIG_TEMPERATURE_SME120 gives Error, and
        /// SIG_SME120 with SIG_TEMPERATURE_SME120 gives Ok. Any other DMS1 type gives Unknown,
        /// whatever the temperature type is.
        /// </summary>
        internal static ValidationResult ValidateSme12xIntegrity(SignalConnectionType dms1ConnType,
            SignalConnectionType tempConnType)
        {
            if (dms1ConnType != SignalConnectionType.SIG_SME120 &&
                dms1ConnType != SignalConnectionType.SIG_SME125)
            {
                return ValidationResult.Unknown;
            }

            if (dms1ConnType == SignalConnectionType.SIG_SME120 &&
                tempConnType != SignalConnectionType.SIG_TEMPERATURE_SME120)
            {
                return ValidationResult.Error;
            }

            if (dms1ConnType == SignalConnectionType.SIG_SME125 &&
                tempConnType != SignalConnectionType.SIG_TEMPERATURE_SME125)
            {
                return ValidationResult.Error;
            }

            return ValidationResult.Ok;
        }

        /// <summary>
        /// Without any cable the result is Unknown throughout and no database work is done.
        /// Otherwise the product checks, the length check and the current check each supply one
        /// field. The interface and DQ encoder fields stay Unknown because only the signal paths
        /// fill them.
        /// </summary>
        internal ConnectionValidationResult ValidatePowerConnection(ConnectionLengthInfos connectionInfos,
            S120MoMoPowerConnectorType powerConnectorType,
            SelectedProductInfoAtCableEnds selectedProductInfo, IPermissibleCableLengthProvider permissibleCableLengthProvider,
            ICurrentChecker currentChecker, CancellationToken cancelToken)
        {
            if (!connectionInfos.HasAnyCable)
            {
                return new ConnectionValidationResult(ValidationResult.Unknown);
            }

            var cableProductValidation = new PowerCableProductValidation(DbAdapterForCables,
                selectedProductInfo.SelectionInfoMotor, selectedProductInfo.SelectionInfoConverter, connectionInfos,
                powerConnectorType);

            var invalidConnectedCableNumberResult = cableProductValidation.ValidateConnectionValidity();
            var isCableSuitableResult = cableProductValidation.ValidateCableSuitability();
            var doesProductExistResult = cableProductValidation.ValidateProductAvailability();

            cancelToken.ThrowIfCancellationRequested();

            // BasePowerCable can be null. The length checker then treats the cable as shielded,
            // and CheckCurrent is called with the null value.
            var basePowerCable = cableProductValidation.BasePowerCable;
            // The extension offset is looked up from the basic cable's order number and the
            // converter. The same value goes to both the length checker and the length sum, so
            // both use the same offset.
            var offsetPerCableExtension = PowerCableInfoProvider.GetOffsetPerCableExtension(
                connectionInfos.BasicCable.CableOrderNumber,
                selectedProductInfo.SelectionInfoConverter, DbAdapterForCables);
            var lengthChecker = new LengthChecker(permissibleCableLengthProvider,
                basePowerCable?.IsShielded ?? true, offsetPerCableExtension);
            var (sumOfAllLengths, nbrOfCablesWithLength0) = SumUpPowerCableLengths(connectionInfos,
                selectedProductInfo.SelectionInfoMotor, offsetPerCableExtension, cancelToken);

            // Only the first item of the checker's tuple is used; the same holds for the current
            // check below.
            var lengthCheckResult = lengthChecker.CheckCable(sumOfAllLengths, nbrOfCablesWithLength0);

            cancelToken.ThrowIfCancellationRequested();

            var currentCheckResult = currentChecker.CheckCurrent(basePowerCable, cancelToken);

            return new ConnectionValidationResult(doesProductExistResult,
                invalidConnectedCableNumberResult,
                isCableSuitableResult,
                lengthCheckResult.Item1,
                currentCheckResult.Item1.Result,
                ValidationResult.Unknown,
                ValidationResult.Unknown,
                new OverallSignalConnValidationResult(ValidationResult.Unknown));
        }

        /// <summary>
        /// Adds the motor's power cable tail length to the sum of the selected cable lengths; the
        /// tail length is read from the database by the motor's order number and short options.
        /// Example: if the accumulator yields 25.0 and the tail length is 0.5, the method returns
        /// 25.5. The accumulator's count of cables without a length is passed through unchanged.
        /// </summary>
        internal (double, int) SumUpPowerCableLengths(ConnectionLengthInfos connectionInfos,
            ISelectedMotorInfo selectedMotorInfo,
            double offsetPerCableExtension, CancellationToken cancelToken)
        {
            var unconsideredLengths = new List<(CableVariant cableVariantOfIncompatibleCable, SZDouble lengthOfIncompatibleCable)>();
            var powerCableGeneralDataProvider = new PowerCableGeneralDataProvider(DbAdapterForCables);
            var lengthAccumulator = new SelectedLengthsAccumulator(powerCableGeneralDataProvider, 
                offsetPerCableExtension);
            
            var (sumOfLengths, nbrOfPowerCablesWithoutLength) = lengthAccumulator.SumUpSelectedLengths(connectionInfos, 
                unconsideredLengths);
            
            cancelToken.ThrowIfCancellationRequested();

            var orderNbrOperations = new OrderNumberOperations(selectedMotorInfo.GetMotorIdentifier4PowerConn());
            sumOfLengths += DbAdapterForCables.GetPowerCableTailLength4Motor(
                orderNbrOperations.GetOrderNumber(),
                orderNbrOperations.GetShortOptionsAsString());

            return (sumOfLengths, nbrOfPowerCablesWithoutLength);
        }

        /// <summary>
        /// Builds the product validation for a signal or temperature connection of the given type
        /// and hands it to the shared signal path.
        /// </summary>
        internal ConnectionValidationResult ValidateSignalConnection(ConnectionLengthInfos connectionInfos,
            SelectedProductInfoAtCableEnds selectedProductInfo, IPermissibleCableLengthProvider permissibleCableLengthProvider,
            IEncoderEvaluation encoderEvaluation,
            SignalConnectionType connectionType, CancellationToken cancelToken)
        {
            var validation = new SignalCableProductValidation(DbAdapterForCables,
                selectedProductInfo.SelectionInfoMotor,
                selectedProductInfo.SelectionInfoConverter, connectionInfos, connectionType);

            return InternalValidateSignalConnection(connectionInfos, selectedProductInfo,
                permissibleCableLengthProvider,
                cancelToken, validation, connectionType, encoderEvaluation);
        }

        /// <summary>
        /// DMS cables are validated against the converter and the selected encoder type. The motor
        /// selection is not given to the product validation, but the length sum still uses it to
        /// find the signal connection.
        /// </summary>
        internal ConnectionValidationResult ValidateDmsConnection(ConnectionLengthInfos connectionInfos,
            SelectedProductInfoAtCableEnds selectedProductInfo, IPermissibleCableLengthProvider permissibleCableLengthProvider,
            IEncoderEvaluation encoderEvaluation,
            EncoderType selectedEncoderType, SignalConnectionType connectionType,
            CancellationToken cancelToken)
        {
            var validation = new SignalCableForDmsProductValidation(DbAdapterForCables,
                selectedProductInfo.SelectionInfoConverter, selectedEncoderType, connectionInfos, connectionType);

            return InternalValidateSignalConnection(connectionInfos, selectedProductInfo,
                permissibleCableLengthProvider,
                cancelToken, validation, connectionType, encoderEvaluation);
        }

        /// <summary>
        /// Shared by signal, temperature and DMS connections. The interface check and the
        /// connection count check run before the no-cable return, so both are reported even when no
        /// cable is selected.
        /// </summary>
        private ConnectionValidationResult InternalValidateSignalConnection(ConnectionLengthInfos connectionInfos,
            SelectedProductInfoAtCableEnds selectedProductInfo,
            IPermissibleCableLengthProvider permissibleCableLengthProvider, CancellationToken cancelToken,
            ISignalCableProductValidation cableProductValidation, SignalConnectionType connectionType,
            IEncoderEvaluation encoderEvaluation)
        {
            var signalInterfaceResult = cableProductValidation.ValidateSignalConnectionInterface();
            var invalidConnectedCableNumberResult = cableProductValidation.ValidateConnectionValidity();
            var driveCliqEncoderResult = ValidationResult.Unknown;
            // Only SIG_DQ connections get a DQ encoder verdict. It is Ok when an encoder
            // evaluation exists and allows a DRIVE-CLiQ encoder, and Error when the evaluation is
            // null or refuses; every other type keeps Unknown.
            if (connectionType == SignalConnectionType.SIG_DQ)
            {
                driveCliqEncoderResult = encoderEvaluation is not null && encoderEvaluation.DriveCliqEncoderAllowed()
                    ? ValidationResult.Ok
                    : ValidationResult.Error;
            }

            // With no cable, only the connection count, interface and DQ encoder results are
            // reported; the product, suitability, length and current fields stay Unknown.
            if (!connectionInfos.HasAnyCable)
            {
                return new ConnectionValidationResult(ValidationResult.Unknown,
                    invalidConnectedCableNumberResult,
                    ValidationResult.Unknown,
                    ValidationResult.Unknown,
                    ValidationResult.Unknown,
                    signalInterfaceResult,
                    driveCliqEncoderResult,
                    new OverallSignalConnValidationResult(ValidationResult.Unknown));
            }

            var isCableSuitableResult = cableProductValidation.ValidateCableSuitability();
            var doesProductExistResult = cableProductValidation.ValidateProductAvailability();

            cancelToken.ThrowIfCancellationRequested();

            // Signal lengths use an unshielded checker with a fixed offset of 2.0, the same value
            // SumUpSignalCableLengths gives its accumulator.
            var lengthChecker = new LengthChecker(permissibleCableLengthProvider, false, 2.0);
            var (sumOfAllLengths, nbrOfCablesWithLength0) = SumUpSignalCableLengths(connectionInfos,
                selectedProductInfo.SelectionInfoMotor, selectedProductInfo.SelectionInfoConverter,
                cancelToken);

            var lengthCheckResult = lengthChecker.CheckCable(sumOfAllLengths, nbrOfCablesWithLength0);

            cancelToken.ThrowIfCancellationRequested();

            return new ConnectionValidationResult(doesProductExistResult,
                invalidConnectedCableNumberResult,
                isCableSuitableResult,
                lengthCheckResult.Item1,
                ValidationResult.Unknown,
                signalInterfaceResult,
                driveCliqEncoderResult,
                new OverallSignalConnValidationResult(ValidationResult.Unknown));
        }

        /// <summary>
        /// Mirrors the signal path with the fixed connection type SIG_BRAKE, but the interface and
        /// DQ encoder fields are always Unknown.
        /// </summary>
        internal ConnectionValidationResult ValidateBrakeConnection(ConnectionLengthInfos connectionInfos,
            SelectedProductInfoAtCableEnds selectedProductInfo,
            IPermissibleCableLengthProvider permissibleCableLengthProvider, CancellationToken cancelToken)
        {
            var validation = new SignalCableProductValidation(DbAdapterForCables,
                selectedProductInfo.SelectionInfoMotor, selectedProductInfo.SelectionInfoConverter, connectionInfos,
                SignalConnectionType.SIG_BRAKE);

            var signalInterfaceResult = ValidationResult.Unknown;
            var invalidConnectedCableNumberResult = validation.ValidateConnectionValidity();

            // As in the signal path, the connection count check has already run and is reported
            // even when no cable is selected.
            if (!connectionInfos.HasAnyCable)
            {
                return new ConnectionValidationResult(ValidationResult.Unknown,
                    invalidConnectedCableNumberResult, ValidationResult.Unknown, ValidationResult.Unknown,
                    ValidationResult.Unknown, signalInterfaceResult, ValidationResult.Unknown,
                    new OverallSignalConnValidationResult(ValidationResult.Unknown));
            }

            var isCableSuitableResult = validation.ValidateCableSuitability();
            var doesProductExistResult = validation.ValidateProductAvailability();

            cancelToken.ThrowIfCancellationRequested();

            var lengthChecker = new LengthChecker(permissibleCableLengthProvider, false, 2.0);
            var (sumOfAllLengths, nbrOfCablesWithLength0) = SumUpSignalCableLengths(connectionInfos,
                selectedProductInfo.SelectionInfoMotor, selectedProductInfo.SelectionInfoConverter, cancelToken);

            var lengthCheckResult = lengthChecker.CheckCable(sumOfAllLengths, nbrOfCablesWithLength0);

            cancelToken.ThrowIfCancellationRequested();

            return new ConnectionValidationResult(doesProductExistResult,
                invalidConnectedCableNumberResult,
                isCableSuitableResult,
                lengthCheckResult.Item1,
                ValidationResult.Unknown,
                signalInterfaceResult,
                ValidationResult.Unknown,
                new OverallSignalConnValidationResult(ValidationResult.Unknown));
        }

        /// <summary>
        /// Sums the selected lengths with a fixed offset of 2.0, then adds the tail length of the
        /// signal connection that matches the basic cable's order number. Example: a sum of 18.0
        /// returns 18.0 when no connection matches or the matching one has no tail length, and a
        /// tail of 1.0 would give 19.0.
        /// </summary>
        internal (double, int) SumUpSignalCableLengths(ConnectionLengthInfos connectionInfos,
            ISelectedMotorInfo selectedMotorInfo,
            ISelectedConverterInfo selectedConverterInfo, CancellationToken cancelToken)
        {
            var unconsideredLengths = new List<(CableVariant cableVariantOfIncompatibleCable, SZDouble lengthOfIncompatibleCable)>();
            var signalCableGeneralDataProvider = 
                new SignalCableGeneralDataProvider(DbAdapterForCables);
            var lengthAccumulator = new SelectedLengthsAccumulator(signalCableGeneralDataProvider, 2.0);
            
            var (sumOfLengths, nbrOfPowerCablesWithoutLength) = 
                lengthAccumulator.SumUpSelectedLengths(connectionInfos, unconsideredLengths);

            cancelToken.ThrowIfCancellationRequested();

            var signalConnectionProvider = new SignalConnectionProvider(DbAdapterForCables, selectedMotorInfo,
                selectedConverterInfo);
            var signalConnection = signalConnectionProvider.GetSignalConnectionForCable(connectionInfos.BasicCable
                .CableOrderNumber);

            sumOfLengths += signalConnection?.CableTailLength?.Value ?? 0.0;

            return (sumOfLengths, nbrOfPowerCablesWithoutLength);
        }
    }
}
