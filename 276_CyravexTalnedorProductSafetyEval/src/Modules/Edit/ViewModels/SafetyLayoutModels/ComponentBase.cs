/*
 * Base for items in a block's channel lists, with a selection flag.
 */
namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Modules.Edit.ViewModels.SafetyLayoutModels
{
    internal abstract class ComponentBase
    {
         public bool IsSelected { get; set; }
    }
}
