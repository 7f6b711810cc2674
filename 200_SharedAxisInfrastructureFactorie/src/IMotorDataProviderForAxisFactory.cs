/*
 * Contract for creating an axis's motor data provider. It also builds an updateable-article input
 * from the axis id combined with the user's controller configuration inputs.
 */
using System.Collections.Generic;
using Shared.Axis.DomainServices.Interfaces;
using Shared.Common.DomainServices.Commons.UpdateArticle;

namespace Shared.Axis.Infrastructure.Factories
{
    public interface IMotorDataProviderForAxisFactory
    {
        IMotorDataProviderForAxis Create(string axisId);

        ICreateUpdateableArticleInput GetConfigInputBuilder(
            string axisId,
            IEnumerable<IConfigInputFromController> userInput);
    }
}
