/*
 * Single-slot clipboard over a caller-owned list of rows: copy or cut stores a clone of one row,
 * and paste writes a fresh clone of it back into the list, either inserted or replacing a row.
 */
using System.Collections.Generic;


namespace Desktop.Common.UI.Controls.SizerTable
{
    public class CopyPasteHelper<T>
        where T : class, ISizerIndexableComposition, Shared.Common.DomainModel.ICloneable<T>
    {
        private T _clipboard;
        private readonly IList<T> _list;

        public bool HasValue
        {
            get
            {
                return _clipboard != null;
            }
        }

        public CopyPasteHelper(IList<T> list)
        {
            _list = list;
        }

        public void SetSource(int index)
        {
            _clipboard = _list[index].Clone();
        }

        public void SetSourceForCut(int index)
        {
            SetSource(index);
            // Cloned before removal, because removing first would shift the index onto the next
            // row.
            _list.RemoveAt(index);
        }

        public bool PasteInto(int index, int lastallowedIndex = -1)
        {
            if (_clipboard is null)
            {
                return false;
            }
            else if (index == _list.Count - 1 && (lastallowedIndex < 0 || index < lastallowedIndex))
            {
                // Inserts only when pasting onto the last row within the allowed range. Example:
                // with five rows, index 4 and lastallowedIndex -1 inserts before the last row and
                // makes six; with lastallowedIndex 4 the paste replaces row 4 instead.
                _list.Insert(index, _clipboard.Clone());
            }
            else
            {
                _list[index] = _clipboard.Clone();
            }

            return true;
        }

        public bool TryPasteInto(int index, out T element, int lastallowedIndex = -1)
        {
            var hasValue = PasteInto(index, lastallowedIndex);
            element = _clipboard?.Clone();
            return hasValue;
        }
    }
}
