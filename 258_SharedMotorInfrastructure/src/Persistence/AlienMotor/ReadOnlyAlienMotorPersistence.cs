/*
 * Reads the stored properties of a non-catalogue motor through an IReadOnlyPropertyPersistence,
 * keying each value by the name of the matching PersistedMotor member. Each getter is a one-line
 * pass-through that picks ReadEnum, ReadBool, ReadString or ReadNumericInputValue to suit the
 * property's type. Nullable getters hand back null for a value that is missing, while
 * GetIsSiemens, GetUsableAsSingleSafetyEncoder and GetUsableForDualEncoderSafety turn a missing
 * value into false. GetIsLinearTechnology builds on GetTechnology, so a missing technology also
 * gives false. Nothing here writes, and apart from GetPoleCount no value is reshaped after it is
 * read.
 */
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.NumericValue;
using Shared.Common.Infrastructure.Commons.Persistence;
using Shared.Common.Infrastructure.Commons.ProjectNavigation;
using Shared.Motor.Infrastructure.Interfaces.Persistence;
using Shared.Motor.Infrastructure.Interfaces.Persistence.AlienMotor;
using Shared.Motor.Infrastructure.Interfaces.Persistence.AlienMotor.DataModels;
using Siemens.Sizer.UnitHandling.Ids;

namespace Shared.Motor.Infrastructure.Persistence.AlienMotor;

/// <summary>
/// Implements <see cref="IReadOnlyAlienMotorPersistence"/> for accessing all motor properties.
/// </summary>
public class ReadOnlyAlienMotorPersistence : IReadOnlyAlienMotorPersistence
{
	/// <summary>
	/// The single source every getter reads from. It is get-only, so the store set at construction
	/// serves the whole lifetime of the instance.
	/// </summary>
	private IReadOnlyPropertyPersistence ReadOnlyPropertyPersistence { get; }

	#region Constructor

	/// <summary>
	/// Initializes a new instance of the <see cref="ReadOnlyAlienMotorPersistence"/> class.
	/// </summary>
	/// <param name="readOnlyPropertyPersistence">persistence mechanism</param>
	public ReadOnlyAlienMotorPersistence(IReadOnlyPropertyPersistence readOnlyPropertyPersistence)
	{
		// The argument is stored without a null check, so a null store is not rejected here and
		// only shows up once a getter dereferences it.
		ReadOnlyPropertyPersistence = readOnlyPropertyPersistence;
	}

	#endregion

	#region GetMethods

	#region BooleanGetters

	/// <inheritdoc />
	public bool GetIsLinearTechnology(SizerMotor sizerMotor) => GetTechnology(sizerMotor) == PersistedTechnology.LinearSynchronous;

	#endregion

	#region NonBooleanGetters

	/// <inheritdoc />
	public PersistedTechnology? GetTechnology(SizerMotor sizerMotor) =>
		ReadOnlyPropertyPersistence.ReadEnum<PersistedTechnology>(sizerMotor, nameof(PersistedMotor.MotorTechnology));

	/// <inheritdoc />
	public bool? GetOutputPulseFrequencyIsSelected(SizerMotor sizerMotor) =>
		ReadOnlyPropertyPersistence.ReadBool(sizerMotor, nameof(PersistedMotor.OutputPulseFrequencyIsSelected));

	/// <inheritdoc />
	public bool? GetPowerConnIsSelected(SizerMotor sizerMotor) =>
		 ReadOnlyPropertyPersistence.ReadBool(sizerMotor, nameof(PersistedMotor.PowerConnIsSelected));

	/// <inheritdoc />
	public bool? GetSignalConnIsSelected(SizerMotor sizerMotor) =>
		ReadOnlyPropertyPersistence.ReadBool(sizerMotor, nameof(PersistedMotor.SignalConnIsSelected));

	/// <inheritdoc />
	public bool? GetSpeedLimitMaxInducedVoltageIsSelected(SizerMotor sizerMotor) =>
		ReadOnlyPropertyPersistence.ReadBool(sizerMotor, nameof(PersistedMotor.SpeedLimitMaxInducedVoltageIsSelected));

	/// <inheritdoc />
	public string GetOrderNumber(SizerMotor sizerMotor) =>
		ReadOnlyPropertyPersistence.ReadString(sizerMotor, nameof(PersistedMotor.MotorOrderNumber));

