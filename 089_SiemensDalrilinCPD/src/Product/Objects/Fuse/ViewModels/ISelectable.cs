/*
 * Pairs the current selection with the values it can be chosen from.
 */
using System.Collections.Generic;

namespace Siemens.Dalrilin.CPD.Product.Objects.Fuse.ViewModels
{
    public interface ISelectable<T>
    {
        public T SelectedValue { get; set; }

        public IEnumerable<T> AvailableValues { get; }
    }
}
