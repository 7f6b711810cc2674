/*
 * An immutable help link tied to a series id and an optional product id, with a text and a URI.
 * Cloning and value equality both use all four values.
 */
using System;

namespace Shared.Common.DomainModel.Commons.Help;

public class ConfigurableLinkData : ICloneable<ConfigurableLinkData>, IEquatable<ConfigurableLinkData>
{
    public int SeriesId { get; }
    public int? ProductId { get; }
    public string HelpPageText { get; }
    public string HelpPageUri { get; }

    public ConfigurableLinkData(int seriesId, int? productId, string helpPageText, string helpPageUri)
    {
        SeriesId = seriesId;
        ProductId = productId;
        HelpPageText = helpPageText;
        HelpPageUri = helpPageUri;
    }

    public ConfigurableLinkData Clone() => new(SeriesId, ProductId, HelpPageText, HelpPageUri);

    public override bool Equals(object obj) => Equals(obj as ConfigurableLinkData);

    public bool Equals(ConfigurableLinkData other)
    {
        // Equality holds only when all four values match. Two null product ids count as equal, and
        // the strings are compared case-sensitively, so "Help" and "help" differ.
        return other != null &&
               Equals(SeriesId, other.SeriesId)
               && Equals(ProductId, other.ProductId)
               && string.Equals(HelpPageText, other.HelpPageText)
               && string.Equals(HelpPageUri, other.HelpPageUri);
    }

    public override int GetHashCode() => HashCode.Combine(SeriesId, ProductId, HelpPageText, HelpPageUri);
}
