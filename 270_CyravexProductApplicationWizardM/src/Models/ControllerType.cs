/*
 * Tells a central controller apart from a distributed one in the wizard.
 */
namespace Cyravex.Product.ApplicationWizard.Modules.Configurator.Models;

internal enum ControllerType
{
    Central,
    Distributed
}
