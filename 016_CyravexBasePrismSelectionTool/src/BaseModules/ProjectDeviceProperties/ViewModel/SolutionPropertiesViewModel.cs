/*
 * Edits a solution's project-level details, namely its title, editor and customer contacts and its
 * revision history, by binding straight to the Solution taken from the shared model's SummaryItem.
 * Adding or deleting a revision changes the solution and then calls RefreshProperties, which
 * rebuilds the revision rows and raises change notifications. Change-tracking and locale-text
 * events trigger the same rebuild. Refresh subscribes to those events after first calling Reset,
 * which removes the subscriptions.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.BaseModules.ProjectDeviceProperties.Model;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.DesignPatterns;
using Cyravex.ServiceLocation;
using Cyravex.Windows.Prism;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.ProjectDeviceProperties.ViewModel;

internal class SolutionPropertiesViewModel : ViewModelBase, IPropertiesPresenter, IObserver
{
    private readonly ProjectDevicePropertiesModel _projectDevicePropertiesModel;
    private readonly Solution _solution;
    private readonly IKeyboardService _keyboardService;

    public SolutionPropertiesViewModel(ProjectDevicePropertiesModel projectDevicePropertiesModel, IKeyboardService keyboardService)
    {
        _projectDevicePropertiesModel = projectDevicePropertiesModel;
        _keyboardService = keyboardService;
        // SummaryItem must hold a Solution when this runs; otherwise the cast gives null and
        // building ProjectRevisions below fails.
        _solution = _projectDevicePropertiesModel.SummaryItem as Solution;
        AddRevisionCommand = new(AddRevision);
        DeleteRevisionCommand = new(DeleteRevision, CanDeleteRevision);
        RaiseCanExecuteChangedCommand = new(RaiseCanExecuteChanged);
        SetRevisionsSelectedCommand = new(SetRevisionsSelected);
        ProjectRevisions = new(CreateProjectRevisionViewModels());
        KeyDownCommand = new(UpdateItemNoteCharacterCount);
        // Seeds the character counter from the current title. After this, only KeyDownCommand
        // updates the count.
        _itemNotesLength = ProjectTitle?.Length ?? 0;
    }

    private int _itemNotesLength { get; set; }
    public CommandHandler KeyDownCommand { get; }

    /// <summary>
    /// Shows the typed length against the limit; for example, a 20-character title reads 20/128.
    /// </summary>
    public string ItemNoteCharacterCount => $"{_itemNotesLength}/{MaxProjectTitleLength}";

    public int MaxProjectTitleLength => 128;

    public DelegateCommand AddRevisionCommand { get; }

    public string CustomerContact
    {
        get => _solution.CustomerContact;
        set => _solution.CustomerContact = value;
    }

    public DelegateCommand DeleteRevisionCommand { get; }

    public string EditorContact
    {
        get => _solution.EditorContact;
        set => _solution.EditorContact = value;
    }

    public ObservableCollection<ProjectRevisionViewModel> ProjectRevisions { get; }

    public string ProjectTitle
    {
        get => _solution.ProjectTitle;
        set => _solution.ProjectTitle = value;
    }

    public DelegateCommand RaiseCanExecuteChangedCommand { get; }

    public DelegateCommand<bool?> SetRevisionsSelectedCommand { get; }

    private void AddRevision()
    {
        // The new entry gets the current UTC time, the Editor value read from SummaryItem (null
        // when that value is not a string) and the next version number.
        ProjectRevision projectRevision = new ProjectRevision
        {
            Date = DateTime.UtcNow,
            Editor = _projectDevicePropertiesModel.SummaryItem["Editor"] as string,
            Version = TryFindNextVersion()
        };
        _solution.AddRevisionDetails(projectRevision);
        RefreshProperties();
    }

    /// <summary>
    /// Enables deletion only while at least one revision row is selected.
    /// </summary>
    private bool CanDeleteRevision() => ProjectRevisions.Any(r => r.Selected);

    private IEnumerable<ProjectRevisionViewModel> CreateProjectRevisionViewModels() =>
        _solution.GetRevisionHistory().Select(r => new ProjectRevisionViewModel(r, _solution));

    private void DeleteRevision()
    {
        // Collects the ids of every selected row and removes them from the solution in one call.
        List<string> id = ProjectRevisions.Where(r => r.Selected).Select(r => r.Id).ToList();
        _solution.RemoveRevisionDetails(id);
        RefreshProperties();
    }

    private void OnLocaleTextChanged(CultureInfo newCultureInfo) => RefreshProperties();

    private void RaiseCanExecuteChanged() => DeleteRevisionCommand.RaiseCanExecuteChanged();

    /// <summary>
    /// Rebuilds the rows from the solution's current history instead of patching them. A revision
    /// whose id is already present is skipped, so the first occurrence wins.
    /// </summary>
    private void RefreshProperties()
    {
        IEnumerable<ProjectRevisionViewModel> actualProjectRevisionViewModels = CreateProjectRevisionViewModels();
        ProjectRevisions.Clear();
        foreach (ProjectRevisionViewModel actualRevision in actualProjectRevisionViewModels)
        {
            if(ProjectRevisions.FirstOrDefault(r => r.Id == actualRevision.Id) == null)
            {
                ProjectRevisions.Add(actualRevision);
            }
        }

        // The rows are new objects, so the delete command's enabled state is checked again against
        // them.
        DeleteRevisionCommand.RaiseCanExecuteChanged();

        OnPropertyChanged("ProjectTitle");
        OnPropertyChanged("EditorContact");
        OnPropertyChanged("CustomerContact");
        OnPropertyChanged("ProjectRevisions");
        OnPropertyChanged("ItemNoteCharacterCount");
    }

    private void UpdateItemNoteCharacterCount(object obj)
    {
        // The key-down parameter is the text being typed; anything that is not a string counts as
        // zero characters.
        var text = obj as string;
        _itemNotesLength = text?.Length ?? 0;
        OnPropertyChanged("ItemNoteCharacterCount");
    }

    private void SetRevisionsSelected(bool? isChecked)
    {
        // A null value leaves every row unchanged and does not re-check the delete command.
        if (isChecked == null)
        {
            return;
        }

        foreach (ProjectRevisionViewModel revisionViewModel in ProjectRevisions)
        {
            revisionViewModel.Selected = isChecked.Value;
        }

        RaiseCanExecuteChanged();
    }

    /// <summary>
    /// Looks at the revision with the latest Date. No revisions gives "1", a whole-number version
    /// such as "3" gives "4", and a non-numeric version such as "1a" gives an empty string.
    /// </summary>
    private string TryFindNextVersion()
    {
        ProjectRevision lastProjectRevision = _solution.GetRevisionHistory().OrderBy(x => x.Date).LastOrDefault();
        if (lastProjectRevision == null)
        {
            return "1";
        }
        if (!int.TryParse(lastProjectRevision.Version, out int version))
        {
            return string.Empty;
        }
        return (version + 1).ToString();
    }

    public void ObserverSubjectUpdated(object sender, object arg) => RefreshProperties();

    /// <summary>
    /// Removing a TextChanged handler that was never added does nothing, so Reset may run before
    /// any Refresh.
    /// </summary>
    public override void Reset()
    {
        _keyboardService?.ResetFocus();
        _projectDevicePropertiesModel.LocaleText.TextChanged -= OnLocaleTextChanged;
        _projectDevicePropertiesModel.ChangeTracking.Manager.Detach(this);
    }

    public override void Refresh()
    {
        // Calling Reset first keeps repeated Refresh calls from adding the TextChanged handler
        // twice.
        Reset();
        RefreshProperties();
        _projectDevicePropertiesModel.LocaleText.TextChanged += OnLocaleTextChanged;
        _projectDevicePropertiesModel.ChangeTracking.Manager.Attach(this);
    }
}
