namespace Shared.Common.DomainModel.Commons.Enums;

/// <summary>
/// Represents the type of construction.
/// </summary>
public enum TypeOfConstruction
{
	/// <summary>
	/// Unknown is value 0, so an unset construction type reads as unknown.
	/// </summary>
	Unknown,
	Booksize,
	BooksizeCompact,
	Chassis,
	Chassis_2,
	Combi,
	Masterdrives,
	Compact,
	Modular,
	Blocksize,
	Cabinet,
	MultiMotor,
	MultiAxis,
	VariablePole,

	// Line-module constructions of older projects: 125's migration from 2023_10 marks catalogue line modules with the first, the one from 2025_08 reads the second.
	Connection380To480Vac,
	External,
}
