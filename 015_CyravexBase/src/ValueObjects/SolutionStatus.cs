namespace Cyravex.Base.ValueObjects
{
    /// <summary>
    /// Enum, das den Lösungsstatus enthält.
    /// </summary>
    public enum SolutionStatus
    {
        /// <summary>
        /// Negative marks unknown; Locked starts at 90 to stay apart from the active states.
        /// </summary>
        Unknown = -1,
        Activ,
        ActivNeedMlfbReplace,
        ErrorWhileLoading,
        Shared,
        CollaborativeWorking,
        PluginWarning,

        Locked = 90,
        LockedButCollaborative
    }
}
