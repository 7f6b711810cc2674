using Shared.Common.DomainModel;

namespace Shared.Axis.DomainModel.Transformation.Descriptors;
/// <summary>
/// Records various metadata relevant to the transformation process.
/// </summary>
public abstract record TransformDescriptor : ICloneable<TransformDescriptor>
{
    /// <summary>
    /// The with-expression copies the derived record's runtime type, but shallowly; reference
    /// members stay shared.
    /// </summary>
    TransformDescriptor ICloneable<TransformDescriptor>.Clone() => this with { };
}
