/*
 * Derives the dimensioning specifications for one axis from the converter's stored IGBT flags and
 * from the load types present in the axis's load group.
 */
using System.Diagnostics.CodeAnalysis;
using Shared.Converter.DomainModel.Common;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.Converter.Infrastructure.Factories.Common;

public class DimensioningSpecificationsFactory(IReadOnlyProject project) : IDimensioningSpecificationsFactory
{
  private readonly IReadOnlyProject _project = project;

  [ExcludeFromCodeCoverage]
  public DimensioningSpecifications GetDimensioningSpecifications(string axisId)
  {
    // Parameter .. guaranteed to be initialized by the Engine
    var converterDimSpecs = _project.GetAxis(axisId)?.GetConverter()?.GetDimensioningSpecifications();

    // special cases for Booster and WGP ..
    var loadGroup = _project.GetAxis(axisId)?.GetLoadAdapter().GetLoadGroup();
    // A spindle-with-load-points group never counts as an inverter load group. For example, a
    // group with both a load cycle and a spindle gives loadCycleAvailable false.
    bool isSpindleLoadGroup = loadGroup?.HasSpindleWithLoadPointsLoadType() ?? false;
    bool isInverterLoadGroup = ((loadGroup?.HasLoadCycleLoadType() ?? false) || (loadGroup?.HasMechanicalSystemLoadType() ?? false)) && !isSpindleLoadGroup;

    // A missing axis, converter or specifications object turns both IGBT checks off, because only
    // an exact true counts.
    return new DimensioningSpecifications(
      lowOutputFrequencyChecked: converterDimSpecs?.ConsiderIGBTLowOutputFrequency == true,
      igbtDeratingChecked: converterDimSpecs?.ConsiderIGBTServiceLife == true,
      loadCycleAvailable: isInverterLoadGroup);
  }
}
