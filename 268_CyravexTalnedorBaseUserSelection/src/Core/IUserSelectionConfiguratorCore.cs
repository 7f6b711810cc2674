using Cyravex.Base.AppComponents;
using Cyravex.Base.Locale;
using Cyravex.Base.Text;
using Cyravex.Base.Windows.Prism;
using Cyravex.Base.Windows.Prism.ViewModels;
using BasePopupViewModel = Cyravex.Windows.Prism.Popup.BasePopupViewModel;
using PopupCloseStates = Cyravex.Windows.Prism.Popup.PopupCloseStates;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;

namespace Cyravex.Talnedor.Base.UserSelection.Engine.Core;

/// <summary>
/// Central hub that view models use for the model, edit area, popups, prices and list changes.
/// </summary>
public interface IUserSelectionConfiguratorCore
{
    /// <summary>
    /// When false, price requests are expected to yield nothing.
    /// </summary>
    bool CanGetPrices { get; }
    ILocaleAppComponent LocaleAppComponent { get; }

    IGraph Model { get; }

    IModelInitializer ModelInitializer { get; }

    ITextAppComponent TextAppComponent { get; }

    IUserSelectionService UserSelectionService { get; }

    /// <summary>
    ///     Adds a new ListElement in the given List. The CreatedHandler of the list is called.
    /// </summary>
    /// <param name="list">the list that should hold the new elemnet</param>
    UserSelectionConfiguratorListElement AddNewListElement(UserSelectionConfiguratorList list);

    void CloseEditArea();

    /// <summary>
    /// Pairs with OpenTransaction; each open should be followed by exactly one close.
    /// </summary>
    void CloseTransaction();

    /// <summary>
    ///     Creates a new ListElementViewModel with AddNewListElement as Creator (instead a node viewmodel with ClickCreator).
    ///     CreatedHandler of the list is called.
    /// </summary>
    ListElementViewModel CreateNewListElementViewModel(UserSelectionConfiguratorListElement listElementModel);

    /// <summary>
    /// Enumerates the elements currently held by the list.
    /// </summary>
    IEnumerable<UserSelectionConfiguratorListElement> GetChildren(UserSelectionConfiguratorList list);

    /// <summary>
    /// Looks up a child of the composition by its option name.
    /// </summary>
    UserSelectionConfiguratorBusinessObject GetCompositionChild(UserSelectionConfiguratorComposition composition,
        string name);

    Device? GetCurrentDevice();

    UserSelectionConfiguratorComposition GetPage(string name);
    UserSelectionConfiguratorList GetParentList(UserSelectionConfiguratorListElement listElement);
    /// <summary>
    /// Null when no price has been received for this article number.
    /// </summary>
    CommercialData? GetPrice(string articleNumber);
    void OpenPopup(BasePopupViewModel popup, Action<BasePopupViewModel, PopupCloseStates> onPopupClosed);

    void OpenTransaction();

    /// <summary>
    ///     Removes the element from the list and closes the edit area if its shown. The RemovedHandle is called then.
    /// </summary>
    /// <param name="element">the element that should be removed</param>
    void RemoveListElement(UserSelectionConfiguratorListElement element);

    /// <summary>
    /// Results arrive asynchronously and are announced through PricesUpdated, so read prices after
    /// that event.
    /// </summary>
    void RequestPrices(IEnumerable<string> articleNumbers);

    /// <summary>
    /// The callback receives the article number the user picks in the comparison.
    /// </summary>
    void RequestTechnicalCompare(IEnumerable<string> mlfbsToCompare, Action<string> articleSelectedAction);

    /// <summary>
    ///     Reset model.
    /// </summary>
    void Reset();

    void ShowEditArea(BaseEditAreaViewModel editAreaViewModel);

    void StartWaitingPopup(string titleId, string textId);

    void StopWaitingPopup();

    /// <summary>
    /// Keeps the list at the given count by adding or removing elements.
    /// </summary>
    void UpdateListCount(UserSelectionConfiguratorList list, int count);

    event Action AvailableProjectsChanged;

    event Action CurrentIdentifiableRemoved;

    event Action CurrentIdentifiableUpdated;

    event Action<BaseEditAreaViewModel> EditAreaChanged;

    event Action ModelChanged;

    /// <summary>
    /// Raised by OpenPopup so that the hosting view can show the popup and report how it was
    /// closed.
    /// </summary>
    event Action<BasePopupViewModel, Action<BasePopupViewModel, PopupCloseStates>> OpenPopupRequested;

    event Action PricesUpdated;

    event Action PricesVisibilityChanged;

    /// <summary>
    /// Carries the arguments of RequestTechnicalCompare on to the view that shows the comparison.
    /// </summary>
    event Action<IEnumerable<string>, Action<string>> TechnicalCompareRequested;
}
