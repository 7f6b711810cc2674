/*
 * Wraps a motor builder and a gearbox builder as the article input for a drive train.
 * GetConfigInput builds a ConfigInput from the builder that matches the requested type, so each
 * call yields a new result.
 */
using System;
using Shared.Common.DomainModel.Commons.GuardClauses;
using Shared.Common.DomainModel.Commons.UpdateArticle;
using Shared.Common.DomainServices.Commons.UpdateArticle;

namespace Shared.Motor.DomainServices.UpdateArticles;

public class CreateUpdateableArticleInputForDriveTrain : ICreateUpdateableArticleInput
{
    private IConfigInputBuilder MotorConfig { get; }
    private IConfigInputBuilder GearboxConfig { get; }

    public CreateUpdateableArticleInputForDriveTrain(IConfigInputBuilder motorConfig, IConfigInputBuilder gearboxConfig)
    {
        Precondition.IsNotNull(motorConfig, nameof(motorConfig));
        Precondition.IsNotNull(gearboxConfig, nameof(gearboxConfig));

        MotorConfig = motorConfig;
        GearboxConfig = gearboxConfig;
    }

    public ConfigInput? GetConfigInput(ConfigType type)
    {
        // Converter yields null because a drive train carries no converter. A ConfigType value
        // outside the three named ones throws ArgumentOutOfRangeException.
        return type switch
        {
            ConfigType.Motor => MotorConfig.CreateConfigInput(),
            ConfigType.Gearbox => GearboxConfig.CreateConfigInput(),
            ConfigType.Converter => null,
            _ => throw new ArgumentOutOfRangeException(nameof(type), type, null)
        };
    }
}
