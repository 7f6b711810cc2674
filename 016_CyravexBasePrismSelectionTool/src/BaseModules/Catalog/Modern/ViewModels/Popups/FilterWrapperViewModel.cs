/*
 * Shows a filter presenter in a popup under a given name. When the filter raises FilterSuccess,
 * the popup closes with success and returns the filter's CreationByFilterFunc. Dispose
 * unsubscribes first, then disposes and clears the filter and its name.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ViewModels.Details.Filters;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ViewModels.Popups
{
    internal class FilterWrapperViewModel : BasePopupViewModel
    {
        public FilterWrapperViewModel(string filterName, FilterPresenterViewModel filter)
        {
            Filter = filter;
            Filter.FilterSuccess += OnFilterSuccess;
            FilterName = filterName;
        }

        public FilterPresenterViewModel Filter { get; private set; }

        public string FilterName { get; private set; }

        public override void Dispose()
        {
            base.Dispose();
            if (Filter != null) Filter.FilterSuccess -= OnFilterSuccess;
            Filter?.Dispose();
            Filter = null;
            FilterName = null;
        }

        private void OnFilterSuccess()
        {
            // Filter is read when the event fires, so the returned function reflects the filter's
            // state at the moment it reported success.
            ClosePopup(PopupCloseStates.Success, Filter.CreationByFilterFunc);
        }
    }
}
