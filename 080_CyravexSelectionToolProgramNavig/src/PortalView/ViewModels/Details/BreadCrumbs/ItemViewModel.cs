/*
 * One breadcrumb entry wrapping a model object. Its display name comes from that object, and a
 * device also shows its device-type text for the current culture.
 */
using Cyravex.Base.Locale;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Windows.Prism;

namespace Cyravex.SelectionTool.Program.Navigation.PortalView.ViewModels.Details.BreadCrumbs
{
    public class ItemViewModel : ViewModelBase
    {
        private readonly ILocaleAppComponent _localeAppComponent;
        private readonly IProductService _productService;
        internal readonly Identifiable Identifiable;

        public ItemViewModel(Identifiable identifiable, IProductService productService, ILocaleAppComponent localeAppComponent)
        {
            Identifiable = identifiable;
            _productService = productService;
            _localeAppComponent = localeAppComponent;
        }

        public string Name
        {
            get
            {
                // For a device named "Main" whose type text is "Controller", this returns "Main
                // (Controller)". Any other object shows its plain Name.
                if (Identifiable is Device device)
                {
                    return device.Name + " (" + _productService.GetDeviceTypeText(device.DeviceTypeId, _localeAppComponent.CurrentCulture) + ")";
                }

                return Identifiable.Name;
            }
        }

        public override void Refresh()
        {
            base.Refresh();
            // Raising Name again lets bindings pick up text for a changed culture.
            RaisePropertyChanged(nameof(Name));
        }
    }
}
