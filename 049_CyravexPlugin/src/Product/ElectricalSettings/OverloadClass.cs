/*
 * Each value equals its class number, and LoadFeeder.OverloadClass matches it exactly, so casting
 * through int converts between the two.
 */
namespace Cyravex.Plugin.Product.ElectricalSettings;

public enum OverloadClass
{
    Class5 = 5,
    Class10 = 10,
    Class20 = 20,
    Class30 = 30,
    Class40 = 40,

}
