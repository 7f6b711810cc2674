/*
 * Carries gearbox product data (order numbers, type strings, ratio parts, inertia, efficiency,
 * torque and speed limits) and can copy it. It can also flatten that data into a list of
 * Description/Value text pairs for developer output through IDeveloperInfoProvider. Clone and
 * GetDeveloperInfos both read the same thirteen properties, so each new property needs to be added
 * to both.
 */
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Siemens.Sizer.Significance;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Shared.Motor.ApplicationServices.SS_DEV_GetDetails4Developer;

/// <summary>
///     Input class for <see cref="IDeveloperInfoProvider"/>
/// </summary>
public class DEV_GearboxProductData4DeveloperDetails : ICloneable<DEV_GearboxProductData4DeveloperDetails>, IDeveloperInfoProvider
{
	/// <summary>
	/// Strings default to empty and the numeric values default to 1, or to 100 for Eta. A freshly
	/// made instance therefore gives readable output in GetDeveloperInfos without any setup.
	/// </summary>
	public string OrderNumber { get; set; } = "";
	public string AdditionalOrderNumber { get; set; } = "";
	public string TypeShort { get; set; } = "";
	public string Type { get; set; } = "";
	public long RatioNumerator { get; set; } = 1;
	public long RatioDenominator { get; set; } = 1;
	public double Ratio { get; set; } = 1.0;
	public SZDouble Inertia { get; set; } = new(1.0);
	public SZDouble Eta { get; set; } = new(100.0);
	public SZDouble OutputTorque_Max { get; set; } = new(1.0);
	public SZDouble OutputTorque_Continuous { get; set; } = new(1.0);
	public SZDouble ContinuousInputSpeed_Max { get; set; } = new(1.0);
	public SZDouble MaxInputSpeed_Max { get; set; } = new(1.0);

	/// <inheritdoc/>
	public DEV_GearboxProductData4DeveloperDetails Clone()
	{
		// Each property is assigned as it stands. No Clone is called on the SZDouble values, so
		// the copy and the source refer to the same SZDouble objects whenever SZDouble is a
		// reference type.
		var clonedObject = new DEV_GearboxProductData4DeveloperDetails();

		clonedObject.OrderNumber = OrderNumber;
		clonedObject.AdditionalOrderNumber = AdditionalOrderNumber;
		clonedObject.TypeShort = TypeShort;
		clonedObject.Type = Type;
		clonedObject.RatioNumerator = RatioNumerator;
		clonedObject.RatioDenominator = RatioDenominator;
		clonedObject.Ratio = Ratio;
		clonedObject.Inertia = Inertia;
		clonedObject.Eta = Eta;
		clonedObject.OutputTorque_Max = OutputTorque_Max;
		clonedObject.OutputTorque_Continuous = OutputTorque_Continuous;
		clonedObject.ContinuousInputSpeed_Max = ContinuousInputSpeed_Max;
		clonedObject.MaxInputSpeed_Max = MaxInputSpeed_Max;

		return clonedObject;
	}

	/// <inheritdoc/>
	public List<DeveloperInfo> GetDeveloperInfos()
	{
		// Builds the pairs in a fixed display order. The numbers are formatted with
		// InvariantCulture, so a Ratio of 2.5 always comes out as "2.5" and never as "2,5",
		// whatever the current culture is. Each SZDouble property is read through .Value, so none
		// of them may be null when this is called.
		var developerInfos = new List<DeveloperInfo>
		{
			new()
			{
				// The first entry has an empty description and value. The second has the heading
				// "GearBoxData" with an empty value. Both come before the data rows, apart from
				// the other data in the list.
				Description = "",
				Value = ""
			},
			new()
			{
				Description = "GearBoxData",
				Value = ""
			},
			new()
			{
				Description = "OrderNumber",
				Value = OrderNumber
			},
			new()
			{
				Description = "AdditionalOrderNumber",
				Value = AdditionalOrderNumber
			},
			new()
			{
				Description = "TypeShort",
				Value = TypeShort
			},
			new()
			{
				Description = "Type",
				Value = Type
			},

			new()
			{
				Description = "RatioNumerator",
				Value = RatioNumerator.ToString(CultureInfo.InvariantCulture)
			},
			new()
			{
				Description = "RatioDenominator",
				Value = RatioDenominator.ToString(CultureInfo.InvariantCulture)
			},
			new()
			{
				Description = "Ratio",
				Value = Ratio.ToString(CultureInfo.InvariantCulture)
			},
			new()
			{
				Description = "Inertia",
				Value = Inertia.Value.ToString(CultureInfo.InvariantCulture)
			},
			new()
			{
				Description = "Eta",
				Value = Eta.Value.ToString(CultureInfo.InvariantCulture)
			},
			new()
			{
				Description = "OutputTorque_Max",
				Value = OutputTorque_Max.Value.ToString(CultureInfo.InvariantCulture)
			},
			new()
			{
				Description = "OutputTorque_Continuous",
				Value = OutputTorque_Continuous.Value.ToString(CultureInfo.InvariantCulture)
			},
			new()
			{
				Description = "ContinuousInputSpeed_Max",
				Value = ContinuousInputSpeed_Max.Value.ToString(CultureInfo.InvariantCulture)
			},
			new()
			{
				Description = "MaxInputSpeed_Max",
				Value = MaxInputSpeed_Max.Value.ToString(CultureInfo.InvariantCulture)
			}
		};

		// Returns fifteen entries: the two heading rows followed by one row per property.
		return developerInfos;
	}
}
