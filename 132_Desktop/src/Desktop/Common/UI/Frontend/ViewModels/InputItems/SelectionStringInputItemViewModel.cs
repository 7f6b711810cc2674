/*
 * String drop-down view model. The provider's string options serve as both key and display text,
 * the selection is written back through Write, and Update refreshes options, availability,
 * selection and validity from the provider.
 */
using System.Collections.Generic;
using Desktop.Common.UI.Backend.Controller.InputItems;
using Shared.Common.DomainModel.Commons;

namespace Desktop.Common.UI.Frontend.ViewModels.InputItems
{
    public class SelectionStringInputItemViewModel : InputItemBaseViewModel, IInputItemViewModel
    {
        private bool _isAvailable;
        private object _selectedItem;

        private SingleSelectStringInputItem DataProvider { get; }
        public List<string> ValueList { get; } = new List<string>();

        private List<SerializableKeyValuePair<object, string>> _keyValueList = new List<SerializableKeyValuePair<object, string>>();

        public SelectionStringInputItemViewModel(string nameTextId, string unitTextId, SingleSelectStringInputItem dataProvider) :
            base(nameTextId, unitTextId)
        {
            DataProvider = dataProvider;
            FillValueList();
        }

        private void FillValueList()
        {
            ValueList.Clear();

            var keyValueList = new List<SerializableKeyValuePair<object, string>>();
            foreach (var enumText in DataProvider.ValueList)
            {
                ValueList.Add(enumText);
                // Key and text are the same string, so the selected object is the option text
                // itself.
                keyValueList.Add(new SerializableKeyValuePair<object, string>(enumText, enumText));
            }

            KeyValueList = keyValueList;
        }

        public bool IsAvailable
        {
            get => _isAvailable;
            set => SetProperty(ref _isAvailable, value);
        }

        public List<SerializableKeyValuePair<object, string>> KeyValueList
        {
            get => _keyValueList;
            set => SetProperty(ref _keyValueList, value);
        }

        public object SelectedItem
        {
            get => _selectedItem;
            set
            {
                if (SetProperty(ref _selectedItem, value))
                {
                    // A null selection is not written. An empty string is written, because only
                    // null is excluded.
                    if (value != null &&
                        !value.Equals(DataProvider.SelectedValue))
                    {
                        // The cast requires the selected object to be a string.
                        DataProvider.Write((string) value);
                    }
                }
            }
        }

        public void Initialize()
        {
            Update();
        }

        public bool IsIncomplete()
        {
            // Only a null selection counts as incomplete here.
            return DataProvider.IsAvailable && DataProvider.SelectedValue == null;
        }

        public void Update()
        {
            // Options are rebuilt before the selection is read, so changes in the provider's list
            // show up on every Update.
            FillValueList();
            IsAvailable = DataProvider.IsAvailable;
            SelectedItem = DataProvider.SelectedValue;
            // Both null and empty selections count as invalid.
            IsValid = !string.IsNullOrEmpty(DataProvider.SelectedValue);
        }
    }
}
