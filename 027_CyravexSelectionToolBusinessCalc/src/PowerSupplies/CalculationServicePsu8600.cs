/*
 * Computes width figures and the module list for a power-supply device from its first rack whose
 * type is not "Extension", overriding the base calculation hooks. Each override looks that rack up
 * again; when there is none, widths fall back to zero metres and the module list is empty.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Business.SelectionTool.Services;

using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Business.Calculation.PowerSupplies;

internal class CalculationServicePsu8600 : CalculationServicePowerSupplies
{
  public CalculationServicePsu8600(IProductService productService) : base(productService)
    {}

  protected override CalculationResult CalculateDeviceDimensionModulesWidth(Device device, ISolutionGraph solutionGraph)
  {
    Rack? rack = solutionGraph.GetRacks(device).FirstOrDefault(rack => "Extension" != rack.RackType);
    if (null == rack)
      return new CalculationResult(ValueWithUnit.Create("0", Unit.Meter));
    // Marks the result Incomplete when any module's Height property comes back as a null metre
    // value; otherwise it is Complete.
    CalculationStatus status = GetModules(solutionGraph, device).Any(module => ProductService.GetArticlePropertyValue(module.Mlfb, "Height") == ValueWithUnit.CreateNull(Unit.Meter)) ? CalculationStatus.Incomplete : CalculationStatus.Complete;
    return new CalculationResult(CalculateModulesWidth(rack, solutionGraph), status);
  }

  protected override CalculationResult CalculateDeviceDimensionWidth(Device device, ISolutionGraph solutionGraph)
  {
    Rack? rack = solutionGraph.GetRacks(device).FirstOrDefault(rack => "Extension" != rack.RackType);
    // The device width is only the rack's own Width property, passed through the shared dimension
    // helper; module widths are not added.
    return null == rack ? new CalculationResult(ValueWithUnit.Create("0", Unit.Meter)) : CalculationHelper.CalculateDimensionInDouble(new[] { ProductService.GetArticlePropertyValue(rack.Mlfb, "Width") });
  }

  protected override IEnumerable<Article> GetModules(ISolutionGraph solutionGraph, Device device)
  {
    Rack? rack = solutionGraph.GetRacks(device).FirstOrDefault<Rack>(rack => "Extension" != rack.RackType);
    // Empty slots and slots without a module are dropped, so the sequence holds only fitted
    // modules.
    return null != rack ? ((IEnumerable<Article>)solutionGraph.GetSlots((Article) rack).Where(slot => null != slot).Select(solutionGraph.GetModule).Where(module => null != module)) : Enumerable.Empty<Article>();
  }
}
