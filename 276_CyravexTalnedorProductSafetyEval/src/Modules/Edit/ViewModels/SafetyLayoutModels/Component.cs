// Missing class of the safety-evaluation plug-in (written from SafetyLayoutViewModel, the template selector and the report): one single-channel group in the safety layout.
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Modules.Edit.ViewModels.SafetyLayoutModels
{
    /// <summary>
    /// A group shown as one box of the layout, marked when it does not reach the level that its
    /// function requires.
    /// </summary>
    internal class Component : ComponentBase
    {
        public Component(Group group, bool hasRequiredLevel, bool isSelected = false)
        {
            Group = group;
            HasRequiredLevel = hasRequiredLevel;
            IsSelected = isSelected;
        }

        public Group Group { get; }

        public bool HasRequiredLevel { get; }
    }
}
