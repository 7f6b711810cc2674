/*
 * Power supply product lines the wizard can offer for a voltage.
 */
namespace Cyravex.Product.ApplicationWizard.Modules.Configurator.Models;

internal enum PowerSupplyProductLine
{
    SitopSmart,
    SitopLite,
    SitopModular
}
