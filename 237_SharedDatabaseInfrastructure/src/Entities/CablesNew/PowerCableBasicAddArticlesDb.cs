/*
 * Join entity for the many-to-many link between basic power cables and additional articles. Each
 * navigation is paired with its order-number property.
 */
namespace Shared.Database.Infrastructure.Entities.CablesNew;

public class PowerCableBasicAddArticlesDb
{
    public string PowerCableBasicOrderNumber { get; set; } = null!;
    public PowerCableBasicDb PowerCableBasic { get; set; } = null!;

    public string AddArticleOrderNumber { get; set; } = null!;
    public AddArticleDb AddArticle { get; set; } = null!;
}
