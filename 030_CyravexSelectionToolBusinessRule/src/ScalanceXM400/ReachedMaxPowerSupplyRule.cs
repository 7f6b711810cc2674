/*
 * Flags Scalance XM400 devices whose extension racks hold more power supplies than their PoE port
 * extenders allow, at two per port extender. OnDeviceSelected counts both kinds among the
 * extension racks and compares them. CreateViolation reports the device together with its central
 * rack and the limit, then retracts the device and its graph from the FactLocator.
 */
namespace Cyravex.SelectionTool.Business.Rules.ScalanceXM400
{
  using System.Collections.Generic;
  using System.Linq;
  using Cyravex.Business.SelectionTool.Model;
  using Cyravex.Business.SelectionTool.Model.Extensions;
  using Cyravex.Rule;

  /// <summary>
  /// ReachedMaxPowerSupplyRule class.
  /// </summary>
  public class ReachedMaxPowerSupplyRule : BaseDeviceRuleScalanceXm400
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="ReachedMaxPowerSupplyRule" /> class.
    /// </summary>
    public ReachedMaxPowerSupplyRule()
    {
      this.RuleType = "Error";
    }

    /// <summary>
    /// Result will decide, if the BusinessRule applies to a fact of our fact database.
    /// </summary>
    /// <returns>
    /// True, if we have facts in our fact database for this business rule.
    /// </returns>
    public override bool When()
    {
      if (!base.When())
      {
        return false;
      }

      // When reports the result of this check, which is limited to Scalance XM400 devices.
      return this.IterateDevices(d => "ScalanceXM400" == d.DeviceTypeId);
    }

    /// <summary>
    /// OnDeviceSelected method.
    /// </summary>
    /// <param name="deviceGraph">
    /// The device graph.
    /// </param>
    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
      var device = this.GetDevice(deviceGraph);
      var poePortExtender = this.GetPoEPortExtender(deviceGraph, device);
      var powerSupplies = this.GetPowerSupplies(deviceGraph, device);
      // For example, two PoE port extenders allow four power supplies, so five fail. With no PoE
      // port extender the limit is zero, and any power supply fails.
      var maxPowerSupplies = poePortExtender.Count() * 2;

      if (powerSupplies.Count() > maxPowerSupplies)
      {
        this.CreateViolation(deviceGraph, device, maxPowerSupplies);
      }
    }

    /// <summary>
    /// Without a central rack the method returns before reporting, so an overfull device that lacks
    /// one raises no error and is not retracted.
    /// </summary>
    private void CreateViolation(ISolutionGraph deviceGraph, Device device, int maxPowerSupplies)
    {
      var central = GetCentralRack(deviceGraph, device);

      if (null == central)
      {
        return;
      }

      var violation = new RuleConstraintViolation
      {
        Object = device,
        Rule = this,
        InvolvedObjects = new object[] { central, maxPowerSupplies }
      };

      this.ConstraintViolations.Add(violation);
      // Both the device and its graph are retracted only after the violation is recorded.
      this.FactLocator.Retract(device);
      this.FactLocator.Retract(deviceGraph);
    }

    private IEnumerable<Rack> GetPowerSupplies(ISolutionGraph graph, Device device)
    {
      return GetExtensionRacks(graph, device).Where(this.IsPowerSupply);
    }

    /// <summary>
    /// A rack counts only if it belongs to both the PowerSupply and the ExtenderModule article
    /// groups.
    /// </summary>
    private bool IsPowerSupply(Rack rack)
    {
      return this.ProductService.IsMemberOfArticleGroup(rack.Mlfb, "PowerSupply")
             && this.ProductService.IsMemberOfArticleGroup(rack.Mlfb, "ExtenderModule");
    }

    private IEnumerable<Rack> GetPoEPortExtender(ISolutionGraph graph, Device device)
    {
      return GetExtensionRacks(graph, device).Where(this.IsPoEPortExtender);
    }

    private bool IsPoEPortExtender(Rack rack)
    {
      return this.ProductService.IsMemberOfArticleGroup(rack.Mlfb, "PoePortExtender");
    }

    private static Rack GetCentralRack(ISolutionGraph deviceGraph, Device device)
    {
      return device.GetArticlesUnplugged<Rack>(deviceGraph).FirstOrDefault(rack => rack.RackType == "Central");
    }

    /// <summary>
    /// Both counts consider only racks of type Extension, so the central rack is never counted.
    /// </summary>
    private static IEnumerable<Rack> GetExtensionRacks(ISolutionGraph graph, Device device)
    {
      return device.GetArticlesUnplugged<Rack>(graph).Where(rack => rack.RackType == "Extension");
    }
  }
}
