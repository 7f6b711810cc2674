/*
 * Opens a safety values dialog in one of two ways. One is for an article's group, with an optional
 * use case, standard and edit flag, and returns a bool. The other is for a two-channel group with
 * a given standard.
 */
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Data;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.SafetyValues.Services;

public interface ISafetyValuesDialogService
{
    bool ShowSafetyValuesDialog(IReadOnlyArticle article, Group group, UseCase? useCase = null,
        SafetyStandard standard = default, bool editSafetyValues = false);
    void ShowSafetyValuesDialog(TwoChannelGroup tcGroup, SafetyStandard safetyStandard);
}
