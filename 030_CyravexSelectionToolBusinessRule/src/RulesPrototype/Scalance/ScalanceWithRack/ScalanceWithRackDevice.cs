/*
 * Adds rack views to the Scalance device wrapper, reading the same solution graph. SwitchRack
 * picks the first Rack whose Mlfb is in the "Switch" article group. ExtenderRacks collects every
 * Rack whose RackType is exactly "Extension". Both results are converted through the inherited
 * ToRack.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General.RackDevice;
using Rack = Cyravex.Business.SelectionTool.Model.Rack;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Scalance.ScalanceWithRack;

/// <summary>
/// Read access to known properties of instances of the device "ScalanceWithRack"
/// </summary>
/// <param name="device">
/// Business Object encapsulated by wrapper
/// </param>
internal class ScalanceWithRackDevice : ScalanceDevice, IScalanceWithRackDevice {

  public ScalanceWithRackDevice(Device device, IRuleEngineServiceWrapper serviceWrapper) : base(device, serviceWrapper){}

  #region SwitchRack

  /// <summary>
  /// When no rack is in the Switch group, ToRack receives null.
  /// </summary>
  public IRack SwitchRack => ToRack(SolutionSwitchRack());

  /// <summary>
  /// Only Rack articles are searched here, while the base Switch property also accepts Modules.
  /// </summary>
  private Rack? SolutionSwitchRack() =>  Device.GetArticlesAll<Rack>(SolutionGraph).FirstOrDefault(IsSwitch);

  private bool IsSwitch(Rack rack) {
    return ProductService.IsMemberOfArticleGroup(rack.Mlfb, "Switch");
  }
  #endregion


  #region ExtenderRacks

  /// <summary>
  /// A new list is built on each read, so every access queries the graph again. The result is an
  /// empty list, not null, when no extension rack exists.
  /// </summary>
  public IReadOnlyList<IRack> ExtenderRacks => Device.GetArticlesAll<Rack>(SolutionGraph).Where(rack => rack.RackType == "Extension").Select(ToRack).ToList();

  #endregion
}
