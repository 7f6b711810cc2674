using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Microsoft.Practices.Prism.Mvvm;
using Shared.Common.Infrastructure.Globalization;

namespace Desktop.Common.UI.DataTypes
{
    /// <summary>
    /// Viewmodel zur Möglichkeit einer Mehrfachauswahl in einer ComboBox.
    /// Es müssen nicht alle Werte gleichzeitig ausgewählt sein.
    /// </summary>
    public class MultiSelectComboBoxViewModel : BindableBase
    {
        /// <summary>
        /// Handler receives the TextIds of all values selected after a user change, in ValueList
        /// order.
        /// </summary>
        public delegate void SelectionChangedCommandHandler(IReadOnlyList<string> selectedValues);

        /// <summary>
        /// Wenn der Wert sich ändert, muss ein Event ausgelöst werden, wie bei einer SingleSelectComboBox
        /// </summary>
        internal SelectionChangedCommandHandler SelectionChangedEvent { get; private set; }

        /// <summary>
        /// Used only to translate TextIds for the summary text; a null translation falls back to
        /// the raw TextId.
        /// </summary>
        internal ISizerGlobalization Globalization { get; }


        /// <summary>
        /// Copies of the values passed in, each wired to this view model; the caller's instances
        /// are never modified.
        /// </summary>
        public ObservableCollection<MultiSelectComboBoxValue> ValueList { get; }


        /// <summary>
        /// TextId of the "Any" entry. Selecting it clears all other values, and it is reselected
        /// when nothing else remains selected.
        /// </summary>
        internal string TextIdForValueAny { get; }


        internal string SeparatorForSelectedValues { get; }


        public int FixSelectedItem { get; set; }

        private string _textOfAllSelectedValues;
        /// <summary>
        /// Translated TextIds of the selected values joined with the separator, in ValueList order;
        /// empty when nothing is selected.
        /// </summary>
        public string TextOfAllSelectedValues
        {
            get => _textOfAllSelectedValues;
            set => SetProperty(ref _textOfAllSelectedValues, value);
        }

        private bool _selectionIsEmpty = true;

        /// <summary>
        /// Gibt an, ob aktuell nichts (auch kein value Any) selektiert ist
        /// </summary>
        public bool SelectionIsEmpty
        {
            get => _selectionIsEmpty;
            set => SetProperty(ref _selectionIsEmpty, value);
        }

        /// <summary>
        /// Re-entrancy guard. Setting IsSelected from code raises the value's own event, which must
        /// not start the Any logic again.
        /// </summary>
        private bool _updateIsRunning;

        
        /// <summary>
        /// Konstruktor der Auswahl. Die Selektion der übergebenen Werte wird übernommen.
        /// </summary>
        /// <param name="valueList">Die einzelnen Optionen</param>
        /// <param name="textIdForValueAny">Signifikant für die Funktion "Any" falls angewendet</param>
        /// <param name="separatorForSelectedValues">Für die Anzeigstexte sind beliebige Trennzeichen möglich</param>
        /// <param name="selectionChangedHandler">Funktion zur Veränderung. Die Selektierten Items werden übergeben</param>
        /// <param name="globalization">Globalization service</param>
        public MultiSelectComboBoxViewModel(IReadOnlyList<MultiSelectComboBoxValue> valueList, string textIdForValueAny, string separatorForSelectedValues,
            SelectionChangedCommandHandler selectionChangedHandler, ISizerGlobalization globalization)
        {
            ArgumentNullException.ThrowIfNull(valueList);
            ArgumentNullException.ThrowIfNull(selectionChangedHandler);
            ArgumentNullException.ThrowIfNull(globalization);

            ValueList = [];
            TextIdForValueAny = textIdForValueAny;
            SeparatorForSelectedValues = separatorForSelectedValues;
            SelectionChangedEvent = selectionChangedHandler;
            Globalization = globalization;

            // Each value is copied rather than reused, so this view model's handler is the only
            // one attached to its entries.
            foreach (var val in valueList)
            {
                var singleValue = new MultiSelectComboBoxValue(val.TextId, val.IsSelected);
                singleValue.SelectionChangedEvent += SelectionChangedHandler;

                ValueList.Add(singleValue);
            }

            // The summary text must match the initial selection before the view binds to it.
            UpdateTextForSelectedValues();
        }


        /// <summary>
        /// Aktualisiert die vorhandene Auswahl in Abhängigkeit der im Parameter übergebenen Werte.
        /// </summary>
        /// <param name="valuesToSelect">Liste aller TextIds, welche ausgewählt werden sollen</param>
        public void UpdateSelection(IReadOnlyList<string> valuesToSelect)
        {
            // Ignored while a user-driven change is being processed, so a handler callback cannot
            // overwrite the result.
            if (_updateIsRunning)
            {
                return;
            }

            _updateIsRunning = true;

            // Values missing from valuesToSelect are deselected. Any rules are not applied, and
            // the change handler is not notified.
            foreach (var value in ValueList)
            {
                value.IsSelected = valuesToSelect.Contains(value.TextId);
            }

            // The guard is released before the text is rebuilt; rebuilding does not touch
            // IsSelected.
            _updateIsRunning = false;

            UpdateTextForSelectedValues();
        }


