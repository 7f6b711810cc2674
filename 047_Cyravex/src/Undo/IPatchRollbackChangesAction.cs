namespace Cyravex.Undo
{
    /// <summary>
    /// Describes a rollback changes operation handled by a patch.
    /// </summary>
    /// <typeparam name="TPatchValue"></typeparam>
    /// <typeparam name="TChanges"></typeparam>
    /// <typeparam name="TActionValue"></typeparam>
    public interface IPatchRollbackChangesAction<TPatchValue, in TChanges, in TActionValue>
    {
        /// <summary>
        /// Reverts the <paramref name="changes"/> specified by the <paramref name="value"/>.
        /// </summary>
        /// <param name="patch"></param>
        /// <param name="changes"></param>
        /// <param name="value">The value the target element should contain</param>
        TPatchValue Execute(AbstractPatch<TPatchValue> patch, TChanges changes, TActionValue value);
    }
}
