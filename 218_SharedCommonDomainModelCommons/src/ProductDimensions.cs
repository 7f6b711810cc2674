using System;
using Siemens.Sizer.Significance;

namespace Shared.Common.DomainModel.Commons
{
  /// <summary>
  /// Represents dimensions of a product.
  /// </summary>
  [Serializable]
  public class ProductDimensions : EqualityComparerBase<ProductDimensions>, ICloneable<ProductDimensions>
  {
    /// <summary>
    /// Gets or sets width of product.
    /// </summary>
    public double? Width { get; set; }

    /// <summary>
    /// Gets or sets height of product.
    /// </summary>
    public double? Height { get; set; }

    /// <summary>
    /// Gets or sets depth of product.
    /// </summary>
    public double? Depth { get; set; }

    /// <summary>
    /// Initializes ProductDimensions with specified values.
    /// </summary>
    /// <param name="width">Width of product.</param>
    /// <param name="height">Height of product.</param>
    /// <param name="depth">Depth of product.</param>
    public ProductDimensions(double? width, double? height, double? depth)
    {
      Width = width;
      Height = height;
      Depth = depth;
    }

    /// <summary>
    /// Initializes ProductDimensions.
    /// </summary>
    public ProductDimensions()
    {
    }

    /// <summary>
    /// Creates a copy of the ProductDimensions instance.
    /// </summary>
    /// <returns>Copy of ProductDimensions instance.</returns>
    public ProductDimensions Clone()
    {
      // The values are nullable doubles, so the copy shares no state with the original.
      return new ProductDimensions(Width, Height, Depth);
    }

    /// <summary>
    /// Determines dimensions of this instance are equal compared to dimensions of other instance.
    /// </summary>
    /// <param name="obj">Other ProductDimensions instance.</param>
    /// <returns>True, if dimensions of this instance are equal to dimensions of other instance.</returns>
    public override bool Equals(object obj)
    {
      var dimensions = obj as ProductDimensions;
      if (dimensions == null)
        return false;

      // Each dimension goes through the significance comparer rather than ==, including when
      // values are null.
      if (!Siemens.Sizer.Significance.Compare.Double.IsEqual(Height, dimensions.Height))
        return false;
      if (!Siemens.Sizer.Significance.Compare.Double.IsEqual(Width, dimensions.Width))
        return false;
      if (!Siemens.Sizer.Significance.Compare.Double.IsEqual(Depth, dimensions.Depth))
        return false;

      return true;
    }

    /// <summary>
    /// Serves as a hash function for a particular type.
    /// </summary>
    /// <returns>A hash code for the current ProductDimensions.</returns>
    public override int GetHashCode()
    {
      // Summing makes the hash independent of which dimension holds which value, so swapping width
      // and height gives the same hash.
      var hash = 1272663323;
      hash += Width.GetHashCode();
      hash += Height.GetHashCode();
      hash += Depth.GetHashCode();

      return hash;
    }
  }
}
