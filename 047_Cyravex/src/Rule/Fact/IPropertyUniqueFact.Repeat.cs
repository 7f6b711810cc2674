namespace Cyravex.Rule.Fact
{
    /// <summary>
    /// An object has a unique property
    /// </summary>
    /// <typeparam name="TObject">Object type</typeparam>
    public interface IPropertyUniqueFact<TObject> : IObjectFact<TObject>
    {
        /// <summary>
        /// Names the property by string, so a typo is not caught at compile time.
        /// </summary>
        string PropertyName { get; }
        object NewValue { get; }
    }
}
