/*
 * Shared Performance instances that the axis and line-module providers return, each pairing a
 * level with two optional numbers. Member names echo those values; for example, XLow_400_1600
 * holds Xlow, 400 and 1600.
 */
namespace Shared.CE.DomainModel.Performances;

using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Siemens.Sizer.Significance;

public static class PerformanceConstants
{
	/// <summary>
	/// Returned whenever no table entry matches, with both numbers null.
	/// </summary>
	public static readonly Performance Undefined = new(PerformanceLevel.Undefined, null, null);
	/// <summary>
	/// Unlike the axis values, the line-module values leave the second number null.
	/// </summary>
	public static readonly Performance Low_250 = new(PerformanceLevel.Low, 250, null);
	public static readonly Performance XLow_400 = new(PerformanceLevel.Xlow, 400, null);
	public static readonly Performance Expert_500_2000 = new(PerformanceLevel.Expert, 500, 2000);
	public static readonly Performance High_62_5_62_5 = new(PerformanceLevel.High, 62.5, 62.5);
	public static readonly Performance Medium_125_125 = new(PerformanceLevel.Medium, 125, 125);
	public static readonly Performance Medium_250_1000 = new(PerformanceLevel.Medium, 250, 1000);
	public static readonly Performance XLow_250_250 = new(PerformanceLevel.Xlow, 250, 250);
	public static readonly Performance XLow_400_1600 = new(PerformanceLevel.Xlow, 400, 1600);
	public static readonly Performance XLow_500_2000 = new(PerformanceLevel.Xlow, 500, 2000);
	public static readonly Performance XxLow_500_4000 = new(PerformanceLevel.Xxlow, 500, 4000);
}
