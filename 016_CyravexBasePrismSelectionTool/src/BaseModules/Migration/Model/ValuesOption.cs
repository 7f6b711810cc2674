/*
 * Holds a distinct list of values of type T and turns each change to that list into an
 * ObjectChanged notification of the option. The list is created lazily on first access, and its
 * change handler is attached then. Values exposes the same live list, not a copy.
 */
using Cyravex.Business.ProductDefinition.Model.Structure;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using Cyravex.ComponentModel;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Model
{
    public class ValuesOption<T> : Option
    {
        private ObservableCollection<T>? _values;

        public ValuesOption(Ids id, string textId) : base(id, textId)
        {
        }

        public virtual void AddValues(params T[] values)
        {
            // Except yields each value only once and skips values already present. For example,
            // adding 1, 1, 2 to a list holding 2 adds only one 1.
            foreach (T value in values.Except(InternalValues)) InternalValues.Add(value);
        }

        protected IList<T> InternalValues
        {
            get
            {
                if (_values != null) return _values;
                _values = [];
                _values.CollectionChanged += OnValuesChanged;

                return _values;
            }
        }

        protected virtual void OnValuesChanged(object? sender, NotifyCollectionChangedEventArgs e)
        {
            OnObjectChanged(this, new ObjectChangedEventArgs(this, InternalValues, e));
        }

        public virtual void RemoveValues(params T[] values)
        {
            // ToList takes a snapshot first, because removing items while the Intersect result is
            // still being enumerated over the list would throw. Each removal raises its own change
            // event.
            foreach (var removeValue in InternalValues.Intersect(values).ToList())
            {
                InternalValues.Remove(removeValue);
            }
        }

        public IEnumerable<T> Values => InternalValues;
    }
}
