/*
 * Returns one ECAD export property value as a ValueWithUnit. The five overloads differ only in the
 * kind of element asked about, and the static type of the second argument picks which one runs.
 */
using Cyravex.Shared.TstEcad;
using Cyravex.Shared.Units;

namespace Cyravex.Plugin.TstEcad;

public interface IQuadatoExportDataProvider
{
    ValueWithUnit Provide(EcadExportProperty property, IReadOnlyDevice forDevice);
    ValueWithUnit Provide(EcadExportProperty property, IReadOnlyArticle forArticle);
    ValueWithUnit Provide(EcadExportProperty property, IReadOnlyNetworkInterface forInterface);
    ValueWithUnit Provide(EcadExportProperty property, IReadOnlyNetworkPort forPort);
    ValueWithUnit Provide(EcadExportProperty property, IReadOnlyExtensibleGroup extensibleGroup);
}
