/*
 * Chooses which icon a wizard page shows; None means no icon.
 */
namespace Cyravex.Product.ApplicationWizard.Modules.Configurator.ViewModels.Pages;

internal enum PageIcon
{
    None,
    CentralController,
    DistributedController,
    Infrastructure,
    Unit,
    Result
}