        private void SelectionChangedHandler(MultiSelectComboBoxValue changedValue)
        {
            // Wenn IsSelected selbst durch Code gesetzt wird, müssen die Events
            // des Values blockiert werden, und stattdessen die Funktion händisch aufgerufen werden.

            // z.B. bei: value.IsSelected = false;

            if (_updateIsRunning)
            {
                return;
            }

            // From here, IsSelected changes on other values only come from the Any logic and
            // return early above.
            _updateIsRunning = true;

            if (changedValue.IsSelected)
            {
                HandleValueHasBeenSelected(changedValue);
            }
            else
            {
                HandleValueHasBeenDeselected();
            }

            // The text is rebuilt before notifying, so the handler sees a consistent
            // TextOfAllSelectedValues.
            UpdateTextForSelectedValues();
            NotifySelectionChanged();

            _updateIsRunning = false;
        }


        internal void UpdateTextForSelectedValues()
        {
            // Rebuilt from scratch on every call, so repeated calls never append twice.
            TextOfAllSelectedValues = string.Empty;
            SelectionIsEmpty = true;

            foreach (MultiSelectComboBoxValue val in ValueList)
            {
                if (val.IsSelected)
                {
                    SelectionIsEmpty = false;

                    // The separator goes only between entries. A first entry that translates to an
                    // empty string also suppresses the next separator.
                    if (!string.IsNullOrEmpty(TextOfAllSelectedValues))
                    {
                        TextOfAllSelectedValues += SeparatorForSelectedValues;
                    }

                    TextOfAllSelectedValues += Globalization?.GetTranslatedText(val.TextId, true) ?? val.TextId;
                }
            }
        }


        private void NotifySelectionChanged()
        {
            // The handler receives a new list on each call; the caller may keep it.
            IEnumerable<MultiSelectComboBoxValue> selectedItems = ValueList.Where(x => x.IsSelected);
            List<string> selectedItemsTextIds = [];

            foreach (MultiSelectComboBoxValue item in selectedItems)
            {
                selectedItemsTextIds.Add(item.TextId);
            }

            SelectionChangedEvent?.Invoke(selectedItemsTextIds);
        }

        internal MultiSelectComboBoxValue GetValueAny()
        {
            // SingleOrDefault throws if the Any TextId appears more than once. It returns null
            // when there is no Any entry, or when TextIdForValueAny is null and no value has a
            // null TextId.
            return ValueList.SingleOrDefault(x => x.TextId == TextIdForValueAny);
        }


        /// <summary>
        /// Alle einzeln selektierten Werte werden deselektiert.
        /// Ignoriert Any.
        /// Dadurch wird die richtige Logik bzw. der Text realisiert.
        /// </summary>
        private void DeselectAllValuesExceptValueAny()
        {
            MultiSelectComboBoxValue valueAny = GetValueAny();

            foreach (MultiSelectComboBoxValue value in ValueList)
            {
                // When there is no Any entry, valueAny is null, so every value is deselected.
                if (value != valueAny)
                {
                    value.IsSelected = false;
                }
            }
        }
            
        
        private void DeselectValueAnyIfExisting()
        {
            MultiSelectComboBoxValue valueAny = GetValueAny();

            if (valueAny == null)
            {
                return;
            }

            valueAny.IsSelected = false;
        }


        private void SelectValueAnyIfExisting()
        {
            MultiSelectComboBoxValue valueAny = GetValueAny();

            if (valueAny == null)
            {
                return;
            }

            valueAny.IsSelected = true;
        }


        private void HandleValueHasBeenSelected(MultiSelectComboBoxValue changedValue)
        {
            MultiSelectComboBoxValue valueAny = GetValueAny();

            // Any and individual values exclude each other. Picking Any clears the others, and
            // picking another value clears Any.
            if (changedValue == valueAny)
            {
                DeselectAllValuesExceptValueAny();
            }
            else
            {
                DeselectValueAnyIfExisting();
            }
        }


        internal bool NoValueIsSelectedAtAll()
        {
            return !ValueList.Any(x => x.IsSelected);
        }


        /// <summary>
        /// Deselecting the last value falls back to Any, so the selection is only empty when no Any
        /// entry exists.
        /// </summary>
        private void HandleValueHasBeenDeselected()
        {
            if (NoValueIsSelectedAtAll())
            {
                SelectValueAnyIfExisting();
            }
        }

        /// <summary>
        /// Detaches the change handler; later user changes still update the text but notify no one.
        /// </summary>
        public void Clear()
        {
            SelectionChangedEvent = null;
        }
    }
}
