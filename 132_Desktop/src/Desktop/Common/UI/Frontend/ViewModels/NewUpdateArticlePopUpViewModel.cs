/*
 * Shows the result of an article update, run by a controller, in a small modal popup.
 * UpdateArticleModal initializes the view model, which subscribes to the controller's state and
 * result events before starting it. Each new result is broken down into changed primary articles,
 * net added and removed order numbers, and errors. If there is nothing worth showing, the popup is
 * closed or never opened. The caller gets the result only when OK was pressed.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.UI.Backend.Controller.UpdateArticles;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Microsoft.Practices.Prism.Commands;
using Shared.Common.ApplicationServices.General.SS_UpdateArticles;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.UpdateArticle;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Tools;

namespace Desktop.Common.UI.Frontend.ViewModels
{
  public class NewUpdateArticlePopUpViewModel : NewUpdateArticlePopUpViewModelBase
  {
    /// <summary>
    /// Returns null unless OK was pressed, which includes the case where the popup was skipped
    /// because nothing changed.
    /// </summary>
    public static UpdateArticlesResult UpdateArticleModal(INewUpdateArticleController controller,
      ISizerPluginPopUpService popupService, bool withoutCancelButton, bool repairConfig)
    {
      var vm = new NewUpdateArticlePopUpViewModel(controller, popupService);
      vm.Initialize();

      var definition = vm.GetPopupDefinition(withoutCancelButton, repairConfig);
      // AttemptedToClose can already be true if a result with nothing to show arrived during
      // Initialize; in that case no popup opens.
      if (!vm.AttemptedToClose && popupService != null)
        popupService.ShowModal(definition);
      
      // Runs once ShowModal returns and unsubscribes from the controller.
      vm.Deinitialize();

      if (!vm.OkExecuted)
        return null;
      
      return vm.Result;
    }

    public SearchServiceState State { get; set; }
    public UpdateArticlesResult Result { get; set; }
    public bool AttemptedToClose { get; set; }
    public bool CancelExecuted { get; private set; }
    public bool OkExecuted { get; private set; }
    public ICommand OkCommand { get; protected set; }
    public ICommand CancelCommand { get; protected set; }
    public INewUpdateArticleController Controller { get; protected set; }
    protected ISizerPluginPopUpService PopupService { get; }

    public NewUpdateArticlePopUpViewModel(INewUpdateArticleController controller, ISizerPluginPopUpService popupService)
    {
      Controller = controller;
      PopupService = popupService;
    }

    /// <summary>
    /// The handlers are attached before Controller.Initialize, so a result or state raised during
    /// that call still reaches this view model.
    /// </summary>
    public override void Initialize()
    {
      base.Initialize();
      OkCommand = new DelegateCommand(OnOkExecute, OnOkCanExecute);
      CancelCommand = new DelegateCommand(OnCancelExecute, OnCancelCanExecute);
      
      Controller.ResultChanged += ControllerOnResultChanged;
      Controller.StateChanged += ControllerOnStateChanged;
      Controller.Initialize();
    }

    /// <summary>
    /// Keeps the popup open whenever errors are shown. Otherwise it closes the popup when there is
    /// no result, when there are no updated device articles, or when none of the four article lists
    /// is visible, and it records the attempt so that UpdateArticleModal can skip showing it.
    /// </summary>
    protected void CheckPossibleErrorOrNoChange()
    {
      if (ErrorMessageVisible)
        return;
      
      if (Result == null || !Result.UpdatedArticles.Any() || 
        (!ChangedArticlesVisible && !RemovedArticlesVisible && !AddedArticlesVisible && !RemovedAddedArticlesVisible))
      {
        PopupService?.Close(this);
        AttemptedToClose = true;
      }
    }

    protected virtual bool OnCancelCanExecute()
    {
      return true;
    }

    protected virtual void OnCancelExecute()
    {
      CancelExecuted = true;
    }

    protected virtual bool OnOkCanExecute()
    {
      return !UpdateArticleIsBusy;
    }

    /// <summary>
    /// Only marks that OK was pressed; UpdateArticleModal reads this flag to decide whether to
    /// return the result.
    /// </summary>
    protected virtual void OnOkExecute()
    {
      OkExecuted = true;
    }

    protected void ControllerOnStateChanged(object sender, System.EventArgs e)
    {
      State = Controller.State;
      // Any other state leaves the busy flag as it was.
      switch (State)
      {
        case SearchServiceState.Pending:
        case SearchServiceState.ServiceIsRunning:
          UpdateArticleIsBusy = true;
          break;
        case SearchServiceState.ServiceSucceeded:
        case SearchServiceState.ServiceFailed:
          UpdateArticleIsBusy = false;
          break;
      }
    }
    
    /// <summary>
    /// The order matters: the lists and visibility flags are filled before the close check reads
    /// them, and OK's enabled state is evaluated again at the end.
    /// </summary>
    protected virtual void ControllerOnResultChanged(object sender, System.EventArgs e)
    {
      Result = Controller.Result;
      UpdateArticleInformation();
      CheckPossibleErrorOrNoChange();
      ((DelegateCommand) OkCommand).RaiseCanExecuteChanged();
    }

    /// <summary>
    /// Errors are replaced by the result's errors, while the article collections are only appended
    /// to.
    /// </summary>
    protected void UpdateArticleInformation()
    {
      if (Result == null)
        return;
      
      Errors = Result.Errors.ToList();
      ErrorMessageVisible = Errors.Any();
      
      var changedOldPrimaryArticles = new List<string>();
      var changedNewPrimaryArticles = new List<string>();
      var addedOrderNumbers = new List<string>();
      var removedOrderNumbers = new List<string>();
      
      // Each device contributes its changed primary articles and its own net added or removed
      // order numbers. Netting happens per device, so one order number can appear in several
      // entries.
      foreach (var updatedDeviceArticles in Result.UpdatedArticles)
      {
        UpdateChangedPrimaryArticles(updatedDeviceArticles, changedOldPrimaryArticles, changedNewPrimaryArticles);
        var removedArticles = GetRemovedOrderNumbers(updatedDeviceArticles);
        UpdateAddedAndRemovedOrderNumbers(GetAddedOrderNumbers(updatedDeviceArticles), 
          removedArticles, addedOrderNumbers, removedOrderNumbers);
      }

      // Each list is sorted alphabetically before it is added, so the pairing below matches old
      // and new numbers by their sort position.
      changedOldPrimaryArticles.OrderBy(x => x).ForEach(x => ChangedRemovedArticles.Add(x));
      changedNewPrimaryArticles.OrderBy(x => x).ForEach(x => ChangedAddedArticles.Add(x));
      removedOrderNumbers.OrderBy(x => x).ForEach(x => RemovedArticles.Add(x));
      addedOrderNumbers.OrderBy(x => x).ForEach(x => AddedArticles.Add(x));

      UpdateRemovedAddedOrderNumbers();
      RemovedAddedArticlesVisible = RemovedAddedArticles.Any();
      // Changed primaries appear as the paired list when pairing produced entries, and otherwise
      // as separate old and new lists.
      ChangedArticlesVisible = (ChangedRemovedArticles.Any() || ChangedAddedArticles.Any()) && !RemovedAddedArticlesVisible;
      RemovedArticlesVisible = RemovedArticles.Any();
      AddedArticlesVisible = AddedArticles.Any();
    }

    /// <summary>
    /// Pairs old and new primary numbers by index, but only when both lists have the same length.
    /// For example, old A, B and new C, D give A to C and B to D, while two old and one new give no
    /// pairs.
    /// </summary>
    protected void UpdateRemovedAddedOrderNumbers()
    {
      if (ChangedAddedArticles.Count != ChangedRemovedArticles.Count)
        return;
      
      
      for (var i = 0; i < ChangedAddedArticles.Count; i++)
        RemovedAddedArticles.Add(new RemovedAddedOrderNumber(ChangedRemovedArticles[i], ChangedAddedArticles[i]));
    }
    
    /// <summary>
    /// Nets additions against removals for each distinct number. For example, added X, X, Y and
    /// removed X, Z give "1x X" and "1x Y" as added and "1x Z" as removed; numbers with equal
    /// counts are dropped. The first two lists are the inputs and the last two receive the output.
    /// </summary>
    protected static void UpdateAddedAndRemovedOrderNumbers(List<string> addedOrderNumbers, List<string> removedOrderNumbers, List<string> addedArticles, List<string> removedArticles)
    {
      foreach (var orderNumber in addedOrderNumbers.Concat(removedOrderNumbers).Distinct())
      {
        var added = addedOrderNumbers.Count(x => x == orderNumber);
        var removed = removedOrderNumbers.Count(x => x == orderNumber);
        var both = added - removed;

        if (both > 0)
          addedArticles.Add($"{both}x {orderNumber}");
        else if (both < 0) 
          removedArticles.Add($"{-both}x {orderNumber}");
      }
    }

    /// <summary>
    /// Repeats each added secondary number once per unit of quantity, so quantity 3 yields three
    /// entries and quantity 0 yields none.
    /// </summary>
    protected static List<string> GetAddedOrderNumbers(UpdatedDeviceArticles updatedArticle)
    {
      var addedSecondaryOrderNumbers = updatedArticle.GetAddedSecondaryOrderNumbers();
      var addedOrderNumbers = new List<string>();
      addedSecondaryOrderNumbers.ForEach(x =>
      {
        for (var i = 0; i < x.Quantity; i++)
          addedOrderNumbers.Add(x.OrderNumberWithSeparators);
      });
      
      return addedOrderNumbers;
    }
    
    /// <summary>
    /// Expands the removed secondary numbers by quantity in the same way as GetAddedOrderNumbers.
    /// </summary>
    protected static List<string> GetRemovedOrderNumbers(UpdatedDeviceArticles updatedArticle)
    {
      var removedSecondaryOrderNumbers = updatedArticle.GetRemovedSecondaryOrderNumbers();
      var removedOrderNumbers = new List<string>();
      removedSecondaryOrderNumbers.ForEach(x =>
      {
        for (var i = 0; i < x.Quantity; i++)
          removedOrderNumbers.Add(x.OrderNumberWithSeparators);
      });

      return removedOrderNumbers;
    }

    /// <summary>
    /// Runs only when the primary order number differs. Except yields the old articles missing from
    /// the new ones and the reverse, compared by the articles' equality and without duplicates.
    /// </summary>
    protected static void UpdateChangedPrimaryArticles(UpdatedDeviceArticles updatedArticle,
      List<string> changedRemovedArticles, List<string> changedAddedArticles)
    {
      if (!updatedArticle.IsPrimaryOrderNumberDifferent()) 
        return;
      
      changedRemovedArticles.AddRange(updatedArticle.MergedOldPrimaryArticles
        .Except(updatedArticle.MergedNewPrimaryArticles)
        .Select(x => x.OrderNumberWithSeparators));
                
      changedAddedArticles.AddRange(updatedArticle.MergedNewPrimaryArticles
        .Except(updatedArticle.MergedOldPrimaryArticles)
        .Select(x => x.OrderNumberWithSeparators));
    }

    /// <summary>
    /// Needs Controller to still be set; once the handlers are removed, later results no longer
    /// reach this view model.
    /// </summary>
    public override void Deinitialize()
    {
      Controller.ResultChanged -= ControllerOnResultChanged;
      Controller.StateChanged -= ControllerOnStateChanged;
      base.Deinitialize();
    }

    /// <summary>
    /// The repair flag changes only the title; withoutCancelButton gives an OK-only footer with no
    /// cancel command.
    /// </summary>
    protected SizerPopupDefinition GetPopupDefinition(bool withoutCancelButton, bool repairConfig)
    {
      var title = repairConfig ? "Sizer_ID_DialogHeader4RepairConfig" : "ID_DialogHeader4UpdateArticles";
      
      if(!withoutCancelButton)
      {
        return new SizerPopupDefinition
        {
          Content = this,
          TitleTextId = title,
          OkCommand = OkCommand,
          CancelCommand = CancelCommand,
          Buttons = SizerPopupFooterButtons.OkCancel,
          Size = SizerPopUpSize.Small,
        };
      }

      return new SizerPopupDefinition
      {
        Content = this,
        TitleTextId = title,
        OkCommand = OkCommand,
        Buttons = SizerPopupFooterButtons.Ok,
        Size = SizerPopUpSize.Small,
      };
    }
  }
}
