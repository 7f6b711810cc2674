// Controller input that sets the winding (voltage) of the motor (missing from the first commit; 181's DimSpecsController passes it to the update-article dialog).
using System;
using System.Collections.Generic;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainServices.Commons.UpdateArticle;
using Shared.Motor.DomainModel.Enums;
using Siemens.Sizer.ConfigurationEngineInterface;

namespace Shared.Motor.DomainServices.UpdateArticles.ConfigInputBuilder;

/// <summary>
/// Controller input that sets the winding (voltage) of the motor. Equality and hash use only Value.
/// </summary>
public class ConfigInput4MotorWinding : EqualityComparerBase<ConfigInput4MotorWinding>, IConfigInputFromController, ICloneable<IConfigInputFromController>
{
    private IMotorConfigContextMapper Mapper { get; }

    public WindingsSelection? Value { get; }

    public ConfigInput4MotorWinding(IMotorConfigContextMapper mapper, WindingsSelection? winding)
    {
        Mapper = mapper;
        Value = winding;
    }

    /// <summary>
    /// A null context is ignored.
    /// </summary>
    public void UpdateContextWithUserInput(Dictionary<string, object>? context)
    {
        if (context == null)
        {
            return;
        }

        // The winding names carry their voltage (Winding_400_d is 400 V in delta); unknown gives null.
        string[] parts = Value?.ToString().Split('_') ?? [];
        context[ConfigContextList.WindingVoltage] = parts.Length > 1 && long.TryParse(parts[1], out long voltage) ? voltage : null;
    }

    public IConfigInputFromController Clone() => new ConfigInput4MotorWinding(Mapper, Value);

    public override bool Equals(object? obj) => obj is ConfigInput4MotorWinding other && Equals(other.Value, Value);

    public override int GetHashCode() => HashCode.Combine(Value);
}
