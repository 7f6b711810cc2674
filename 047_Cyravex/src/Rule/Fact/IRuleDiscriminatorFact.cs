namespace Cyravex.Rule.Fact
{
    /// <summary>
    /// Defines a fact that is sent by a rule of type <see cref="T" /> and carries a discriminator.
    /// </summary>
    /// <typeparam name="T">The generic type of an sender of this fact.</typeparam>
    public interface IRuleDiscriminatorFact<T, out TDiscriminator> : IFact
        where T : IRule
    {
        /// <summary>
        /// The rule discriminator which is sender of the fact.
        /// </summary>
        TDiscriminator Discriminator { get; }
    }
}
