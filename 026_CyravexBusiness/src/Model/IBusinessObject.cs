namespace Cyravex.Business.Model
{
    /// <summary>
    /// Marks the business objects of a solution (articles, products, product types) that the user
    /// selects and configures.
    /// </summary>
    public interface IBusinessObject
    {
    }
}
