/*
 * Event data carrying the element chosen by a selection, fixed at construction.
 */
using System;

namespace Siemens.Dalrilin.CPD.Product.Objects.Fuse.ViewModels
{
    public class ElementSelectedEventArgs<TElement> : EventArgs
    {
        public TElement SelectedElement { get; }

        public ElementSelectedEventArgs(TElement selectedElement)
        {
            SelectedElement = selectedElement;
        }
    }
}
