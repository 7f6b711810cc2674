namespace Cyravex.Undo
{
    /// <summary>
    /// Describes the kind of change a patch operation applied to an element.
    /// </summary>
    public enum ActionType
    {
        /// <summary>
        /// Tells whether a patch added, changed or removed an element.
        /// </summary>
        Add,
        Change,
        Remove
    }
}
