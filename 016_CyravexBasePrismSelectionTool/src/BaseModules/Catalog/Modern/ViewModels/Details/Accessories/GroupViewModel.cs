/*
 * A group entry in the accessory details that holds a list of option view models and passes
 * disposal and refresh on to each of them after handling its own.
 */
using System.Collections.ObjectModel;
using Cyravex.Base.ValueObjects.ModuleAccessories;
using Cyravex.Business.Model;
using Cyravex.Collections;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ViewModels.Details.Accessories
{
    internal class GroupViewModel : AccessoryItemViewModel
    {
        private ObservableCollection<OptionViewModel> _options;

        public GroupViewModel(IBusinessObject group, AccessoryTypeItem accessoryTypeItem) : base(group, accessoryTypeItem)
        {
        }

        /// <summary>
        /// Created on first read. Dispose and Refresh read it as well, so they create it if nothing
        /// has yet.
        /// </summary>
        public ObservableCollection<OptionViewModel> Options => _options ?? (_options = new ObservableCollection<OptionViewModel>());

        public override void Dispose()
        {
            base.Dispose();
            Options.ForEach(option => option.Dispose());
            // The Options read on the line above has already created _options, so it is not null
            // here.
            _options.Clear();
        }

        public override void Refresh()
        {
            base.Refresh();
            Options.ForEach(option => option.Refresh());
        }
    }
}