	/// <inheritdoc />
	public string GetShortName(SizerMotor sizerMotor) =>
		ReadOnlyPropertyPersistence.ReadString(sizerMotor, nameof(PersistedMotor.MotorShortName));

	/// <inheritdoc />
	public bool GetIsSiemens(SizerMotor sizerMotor) => ReadOnlyPropertyPersistence.ReadBool(sizerMotor, nameof(PersistedMotor.IsSiemens)) ?? false;

	/// <inheritdoc />
	public string GetManufacturer(SizerMotor sizerMotor) =>
		ReadOnlyPropertyPersistence.ReadString(sizerMotor, nameof(PersistedMotor.Manufacturer));

	/// <inheritdoc />
	public NumericInputValue GetPoleCount(SizerMotor sizerMotor)
	{
		// The pole count is read with limits 2 and 200, passed as the minimum and maximum, and the
		// unit group left at default(UnitGroupId), since a count carries no unit.
		// GetNumericInputValue, by contrast, leaves the unit group and limits to the caller.
		var persistedNumericInputValue = ReadOnlyPropertyPersistence
			.ReadNumericInputValue(sizerMotor, nameof(PersistedMotor.PoleCount), default(UnitGroupId), 2, 200);

		// A missing value stays null. A present one is rebuilt with the same value, unit group,
		// limits and read-only flag, but tagged NumberType.Integer so the count is handled as a
		// whole number.
		return persistedNumericInputValue != null
			? new NumericInputValue(
				persistedNumericInputValue.DomainValue,
				persistedNumericInputValue.UserUnitId,
				persistedNumericInputValue.UnitGroupId,
				persistedNumericInputValue.MinValue,
				persistedNumericInputValue.MaxValue,
				persistedNumericInputValue.IsReadOnly,
				NumberType.Integer)
			: null;
	}

	/// <inheritdoc />
	public PersistedPowerCableVariant? GetPowerCableVariant(SizerMotor sizerMotor) =>
		ReadOnlyPropertyPersistence.ReadEnum<PersistedPowerCableVariant>(sizerMotor, nameof(PersistedMotor.PowerCableVariant));

	/// <inheritdoc />
	public PersistedPowerCableConnector? GetPowerCableConnector(SizerMotor sizerMotor) =>
		ReadOnlyPropertyPersistence.ReadEnum<PersistedPowerCableConnector>(sizerMotor, nameof(PersistedMotor.PowerCableConnector));

	/// <inheritdoc />
	public string GetPowerCableCrossSection(SizerMotor sizerMotor) =>
		ReadOnlyPropertyPersistence.ReadString(sizerMotor, nameof(PersistedMotor.PowerCableCrossSection));

	/// <inheritdoc />
	public PersistedSignalType? GetSignalType(SizerMotor sizerMotor) =>
		ReadOnlyPropertyPersistence.ReadEnum<PersistedSignalType>(sizerMotor, nameof(PersistedMotor.SignalType));

	/// <inheritdoc />
	public PersistedSignalConnector? GetSignalConnector(SizerMotor sizerMotor) =>
		ReadOnlyPropertyPersistence.ReadEnum<PersistedSignalConnector>(sizerMotor, nameof(PersistedMotor.SignalConnector));

	/// <inheritdoc />
	public bool GetUsableAsSingleSafetyEncoder(SizerMotor sizerMotor) 
		=> ReadOnlyPropertyPersistence.ReadBool(sizerMotor, nameof(PersistedMotor.UsableAsSingleSafetyEncoder)) ?? false;

	/// <inheritdoc />
	public bool GetUsableForDualEncoderSafety(SizerMotor sizerMotor) 
		=> ReadOnlyPropertyPersistence.ReadBool(sizerMotor, nameof(PersistedMotor.UsableForDualEncoderSafety)) ?? false;

	/// <inheritdoc />
	public NumericInputValue GetNumericInputValue(SizerMotor sizerMotor, string propertyName, UnitGroupId unitGroupId, double minValue, double maxValue)
		=> ReadOnlyPropertyPersistence.ReadNumericInputValue(sizerMotor, propertyName, unitGroupId, minValue, maxValue);

	#endregion

	#endregion
}
