using System.Collections.Generic;
using System.Linq;

namespace Cyravex.PropertyGrid
{
    /// <summary>
    /// The <see cref="IPropertyGridComboBoxItem"/> side of the model item: the possible values as a list, so that
    /// a restore from a device stores the index of the matching entry as the current value.
    /// </summary>
    public partial class PropertyGridComboBoxItem : IPropertyGridComboBoxItem
    {
        public IReadOnlyList<IPossibleValueItem> PossibleValuesEnumerable => PossibleValueList();

        public void AddPossibleValue(IPossibleValueItem possibleValue)
        {
            var list = PossibleValueList();
            list.Add(possibleValue as PossibleValueItem ?? new PossibleValueItem(possibleValue.Key, possibleValue.Value));
            PossibleValues = list;
        }

        public void RemovePossibleValue(IPossibleValueItem possibleValue)
        {
            var list = PossibleValueList();
            list.RemoveAll(p => ReferenceEquals(p, possibleValue) || (p.Key == possibleValue.Key && Equals(p.Value, possibleValue.Value)));
            PossibleValues = list;
        }

        public void MovePossibleValue(int oldIndex, int newIndex)
        {
            var list = PossibleValueList();
            var item = list[oldIndex];
            list.RemoveAt(oldIndex);
            list.Insert(newIndex, item);
            PossibleValues = list;
        }

        /// <summary>
        /// Fixes the (deferred) possible values into one list, so that the entries keep their identity.
        /// </summary>
        private List<PossibleValueItem> PossibleValueList()
        {
            if (PossibleValues is List<PossibleValueItem> list)
            {
                return list;
            }

            list = PossibleValues?.ToList() ?? new List<PossibleValueItem>();
            PossibleValues = list;
            return list;
        }
    }
}
