/*
 * Same members and values as ElectricalSettings.OverloadClass, so casting through int converts
 * between them.
 */
namespace Cyravex.Plugin.Product.LoadFeeder;

public enum OverloadClass
{
    Class5 = 5,
    Class10 = 10,
    Class20 = 20,
    Class30 = 30,
    Class40 = 40,

}
