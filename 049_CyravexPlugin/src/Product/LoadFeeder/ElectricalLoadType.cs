/*
 * Load categories, where None is 0, so an unset load type equals None.
 */
namespace Cyravex.Plugin.Product.LoadFeeder;

public enum ElectricalLoadType
{
    None,
    MotorDirectlySwitched,
    MotorSoftStarted,
    MotorConverterControlled,
    Transformer,
    Resistive,
    Capacitive
}
