namespace Cyravex.Undo
{
    /// <summary>
    /// Defines a general interface for a statepatchgroup, which is a type of an action to be applied to a state represented by a state object.
    /// </summary>
    public interface IStatePatchGroup<TState> : IPatchGroup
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
        /// Gets or sets the state that holds the value.
        /// </summary>
        TState State { get; set; }
    }
}
