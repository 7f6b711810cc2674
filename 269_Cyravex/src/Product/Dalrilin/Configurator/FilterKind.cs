/*
 * Three filter kinds, Selection (0, the default), Slider and Information.
 */
namespace Cyravex.Product.Dalrilin.Configurator
{
    public enum FilterKind
    {
        Selection,
        Slider,
        Information
    }
}
