/*
 * Base for converter validation results. Subclasses must report an overall ValidationResult and
 * supply their own Clone, Equals and GetHashCode.
 */
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;

namespace Shared.Converter.ApplicationServices.Common;

public abstract class ConverterValidationResult<TInput> : EqualityComparerBase<TInput>, ICloneable<TInput>, IConverterValidationResult
{
    public abstract ValidationResult OverallValidationResult { get; }

    public abstract TInput Clone();
    public abstract override bool Equals(object obj);
    public abstract override int GetHashCode();
}
