/*
 * Exposes an Accessory model through the read-only accessory interface by reusing the article
 * accessor base.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Plugin;

namespace Cyravex.Base.Prism.SelectionTool.Plugin.SolutionGraph;

internal class ReadOnlyAccessoryAccessor : ReadOnlyArticleAccessor, IReadOnlyAccessory
{
   /// <summary>
   /// All state and behaviour come from the base constructor.
   /// </summary>
   public ReadOnlyAccessoryAccessor(IGraphAccessorServices graphServices, Accessory accessory) 
      : base(graphServices, accessory)
   {
   }
}
