namespace Cyravex.Business.Model
{
    /// <summary>
    /// Marks the business objects of a solution (articles, products, product types) that the user
    /// selects and configures. They are graph elements: callers read Id, Name and their properties.
    /// </summary>
    public interface IBusinessObject : Cyravex.Graph.IGraphElement
    {
    }
}
