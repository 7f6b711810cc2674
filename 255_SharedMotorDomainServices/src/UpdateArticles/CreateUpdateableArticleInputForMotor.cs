/*
 * Serves a motor article from a single builder. Only a request for ConfigType.Motor builds a
 * ConfigInput, and every other type returns null. The drive-system and mounting flags are always
 * false.
 */
using Shared.Common.DomainModel.Commons.UpdateArticle;
using Shared.Common.DomainServices.Commons.UpdateArticle;

namespace Shared.Motor.DomainServices.UpdateArticles;

public class CreateUpdateableArticleInputForMotor : ICreateUpdateableArticleInput
{
    private IConfigInputBuilder Builder { get; }

    public CreateUpdateableArticleInputForMotor(IConfigInputBuilder builder)
    {
        Builder = builder;
    }

    public ConfigInput? GetConfigInput(ConfigType type)
    {
        if (type == ConfigType.Motor)
        {
            return Builder.CreateConfigInput();
        }

        return null;
    }

    public bool IsDriveSystem => false;

    public bool IsWallMounted => false;

    public bool IsMotorMounted => false;
}
