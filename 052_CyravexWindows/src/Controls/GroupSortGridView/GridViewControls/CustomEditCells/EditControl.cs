/*
 * Base for editable grid cells: keeps the adorner, the drop-down flag and the enclosing
 * ListViewItem, and writes an edited value back to that row's data object by property name.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using Cyravex.Windows.Controls;

namespace Cyravex.Windows.Controls.GroupSortGridView.GridViewControls.CustomEditCells
{
    public abstract class EditControl : Control
    {
        protected EditControlAdorner _adorner;
        protected bool _isDropDownOpen;
        protected ListViewItem _listViewItem;

        public abstract string DisplayMemberBindingName { get; set; }
        public abstract bool IsEditing { get; set; }
        public abstract object Value { get; set; }

        public EditControlAdorner Adorner
        {
            get { return _adorner; }
        }

        protected bool IsParentSelected
        {
            // False whenever no ListViewItem was found.
            get { return _listViewItem != null && _listViewItem.IsSelected; }
        }

        /// <summary>
        /// Checks startObject itself first, then its visual parents; returns null when none is of
        /// the given type.
        /// </summary>
        protected DependencyObject GetDependencyObjectFromVisualTree(DependencyObject startObject, Type type)
        {
            var parent = startObject;
            while (parent != null)
            {
                if (type.IsInstanceOfType(parent)) break;

                parent = VisualTreeHelper.GetParent(parent);
            }
            return parent;
        }


        protected void UpdateListViewItem(object newValue)
        {
            var value = _listViewItem.Content;
            // Matches public properties of the row's Content whose name equals
            // DisplayMemberBindingName ignoring case and sets each match; with no match nothing
            // changes.
            foreach (var prp in from prp in value.GetType().GetProperties()
                                where prp.Name.ToLower() == (DisplayMemberBindingName).ToLower()
                                select prp)
            {
                prp.SetValue(value, newValue, null);
            }
        }
    }
}
