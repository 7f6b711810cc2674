// Controller input that tells the motor configuration whether the motor runs in a drive train (missing from the first commit; used by 141, 181, 184).
using System;
using System.Collections.Generic;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainServices.Commons.UpdateArticle;
using Siemens.Sizer.ConfigurationEngineInterface;

namespace Shared.Motor.DomainServices.UpdateArticles.ConfigInputBuilder;

/// <summary>
/// Writes the drive-train flag into the configuration context. Equality and hash use only Value.
/// </summary>
public class ConfigInput4DriveTrainFlag : EqualityComparerBase<ConfigInput4DriveTrainFlag>, IConfigInputFromController, ICloneable<IConfigInputFromController>
{
    public bool Value { get; }

    public ConfigInput4DriveTrainFlag(bool value)
    {
        Value = value;
    }

    /// <summary>
    /// A null context is ignored; otherwise the flag is written under the drive-train key.
    /// </summary>
    public void UpdateContextWithUserInput(Dictionary<string, object>? context)
    {
        if (context == null)
        {
            return;
        }

        context[ConfigContextList.IsDriveTrain] = Value;
    }

    public IConfigInputFromController Clone() => new ConfigInput4DriveTrainFlag(Value);

    public override bool Equals(object? obj) => obj is ConfigInput4DriveTrainFlag other && other.Value == Value;

    public override int GetHashCode() => HashCode.Combine(Value);
}
