/*
 * Supplies a converter ConfigInput on request from the update-article logic. Only
 * ConfigType.Converter gets an input from the builder; every other type gets null, which callers
 * must handle.
 */
namespace Shared.Converter.DomainServices.Common.UpdateArticles;

using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.UpdateArticle;
using Shared.Common.DomainServices.Commons.UpdateArticle;

public class CreateUpdateableArticleInputForConverter : ICreateUpdateableArticleInput
{
    public IConfigInputBuilder Builder { get; }

    public CreateUpdateableArticleInputForConverter(IConfigInputBuilder builder)
    {
        Builder = builder;
    }

    public ConfigInput GetConfigInput(ConfigType type)
    {
        if (type == ConfigType.Converter)
        {
            return Builder.CreateConfigInput();
        }

        return null;
    }
}
