/*
 * Folder node in the failsafe tree. It is always enabled, uses its name as automation id and shows
 * the folder icon, with no role checks like those on article items.
 */
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Modules.Navigation.ViewModels;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Modules.Edit.ViewModels
{
    internal class FailsafeFolderViewModel : FailsafeTreeItemViewModel
    {
        public FailsafeFolderViewModel(string name) : base(name)
        {
        }

        /// <inheritdoc />
        public override string AutomationId => Name;

        /// <inheritdoc />
        public override bool Enabled => true;

        /// <inheritdoc />
        public override TreeItemIcon Icon => TreeItemIcon.Folder;
    }
}
