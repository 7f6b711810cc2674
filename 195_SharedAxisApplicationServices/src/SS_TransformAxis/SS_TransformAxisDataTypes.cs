using System;
using System.Collections.Generic;
using System.Linq;
using Shared.Axis.DomainModel.Transformation;
using Shared.Axis.DomainModel.Transformation.Descriptors;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.Axis;

namespace Shared.Axis.ApplicationServices.SS_TransformAxis
{
    /// <summary>
    /// Information for <see cref="ITransformAxis"/> application service
    /// </summary>
    public sealed class TransformAxisInput : ICloneable<TransformAxisInput>, IEquatable<TransformAxisInput>
    {
        /// <summary>
        /// The axis on which the transformation should be applied
        /// </summary>
        public AxisTransformData SourceAxis { get; init; }

        /// <summary>
        /// The axes are also considered during the transformation (e.g. to determine its availability).
        /// </summary>
        public IEnumerable<AxisTransformData> AdditionalAxes { get; init; }
        
        /// <summary>
        /// Describes the transformation
        /// </summary>
        public TransformDescriptor TransformDescriptor { get; init; }

        /// <inheritdoc />
        public TransformAxisInput Clone()
        {
            // ToArray materialises the cloned axes, so the copy holds a fixed array even when
            // AdditionalAxes is a deferred sequence.
            return new TransformAxisInput
            {
                SourceAxis = this.SourceAxis.CloneSafe<AxisTransformData>(),
                AdditionalAxes = this.AdditionalAxes.CloneEnumerable().ToArray(),
                TransformDescriptor = this.TransformDescriptor.CloneSafe(),
            };
        }

        /// <inheritdoc />
        public override bool Equals(object obj)
        {
            return this.Equals(obj as TransformAxisInput);
        }

        /// <inheritdoc />
        public bool Equals(TransformAxisInput other)
        {
            // Skips enumerating AdditionalAxes when both sides are the same instance.
            if (ReferenceEquals(this, other))
                return true;

            // AdditionalAxes is enumerated on every Equals and GetHashCode call.
            // SequenceEquivalentSafe and GetEnumerableHashCode must agree on which sequences
            // match, or equal inputs would hash differently.
            return other != null &&
                   EqualityComparer<AxisTransformData>.Default.Equals(SourceAxis, other.SourceAxis) &&
                   AdditionalAxes.SequenceEquivalentSafe(other.AdditionalAxes) &&
                   EqualityComparer<TransformDescriptor>.Default.Equals(this.TransformDescriptor, other.TransformDescriptor);
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            return HashCode.Combine(SourceAxis, AdditionalAxes.GetEnumerableHashCode(), TransformDescriptor);
        }
    }

    /// <summary>
    /// Result of the transformation for each axis
    /// </summary>
    public sealed class TransformAxisResult : ICloneable<TransformAxisResult>, IEquatable<TransformAxisResult>
    {
        /// <summary>
        /// Information about the transformation of the axes.
        /// </summary>
        public required IReadOnlyList<AxisTransformResult> Data { get; init; }

        /// <inheritdoc />
        public TransformAxisResult Clone()
        {
            // Data is required, so every initializer must set it. ToArray gives the clone its own
            // array of cloned entries.
            return new TransformAxisResult
            {
                Data = this.Data.CloneEnumerable().ToArray(),
            };
        }

        /// <inheritdoc />
        public override bool Equals(object obj)
        {
            return this.Equals(obj as TransformAxisResult);
        }

        /// <inheritdoc />
        public bool Equals(TransformAxisResult other)
        {
            if (ReferenceEquals(this, other))
                return true;

            // Entries are compared with SequenceEquivalentSafe, and GetHashCode below hashes them
            // with GetEnumerableHashCode. The two must stay consistent.
            return other != null && this.Data.SequenceEquivalentSafe(other.Data);
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            return HashCode.Combine(this.Data.GetEnumerableHashCode());
        }
    }
}
