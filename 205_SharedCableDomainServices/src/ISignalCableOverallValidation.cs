using Shared.Cable.DomainModel;
using Shared.Common.DomainModel.Commons.Enums;
using Siemens.Sizer.Significance;
using System.Collections.Generic;

namespace Shared.Cable.DomainServices
{
    /// <summary>
    /// Checks that cover the whole signal cabling of a configuration. Several methods return the
    /// result together with the connections involved, so callers can show or suppress it.
    /// </summary>
    public interface ISignalCableOverallValidation
    {
        /// <summary>
        /// Validates if too many external encoders are connected.
        /// </summary>
        /// <remarks>
        /// Since the error may be suppressed by the user, the method 
        /// returns the error instead of accessing the Condition.
        /// </remarks>
        /// <returns>
        /// :(result, resultIgnoreMc, invalidCableConnectionTypes).
        /// </returns>
        (ValidationResult Result, ValidationResult ResultIgnoreMc, IEnumerable<CableConnectionType> invalidCableConnectionTypes) ValidateMaxEncoderCount();

        /// <summary>
        /// Validates if too many external encoders are connected to the conneciton ports on the DQ module.
        /// </summary>
        /// <remarks>
        /// Since the error may be suppressed by the user, the method 
        /// returns the error instead of accessing the Condition.
        /// </remarks>
        /// <returns>:(result, resultIgnoreMc, availableSlots, invalidConnectionTypes).</returns>
        (ValidationResult Result, ValidationResult ResultTakeToActualSetting, int AvailableSlots, IEnumerable<CableConnectionType> InvalidConnectionTypes) ValidateMaxEncoderCountOnDqPort();

        /// <summary>
        /// Validates the usage of the Options "Analog signal interface" and
        /// the subobjects Taking into account the settings "Forced checks" 
        /// sunt based on the Professional settings. 
        /// SMC20 available = Analog signal interface is not checked.
        /// SMC20 not available = Analog signal interface mandatory.
        /// </summary>
        /// <returns>:(result, usedConnections).</returns>
        (ValidationResult OkValidation, IEnumerable<CableConnectionType> UsedConnections) ValidateAnalogSignalInterfaceUsage();

        /// <summary>
        /// Checks if a mCAN axis has more than 2 encoders connected to it.
        /// </summary>
        /// <returns>Has an axis more than 2 encoders connected.</returns>
        bool HasAxisMoreThanTwoEncoders();

        /// <summary>
        /// Checks if a mCAN axis has any encoders connected to it.
        /// </summary>
        /// <returns>Has an axis an encoders connected.</returns>
        bool HasAxisEncoders();

        /// <summary>
        /// Validates the usage of SMC40S slot2 for sincos encoders.
        /// </summary>
        /// <returns>If validation fails. Returns the cable connection types which make the validation fail.</returns>
        (ValidationResult validationResult, IEnumerable<CableConnectionType> connectionTypesWithSmc40UsedInSlot2) ValidateSmc40Slot2Usages();

        /// <summary>
        /// Validates if the selected cabinet options are enough for cable connections using
        /// SMC rails 10,20 or 30.
        /// </summary>
        /// <param name="signalConnectionsTypeProperties">Signal connection configuration.</param>
        /// <param name="selectedCabinetOptionSmcProperties">Selected cabinet options for SMC.</param>
        /// <returns>Validation Result.</returns>
        ValidationResult ValidateSelectedCabinetOptionSmcCount(SignalConnectionsTypeProperties signalConnectionsTypeProperties, SelectedCabinetOptionSmcProperties selectedCabinetOptionSmcProperties);

        /// <summary>
        /// Validates the combination of temp, motor encoder, DMS.
        /// </summary>
        /// <returns>Validation result (0, 1 or 2 errors or warnings).</returns>
        DmsSafetyEncoderValidationResults ValidateDmsSafetyEncoderSettings();

        /// <summary>
        /// Gets a value indicating whether too many SMC40 are used.
        /// </summary>
        /// <returns>True if too many SMC40 are used.</returns>
        (bool OkValidation, IEnumerable<CableConnectionType> UsedConnection) AreTooManySmc40Available();
    }
}
