namespace Cyravex.Rule.Fact
{
    /// <summary>
    /// Marks a class as a fact that rules resolve and insert through the fact locator.
    /// </summary>
    public interface IFact
    {
    }
}
