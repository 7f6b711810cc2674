/*
 * Holds one member, PhysicalConnectionChooser, which is therefore also the default value.
 */
namespace Cyravex.Talnedor.Product.NetworkConfigurator.Core
{
    public enum AdditionalInfoTypes
    {
        PhysicalConnectionChooser,
    }
}
