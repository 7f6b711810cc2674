namespace Cyravex.Collections.Generic
{
    /// <summary>
    /// An ordered collection of scalar values (see <see cref="ScalarTypeList{T}"/>).
    /// </summary>
    public interface IScalarTypeList<T> : IScalarTypeCollection<T>, IList<T>
    {
    }
}
