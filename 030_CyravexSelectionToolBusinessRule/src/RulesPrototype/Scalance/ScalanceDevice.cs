/*
 * Wraps a Scalance device and exposes its switch as an IModule. Switch looks through the device's
 * solution graph for the first article in the "Switch" article group, then converts it. A Module
 * or Rack becomes an adapter module. Any other article, or no match at all, yields a null module
 * instead.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;
using Module = Cyravex.Business.SelectionTool.Model.Module;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Scalance;

/// <summary>
/// Read access to known properties of instances of the device "Scalance"
/// </summary>
/// <param name="device">
/// Business Object encapsulated by wrapper
/// </param>
internal class ScalanceDevice : DeviceBase, IScalanceDevice {
  public ScalanceDevice(Device device, IRuleEngineServiceWrapper ruleEngineServiceWrapper) : base(device, ruleEngineServiceWrapper) {}

  public string DeviceTypeId => Device.DeviceTypeId;

  #region Switch

  public IModule Switch => ToModule(SolutionSwitch());

  private IModule ToModule(Article module) {
    // A null article matches neither type pattern and falls to the default arm, so Switch returns
    // a null module rather than null.
    return module switch {
      Module m  => SolutionAdapter.CreateModule(m),
      Rack r    => SolutionAdapter.CreateModule(r),
      _         => SolutionAdapter.CreateNullModule()
    };
  }

  /// <summary>
  /// Returns null when no article matches; if several match, the first in enumeration order wins.
  /// </summary>
  private Article? SolutionSwitch() => Device.GetArticlesAll<Article>(SolutionGraph).FirstOrDefault(article => ProductService.IsMemberOfArticleGroup(article.Mlfb, "Switch"));

  #endregion

}
