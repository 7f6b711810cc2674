using System.Linq;
using Cyravex.Plugin;
using Cyravex.Plugin.Product.LoadFeeder;
using Cyravex.Shared.TstEcad;
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Product.Objects.FeederBase;
using Siemens.Dalrilin.CPD.Product.Objects.LoadFeeder;

namespace Siemens.Dalrilin.CPD.Product.DataProvider.Quadato;

/// <summary>
/// Provides export data for quadato export for load feeder group for all standards (IEC, UL, IEC PAM)
/// </summary>
public class LoadFeederGroupQuadatoExportDataProvider(
	ControlDevicesGroupQuadatoExportDataProvider controlDevicesGroupQuadatoExportDataProvider)
{
	private readonly ControlDevicesGroupQuadatoExportDataProvider m_ControlDevicesGroupQuadatoExportDataProvider =
		controlDevicesGroupQuadatoExportDataProvider;
	private readonly EcadExportProperty[] m_SupportedProperties =
	[
		EcadExportProperty.CrossSectionOutside,
		EcadExportProperty.CrossSectionInside,
		EcadExportProperty.CrossSectionInsideStarDelta,
		EcadExportProperty.StartType,
		EcadExportProperty.CableInstallationMethodInside,
		EcadExportProperty.ConnectionType,
		EcadExportProperty.IsStandardFuse,
		EcadExportProperty.ConstructionType,
		EcadExportProperty.StartingTechnology,
		EcadExportProperty.HybridStarterDeviceId,
		EcadExportProperty.HybridStarterArticleId,
		EcadExportProperty.IsMotorCircuitBreakerRequired
	];

	private static readonly ValueWithUnit m_NullValue = ValueWithUnit.CreateNull(Unit.Number);

	/// <summary>
	/// Provides export value for load feeder group
	/// </summary>
	/// <param name="property">The property telling the value for export</param>
	/// <param name="loadFeederGroup">The load feeder group used for quadato export</param>
	/// <returns>The value for the export</returns>
	public virtual ValueWithUnit Provide(
		EcadExportProperty property,
		IReadOnlyExtensibleGroup loadFeederGroup)
	{
		// Unsupported properties return the null value without inspecting the group.
		if (!property.IsOneOf(m_SupportedProperties))
		{
			return m_NullValue;
		}

		// Only a load feeder group of any standard that has a feeder configuration child is
		// handled. The query goes to the control devices provider for the first such child, and
		// all other groups get the null value.
		if (loadFeederGroup.IsLoadFeederAnyStandardGroup() &&
			loadFeederGroup.GetChildrensOfType<FeederConfigExtensibleGroupType>().FirstOrDefault() is { } feederConfigGroup)
		{
			return m_ControlDevicesGroupQuadatoExportDataProvider.Provide(property, feederConfigGroup);
		}

		return m_NullValue;
	}
}
