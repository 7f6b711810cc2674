/*
 * Holds version strings as constants, one per release step, declared in ascending order. Each
 * value is two dot-separated numbers with a fixed-width second part. Because of that, ordinal
 * string comparison and System.Version parsing order them the same way.
 */
namespace Siemens.Dalrilin.CPD.Product.Project.Migrator;

public static class TstVersions
{
	public const string FP0 = "2020.01";

	/// <summary>
	/// Update names add a suffix to their base constant, and their values still fall between the
	/// neighbouring entries.
	/// </summary>
	public const string FP0_UPD1 = "2020.02";

	public const string FP1 = "2020.06";
	public const string FP1_UPD1 = "2020.07";
	public const string FP2 = "2020.12";
	public const string FP2_1 = "2021.02";
	public const string FP2_2 = "2021.05";
	public const string FP3 = "2021.06";
	public const string FP3_UPD1 = "2021.07";
	public const string FP3_1 = "2021.09";
	public const string FP4 = "2021.12";
	public const string FP4_UPD1 = "2022.02";
	public const string FP4_1 = "2022.03";
	public const string FP4_1_UPD1 = "2022.04";
	public const string FP5 = "2022.06";
	public const string FP5_UPD1 = "2022.07";
	public const string FP5_UPD2 = "2022.08";
	public const string FP5_1 = "2022.09";
	public const string FP5_1_UPD1 = "2022.10";
	public const string FP6 = "2022.12";
	public const string FP6_UPD1 = "2023.02";
	public const string FP6_1 = "2023.03";
	public const string FP6_1_UPD1 = "2023.04";
	public const string FP6_2 = "2023.06";
	public const string FP6_2_UPD1 = "2023.07";
	public const string FP6_3 = "2023.09";
	public const string FP6_3_UPD1 = "2023.11";
	public const string FP6_4 = "2023.12";
	public const string FP6_4_UPD1 = "2024.02";
	public const string FP6_4_UPD2 = "2024.04";
	public const string FP6_4_UPD3 = "2024.06";
	public const string FP6_4_UPD4 = "2024.08";
	public const string FP6_4_UPD5 = "2024.10";
	public const string FP6_4_UPD6 = "2024.12";
	public const string FP6_4_UPD7 = "2025.02";
	public const string FP6_4_UPD8 = "2025.04";
	public const string FP6_4_UPD9 = "2025.06";
	public const string FP6_4_UPD10 = "2025.08";
	/// <summary>
	/// To keep the ascending order, a new entry belongs after this one and needs a greater value.
	/// </summary>
	public const string FP6_4_UPD11 = "2025.10";
}
