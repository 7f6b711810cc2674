/*
 * Holds the fully qualified module names of three plugins as constants, so other code can refer to
 * a plugin module by a shared name.
 */
namespace Cyravex.Base.SelectionTool
{
  public static class PluginModuleNames
  {
    #region Constants
    public const string SafetyEvaluation = "Cyravex.Tst.Product.SafetyEvaluation.Plugin.SafetyMainModule";
    public const string SizerDriveView = "Desktop.Plugin.Modules.Axis.SizerDriveOverviewModule";
    public const string MainCircuitView = "Siemens.Dalrilin.CPD.Product.Objects.MainCircuit.Modules.MainCircuitBasicViewSubModule";
    #endregion // Constants
  };
}
