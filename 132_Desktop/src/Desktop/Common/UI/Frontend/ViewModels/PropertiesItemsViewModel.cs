/*
 * Builds a sorted, optionally filtered list of property items for one group and exposes a command
 * that navigates by a string key. The constructor stores the provider, group id and filter, then
 * calls Refresh. Each Refresh reloads the items from the provider and swaps in a new Items
 * collection.
 */
using Desktop.Common.UI.Frontend.Models;
using Cyravex.Base.Ui.Mvvm;
using Microsoft.Practices.Prism.Mvvm;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;

namespace Desktop.Common.UI.Frontend.ViewModels
{
    public class PropertiesItemsViewModel : BindableBase, IRefreshable
    {
        private readonly ISizerNavigationService _navigationService;
        private readonly IPropertiesItemProvider _propertiesItemProvider;
        private readonly string _groupId;
        private readonly Func<GroupPropertiesItem, bool> _filter;
        public ObservableCollection<GroupPropertiesItem> Items { get; private set; }
        public ICommand NavigateToCommand { get; }

        public PropertiesItemsViewModel(ISizerNavigationService navigationService, IPropertiesItemProvider propertiesItemProvider, string groupId, Func<GroupPropertiesItem, bool> filter)
        {
            _navigationService = navigationService;
            _propertiesItemProvider = propertiesItemProvider;
            _groupId = groupId;
            _filter = filter;
            // The command passes its string parameter straight to the navigation service, and no
            // can-execute check is supplied.
            NavigateToCommand = new DelegateCommand<string>(NavigateTo, null);
            Refresh();
        }

        public void Refresh()
        {
            IEnumerable<GroupPropertiesItem> propertiesItems = _propertiesItemProvider.GetPropertiesItems(_groupId);
            // A null filter keeps every item the provider returns.
            if (_filter != null)
            {
                propertiesItems = propertiesItems.Where(_filter);
            }
            // Sorting on the negated flag puts extensible groups first, because false orders
            // before true. For example, A, B (extensible) and C come out as B, A, C.
            propertiesItems = propertiesItems.OrderBy(x => !x.IsExtensibleGroup).ThenBy(x => x.Name);
            this.Items = new ObservableCollection<GroupPropertiesItem>(propertiesItems);
            // Items is replaced rather than edited, and its setter does not notify, so the change
            // is raised here for bindings to pick up the new collection.
            OnPropertyChanged(nameof(Items));
        }

        private void NavigateTo(string item)
        {
            _navigationService.Navigate(item);
        }
    }
}
