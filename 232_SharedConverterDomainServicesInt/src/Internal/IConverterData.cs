using System.Collections.Generic;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Siemens.Sizer.Significance;

namespace Shared.Converter.DomainServices.Interfaces.Internal;

/// <summary>
/// Defines common converter data access required across internal services.
/// </summary>
public interface IConverterData : IConverterConfigContextData
{
    /// <summary>
    /// The parameter order differs from the database adapter (control mode comes last), and there
    /// are no short options here.
    /// </summary>
    IEnumerable<int> GetPossiblePulseFrequenciesByControlMode(string orderNumber, int seriesId,
        double? minimumPermissiblePulseFrequency, ControlMode? controlMode);

    IEnumerable<ControlMode> GetSupportedControlModes(string orderNumber, string shortOptions, int seriesId);

    /// <summary>
    /// Calculates and Returns the Calculated Voltages for All Active Converters. (Same Type Converter is Assigned to All Axis).
    /// </summary>
    CalculatedVoltages GetCalculatedVoltages();
    
    /// <summary>
    /// Calculates and Returns the Calculated Voltages for All Active Converters. (Same Type Converter is Assigned to All Axis).
    /// </summary>
    CalculatedVoltages GetCalculatedVoltages(SZDouble? permanentlyDivergentSupplyVoltage,
        double? lineVoltageWithSTF);
    
    (CalculatedVoltages ActiveVoltages, List<CalculatedVoltages> AllVoltages) GetAllCalculatedVoltages();
    /// <summary>
    /// A null series id is accepted. What it resolves to is decided by the implementation.
    /// </summary>
    CalculatedVoltages GetVoltagesForConverterSeriesId(int? converterSeriesId);
    bool IsConverterSelected();
    /// <summary>
    /// Returns a non-nullable value, unlike the nullable getters on the base interface.
    /// </summary>
    SZDouble GetLowestSupplyVoltage();
    /// <summary>
    /// The isServo flag selects between factory pulse frequency defaults.
    /// </summary>
    SZDouble GetPulseFrequencyFactorySetting(bool isServo);
}
