/*
 * Defines the actions on a selected rule message: auto-correct, copy, hide, hide all of a type,
 * navigate and delete. Each action is paired with a Can method that reports whether it applies,
 * and HasErrors is also exposed.
 */
using Cyravex.Rule;

using Cyravex.Graph;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.RulesViewer.Model
{
    using Business.SelectionTool.Model;
    
    public interface IMessageSelectionStrategy
    {
        void AutoCorrect();

        bool CanAutoCorrect();

        bool CanCopy();

        bool CanHide();

        bool CanHideAllOfType();

        bool CanNavigate();

        bool CanDelete();

        void Copy();
        bool HasErrors();

        void Hide();

        void HideAllOfType();

        void Navigate();

        void Delete();
    }
}
