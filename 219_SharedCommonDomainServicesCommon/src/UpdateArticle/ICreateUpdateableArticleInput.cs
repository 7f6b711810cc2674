/*
 * Returns the ConfigInput for the given kind of article.
 */
using Shared.Common.DomainModel.Commons.UpdateArticle;

namespace Shared.Common.DomainServices.Commons.UpdateArticle;

public interface ICreateUpdateableArticleInput
{
    ConfigInput GetConfigInput(ConfigType type);
}
