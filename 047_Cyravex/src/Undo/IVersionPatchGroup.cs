namespace Cyravex.Undo
{
    /// <summary>
    /// Defines a general interface for a statepatchgroup, which is a type of an action to be applied to a version represented by a version object.
    /// </summary>
    public interface IVersionPatchGroup<TVersion> : IPatchGroup
    {
        /// <summary>
        /// Calls the patch actions of this group.
        /// </summary>
        new void CallPatchActions();


        /// <summary>
        /// Calls the inverse patch actions of this group.
        /// </summary>
        new void CallPatchInverseActions();


        /// <summary>
        /// Gets or sets the version that holds the value.
        /// </summary>
        TVersion Version { get; set; }
    }
}
