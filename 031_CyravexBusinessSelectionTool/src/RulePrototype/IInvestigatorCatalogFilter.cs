namespace Cyravex.Business.SelectionTool.RulePrototype
{
    /// <summary>
    /// An investigator that turns rule results into catalog item messages (which catalog items to
    /// hide or disable).
    /// </summary>
    public interface IInvestigatorCatalogFilter : IInvestigatorBase<ICatalogItemMessage>
    {
    }
}
