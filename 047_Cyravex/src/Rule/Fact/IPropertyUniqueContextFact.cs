namespace Cyravex.Rule.Fact
{
    /// <summary>
    /// A context and object have a unique property
    /// </summary>
    /// <typeparam name="TContext">Context type</typeparam>
    /// <typeparam name="TObject">Object type</typeparam>
    public interface IPropertyUniqueContextFact<TContext, TObject> : IUniqueContextFact<TContext>,
                                                                      IPropertyUniqueFact<TObject>
    {
    }
}
