/*
 * Equality comparer for technical texts: two items match when they are the same reference, or when
 * both are non-null, share a runtime type and agree on Id, Language and Text.
 */
namespace Cyravex.TechnicalValuesTransformer.Core.Model.Comparers;

internal class TechnicalTextsComparer : IEqualityComparer<ITechnicalText>
{
    public bool Equals(ITechnicalText? x, ITechnicalText? y)
    {
        if (ReferenceEquals(x, y))
        {
            return true;
        }

        if (ReferenceEquals(x, null))
        {
            return false;
        }

        if (ReferenceEquals(y, null))
        {
            return false;
        }

        if (x.GetType() != y.GetType())
        {
            return false;
        }

        return x.Id == y.Id && x.Language == y.Language && x.Text == y.Text;
    }

    public int GetHashCode(ITechnicalText obj)
    {
        // Hashes the same three fields that Equals compares, so equal texts get equal hash codes.
        return HashCode.Combine(obj.Id, obj.Language, obj.Text);
    }
}
