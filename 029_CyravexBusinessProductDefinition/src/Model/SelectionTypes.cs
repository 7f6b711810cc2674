/*
 * Chooses between two wizard kinds, SimpleWizard at 0 and ComplexWizard at 1.
 */
namespace Cyravex.Business.ProductDefinition.Model;

public enum SelectionTypes
{
    SimpleWizard,
    ComplexWizard
}
