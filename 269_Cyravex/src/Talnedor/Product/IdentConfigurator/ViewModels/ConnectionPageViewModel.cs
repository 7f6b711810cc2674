/*
 * View model for the connection page of the RFID configurator. It passes the page named
 * ConnectionPage and the icon folder to its base class, and exposes one cable group that is marked
 * by attribute.
 */
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;

namespace Cyravex.Talnedor.Product.IdentConfigurator.ViewModels
{
    public class ConnectionPageViewModel : IdentPageViewModel
    {
        public ConnectionPageViewModel(IUserSelectionConfiguratorCore core)
            : base(core, core.GetPage("ConnectionPage"), "RfidConfigurator", @"/Tst.Product;component/IdentConfigurator/Views/Icons/")
        { 
        }

        [IdentCableGroupOption("ConnectionCableGroup")]
        public CableGroupViewModel ConnectionCableGroup { get; set; }
    }
}
