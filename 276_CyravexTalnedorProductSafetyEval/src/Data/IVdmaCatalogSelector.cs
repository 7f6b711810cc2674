/*
 * Contract for handling a catalog selection: it receives the chosen use cases, the target group
 * and a catalog folder to show them with.
 */
using System.Collections.Generic;
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Data;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Data;

internal interface IVdmaCatalogSelector
{
    void Select(
        IReadOnlyCollection<UseCase> useCases,
        IReadOnlyGroup target,
        CatalogFolder folder);
}
