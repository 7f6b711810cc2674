/*
 * Contract for the data-access side of user selections: checking whether a business object exists,
 * fetching the selected one, building a technical-compare area, and saving serialized selections
 * together with article pairs and kept mlfbs.
 */
using Cyravex.Base.AppComponents;
using Cyravex.Business.Model;

namespace Cyravex.Talnedor.Base.UserSelection.Engine.Core;

/// <summary>
///     Component that communicates with the data base.
/// </summary>
public interface IUserSelectionService
{
    bool Exists(IBusinessObject identifiable);
    IBusinessObject? GetSelectedBusinessObject();
    ITechnicalCompareArea GetTechnicalCompareArea(bool shouldArticleCompare, IEnumerable<object> additionalInfos,
        Action<string> itemSelectedAction);

    void Save(IBusinessObject identifiable, IEnumerable<Tuple<string, int>> mlfbs, IEnumerable<string> mlfbsToKeep,
        string selections, string propertyKey);

    /// <summary>
    /// Takes the same arguments as the other Save overload, plus a sequence of extra actions.
    /// </summary>
    void Save(IBusinessObject identifiable, IEnumerable<Tuple<string, int>> mlfbs, IEnumerable<string> mlfbsToKeep,
        string selections, string propertyKey, IEnumerable<Action> actions);
}
