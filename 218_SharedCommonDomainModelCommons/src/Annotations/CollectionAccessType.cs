using System;

namespace Shared.Common.DomainModel.Commons.Annotations
{
    /// <summary>
    /// Specify how method modifies the collection.
    /// </summary>
    [Flags]
    public enum CollectionAccessType
    {
        /// <summary>
        /// Means that nothing is being done with a collection.
        /// </summary>
        None = 0,

        /// <summary>
        /// Means that collection content is being enumerated.
        /// </summary>
        Read = 1,

        /// <summary>
        /// Means that collection content is being modified, but the collection itself can not be modified.
        /// For example, for the List&amp;lt;string&amp;gt; instance this allows method to call myListInstance[0] = "new_value" and does not allow myListInstance.Add(), myListInstance.Clear().
        /// </summary>
        ModifyExistingContent = 2,

        /// <summary>
        /// Means that collection instance itself along with the collection content can be modified.
        /// For example, for the List&amp;lt;string&amp;gt; instance this allows method to call myListInstance[0] = "new_value". myListInstance.Add(), myListInstance.Clear().
        /// </summary>
        UpdatedContent = ModifyExistingContent | 4
    }
}
