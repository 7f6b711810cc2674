namespace Shared.Common.DomainModel.Commons.Enums;

/// <summary>
/// Represents the direction of gearbox output.
/// </summary>
public enum GearboxOutputDirection
{
	/// <summary> Any direction of output. </summary>
	Any,

	/// <summary> Axial direction of output. </summary>
	Axial,

	/// <summary> Angled direction of output. </summary>
	Angled,
}
