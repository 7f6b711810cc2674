/*
 * Wraps one project revision for editing. Each revision-backed setter writes into the revision and
 * then saves it to the solution through Update. Update adds a revision that has no Id yet and
 * updates one that does. Selected is view-only state kept here and never written to the revision.
 */
using System;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Windows.Prism;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.ProjectDeviceProperties.ViewModel;

[Hosting(HostingScope.LocalObject)]
internal class ProjectRevisionViewModel : ViewModelBase
{
    private readonly ProjectRevision _revision;
    private readonly Solution _solution;
    private bool _selected;

    public ProjectRevisionViewModel(ProjectRevision revision, Solution solution)
    {
        _revision = revision;
        _solution = solution;
    }

    public string Date
    {
        // An unset date (the DateTime default) shows today's local date without storing it; a date
        // is stored only when Update runs for a new revision.
        get { return (_revision.Date == default) ? DateTime.Now.ToShortDateString() : _revision.Date.ToShortDateString(); }
        set
        {
            // Text that does not parse leaves the stored date unchanged and skips Update. Parsing
            // and ToShortDateString both use the current culture.
            if (!DateTime.TryParse(value, out DateTime newDate))
            {
                return;
            }
            _revision.Date = newDate;
            Update();
        }
    }

    public string Editor
    {
        get { return _revision.Editor; }
        set
        {
            _revision.Editor = value;
            Update();
        }
    }

    public string Id => _revision.Id;

    public string Notes
    {
        get { return _revision.Notes; }
        set
        {
            _revision.Notes = value;
            Update();
        }
    }

    /// <summary>
    /// Only this property raises a change notification; the revision-backed setters call Update
    /// instead.
    /// </summary>
    public bool Selected
    {
        get { return _selected; }
        set
        {
            _selected = value;
            OnPropertyChanged("Selected");
        }
    }

    public string Status
    {
        get { return _revision.Status; }
        set
        {
            _revision.Status = value;
            Update();
        }
    }

    public string Version
    {
        get { return _revision.Version; }
        set
        {
            _revision.Version = value;
            Update();
        }
    }

    private void Update()
    {
        // A null Id marks a revision not yet stored in the solution; such a revision is added and
        // gets the current UTC time as its date if none was set.
        if (_revision.Id == null)
        {
            if (_revision.Date == default)
            {
                _revision.Date = DateTime.UtcNow;
            }
            _solution.AddRevisionDetails(_revision);
        }
        else
        {
            _solution.UpdateRevisionDetails(_revision);
        }
    }
}
