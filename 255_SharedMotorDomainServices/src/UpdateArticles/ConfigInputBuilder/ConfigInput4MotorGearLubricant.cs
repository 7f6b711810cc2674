// Controller input that sets the gear lubricant of a geared motor (missing from the first commit; 181's DimSpecsController passes it to the update-article dialog).
using System;
using System.Collections.Generic;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainServices.Commons.UpdateArticle;
using Shared.Motor.DomainModel.Enums;
using Siemens.Sizer.ConfigurationEngineInterface;

namespace Shared.Motor.DomainServices.UpdateArticles.ConfigInputBuilder;

/// <summary>
/// Controller input that sets the gear lubricant of a geared motor. Equality and hash use only Value.
/// </summary>
public class ConfigInput4MotorGearLubricant : EqualityComparerBase<ConfigInput4MotorGearLubricant>, IConfigInputFromController, ICloneable<IConfigInputFromController>
{
    public GearLubricant Value { get; }

    public ConfigInput4MotorGearLubricant(GearLubricant gearLubricant)
    {
        Value = gearLubricant;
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

        context[ConfigContextList.GearLubricant] = (int)Value;
    }

    public IConfigInputFromController Clone() => new ConfigInput4MotorGearLubricant(Value);

    public override bool Equals(object? obj) => obj is ConfigInput4MotorGearLubricant other && Equals(other.Value, Value);

    public override int GetHashCode() => HashCode.Combine(Value);
}
