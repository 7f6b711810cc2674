/*
 * An immutable pair of product family and product numbers with value equality: two instances are
 * equal only when both strings match exactly.
 */
using Shared.Common.DomainModel.Commons;

namespace Desktop.Converter.UI.Backend.FrequencyConverter.Controllers;

public class ProductArticlesInformations : EqualityComparerBase<ProductArticlesInformations>
{
    public string ProductFamily { get;}
    public string ProductNumbers { get; }

    public ProductArticlesInformations(string productFamily, string productNumbers)
    {
        ProductFamily = productFamily;
        ProductNumbers = productNumbers;
    }

    public override bool Equals(object? obj)
    {
        if (obj is not ProductArticlesInformations other)
        {
            return false;
        }

        if (ProductFamily != other.ProductFamily)
        {
            return false;
        }
        if (ProductNumbers != other.ProductNumbers)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Adds the two string hashes, which wraps on overflow in C#'s default unchecked context. Equal
    /// instances hold equal strings and therefore get equal hashes.
    /// </summary>
    public override int GetHashCode()
    {
        return 0 + ProductFamily.GetHashCode() + ProductNumbers.GetHashCode();
    }
}
