/*
 * Holds the supply, line-module and converter inputs for dimensioning one axis's DC link as an
 * immutable value with member-wise equality and cloning. CalculateDcLinkVoltage picks its path by
 * DriveType. For a single axis it hands the permanently divergent supply voltage to the converter
 * data, together with the fluctuation undervoltage from CalculateMinUnderVoltage when fluctuation
 * is enabled. Every other drive type goes through DcLinkVoltageCalculator, which ignores
 * fluctuation.
 */
using System;
using System.Collections.Generic;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.DCLink.DomainServices.Interfaces;
using Double = Siemens.Sizer.Significance.Compare.Double;

namespace Shared.Axis.DomainServices.IAxisDomainServicesImplementation;

public sealed class AxisDataForDcLinkDimSpec : IAxisDataForDcLinkDimSpec, ICloneable<IAxisDataForDcLinkDimSpec>, IEquatable<AxisDataForDcLinkDimSpec>
{
	public StandardSupplySystem SupplySystem { get; init; }
	public double SupplySystemVoltage { get; init; }
	public double PermanentlyDivergentSupplyVoltage { get; init; }
	public ProductCertificates ProductCertificates { get; init; }
	public bool ShortTermFluctuationEnabled { get; init; }
	public Common.DomainModel.Commons.AmbientConditions AmbientConditions { get; init; }
	public LineModule LineModuleType { get; init; }
	public AlmRegulationMode AlmRegulationMode { get; init; }
	public int FluctuationPercent { get; init; }
	public AxisDriveType DriveType { get; init; }
	public Interfaces.IConverterDataForAxis? ConverterDataForAxis { get; init; }

	/// <summary>
	/// Copies the value members directly and copies the two reference members through CloneSafe.
	/// Being an explicit implementation, it is reachable only through an
	/// ICloneable&lt;IAxisDataForDcLinkDimSpec&gt; reference.
	/// </summary>
	IAxisDataForDcLinkDimSpec ICloneable<IAxisDataForDcLinkDimSpec>.Clone()
		=> new AxisDataForDcLinkDimSpec
		{
			SupplySystem = SupplySystem,
			SupplySystemVoltage = SupplySystemVoltage,
			PermanentlyDivergentSupplyVoltage = PermanentlyDivergentSupplyVoltage,
			ProductCertificates = ProductCertificates,
			ShortTermFluctuationEnabled = ShortTermFluctuationEnabled,
			AmbientConditions = AmbientConditions.CloneSafe(),
			LineModuleType = LineModuleType,
			AlmRegulationMode = AlmRegulationMode,
			FluctuationPercent = FluctuationPercent,
			DriveType = DriveType,
			ConverterDataForAxis = ConverterDataForAxis.CloneSafe()
		};

	/// <summary>
	/// A null or an object of another type casts to null, so the typed overload returns false.
	/// </summary>
	public override bool Equals(object? obj) => Equals(obj as AxisDataForDcLinkDimSpec);

	public bool Equals(AxisDataForDcLinkDimSpec? other)
	{
		if (ReferenceEquals(this, other))
		{
			return true;
		}

		// The two voltages use Double.IsEqual from the significance-compare library instead of ==.
		// The reference members go through default comparers, so two nulls count as equal.
		return other != null &&
			SupplySystem == other.SupplySystem &&
			Double.IsEqual(SupplySystemVoltage, other.SupplySystemVoltage) &&
			Double.IsEqual(PermanentlyDivergentSupplyVoltage, other.PermanentlyDivergentSupplyVoltage) &&
			ProductCertificates == other.ProductCertificates &&
			ShortTermFluctuationEnabled == other.ShortTermFluctuationEnabled &&
			EqualityComparer<Common.DomainModel.Commons.AmbientConditions>.Default.Equals(AmbientConditions, other.AmbientConditions) &&
			LineModuleType == other.LineModuleType &&
			AlmRegulationMode == other.AlmRegulationMode &&
			FluctuationPercent == other.FluctuationPercent &&
			DriveType == other.DriveType &&
			EqualityComparer<Interfaces.IConverterDataForAxis>.Default.Equals(ConverterDataForAxis, other.ConverterDataForAxis);
	}

	/// <summary>
	/// Hashes the same eleven members that Equals compares, in the same order.
	/// </summary>
	public override int GetHashCode()
	{
		var result = new HashCode();
		result.Add(SupplySystem);
		result.Add(SupplySystemVoltage);
		result.Add(PermanentlyDivergentSupplyVoltage);
		result.Add(ProductCertificates);
		result.Add(ShortTermFluctuationEnabled);
		result.Add(AmbientConditions);
		result.Add(LineModuleType);
		result.Add(AlmRegulationMode);
		result.Add(FluctuationPercent);
		result.Add(DriveType);
		result.Add(ConverterDataForAxis);
		return result.ToHashCode();
	}

	public double CalculateDcLinkVoltage()
	{
		// A missing converter yields NaN instead of an exception, so callers must check for NaN.
		if (DriveType == AxisDriveType.SingleAxis)
		{
			// => dc-link voltage = DC-supply voltage (The converter is not considered in the calculation of the fluctuation voltage!)
			if (ConverterDataForAxis == null)
				return double.NaN;

			// With fluctuation switched on, the fluctuation undervoltage is passed as
			// the second argument; otherwise that argument is null.
			return ConverterDataForAxis.GetDcLinkVoltage(PermanentlyDivergentSupplyVoltage, (ShortTermFluctuationEnabled ? CalculateMinUnderVoltage() : null));
			
		}

		// => fluctuation voltages are not considered in the calculation of the dc-link voltage
		var calculator = new DcLinkVoltageCalculator(SupplySystemVoltage, PermanentlyDivergentSupplyVoltage);
		// Every drive type other than SingleAxis is calculated as MultiAxis. This path uses both
		// supply voltages, while ShortTermFluctuationEnabled and FluctuationPercent have no effect
		// here.
		return calculator.CalculateDcLinkVoltage(AxisDriveType.MultiAxis, LineModuleType, AlmRegulationMode);
	}

	/// <summary>
	/// Returns null when fluctuation is off, which CalculateDcLinkVoltage forwards unchanged. The
	/// percentage is applied to PermanentlyDivergentSupplyVoltage, not to SupplySystemVoltage.
	/// </summary>
	public double? CalculateMinUnderVoltage()
	{
		if (ShortTermFluctuationEnabled)
		{
			return VoltageCalculatorForFluctuation.CalculateFluctuationVoltage(PermanentlyDivergentSupplyVoltage, FluctuationPercent);
		}
		
		return null;
	}
}
