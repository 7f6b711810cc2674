/*
 * Event data that carries the property grid notification object whose change was reported; the
 * constructor sets the item and it stays read-only afterward.
 */
using System;
using Cyravex.Windows.Controls.PropertyGrid;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.PropertyGridItems
{
    public class PropertyGridItemChangedEventArgs : EventArgs
    {
        public PropertyGridItemNotificationObject ChangedPropertyGridItem { get; }

        public PropertyGridItemChangedEventArgs(PropertyGridItemNotificationObject changedPropertyGridItem)
        {
            ChangedPropertyGridItem = changedPropertyGridItem;
        }
    }
}
