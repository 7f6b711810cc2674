/*
 * Base for view models that show a bindable list of suitability details next to a busy indicator.
 * The protected constructor stores the globalization service for derived classes and starts with
 * an empty collection. Initialize turns the busy indicator on, and nothing in this class turns it
 * off, so clearing it is left to derived classes. Deinitialize does nothing unless overridden.
 */
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.UI.Frontend;
using Microsoft.Practices.Prism.Mvvm;
using System.ComponentModel;

namespace Desktop.DCLink.UI.Frontend.ViewModels
{
    public class SuitabilityViewModelBase : BindableBase, IViewModel
    {
        protected ISizerDesktopGlobalization Globalization;

        protected BindingList<SuitabilityDetailModel> _suitabiltyCollection;

        private bool _busyIndicatorIsVisible;

        public BindingList<SuitabilityDetailModel> SuitabiltyCollection
        {
            get => _suitabiltyCollection;
            set => SetProperty(ref _suitabiltyCollection, value);
        }

        public bool BusyIndicatorIsVisible
        { 
            get
            { 
                return this._busyIndicatorIsVisible;
            } 
            set
            { 
                this.SetProperty(ref _busyIndicatorIsVisible, value);
            } 
        }

        protected SuitabilityViewModelBase(ISizerDesktopGlobalization globalization)
        {
            Globalization = globalization;
            _suitabiltyCollection = new BindingList<SuitabilityDetailModel>();
        }

        public virtual void Initialize()
        {
            BusyIndicatorIsVisible = true;
        }

        public virtual void Deinitialize()
        {
        }
    }
}
