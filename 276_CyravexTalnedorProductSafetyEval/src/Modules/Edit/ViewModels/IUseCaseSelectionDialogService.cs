using System.Collections.Generic;
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Data;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Modules.Edit.ViewModels;

public interface IUseCaseSelectionDialogService
{
    /// <summary>
    /// Returns null when no use case is chosen; function is optional and may be null.
    /// </summary>
    UseCase? GetUseCase(Group group, IVdmaCollection vdmaCollection, List<UseCase> useCases, Function? function,
        IReadOnlyArticle article);
}

/// <summary>
/// Places a group among its parent's children, at the first or the last position.
/// </summary>
public enum GroupLocation
{
    /// <summary>
    /// The group is the first group in its parents children list.
    /// </summary>
    Top,
    /// <summary>
    /// The group is the last group in its parents children list. 
    /// </summary>
    Bottom
}
