/*
 * Holds bindable state for a named collection of option groups: visibility, a connected order
 * number, the list of groups, and an expanded flag whose changes are announced both as property
 * changes and through OnExpandChanged.
 */
using Desktop.Common.UI.DataTypes;
using Microsoft.Practices.Prism.Mvvm;
using Siemens.Sizer.Logging.Interfaces;
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;

namespace Desktop.Common.UI.Frontend.ViewModels
{
    public class OptionCollectionViewModel : BindableBase
    {
        private string _collectionName;
        private bool _isVisible;
        private string _connectedOrderNumber;
        private bool _isExpanded;

        public event EventHandler OnExpandChanged;

        public string CollectionName
        {
            get => _collectionName;
            set => SetProperty(ref _collectionName, value);
        }

        public bool IsVisible 
        { 
            get => _isVisible; 
            set => SetProperty(ref _isVisible, value); 
        } 

        public string ConnectedOrderNumber
        {
            get => _connectedOrderNumber;
            set => SetProperty(ref _connectedOrderNumber, value);
        }

        public bool IsExpanded
        {
            get => _isExpanded;
            // OnExpandChanged is raised on every assignment, even when the value is unchanged and
            // SetProperty raised no PropertyChanged, so listeners may get repeated notifications.
            set
            {
                SetProperty(ref _isExpanded, value);
                OnExpandChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public BindingList<OptionGroupViewModel> GroupList { get; set; }
    }
}
