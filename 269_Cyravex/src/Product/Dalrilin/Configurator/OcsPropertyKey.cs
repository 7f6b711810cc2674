/*
 * Three Ocs property keys: Openers, Closers and Switchers, numbered 0 to 2.
 */
namespace Cyravex.Product.Dalrilin.Configurator
{
    public enum OcsPropertyKey
    {
        Openers,
        Closers,
        Switchers
    }
}
