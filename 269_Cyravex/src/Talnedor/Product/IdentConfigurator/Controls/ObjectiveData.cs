/*
 * Reads the focal length and minimum distance for the Mlfb once, at construction, from the product
 * service, and derives a further value from them on demand. Equality and hashing rest on the Mlfb
 * string alone.
 */
using System;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.Talnedor.Product.IdentConfigurator.Controls;

public class ObjectiveData
{
    public ObjectiveData(IProductService productService, string mlfb)
    {
        Mlfb = mlfb;
        FocalLength = GetDoublePropertyValue(productService, mlfb, "FocalLength");
        MinDistance = GetDoublePropertyValue(productService, mlfb, "MinDistance");
    }
    
    public double FocalLength { get; }
    
    /// <summary>
    /// Recomputed on each read as d*f/(d-f). For example, MinDistance 100 and FocalLength 25 give
    /// 2500/75 ≈ 33.3. Equal values make the divisor zero, giving an infinite or NaN double.
    /// </summary>
    public double ImageWidthForMinDistance => MinDistance * FocalLength / (MinDistance - FocalLength);

    public double MinDistance { get; }

    public string Mlfb { get; }

    public override bool Equals(object? obj)
    {
        if (obj == null)
        {
            return false;
        }

        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        if (obj.GetType() != GetType())
        {
            return false;
        }

        return Equals((ObjectiveData)obj);
    }

    /// <summary>
    /// Only Mlfb is compared, so instances with the same Mlfb but different property values count
    /// as equal.
    /// </summary>
    protected bool Equals(ObjectiveData other)
    {
        return string.Equals(Mlfb, other.Mlfb);
    }

    private static double GetDoublePropertyValue(IProductService productService, string mlfb, string key)
    {
        return productService.GetArticlePropertyValue(mlfb, key).AsDouble();
    }

    public override int GetHashCode()
    {
        return Mlfb.GetHashCode();
    }

    public static bool operator ==(ObjectiveData left, ObjectiveData right)
    {
        // The static object.Equals handles null operands and same references before calling the
        // override.
        return Equals(left, right);
    }

    public static bool operator !=(ObjectiveData left, ObjectiveData right)
    {
        return !Equals(left, right);
    }
}
