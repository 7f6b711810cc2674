/*
 * Input voltage kinds used to look up power supply product lines.
 */
namespace Cyravex.Product.ApplicationWizard.Modules.Configurator.Models;

internal enum PowerSupplyInputVoltageType
{
    OnePhaseAC,
    ThreePhaseAC
}
