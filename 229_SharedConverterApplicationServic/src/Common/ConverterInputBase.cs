/*
 * Base for converter inputs that forces each subclass to implement its own Clone, Equals and
 * GetHashCode.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;

namespace Shared.Converter.ApplicationServices.Common;

public abstract class ConverterInputBase<TInput> : EqualityComparerBase<TInput>, ICloneable<TInput>
{
    public abstract TInput Clone();
    public abstract override bool Equals(object obj);
    public abstract override int GetHashCode();
}
