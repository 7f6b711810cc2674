namespace Cyravex.Base.Prism.SelectionTool.Structures
{
    /// <summary>
    /// Interface for storing and retrieving the expanded state of persistent entries.
    /// </summary>
    public interface IExpanderSyncPersistentStorage
    {
        /// <summary>
        /// Gets the expanded state for the specified ID and context.
        /// </summary>
        /// <param name="businessId">The ID of the entry.</param>
        /// <param name="context">The context of the entry.</param>
        /// <param name="fallback">If <see langword="true"/> use the default value if it is not found in the context.
        /// If <see langword="false"/> no default value is used.</param>
        /// <returns>True if the entry is expanded, false otherwise.</returns>
        bool GetExpanderState(string businessId, ExpanderContext context, bool fallback = true);

        /// <summary>
        /// Sets the expanded state for the specified ID and context.
        /// </summary>
        /// <param name="businessId">The ID of the entry.</param>
        /// <param name="isExpanded">The expanded state to set.</param>
        /// <param name="context">The context of the entry.</param>
        void SetExpanderState(string businessId, bool isExpanded, ExpanderContext context);
    }
}
