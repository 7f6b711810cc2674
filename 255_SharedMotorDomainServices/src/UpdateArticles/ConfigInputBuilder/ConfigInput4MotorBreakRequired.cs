// Controller input that sets whether the motor needs a brake (missing from the first commit; 181's DimSpecsController passes it to the update-article dialog).
using System;
using System.Collections.Generic;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainServices.Commons.UpdateArticle;
using Shared.Motor.DomainModel.Enums;
using Siemens.Sizer.ConfigurationEngineInterface;

namespace Shared.Motor.DomainServices.UpdateArticles.ConfigInputBuilder;

/// <summary>
/// Controller input that sets whether the motor needs a brake. Equality and hash use only Value.
/// </summary>
public class ConfigInput4MotorBreakRequired : EqualityComparerBase<ConfigInput4MotorBreakRequired>, IConfigInputFromController, ICloneable<IConfigInputFromController>
{
    public BrakeRequired Value { get; }

    public ConfigInput4MotorBreakRequired(BrakeRequired brakeRequired)
    {
        Value = brakeRequired;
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

        context[ConfigContextList.MotorBrakeRequired] = Value != BrakeRequired.No;
    }

    public IConfigInputFromController Clone() => new ConfigInput4MotorBreakRequired(Value);

    public override bool Equals(object? obj) => obj is ConfigInput4MotorBreakRequired other && Equals(other.Value, Value);

    public override int GetHashCode() => HashCode.Combine(Value);
}
