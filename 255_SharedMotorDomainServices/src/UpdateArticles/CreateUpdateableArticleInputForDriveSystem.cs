/*
 * Wraps a motor builder, a converter builder and an inverter mounting as the article input for a
 * drive system. GetConfigInput picks the builder by config type and builds a fresh ConfigInput on
 * each call. Gearbox gives null, since a drive system has no gearbox input. Any other enum value
 * throws. The mounting flags are read straight from the stored InverterMounting value.
 */
using System;
using Shared.Common.DomainModel.Commons.GuardClauses;
using Shared.Common.DomainModel.Commons.UpdateArticle;
using Shared.Common.DomainServices.Commons.UpdateArticle;
using Shared.Motor.DomainModel.Enums;

namespace Shared.Motor.DomainServices.UpdateArticles;

public class CreateUpdateableArticleInputForDriveSystem : ICreateUpdateableArticleInput
{
    private IConfigInputBuilder Motor { get;  }
    private IConfigInputBuilder Converter { get; }
    private InverterMounting Mounting { get; }

    /// <summary>
    /// Both builders must be non-null, but the mounting value is not checked, so a value that is
    /// neither wall nor motor mounted leaves both flags false.
    /// </summary>
    public CreateUpdateableArticleInputForDriveSystem(IConfigInputBuilder motor, IConfigInputBuilder converter,InverterMounting mounting)
    {
        Precondition.IsNotNull(motor, nameof(motor));
        Precondition.IsNotNull(converter, nameof(converter));

        Motor = motor;
        Converter = converter;
        Mounting = mounting;
    }

    public ConfigInput? GetConfigInput(ConfigType type)
    {
        return type switch
        {
            ConfigType.Motor => Motor.CreateConfigInput(),
            ConfigType.Converter => Converter.CreateConfigInput(),
            ConfigType.Gearbox => null,
            _ => throw new ArgumentOutOfRangeException(nameof(type), type, null)
        };
    }

    public bool IsDriveSystem => true;
    public bool IsWallMounted => Mounting==InverterMounting.WallMounted;

    public bool IsMotorMounted => Mounting == InverterMounting.MotorMounted;
}
