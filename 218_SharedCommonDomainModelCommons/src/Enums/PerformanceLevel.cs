namespace Shared.Common.DomainModel.Commons.Enums;

/// <summary>
/// Represents the performance level.
/// </summary>
public enum PerformanceLevel
{
	/// <summary>
	/// Undefined sits below Xxlow, so ordered comparisons must exclude it first.
	/// </summary>
	Undefined = -1,
	Xxlow = 0,
	Xlow = 1,
	Low = 2,
	Medium = 3,
	High = 4,
	Expert = 5,
}
