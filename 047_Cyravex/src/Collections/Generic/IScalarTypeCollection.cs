using System;
using System.Collections.Generic;

namespace Cyravex.Collections.Generic
{
    /// <summary>
    /// Collection that lets handlers decide per item whether its type is accepted as scalar.
    /// </summary>
    public interface IScalarTypeCollection<T> : ICollection<T>
    {
        /// <summary>
        /// Gets or sets the Predicate-Method to check the scalar types.
        /// </summary>
        event Func<T, bool> CheckScalarType;
    }
}
