// Geared motor article text, the IArticleDescription that 190's DependencyBuilder registers and 184 and the article data provider resolve.
namespace Desktop.Motor.UI.Backend.Helpers.interfaces
{
    public interface IGearedArticleDescription : IArticleDescription
    {
    }
}
