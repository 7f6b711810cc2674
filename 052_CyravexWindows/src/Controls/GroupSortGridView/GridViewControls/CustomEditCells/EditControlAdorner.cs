/*
 * Base for cell-editor adorners, holding the visibility flag, drop-down state and list of choices
 * shared with the owning edit control.
 */
using System.Collections;
using System.Windows;
using System.Windows.Documents;

namespace Cyravex.Windows.Controls.GroupSortGridView.GridViewControls.CustomEditCells
{
    public abstract class EditControlAdorner : Adorner
    {
        protected bool _isDropDownOpen;
        protected bool _isVisible;

        protected IEnumerable valueList;

        public EditControlAdorner(UIElement adornedElement) : base(adornedElement)
        {
        }

        public bool IsDropDownOpen
        {
            get { return _isDropDownOpen; }
        }

        public virtual IEnumerable ValueList
        {
            get { return valueList; }
            set
            {
                if (valueList != value)
                {
                    valueList = value;
                }
            }
        }

        public void UpdateVisibilty(bool isVisislbe)
        {
            _isVisible = isVisislbe;
            // Re-measuring lets a derived MeasureOverride switch between full and zero size.
            InvalidateMeasure();
        }
    }
}
