using System;
using System.Collections.Generic;

namespace Cyravex.Collections.Generic
{
    /// <summary>
    /// Collection whose add, clear and remove can be vetoed by handlers returning a bool before the
    /// change happens.
    /// </summary>
    public interface IInterceptableCollection<T> : ICollection<T>
    {
        /// <summary> 
        /// Gets or sets the Predicate-Method to preview the add operation (CollectionChanged).
        /// </summary> 
        event Func<T, bool> PreviewAdd;
        /// <summary>  
        /// Gets or sets the Predicate-Method to preview the clear operation (CollectionChanged). 
        /// </summary> 
        event Func<bool> PreviewClear;
        /// <summary> 
        /// Gets or sets the Predicate-Method to preview the remove operation (CollectionChanged). 
        /// </summary> 
        event Func<T, bool> PreviewRemove;
    }
}
