/*
 * Holds the bindable state shared by the update-article popups: busy and visibility flags, error
 * and message lists, and the article collections that the view shows. Flags and lists raise change
 * notifications through SetProperty. The five observable collections are created once in the
 * constructor and afterwards only their contents change, so bindings to them stay valid.
 * Initialize and Deinitialize do nothing here and are overridden by derived classes.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Microsoft.Practices.Prism.Mvvm;

namespace Desktop.Common.UI.Frontend.ViewModels
{
  public class NewUpdateArticlePopUpViewModelBase : BindableBase, IViewModel
  {
    private bool _updateArticleIsBusy;

    public bool UpdateArticleIsBusy
    {
      get => _updateArticleIsBusy;
      protected set => SetProperty(ref _updateArticleIsBusy, value);
    }
    
    private bool _errorMessageVisible;
    /// <summary>
    /// These start as empty lists, so the view can read them before any result arrives.
    /// </summary>
    private List<string> _errors = new List<string>();
    private List<string> _messages = new List<string>();

    public bool ErrorMessageVisible
    {
      get => _errorMessageVisible;
      set => SetProperty(ref _errorMessageVisible, value);
    }

    /// <summary>
    /// Assigning a different list raises a change notification; adding to the current list raises
    /// none.
    /// </summary>
    public List<string> Errors
    {
      get => _errors;
      protected set => SetProperty(ref _errors, value);
    }

    private bool _changedArticlesVisible;
    private bool _removedAddedArticlesVisible;
    /// <summary>
    /// Pairs of old and new primary order numbers, filled by the derived class.
    /// </summary>
    private readonly ObservableCollection<RemovedAddedOrderNumber> _removedAddedArticles;

    public bool ChangedArticlesVisible
    {
      get => _changedArticlesVisible;
      protected set => SetProperty(ref _changedArticlesVisible, value);
    }

    public bool RemovedAddedArticlesVisible
    {
      get => _removedAddedArticlesVisible;
      protected set => SetProperty(ref _removedAddedArticlesVisible, value);
    }

    /// <summary>
    /// The init accessor over a readonly field lets the collection be set only during construction.
    /// </summary>
    public ObservableCollection<RemovedAddedOrderNumber> RemovedAddedArticles
    {
      get => _removedAddedArticles;
      private init => SetProperty(ref _removedAddedArticles, value);
    }

    private bool _removedArticlesVisible;
    private readonly ObservableCollection<string> _changedRemovedArticles;

    public bool RemovedArticlesVisible
    {
      get => _removedArticlesVisible;
      protected set => SetProperty(ref _removedArticlesVisible, value);
    }

    /// <summary>
    /// Holds the old primary order numbers that were replaced; ChangedAddedArticles holds the new
    /// ones.
    /// </summary>
    public ObservableCollection<string> ChangedRemovedArticles
    {
      get => _changedRemovedArticles;
      private init => SetProperty(ref _changedRemovedArticles, value);
    }

    private bool _addedArticlesVisible;
    private readonly ObservableCollection<string> _changedAddedArticles;

    public bool AddedArticlesVisible
    {
      get => _addedArticlesVisible;
      protected set => SetProperty(ref _addedArticlesVisible, value);
    }

    public ObservableCollection<string> ChangedAddedArticles
    {
      get => _changedAddedArticles;
      private init => SetProperty(ref _changedAddedArticles, value);
    }
    
    private readonly ObservableCollection<string> _removedArticles;

    /// <summary>
    /// Holds text entries such as "2x number" for net removed secondary articles, while
    /// AddedArticles holds the net added ones.
    /// </summary>
    public ObservableCollection<string> RemovedArticles
    {
      get => _removedArticles;
      private init => SetProperty(ref _removedArticles, value);
    }

    private readonly ObservableCollection<string> _addedArticles;

    public ObservableCollection<string> AddedArticles
    {
      get => _addedArticles;
      private init => SetProperty(ref _addedArticles, value);
    }

    private bool _migrationMessageVisible;

    /// <summary>
    /// Set by the migration popup when the migrator returned messages.
    /// </summary>
    public bool MigrationMessageVisible
    {
      get => _migrationMessageVisible;
      set => SetProperty(ref _migrationMessageVisible, value);
    }
    
    public List<string> Messages
    {
      get => _messages;
      protected set => SetProperty(ref _messages, value);
    }
    
    public NewUpdateArticlePopUpViewModelBase()
    {
      RemovedAddedArticles = new ObservableCollection<RemovedAddedOrderNumber>();
      ChangedRemovedArticles = new ObservableCollection<string>();
      ChangedAddedArticles = new ObservableCollection<string>();
      RemovedArticles = new ObservableCollection<string>();
      AddedArticles = new ObservableCollection<string>();
    }

    public virtual void Initialize()
    {
    }
    
    public virtual void Deinitialize()
    {
    }
  }
}
