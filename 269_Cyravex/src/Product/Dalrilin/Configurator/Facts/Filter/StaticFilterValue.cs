/*
 * String-typed filter value with its own id and an explicit sort key. Its display text translates
 * the id, not the wrapped value.
 */
using System.Globalization;
using Cyravex.Product.Dalrilin.Configurator.Data;
using Cyravex.Shared.Units;

namespace Cyravex.Product.Dalrilin.Configurator.Facts.Filter;

internal class StaticFilterValue : SingleFilterValue
{
    private readonly int _sorting;

    public override string Id { get; }

    public StaticFilterValue(FilterImplementation implementation, string id, string value, int sorting, ITranslator translator) : base(implementation, ValueWithUnit.Create(value, Unit.String), translator)
    {
        Id = id;
        _sorting = sorting;
    }

    public override int CompareTo(FilterValue other)
    {
        if (other is not StaticFilterValue custom)
        {
            return base.CompareTo(other);
        }

        // Two static values order by their sort keys alone; the subtraction carries the sign, so
        // sorting 3 against 7 gives -4.
        return _sorting - custom._sorting;
    }

    public override string ToString(CultureInfo culture)
    {
        return Translator.Translate(Id.As(Unit.String), culture);
    }
}
