// Controller input that sets the rated frequency of the motor (missing from the first commit; 181's DimSpecsController passes it to the update-article dialog).
using System;
using System.Collections.Generic;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainServices.Commons.UpdateArticle;
using Siemens.Sizer.ConfigurationEngineInterface;

namespace Shared.Motor.DomainServices.UpdateArticles.ConfigInputBuilder;

/// <summary>
/// Controller input that sets the rated frequency of the motor. Equality and hash use only Value.
/// </summary>
public class ConfigInput4MotorFrequency : EqualityComparerBase<ConfigInput4MotorFrequency>, IConfigInputFromController, ICloneable<IConfigInputFromController>
{
    private IMotorConfigContextMapper Mapper { get; }

    public int? Value { get; }

    public ConfigInput4MotorFrequency(IMotorConfigContextMapper mapper, int? motorFrequency)
    {
        Mapper = mapper;
        Value = motorFrequency;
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

        context[ConfigContextList.MotorFrequency] = Value;
    }

    public IConfigInputFromController Clone() => new ConfigInput4MotorFrequency(Mapper, Value);

    public override bool Equals(object? obj) => obj is ConfigInput4MotorFrequency other && Equals(other.Value, Value);

    public override int GetHashCode() => HashCode.Combine(Value);
}
