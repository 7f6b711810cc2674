/*
 * A node of the migration selection tree. Setting IsChecked pushes the value down to every child
 * through the children's own setters, and unchecking also clears the parent through
 * CheckWithoutEventBubbling, which neither touches siblings nor goes higher. Checking every child
 * never checks the parent.
 */
using Cyravex.Windows.Prism;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Model;
using System.Collections.Generic;

namespace Cyravex.SelectionTool.Product.MigrationWizard.ViewModels
{
    public class MigrationTreeViewItemViewModel : ViewModelBase, IMigrationTreeViewItem
    {
        private bool _isChecked;
        /// <summary>
        /// Nodes start expanded.
        /// </summary>
        public bool IsExpanded { get; set; } = true;

        public MigrationTreeViewItemViewModel()
        {
            Children = new List<IMigrationTreeViewItem>();
        }

        /// <summary>
        /// Changes IsChecked without bubbling the event to Parent. Helper function for TreeView
        /// </summary>
        /// <param name="isChecked"></param>
        public void CheckWithoutEventBubbling(bool isChecked)
        {
            _isChecked = isChecked;
            RaisePropertyChanged(nameof(IsChecked));
        }

        #region IMigrationTreeViewItem member
        public List<IMigrationTreeViewItem> Children { get; set; }

        public IMigrationTreeViewItem Parent { get; set; }
        
        public string DeviceTypeName { get; set; }

        public string Id { get; set; }

        public bool IsChecked
        {
            get => _isChecked;

            set
            {
                // This guard ends the downward recursion and skips notification when nothing
                // changes.
                if (_isChecked.Equals(value))
                {
                    return;
                }

                _isChecked = value;

                foreach (var child in Children)
                {
                    child.IsChecked = _isChecked;
                }

                //if this is not checked, sync up status to parent
                if (!_isChecked)
                {
                    ((MigrationTreeViewItemViewModel)Parent)?.CheckWithoutEventBubbling(_isChecked);
                }
                
                RaisePropertyChanged(nameof(IsChecked));
            }
        }

        public bool IsDevice { get; set; }

        public string Name { get; set; }

        #endregion
    }
}
