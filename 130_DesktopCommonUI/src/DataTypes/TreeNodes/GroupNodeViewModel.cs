/*
 * Folder node in a tree of node view models that holds child nodes and can search them
 * recursively.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using Microsoft.Practices.Prism.Commands;

namespace Desktop.Common.UI.DataTypes.TreeNodes
{
    /// <summary>
    /// View model of a Group tree node.
    /// </summary>
    public class GroupNodeViewModel : NodeViewModel
    {
        private const string IconSource = @"pack://application:,,,/Siemens.Sizer.Desktop.Common.UI;component/Icons/iconTSTFolder.png";

        private bool _isExpanded;
        public bool IsExpanded
        {
            get => _isExpanded;
            set => SetProperty(ref _isExpanded, value);
        }

        public ICommand OnExpandCommand { get; set; }

        public IList<NodeViewModel> Children { get; set; }

        /// <summary>
        /// Finds the first node below this group (children first, then their groups' children, depth first) that
        /// matches the predicate.
        /// </summary>
        public bool TryFindChild(Func<NodeViewModel, bool> predicate, out NodeViewModel node)
        {
            // A null Children list is searched as if it were empty.
            foreach (var child in Children ?? new List<NodeViewModel>())
            {
                if (predicate(child))
                {
                    node = child;
                    return true;
                }

                // Pre-order search: a child is tested, then its whole subtree, before the next
                // sibling. For children [A containing c, b] the order is A, c, b.
                if (child is GroupNodeViewModel group && group.TryFindChild(predicate, out node))
                {
                    return true;
                }
            }

            // The out parameter is null whenever false is returned.
            node = null;
            return false;
        }


        public GroupNodeViewModel(ICommand selectCommand = null, ICommand checkCommand = null) : base(selectCommand, checkCommand)
        {
            // Setting the icon also turns HasImage on through the base setter.
            ImageSource = IconSource;
            // Groups start expanded, with an empty child list and an expand command that does
            // nothing.
            IsExpanded = true;
            Children = new List<NodeViewModel>();
            OnExpandCommand = new DelegateCommand(() => { });
        }
    }
}
