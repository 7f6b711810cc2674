namespace Cyravex.Undo
{
    /// <summary>
    /// Describes a remove operation handled by a patch.
    /// </summary>
    /// <typeparam name="TPatchValue"></typeparam>
    /// <typeparam name="TLocation"></typeparam>
    /// <typeparam name="TActionValue"></typeparam>
    public interface IPatchRemoveAction<TPatchValue, in TLocation, in TActionValue>
    {
        /// <summary>
        /// Removes the <paramref name="value"/> from the data denoted by its target <paramref name="location"/>
        /// </summary>
        /// <param name="patch"></param>
        /// <param name="location"></param>
        /// <param name="value">The value the target element should contain</param>
        TPatchValue Execute(AbstractPatch<TPatchValue> patch, TLocation location, TActionValue value);
    }
}
