using System.Collections.Generic;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainServices.Commons.UpdateArticle;

namespace Shared.Motor.DomainServices.UpdateArticles.ConfigInputBuilder;

/// <summary>
/// The controller input of a configuration that the user gave nothing for (repair, current configuration):
/// the context keeps what the builder collected from the project. All instances are equal.
/// </summary>
public class ConfigInput4NoInput : EqualityComparerBase<ConfigInput4NoInput>, IConfigInputFromController, ICloneable<IConfigInputFromController>
{
    /// <summary>
    /// Adds no user value, so the configuration runs on the project's values alone.
    /// </summary>
    public void UpdateContextWithUserInput(Dictionary<string, object> context)
    {
    }

    public IConfigInputFromController Clone() => new ConfigInput4NoInput();

    public override bool Equals(object obj) => obj is ConfigInput4NoInput;

    public override int GetHashCode() => 0;
}
