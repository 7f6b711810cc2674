/*
 * Creates the single master view model of the software module.
 */
using Cyravex.Talnedor.Product.Sinumerik.Core.ViewModels;

namespace Cyravex.Talnedor.Product.Sinumerik.Core.Modules.Software
{
    internal interface IViewModelFactory
    {
        MasterViewModelBase Master();
    }
}
