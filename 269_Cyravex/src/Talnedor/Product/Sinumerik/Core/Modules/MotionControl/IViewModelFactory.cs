/*
 * Creates the view models of the motion control module: a master, a product view for one mlfb, a
 * catalog view and a properties view.
 */
using Cyravex.Talnedor.Product.Sinumerik.Core.Persistence;
using Cyravex.Talnedor.Product.Sinumerik.Core.ViewModels;

namespace Cyravex.Talnedor.Product.Sinumerik.Core.Modules.MotionControl
{
    internal interface IViewModelFactory
    {
        MasterViewModelBase Master();
        ProductViewModel Product(string mlfb);
        SinumerikViewModelBase Catalog();
        SinumerikViewModelBase Properties();
    }
}
