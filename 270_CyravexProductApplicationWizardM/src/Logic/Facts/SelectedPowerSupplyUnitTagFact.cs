/*
 * A SelectedTagFactBase with nothing added, identified by controller id like its base.
 */
namespace Cyravex.Product.ApplicationWizard.Modules.Configurator.Logic.Facts;

internal class SelectedPowerSupplyUnitTagFact : SelectedTagFactBase
{
}
