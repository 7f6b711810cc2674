namespace Cyravex.Undo
{
    /// <summary>
    /// Describes a replace operation handled by a patch.
    /// </summary>
    /// <typeparam name="TPatchValue"></typeparam>
    /// <typeparam name="TLocation"></typeparam>
    /// <typeparam name="TActionValue"></typeparam>
    public interface IPatchReplaceAction<TPatchValue, in TLocation, in TActionValue>
    {
        /// <summary>
        /// Replaces the <paramref name="oldValue"/> with its <paramref name="newValue"/> in the data denoted by its target <paramref name="location"/>
        /// </summary>
        /// <param name="patch"></param>
        /// <param name="location"></param>
        /// <param name="oldValue">The old value the target element contains</param>
        /// <param name="newValue">The new value the target element should contain</param>
        TPatchValue Execute(AbstractPatch<TPatchValue> patch, TLocation location, TActionValue oldValue, TActionValue newValue);
    }
}
