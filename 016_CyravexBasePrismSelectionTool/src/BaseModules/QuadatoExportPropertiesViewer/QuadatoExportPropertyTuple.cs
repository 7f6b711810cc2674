/*
 * Pairs an EcadExportProperty with its ValueWithUnit as a record, so two tuples are equal when
 * both members are equal.
 */
using Cyravex.Shared.TstEcad;
using Cyravex.Shared.Units;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.QuadatoExportPropertiesViewer;

internal record QuadatoExportPropertyTuple(EcadExportProperty Property, ValueWithUnit Value);
