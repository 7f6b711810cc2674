using Cyravex.Product.ApplicationWizard.Modules.Configurator.Models;
namespace Cyravex.Product.ApplicationWizard.Modules.Configurator.Logic.Facts;

// Fact that represents a ProductLine that can currently
// be selected. There might be multiple of
// these facts at any given time, where each of them represents
// one selectable option.
internal class AvailablePowerSupplyProductLineFact : ValueFactBase<PowerSupplyProductLine>
{
}
