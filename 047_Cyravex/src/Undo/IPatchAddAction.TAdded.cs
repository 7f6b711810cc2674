namespace Cyravex.Undo
{
    /// <summary>
    /// Describes an Add operation handled by a patch.
    /// </summary>
    /// <typeparam name="TPatchValue"></typeparam>
    /// <typeparam name="TLocation"></typeparam>
    /// <typeparam name="TActionValue"></typeparam>
    /// <typeparam name="TAdded"></typeparam>
    public interface IPatchAddAction<TPatchValue, in TLocation, in TActionValue, TAdded>
    {
        /// <summary>
        /// Adds the <paramref name="value"/> to the data denoted by its target <paramref name="location"/>
        /// </summary>
        /// <param name="patch"></param>
        /// <param name="location"></param>
        /// <param name="value">The value the target element should contain</param>
        /// <param name="added">The added value due to internal manipulations.</param>
        /// <returns></returns>
        TPatchValue Execute(AbstractPatch<TPatchValue> patch, TLocation location, TActionValue value, out TAdded added);
    }
}
