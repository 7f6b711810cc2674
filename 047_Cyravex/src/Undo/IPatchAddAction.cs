namespace Cyravex.Undo
{
    /// <summary>
    /// Describes an Add operation handled by a patch.
    /// </summary>
    /// <typeparam name="TPatchValue"></typeparam>
    /// <typeparam name="TLocation"></typeparam>
    /// <typeparam name="TActionValue"></typeparam>
    public interface IPatchAddAction<TPatchValue, in TLocation, in TActionValue>
    {
        /// <summary>
        /// Adds the <paramref name="value"/> to the data denoted by its target <paramref name="location"/>
        /// </summary>
        /// <param name="patch"></param>
        /// <param name="location"></param>
        /// <param name="value">The value the target element should contain</param>
        TPatchValue Execute(AbstractPatch<TPatchValue> patch, TLocation location, TActionValue value);
    }
}
