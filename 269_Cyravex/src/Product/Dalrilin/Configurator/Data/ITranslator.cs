/*
 * Turns a value with a unit into text for a given culture.
 */
using System.Globalization;
using Cyravex.Shared.Units;

namespace Cyravex.Product.Dalrilin.Configurator.Data
{
    internal interface ITranslator
    {
        string Translate(ValueWithUnit value, CultureInfo culture);
    }
}
