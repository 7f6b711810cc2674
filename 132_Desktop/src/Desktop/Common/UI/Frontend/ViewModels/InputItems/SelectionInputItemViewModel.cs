/*
 * Drop-down view model for a struct-typed choice. Options come from the provider's ValueList and
 * are shown as texts from the given delegate, and the selection is written back through Write.
 * Update rebuilds the options each time, then reads availability, selection and validity.
 */
using System;
using System.Collections.Generic;
using Desktop.Common.UI.Backend.Controller.InputItems;
using Shared.Common.DomainModel.Commons;

namespace Desktop.Common.UI.Frontend.ViewModels.InputItems
{
    public class SelectionInputItemViewModel<T> : InputItemBaseViewModel, IInputItemViewModel  
        where T : struct
    {
        private bool _isAvailable;
        private object _selectedItem;

        private SingleSelectInputItem<T> DataProvider { get; }
        public Func<T, string> GetTextIdDelegate { get; }
        public List<string> ValueList { get; } = new List<string>();

        private List<SerializableKeyValuePair<object, string>> _keyValueList = new List<SerializableKeyValuePair<object, string>>();

        public SelectionInputItemViewModel(string nameTextId, string unitTextId, SingleSelectInputItem<T> dataProvider, Func<T, string> getTextIdDelegate) :
            base(nameTextId, unitTextId)
        {
            DataProvider = dataProvider;
            GetTextIdDelegate = getTextIdDelegate;

            // DataProvider must be set first, because the list is built from its ValueList.
            FillValueList(getTextIdDelegate);
        }

        private void FillValueList(Func<T, string> getTextIdDelegate)
        {
            ValueList.Clear();

            var keyValueList = new List<SerializableKeyValuePair<object, string>>();
            foreach (var enumValue in DataProvider.ValueList)
            {
               var enumText = getTextIdDelegate(enumValue);
                ValueList.Add(enumText);
                // The key is the value itself boxed as object, so SelectedItem holds a T that the
                // setter can cast back.
                keyValueList.Add(new SerializableKeyValuePair<object, string>(enumValue, enumText)); 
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
                    // Setting the selection to null is not written to the provider, and an
                    // unchanged selection is not written again.
                    if (value != null &&
                        !value.Equals(DataProvider.SelectedValue))
                    {
                        // The cast requires the selected object to be a boxed T.
                        DataProvider.Write((T) value);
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
            // Incomplete when the item is available but nothing is selected.
            return DataProvider.IsAvailable && DataProvider.SelectedValue == null;
        }

        public void Update()
        {
            // Options are rebuilt before the selection is read, so changes in the provider's list
            // show up on every Update.
            FillValueList(GetTextIdDelegate);
            IsAvailable = DataProvider.IsAvailable;
            SelectedItem = DataProvider.SelectedValue;
            // Valid exactly when the provider has a selected value.
            IsValid = DataProvider.SelectedValue != null;
        }
    }
}
