/*
 * Supplies a configuration input for update articles only for the Cu config type, by delegating to
 * the injected builder; every other ConfigType yields null.
 */
using Shared.Common.DomainModel.Commons.UpdateArticle;
using Shared.Common.DomainServices.Commons.UpdateArticle;

namespace Shared.CE.DomainServices.UpdateArticles;

public class CreateUpdateableArticleInputForControlUnit : ICreateUpdateableArticleInput
{
    public IConfigInputBuilder Builder { get; }

    public CreateUpdateableArticleInputForControlUnit(IConfigInputBuilder builder)
    {
        Builder = builder;
    }

    public ConfigInput? GetConfigInput(ConfigType type)
    {
        return type switch
        {
            ConfigType.Cu => Builder.CreateConfigInput(),
            _ => null
        };
    }
}
