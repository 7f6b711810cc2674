using System;
using Cyravex.Plugin;
using Cyravex.Plugin.Product.LoadFeeder;
using Cyravex.Shared.TstEcad;
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Product.Objects.Infeed;

namespace Siemens.Dalrilin.CPD.Product.DataProvider.Quadato;

/// <summary>
/// Provides export data for quadato export for infeed group for all standards (IEC, UL)
/// </summary>
public class InfeedGroupQuadatoExportDataProvider
{
	/// <summary>
	/// The infeed group answers only the Standard property.
	/// </summary>
	private readonly EcadExportProperty[] m_SupportedProperties = [EcadExportProperty.LoadFeederStandard];

	private static readonly ValueWithUnit m_NullValue = ValueWithUnit.CreateNull(Unit.Number);

	/// <summary>
	/// Provides export value for infeed group
	/// </summary>
	/// <param name="property">The property telling the value for export</param>
	/// <param name="infeedGroup">The infeed group used for quadato export</param>
	/// <returns>The value for the export</returns>
	public virtual ValueWithUnit Provide(
		EcadExportProperty property,
		IReadOnlyExtensibleGroup infeedGroup)
	{
		if (!property.IsOneOf(m_SupportedProperties))
		{
			return m_NullValue;
		}

		// IEC is tested before UL, so a group matching both reports "Iec". A group matching
		// neither gets the null value.
		if (IEC.IsInfeedIecGroup(infeedGroup))
			return ValueWithUnit.Create("Iec", Unit.String);

		if (UL.IsInfeedUlGroup(infeedGroup))
			return ValueWithUnit.Create("Ul", Unit.String);

		return m_NullValue;
	}
}
