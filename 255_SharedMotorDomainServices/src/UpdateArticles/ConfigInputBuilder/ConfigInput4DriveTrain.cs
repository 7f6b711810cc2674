// Controller input of the gearbox of a drive train: the base type order number of the motor it is joined to (missing from the first commit; 181's DimSpecsController passes it to the update-article dialog).
using System;
using System.Collections.Generic;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainServices.Commons.UpdateArticle;
using Siemens.Sizer.ConfigurationEngineInterface;

namespace Shared.Motor.DomainServices.UpdateArticles.ConfigInputBuilder;

/// <summary>
/// Controller input of the gearbox of a drive train: the base type order number of the motor it is joined to. Equality and hash use only Value.
/// </summary>
public class ConfigInput4DriveTrain : EqualityComparerBase<ConfigInput4DriveTrain>, IConfigInputFromController, ICloneable<IConfigInputFromController>
{
    public string Value { get; }

    public ConfigInput4DriveTrain(string motorBaseTypeOrderNumber)
    {
        Value = motorBaseTypeOrderNumber;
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

        context[ConfigContextList.MotorBaseTypeOrderNumber] = Value;
    }

    public IConfigInputFromController Clone() => new ConfigInput4DriveTrain(Value);

    public override bool Equals(object? obj) => obj is ConfigInput4DriveTrain other && Equals(other.Value, Value);

    public override int GetHashCode() => HashCode.Combine(Value);
}
