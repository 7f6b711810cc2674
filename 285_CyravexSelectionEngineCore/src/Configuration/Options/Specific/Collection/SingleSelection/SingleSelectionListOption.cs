// SingleSelectionListOption: a list option shown as radio buttons: selecting one entry clears the others (missing from
// the first commit; ListOption.AsRadioButtons builds it).
using System.Collections;
using System.ComponentModel;
using Cyravex.SelectionEngine.Core.Configuration.Options.Specific;

namespace Cyravex.SelectionEngine.Core.Configuration.Options.Specific.Collection.SingleSelection
{
    /// <summary>
    /// Keeps at most one entry of the wrapped list chosen by listening to each entry's flag, which
    /// the selector supplies, and clearing the other flags when one turns true.
    /// </summary>
    public class SingleSelectionListOption<T> : DisplayOption, IEnumerable<T>, ICollectionOption, IPersistableOption where T : IConfigurationPart
    {
        private readonly ListOption<T> _list;
        /// <summary>
        /// Called again for each lookup, so it must return the same flag object for a given entry:
        /// the handler compares flags by reference, and Dispose unsubscribes from whatever this
        /// returns.
        /// </summary>
        private readonly Func<T, BaseBoolOption> _selected;
        /// <summary>
        /// Set while the handler clears the other flags, so the PropertyChanged events those writes
        /// raise are ignored instead of starting another pass.
        /// </summary>
        private bool _updating;

        public SingleSelectionListOption(ListOption<T> list, Func<T, BaseBoolOption> selected, string displayName = "") : base(displayName)
        {
            _list = list;
            _selected = selected;
            foreach (var value in _list.Values)
            {
                // Only the entries present now are subscribed.
                _selected(value).PropertyChanged += OnEntryChanged;
            }

            // A radio list starts with one entry chosen.
            if (_list.Values.Count > 0 && !_list.Values.Any(value => _selected(value).Value))
            {
                // With three entries all false, the first becomes true; its change runs
                // OnEntryChanged, which clears the others and raises SelectedValue.
                _selected(_list.Values[0]).Value = true;
            }
        }

        public IReadOnlyList<T> Values => _list.Values;

        IEnumerable<IConfigurationPart> ICollectionOption.Parts => _list.Values.Cast<IConfigurationPart>();

        /// <summary>The chosen entry (default when none is chosen).</summary>
        public T SelectedValue
        {
            // If several flags are true, the first in list order wins; with none, this gives
            // default(T).
            get => _list.Values.FirstOrDefault(value => _selected(value).Value);
            set
            {
                // Setting null does nothing; setting an entry only turns its flag on, and the
                // handler then clears the rest.
                if (value != null) _selected(value).Value = true;
            }
        }

        /// <summary>
        /// Gives -1 when no entry is chosen.
        /// </summary>
        public int SelectedIndex => _list.Values.IndexOf(SelectedValue);

        /// <summary>
        /// Invariant culture keeps the stored text independent of locale: the second entry gives
        /// "1", and no choice gives "-1".
        /// </summary>
        public string GetState() => SelectedIndex.ToString(System.Globalization.CultureInfo.InvariantCulture);

        public void SetState(string state)
        {
            // Unparsable text and indexes out of range, "-1" included, are ignored and leave the
            // current choice as it is.
            if (int.TryParse(state, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out var index)
                && index >= 0 && index < _list.Values.Count)
            {
                SelectedValue = _list.Values[index];
            }
        }

        public IEnumerator<T> GetEnumerator() => _list.Values.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        private void OnEntryChanged(object sender, PropertyChangedEventArgs e)
        {
            // A flag turning false needs no action, and changes made inside the loop below are
            // skipped by the guard.
            if (_updating || sender is not BaseBoolOption { Value: true } chosen) return;

            _updating = true;
            try
            {
                foreach (var value in _list.Values)
                {
                    var selectedOption = _selected(value);
                    // The chosen flag is skipped by reference, so it stays true.
                    if (!ReferenceEquals(selectedOption, chosen)) selectedOption.Value = false;
                }
            }
            finally
            {
                // Reset in finally so that an exception from a setter does not leave later
                // selections ignored.
                _updating = false;
            }

            // Raised after the loop so that listeners see only one flag set.
            OnPropertyChanged(nameof(SelectedValue));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Unsubscribes before disposing the list, which this option owns.
                foreach (var value in _list.Values) _selected(value).PropertyChanged -= OnEntryChanged;
                _list.Dispose();
            }

            base.Dispose(disposing);
        }
    }

    public static class ListOptionExtensions
    {
        /// <summary>Shows the list as radio buttons over the entries' selected flags.</summary>
        public static SingleSelectionListOption<T> AsRadioButtons<T>(this ListOption<T> list, Func<T, BaseBoolOption> selected, string displayName = "")
            where T : IConfigurationPart
        {
            return new SingleSelectionListOption<T>(list, selected, displayName);
        }
    }
}
