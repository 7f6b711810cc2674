/*
 * A cloneable hook that updates a mutable configuration context dictionary with user input.
 */
using System.Collections.Generic;
using Shared.Common.DomainModel;

namespace Shared.Common.DomainServices.Commons.UpdateArticle;

public interface IConfigInputFromController: ICloneable<IConfigInputFromController>
{
    void UpdateContextWithUserInput(Dictionary<string, object> context);
}
