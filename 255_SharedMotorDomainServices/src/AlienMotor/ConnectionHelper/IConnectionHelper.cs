/*
 * Declares the option lists and value checks for an alien motor's power cable and signal
 * connections. Each setting gets three operations: a value list, a validity check for a persisted
 * value, and a resolver taking that persisted value. The settings are chained, since connector
 * lists depend on the selected variant or signal type and cross sections on both variant and
 * connector.
 */
using System.Collections.Generic;
using Shared.Motor.DomainModel.AlienMotor.Data;
using Shared.Motor.DomainModel.Enums.AlienMotor;

namespace Shared.Motor.DomainServices.AlienMotor.ConnectionHelper;

public interface IConnectionHelper
{
    #region PowerCableVariant
    /// <summary>
    /// Variants depend on the isSiemens flag and the technology.
    /// </summary>
    IEnumerable<PowerCableVariant> GetValueList4PowerCableVariant(bool isSiemens, Technology? technology);
    bool IsValueValid4PowerCableVariant(PowerCableVariant? persistedValue, bool isSiemens, Technology? technology);
    PowerCableVariant? GetPersistedOrFirstPowerCableVariant(PowerCableVariant? persistedValue, bool isSiemens, Technology? technology);
    #endregion PowerCableVariant

    #region PowerCableConnector
    /// <summary>
    /// Connectors take the selected variant, so a changed variant can invalidate a persisted
    /// connector.
    /// </summary>
    IEnumerable<PowerCableConnector> GetValueList4PowerCableConnector(PowerCableVariant? selectedVariant, Technology? technology);
    bool IsValueValid4PowerCableConnector(PowerCableConnector? persistedValue, PowerCableVariant? selectedVariant, Technology? technology);
    PowerCableConnector? GetPersistedOrFirstPowerCableConnector(PowerCableConnector? persistedValue, PowerCableVariant? selectedVariant, Technology? technology);
    #endregion PowerCableConnector

    #region PowerCableCrossSection
    /// <summary>
    /// Cross sections are plain strings, selected by variant and connector together.
    /// </summary>
    IEnumerable<string> GetValueList4PowerCableCrossSection(PowerCableVariant? selectedVariant, PowerCableConnector? selectedConnector, Technology? technology);
    bool IsValueValid4PowerCableCrossSection(string persistedValue, PowerCableVariant? selectedVariant, PowerCableConnector? selectedConnector, Technology? technology);
    string GetPersistedOrFirstPowerCableCrossSection(string persistedValue, PowerCableVariant? selectedVariant, PowerCableConnector? selectedConnector, Technology? technology);
    #endregion PowerCableCrossSection

    #region SignalType
    /// <summary>
    /// Signal types use the same inputs as power cable variants.
    /// </summary>
    IEnumerable<SignalType> GetValueList4SignalType(bool isSiemens, Technology? technology);
    bool IsValueValid4SignalType(SignalType? persistedValue, bool isSiemens, Technology? technology);
    SignalType? GetPersistedOrFirstSignalType(SignalType? persistedValue, bool isSiemens, Technology? technology);
    #endregion SignalType

    #region SignalConnector
    /// <summary>
    /// Signal connectors depend on the selected signal type.
    /// </summary>
    IEnumerable<SignalConnector> GetValueList4SignalConnector(SignalType? selectedType, Technology? technology);
    bool IsValueValid4SignalConnector(SignalConnector? persistedValue, SignalType? selectedType, Technology? technology);
    SignalConnector? GetPersistedOrFirstSignalConnector(SignalConnector? persistedValue, SignalType? selectedType, Technology? technology);
    #endregion SignalConnector

    /// <summary>
    /// Checks a whole connection data set against one feature info, Siemens flag and technology in
    /// a single call.
    /// </summary>
    bool AreAllValuesValid(ActiveFeatureInfo featureInfo, AlienMotorConnectionData connectionData, bool isSiemens,
        Technology? technology);
}
