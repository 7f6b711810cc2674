// A filter of the Dalrilin configurator as the product data defines it (missing from the first commit).
namespace Cyravex.Product.Dalrilin.Configurator
{
    /// <summary>
    /// Id is the option's full name ("MainArticleSelection.VoltageIEC"); Kind tells how it is shown; Sorting orders
    /// the filters (earlier ones narrow later ones).
    /// </summary>
    public class FilterDefinition
    {
        public FilterDefinition(string id, FilterKind kind, string textId, int sorting)
        {
            Id = id;
            Kind = kind;
            TextId = textId;
            Sorting = sorting;
        }

        public string Id { get; }

        public FilterKind Kind { get; }

        public int Sorting { get; }

        public string TextId { get; }

        public override string ToString() => Id;
    }
}
