/*
 * Holds the outcome of checking an arrangement's size: the final bounding box plus one validation
 * result each for width, height and depth. Values are set once through a constructor or init, and
 * an instance can be cloned and compared by value.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.DCLink.DomainModel.Arrangement;

public sealed class DimensionValidationResult : ICloneable<DimensionValidationResult>, IEquatable<DimensionValidationResult>
{
    public ProductDimensions FinalBoundingBox
    {
        get; init;
    }

    public ValidationResult WidthValid
    {
        get; init;
    }

    public ValidationResult HeightValid
    {
        get; init;
    }

    public ValidationResult DepthValid
    {
        get; init;
    }

    /// <summary>
    /// The default state is an empty box with all three axes Ok, so a fresh result reports no
    /// problem.
    /// </summary>
    public DimensionValidationResult()
    {
        FinalBoundingBox = new ProductDimensions();
        WidthValid = ValidationResult.Ok;
        HeightValid = ValidationResult.Ok;
        DepthValid = ValidationResult.Ok;
    }

    public DimensionValidationResult(ProductDimensions finalBoundingBox,
        ValidationResult widthValid, ValidationResult heightValid, ValidationResult depthValid)
    {
        FinalBoundingBox = finalBoundingBox;
        WidthValid = widthValid;
        HeightValid = heightValid;
        DepthValid = depthValid;
    }

    /// <summary>
    /// The bounding box goes through its own Clone; the three results are copied as they are.
    /// </summary>
    public DimensionValidationResult Clone()
    {
        return new DimensionValidationResult(FinalBoundingBox.Clone(),
            WidthValid, HeightValid, DepthValid);
    }

    public override bool Equals(object? obj)
    {
        return Equals(obj as DimensionValidationResult);
    }

    public bool Equals(DimensionValidationResult? other)
    {
        if (ReferenceEquals(this, other)) return true;
        if (other is null) return false;

        // The default equality comparer is used for the box, so a null box on either side is
        // compared without throwing.
        return EqualityComparer<ProductDimensions>.Default.Equals(FinalBoundingBox, other.FinalBoundingBox) &&
               WidthValid == other.WidthValid &&
               HeightValid == other.HeightValid &&
               DepthValid == other.DepthValid;
    }

    public override int GetHashCode() => HashCode.Combine(FinalBoundingBox, WidthValid, HeightValid, DepthValid);
}
