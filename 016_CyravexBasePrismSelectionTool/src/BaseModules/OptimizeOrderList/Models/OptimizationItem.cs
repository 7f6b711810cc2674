/*
 * Pairs an original Mlfb with an optimization Mlfb and an apply flag that starts true.
 */
namespace Cyravex.Base.Prism.SelectionTool.BaseModules.OptimizeOrderList.Models;

public class OptimizationItem
{
    public bool ShouldOptimize { get; set; } = true;

    public string OptimizationMlfb { get; set; }
   
    public string OriginalMlfb { get; set; }

}
