/*
 * Checks a drive object's signal-cable setup (the motor encoder, DMS1 and DMS2 connections)
 * against encoder limits, interface sharing, SMC module counts and safety-encoder rules. The
 * constructor stores a connection provider, the connection-type properties, an encoder evaluator,
 * optional SMC40 info, the motor-encoder flag and the safety settings. The public checks read
 * these and return ValidationResult values, usually paired with the CableConnectionType entries
 * (Power, DirectMeasurementSystem1, DirectMeasurementSystem2) they concern. Internal static
 * helpers walk the three connections in that fixed order, counting how many use an interface or
 * hold encoders. Nothing changes after construction, so the checks can be called in any order.
 */
using System;
using System.Collections.Generic;
using Siemens.Sizer.Significance;
using Shared.Cable.DomainModel;
using Shared.Cable.DomainServices.Interfaces;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.Cable.DomainServices
{
    /// <summary>
    /// Class representing validation operations over all cables.
    /// (Preferably static but we're currently injecting it, so no biggie)
    /// </summary>
    public class SignalCableOverallValidation : ISignalCableOverallValidation
    {
        /// <summary>
        /// Used only when counting encoders, to look up the signal connection behind a connection
        /// type and learn whether it is handled as two encoders.
        /// </summary>
        private ISignalConnectionProvider SignalConnectionProvider { get; }

        /// <summary>
        /// Connection types, DMS encoder types and checkbox flags of the three connections; every
        /// check except ValidateSelectedCabinetOptionSmcCount reads it.
        /// </summary>
        private SignalConnectionsTypeProperties SignalConnTypeProperties { get; }

        /// <summary>
        /// Supplies the encoder limits: total, per axis and for the DQ port.
        /// </summary>
        private IEncoderEvaluation EncoderEvaluation { get; }

        /// <summary>
        /// May be null; the SMC40 checks then return Unknown or false with an empty list instead of
        /// calling it.
        /// </summary>
        private ISmc40InfoProvider Smc40Info { get; }

        /// <summary>
        /// When true, the motor connection counts as one encoder even if its connection type is
        /// UNKNOWN.
        /// </summary>
        private bool IsMotorEncoderSelected { get; }

        /// <summary>
        /// Read without a null check by ValidateDmsSafetyEncoderSettings, so it must be set before
        /// that call.
        /// </summary>
        private SelectedSafetyPortfolioSettings SafetyPortfolioSettings { get; }

        /// <summary>
        /// Constructor which sets the accompanying signal connection settings.
        /// </summary>
        public SignalCableOverallValidation(
            ISignalConnectionProvider signalConnectionProvider,
            SignalConnectionsTypeProperties signalConnTypeProperties,
            IEncoderEvaluation encoderEvaluation,
            ISmc40InfoProvider smc40Info,
            bool isMotorEncoderSelected,
            SelectedSafetyPortfolioSettings safetyPortfolioSettings)
        {
            // Arguments are stored as given, with no null checks; only Smc40Info is tested for
            // null later.
            SignalConnectionProvider = signalConnectionProvider;
            SignalConnTypeProperties = signalConnTypeProperties;
            EncoderEvaluation = encoderEvaluation;
            Smc40Info = smc40Info;
            IsMotorEncoderSelected = isMotorEncoderSelected;
            SafetyPortfolioSettings = safetyPortfolioSettings;
        }

        /// <summary>
        /// Validates the max number of encoders available on drive object regarding their inclusion in any of the Sizer connections.
        /// </summary>
        /// <returns>Validation result for both max total and max per axis number of encoders on the drive object.</returns>
        public (ValidationResult Result, ValidationResult ResultIgnoreMc, IEnumerable<CableConnectionType> invalidCableConnectionTypes) ValidateMaxEncoderCount()
        {
            // Both limits are fetched before counting, so the evaluator is called even when no
            // encoder exists.
            int totalMaxEncoderCount = EncoderEvaluation.MaxCount();
            int totalMaxEncoderCountPerAxis = EncoderEvaluation.MaxCountPerAxis();
            // A DMS on SIG_DQ counts as one encoder, and a connection handled as two encoders
            // counts as two.
            var existingEncoders = GetExistingEncoderCounts(IsMotorEncoderSelected, SignalConnectionProvider, SignalConnTypeProperties);

            // With no encoders there is nothing to compare: both results are Unknown and the list
            // is empty.
            if (existingEncoders.count == 0)
                return (ValidationResult.Unknown, ValidationResult.Unknown, existingEncoders.indices);

            // Example: MaxCount 3 with Power (1) and DMS1 handled as two encoders (2) gives count
            // 3, so Ok; one more encoder would make it Error.
            ValidationResult maxCountResult = totalMaxEncoderCount >= existingEncoders.count ? ValidationResult.Ok : ValidationResult.Error;
            // The per-axis limit is compared with the same count summed over all three
            // connections, e.g. per-axis limit 2 against count 3 gives Error even when the total
            // limit passes.
            ValidationResult axisCountResult = totalMaxEncoderCountPerAxis >= existingEncoders.count ? ValidationResult.Ok : ValidationResult.Error;

            // The list holds every contributing connection, whatever the two results are.
            return (maxCountResult, axisCountResult, existingEncoders.indices);
        }

        /// <summary>
        /// Validates the max number of encoders available on drive object dq-port regarding their inclusion in any of the Sizer connections.
        /// </summary>
        /// <returns>Validation result for dq port number of encoders on the drive object.</returns>
        public (ValidationResult Result, ValidationResult ResultTakeToActualSetting, int AvailableSlots, IEnumerable<CableConnectionType> InvalidConnectionTypes) ValidateMaxEncoderCountOnDqPort()
        {
            // Number of encoder slots the DQ port offers.
            int totalMaxEncoderCountPerAxis = EncoderEvaluation.MaxCountForDQ();
            // Each connection whose type uses the DQ interface counts once here, even if it would
            // count as two encoders in GetExistingEncoderCounts.
            var countUsageDq = CountUsageDq(SignalConnTypeProperties);
            var count = countUsageDq.count;
            var connTypes = countUsageDq.indices;
            // No DQ usage: both results are Unknown and the full limit is reported as available
            // slots.
            if (count == 0)
                return (ValidationResult.Unknown, ValidationResult.Unknown, totalMaxEncoderCountPerAxis, connTypes);

            // DQ is used but the port offers no slots: the first result stays Unknown, the second
            // is Error and zero slots are reported.
            if (totalMaxEncoderCountPerAxis == 0)
                return (ValidationResult.Unknown, ValidationResult.Error, 0, connTypes);

            // Example: limit 1 with motor and DMS1 both on DQ gives count 2, so Error; the second
            // result is Ok whenever the limit is nonzero.
            ValidationResult axisCountResult = totalMaxEncoderCountPerAxis >= count ? ValidationResult.Ok : ValidationResult.Error;
            return (axisCountResult, ValidationResult.Ok, totalMaxEncoderCountPerAxis, connTypes);
        }

        /// <summary>
        /// Validates that none of the M12 HTL, M12 SSI, terminal and SubD interfaces is used by more than one connection.
        /// </summary>
        public (ValidationResult OkValidation, IEnumerable<CableConnectionType> UsedConnections) ValidateAnalogSignalInterfaceUsage()
        {
            // Starts Ok; any interface used by two or more connections turns it into Error.
            ValidationResult result = ValidationResult.Ok;
            (int m12HtlValue, IEnumerable<CableConnectionType> m12HtlConnectionTypes) = CountUsageM12Htl(SignalConnTypeProperties);
            (int m12SsiValue, IEnumerable<CableConnectionType> m12SsiConnectionTypes) = CountUsageM12Ssi(SignalConnTypeProperties);
            (int terminalValue, IEnumerable<CableConnectionType> terminalConnectionTypes) = CountUsageTerminals(SignalConnTypeProperties);
            (int subDValue, IEnumerable<CableConnectionType> subDConnectionTypes) = CountUsageSubD(SignalConnTypeProperties);

            // A set, so a connection listed under several overused interfaces appears only once.
            var outConnectionTypes = new HashSet<CableConnectionType>();

            // Example: Power and DMS2 both on M12 HTL give a count of 2, so Error and both are
            // added; a single use of an interface is allowed.
            if (m12HtlValue > 1)
            {
                result = ValidationResult.Error;
                outConnectionTypes.UnionWith(m12HtlConnectionTypes);
            }
            if (m12SsiValue > 1)
            {
                result = ValidationResult.Error;
                outConnectionTypes.UnionWith(m12SsiConnectionTypes);
            }
            if (terminalValue > 1)
            {
                result = ValidationResult.Error;
                outConnectionTypes.UnionWith(terminalConnectionTypes);
            }
            if (subDValue > 1)
            {
                result = ValidationResult.Error;
                outConnectionTypes.UnionWith(subDConnectionTypes);
            }

            // When the result is Ok the set is empty; interfaces used only once add nothing to it.
            return (result, outConnectionTypes);
        }

        /// <summary>
        /// Checks if any axes encoders count is above 2.
        /// </summary>
        public bool HasAxisMoreThanTwoEncoders()
        {
            // True only when all three connection types are set; it looks at types alone, so a
            // connection handled as two encoders or a selected motor encoder with UNKNOWN type
            // does not count here.
            if (SignalConnTypeProperties.MotorEncoderConnectionType != SignalConnectionType.UNKNOWN &&
                SignalConnTypeProperties.Dms1ConnectionType != SignalConnectionType.UNKNOWN &&
                SignalConnTypeProperties.Dms2ConnectionType != SignalConnectionType.UNKNOWN)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Checks if axes encoder count is above 0.
        /// </summary>
        public bool HasAxisEncoders()
        {
            // Uses the same counting as ValidateMaxEncoderCount, so a selected motor encoder with
            // UNKNOWN type, or a DMS on SIG_DQ, is enough to return true.
            var existingEncoders = GetExistingEncoderCounts(IsMotorEncoderSelected, SignalConnectionProvider, SignalConnTypeProperties);
            return existingEncoders.count > 0;
        }

        /// <summary>
        /// Checks if there are any free slot 2 spot that are being used when smc40 used in sizer is physically installed into a motor "slot 2" (opposed to slot1).
        /// </summary>
        public (ValidationResult validationResult, IEnumerable<CableConnectionType> connectionTypesWithSmc40UsedInSlot2) ValidateSmc40Slot2Usages()
        {
            // Without SMC40 info nothing can be checked, so the result is Unknown with an empty
            // list.
            if (Smc40Info == null)
            {
                return (ValidationResult.Unknown, new List<CableConnectionType>());
            }
            // Connections typed SIG_SMC40, returned whether or not the check fails.
            IEnumerable<CableConnectionType> connectionType = GetTypesWithSmc40(SignalConnTypeProperties);
            // Error or Ok is decided by Smc40Info alone; the list does not affect it.
            return (Smc40Info.IsSlot2UsageGreater() ? ValidationResult.Error : ValidationResult.Ok, connectionType);
        }

        /// <summary>
        /// Checks if there are more accumulated free encoder spaces (on all non-smc40 axes) than the number of defined SMC40s. This can't be validated for each axis seperatelly,
        /// because Sizer doesn't specify explicitly to which axis any of Smc40s are connection.
        /// </summary>
        public (bool OkValidation, IEnumerable<CableConnectionType> UsedConnection) AreTooManySmc40Available()
        {
            // Without SMC40 info the method reports false with an empty list.
            if (Smc40Info == null)
            {
                return (false, new List<CableConnectionType>());
            }
            IEnumerable<CableConnectionType> connectionType = GetTypesWithSmc40(SignalConnTypeProperties);
            // True when more than one free slot 2 is reported, e.g. 2 gives true and 1 gives
            // false.
            return (Smc40Info.GetNumberFreeSlots2() > 1, connectionType);
        }

        /// <summary>
        /// Checks if the SMC count in the drive object's selected cabinet option is yet to be specified. The value is defined in the AvailableCabinetOptions
        /// each corresponding to its element in the AvailableMlfbs list (but there is currently no corresponding way to map drive objects with the specified values from the set).
        /// </summary>
        public ValidationResult ValidateSelectedCabinetOptionSmcCount(
            SignalConnectionsTypeProperties signalConnectionsTypeProperties,
            SelectedCabinetOptionSmcProperties selectedCabinetOptionSmcProperties)
        {
            // Both arguments are required; null throws ArgumentNullException naming the argument.
            ArgumentNullException.ThrowIfNull(signalConnectionsTypeProperties, nameof(signalConnectionsTypeProperties));
            ArgumentNullException.ThrowIfNull(selectedCabinetOptionSmcProperties, nameof(selectedCabinetOptionSmcProperties));

            // Usage comes from the passed properties, not from the SignalConnTypeProperties field.
            int smc10Usage = signalConnectionsTypeProperties.GetCabinetOptionSmc10Count();
            int smc20Usage = signalConnectionsTypeProperties.GetCabinetOptionSmc20Count();
            int smc30Usage = signalConnectionsTypeProperties.GetCabinetOptionSmc30Count();

            // Any difference for any SMC type, above or below the option's count, yields Error; Ok
            // only when all three match exactly, e.g. an option with 2 SMC20 and a usage of 1
            // gives Error.
            return smc10Usage > selectedCabinetOptionSmcProperties.Smc10Count ||
                   smc20Usage > selectedCabinetOptionSmcProperties.Smc20Count ||
                   smc30Usage > selectedCabinetOptionSmcProperties.Smc30Count
                       ? ValidationResult.Error
                       : smc10Usage < selectedCabinetOptionSmcProperties.Smc10Count ||
                         smc20Usage < selectedCabinetOptionSmcProperties.Smc20Count ||
                         smc30Usage < selectedCabinetOptionSmcProperties.Smc30Count
                       ? ValidationResult.Error
                       : ValidationResult.Ok;
        }

        /// <summary>
        /// Lists, in the order Power, DMS1, DMS2, each connection typed SIG_SMC40, the motor
        /// connection being reported as Power; empty when none is.
        /// </summary>
        internal static IEnumerable<CableConnectionType> GetTypesWithSmc40(SignalConnectionsTypeProperties connProps)
        {
            List<CableConnectionType> list = new List<CableConnectionType>();

            if (connProps.MotorEncoderConnectionType == SignalConnectionType.SIG_SMC40)
                list.Add(CableConnectionType.Power);

            if (connProps.Dms1ConnectionType == SignalConnectionType.SIG_SMC40)
                list.Add(CableConnectionType.DirectMeasurementSystem1);

            if (connProps.Dms2ConnectionType == SignalConnectionType.SIG_SMC40)
                list.Add(CableConnectionType.DirectMeasurementSystem2);

            return list;
        }

        /// <summary>
        /// Counts connections whose type uses the M12 HTL interface; count always equals the list
        /// length, from 0 to 3.
        /// </summary>
        internal static (int count, IEnumerable<CableConnectionType> indices) CountUsageM12Htl(SignalConnectionsTypeProperties connProps)
        {
            int count = 0;
            var indices = new List<CableConnectionType>();

            if (connProps.MotorEncoderConnectionType.UsesInterfaceM12Htl())
            {
                ++count;
                indices.Add(CableConnectionType.Power);
            }
            if (connProps.Dms1ConnectionType.UsesInterfaceM12Htl())
            {
                ++count;
                indices.Add(CableConnectionType.DirectMeasurementSystem1);
            }
            if (connProps.Dms2ConnectionType.UsesInterfaceM12Htl())
            {
                ++count;
                indices.Add(CableConnectionType.DirectMeasurementSystem2);
            }

            return (count, indices);
        }

        /// <summary>
        /// Same pattern as CountUsageM12Htl, for the M12 SSI interface.
        /// </summary>
        internal static (int count, IEnumerable<CableConnectionType> indices) CountUsageM12Ssi(SignalConnectionsTypeProperties connProps)
        {
            int count = 0;
            var indices = new List<CableConnectionType>();

            if (connProps.MotorEncoderConnectionType.UsesInterfaceM12Ssi())
            {
                ++count;
                indices.Add(CableConnectionType.Power);
            }
            if (connProps.Dms1ConnectionType.UsesInterfaceM12Ssi())
            {
                ++count;
                indices.Add(CableConnectionType.DirectMeasurementSystem1);
            }
            if (connProps.Dms2ConnectionType.UsesInterfaceM12Ssi())
            {
                ++count;
                indices.Add(CableConnectionType.DirectMeasurementSystem2);
            }

            return (count, indices);
        }

        /// <summary>
        /// Same pattern, for the terminal interface.
        /// </summary>
        internal static (int count, IEnumerable<CableConnectionType> indices) CountUsageTerminals(SignalConnectionsTypeProperties connProps)
        {
            int count = 0;
            var indices = new List<CableConnectionType>();

            if (connProps.MotorEncoderConnectionType.UsesInterfaceTerminals())
            {
                ++count;
                indices.Add(CableConnectionType.Power);
            }
            if (connProps.Dms1ConnectionType.UsesInterfaceTerminals())
            {
                ++count;
                indices.Add(CableConnectionType.DirectMeasurementSystem1);
            }
            if (connProps.Dms2ConnectionType.UsesInterfaceTerminals())
            {
                ++count;
                indices.Add(CableConnectionType.DirectMeasurementSystem2);
            }

            return (count, indices);
        }

        /// <summary>
        /// Same pattern, for the SubD interface.
        /// </summary>
        internal static (int count, IEnumerable<CableConnectionType> indices) CountUsageSubD(SignalConnectionsTypeProperties connProps)
        {
            int count = 0;
            var indices = new List<CableConnectionType>();

            if (connProps.MotorEncoderConnectionType.UsesInterfaceSubD())
            {
                ++count;
                indices.Add(CableConnectionType.Power);
            }
            if (connProps.Dms1ConnectionType.UsesInterfaceSubD())
            {
                ++count;
                indices.Add(CableConnectionType.DirectMeasurementSystem1);
            }
            if (connProps.Dms2ConnectionType.UsesInterfaceSubD())
            {
                ++count;
                indices.Add(CableConnectionType.DirectMeasurementSystem2);
            }

            return (count, indices);
        }

        /// <summary>
        /// Same pattern, for the DQ interface; ValidateMaxEncoderCountOnDqPort relies on each
        /// connection adding at most one.
        /// </summary>
        internal static (int count, IEnumerable<CableConnectionType> indices) CountUsageDq(SignalConnectionsTypeProperties connProps)
        {
            int count = 0;
            var indices = new List<CableConnectionType>();

            if (connProps.MotorEncoderConnectionType.UsesInterfaceDq())
            {
                ++count;
                indices.Add(CableConnectionType.Power);
            }
            if (connProps.Dms1ConnectionType.UsesInterfaceDq())
            {
                ++count;
                indices.Add(CableConnectionType.DirectMeasurementSystem1);
            }
            if (connProps.Dms2ConnectionType.UsesInterfaceDq())
            {
                ++count;
                indices.Add(CableConnectionType.DirectMeasurementSystem2);
            }

            return (count, indices);
        }

        /// <summary>
        /// Sums the encoders of the three connections; a connection enters the list only if it adds
        /// at least one, so the count can exceed the list length, e.g. Power 1 plus DMS1 handled as
        /// two gives 3 with two entries. The result ranges from 0 to 6.
        /// </summary>
        internal static (int count, IEnumerable<CableConnectionType> indices) GetExistingEncoderCounts(
                bool isMotorEncoderSelected, ISignalConnectionProvider connProvider, SignalConnectionsTypeProperties signalProps)
        {
            int count = 0;
            var indices = new List<CableConnectionType>();

            // Motor connection (motor encoder)
            int motorEncoderCount = GetExistingEncoderCountInConnection(
                connProvider, false, EncoderType.Unknown, signalProps.MotorEncoderConnectionType, isMotorEncoderSelected);
            // The motor lookup goes by connection type only, with EncoderType.Unknown, and is the
            // only call that honours isMotorEncoderSelected.
            if (motorEncoderCount > 0)
            {
                count += motorEncoderCount;
                indices.Add(CableConnectionType.Power);
            }

            // DMS 1 connection (encoder)
            int dms1EncoderCount = GetExistingEncoderCountInConnection(
                connProvider, true, signalProps.Dms1EncoderType, signalProps.Dms1ConnectionType, false);
            // DMS calls pass false for the motor flag, so a DMS with UNKNOWN type always counts
            // zero.
            if (dms1EncoderCount > 0)
            {
                count += dms1EncoderCount;
                indices.Add(CableConnectionType.DirectMeasurementSystem1);
            }

            // DMS 2 connection (encoder)
            int dms2EncoderCount = GetExistingEncoderCountInConnection(
                connProvider, true, signalProps.Dms2EncoderType, signalProps.Dms2ConnectionType, false);
            if (dms2EncoderCount > 0)
            {
                count += dms2EncoderCount;
                indices.Add(CableConnectionType.DirectMeasurementSystem2);
            }

            return (count, indices);
        }

        /// <summary>
        /// Returns 0, 1 or 2 encoders for one connection, from its type and, if needed, the
        /// provider's matching signal connection.
        /// </summary>
        internal static int GetExistingEncoderCountInConnection(
            ISignalConnectionProvider connProvider, bool isDmsConnection, EncoderType encoderType, SignalConnectionType connType, bool isMotorEncoderSelected)
        {
            // A DMS on SIG_DQ counts as one without asking the provider.
            if (isDmsConnection && connType == SignalConnectionType.SIG_DQ)
                return 1;

            if (connType != SignalConnectionType.UNKNOWN)
            {
                // A DMS is looked up by encoder type and connection type; the motor connection by
                // connection type alone.
                var signalConnection = isDmsConnection
                    ? connProvider.GetSignalConnectionDmsOfType(encoderType, connType)
                    : connProvider.GetSignalConnectionOfType(connType);

                // If the provider finds no matching connection, the method falls through and
                // returns 0.
                if (signalConnection != null)
                {
                    // Connections flagged HandleAs2Encoders add two to every count built from this
                    // method.
                    return signalConnection.HandleAs2Encoders ? 2 : 1;
                }
            }
            else if (isMotorEncoderSelected)
            {
                // The type is UNKNOWN but a motor encoder is selected, so one encoder is assumed;
                // only the motor call can reach this.
                return 1;
            }

            // Reached for an UNKNOWN, unselected connection or a set type the provider does not
            // find.
            return 0;
        }

        /// <summary>
        /// Checks if the UsableAsSingleSafetyEncoder checbox should be ticked or clickable on various locations.
        /// </summary>
        public DmsSafetyEncoderValidationResults ValidateDmsSafetyEncoderSettings()
        {
            // Sensing without an encoder, or none at all, needs no checkbox rules; the
            // single-argument result is Unknown.
            if (SafetyPortfolioSettings.SafetyActualValueSensing == SafetyActualValueSensing.WithoutEncoder ||
               SafetyPortfolioSettings.SafetyActualValueSensing == SafetyActualValueSensing.None)
            {
                return new DmsSafetyEncoderValidationResults(ValidationResult.Unknown);
            }

            // These stay Unknown unless single encoder mode is active.
            ValidationResult dms1SingleSafeEncoderResult = ValidationResult.Unknown;
            ValidationResult dms2SingleSafeEncoderResult = ValidationResult.Unknown;

            // Single encoder mode fills only the single-safety results; the DQ-cable results stay
            // Unknown.
            if (SafetyPortfolioSettings.SafetyActualValueSensing == SafetyActualValueSensing.SingleEncoderSystem)
            {
                (dms1SingleSafeEncoderResult, dms2SingleSafeEncoderResult) = ValidateSingleEncoderSystem();
            }

            ValidationResult dms1IsDqCableUnselectable = ValidationResult.Unknown;
            ValidationResult dms2IsDqCableUnselectable = ValidationResult.Unknown;
            ValidationResult motorIsDqCableUnselectable = ValidationResult.Unknown;

            // Double encoder mode fills only the three DQ-cable results, leaving the single-safety
            // ones Unknown.
            if (SafetyPortfolioSettings.SafetyActualValueSensing == SafetyActualValueSensing.DoubleEncoderSystem)
            {
                (motorIsDqCableUnselectable, dms1IsDqCableUnselectable, dms2IsDqCableUnselectable) = ValidateDoubleEncoderSafetySystem();
            }

            // Any other sensing value reaching here leaves all five results Unknown.
            return new DmsSafetyEncoderValidationResults(dms1SingleSafeEncoderResult, dms2SingleSafeEncoderResult, motorIsDqCableUnselectable, dms1IsDqCableUnselectable, dms2IsDqCableUnselectable);
        }

        /// <summary>
        /// Validates the enabling of the UsableAsSingleSafetyEncoder checkbox for single encoder safety system.
        /// </summary>
        /// <returns>Validation result for both motor and dms single safety encoder checkbox.</returns>
        private (ValidationResult dms1SingleSafeEncoderResult, ValidationResult dms2SingleSafeEncoderResult) ValidateSingleEncoderSystem()
        {
            // Returns the motor result first and the DMS result second; the caller stores them in
            // that order.
            ValidationResult motorSingleSafeEncoderResult;
            ValidationResult dmsSingleSafeEncoderResult = ValidationResult.Unknown;

            // A selected motor encoder makes the motor result Ok and leaves the DMS result
            // Unknown, without reading the DMS flags.
            if (IsMotorEncoderSelected)
            {
                motorSingleSafeEncoderResult = ValidationResult.Ok;
            }
            else if (SignalConnTypeProperties.Dms1ConnectionType == SignalConnectionType.UNKNOWN && SignalConnTypeProperties.Dms2ConnectionType == SignalConnectionType.UNKNOWN)
            {
                // No motor encoder and no DMS: Error, and the DMS result stays Unknown.
                motorSingleSafeEncoderResult = ValidationResult.Error;
            }
            else
            {
                // Only DMS encoders exist: the motor result is Ok and the DMS result is Error
                // unless the checked DMS is flagged usable.
                motorSingleSafeEncoderResult = ValidationResult.Ok;
                dmsSingleSafeEncoderResult = ValidationResult.Error;

                // DMS1 takes precedence: when it is set, only its flag counts, e.g. DMS1 unflagged
                // with DMS2 flagged still gives Error.
                if (SignalConnTypeProperties.Dms1ConnectionType != SignalConnectionType.UNKNOWN)
                {
                    if (SignalConnTypeProperties.Dms1UsableAsSingleSafetyEncoder)
                    {
                        dmsSingleSafeEncoderResult = ValidationResult.Ok;
                    }
                }
                else if (SignalConnTypeProperties.Dms2ConnectionType != SignalConnectionType.UNKNOWN &&
                    SignalConnTypeProperties.Dms2UsableAsSingleSafetyEncoder)
                {
                    dmsSingleSafeEncoderResult = ValidationResult.Ok;
                }
            }

            return (motorSingleSafeEncoderResult, dmsSingleSafeEncoderResult);
        }

        /// <summary>
        /// Validates the enabling of the UsableForDqCableSafety checkbox for 'dual encoder safety' encoder system.
        /// </summary>
        /// <returns> Validation result for all both motor and dms UsableForDualEncoderSafetyCheckbox checkbox.</returns>
        private (ValidationResult motorIsDqCableUnselectable, ValidationResult dms1UsableForDualEncoderSafety, ValidationResult dms2UsableForDualEncoderSafety) ValidateDoubleEncoderSafetySystem()
        {
            // Each branch below assigns the motor result exactly once; the DMS results stay
            // Unknown unless a branch sets them.
            ValidationResult motorIsDqCableUnselectable;
            ValidationResult dms1IsDqCableUnselectable = ValidationResult.Unknown;
            ValidationResult dms2IsDqCableUnselectable = ValidationResult.Unknown;

            // With a motor encoder selected, one DMS partner is needed.
            if (IsMotorEncoderSelected)
            {
                if (SignalConnTypeProperties.Dms1ConnectionType == SignalConnectionType.UNKNOWN
                    && SignalConnTypeProperties.Dms2ConnectionType == SignalConnectionType.UNKNOWN)
                {
                    // Motor encoder alone: Error, with both DMS results Unknown.
                    motorIsDqCableUnselectable = ValidationResult.Error;
                }
                else
                {
                    motorIsDqCableUnselectable = ValidationResult.Ok;
                    // With a DMS present the second result is Error unless DMS1, or DMS2 when DMS1
                    // is unset, is flagged UsableForDualEncoderSafety; the third stays Unknown.
                    dms1IsDqCableUnselectable = ValidationResult.Error;
                    if (SignalConnTypeProperties.Dms1ConnectionType != SignalConnectionType.UNKNOWN)
                    {
                        if (SignalConnTypeProperties.Dms1UsableForDualEncoderSafety)
                        {
                            dms1IsDqCableUnselectable = ValidationResult.Ok;
                        }
                    }
                    else if (SignalConnTypeProperties.Dms2ConnectionType != SignalConnectionType.UNKNOWN
                        && SignalConnTypeProperties.Dms2UsableForDualEncoderSafety)
                    {
                        dms1IsDqCableUnselectable = ValidationResult.Ok;
                    }
                }
            }
            else if (SignalConnTypeProperties.Dms1ConnectionType == SignalConnectionType.UNKNOWN
                || SignalConnTypeProperties.Dms2ConnectionType == SignalConnectionType.UNKNOWN)
            {
                // Without a motor encoder both DMS must be set; either being UNKNOWN gives Error
                // with both DMS results Unknown.
                motorIsDqCableUnselectable = ValidationResult.Error;
            }
            else
            {
                // Both DMS are set: the motor result is Ok, the second stays Unknown and the third
                // depends on both flags.
                motorIsDqCableUnselectable = ValidationResult.Ok;

                if (SignalConnTypeProperties.Dms1ConnectionType != SignalConnectionType.UNKNOWN
                    && SignalConnTypeProperties.Dms1UsableForDualEncoderSafety
                    && SignalConnTypeProperties.Dms2ConnectionType != SignalConnectionType.UNKNOWN
                    && SignalConnTypeProperties.Dms2UsableForDualEncoderSafety)
                {
                    dms2IsDqCableUnselectable = ValidationResult.Ok;
                }
                else
                {
                    // Example: DMS1 flagged and DMS2 not flagged ends here with Error.
                    dms2IsDqCableUnselectable = ValidationResult.Error;
                }
            }

            // The order is motor, then the two DMS results, matching how
            // ValidateDmsSafetyEncoderSettings unpacks them.
            return (motorIsDqCableUnselectable, dms1IsDqCableUnselectable, dms2IsDqCableUnselectable);
        }
    }
}
