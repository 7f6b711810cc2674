/*
 * Exposes a settable flag that tells a view model to block updates.
 */
namespace Cyravex.Talnedor.Product.Sinumerik.Core.ViewModels
{
    internal interface IUpdatingViewModel
    {
        bool BlockUpdates { get; set; }
    }
}
