/*
 * Base for base-type list controllers that relay a suitable-solutions strategy's events to UI
 * listeners. Initialize subscribes to the strategy's input, state and progress events and then has
 * the derived class compute NavigationInformation. Deinitialize removes the same three handlers,
 * so the two calls belong in pairs. State changes are copied into FindSuitableSolutionsState,
 * which raises its own event only on a real change, while derived classes push results through
 * FindSuitableSolutionsResult.
 */
using System;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Converter.UI.Backend.Common.ControllerStrategies;
using Desktop.Converter.UI.Backend.Common.Models;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Converter.ApplicationServices.Common.SS_FindSuitableSolutions;

namespace Desktop.Converter.UI.Backend.Common.Controllers;

public abstract class BaseBaseTypeListController: IController
{
    private NavigationInformation _navigationInformation;

    public NavigationInformation NavigationInformation
    {
        get => _navigationInformation;
        set
        {
            // NavigationInformation does not override Equals, so this is a reference check: a new
            // instance with identical fields still raises NavigationInformationChanged. The value
            // must be non-null, since Equals is called on it.
            if (!value.Equals(_navigationInformation))
            {
                _navigationInformation = value;
                NavigationInformationChanged?.Invoke(this, EventArgs.Empty);
            }
        }
    }

    private SearchServiceState _findSuitableSolutionsState = SearchServiceState.Initial;
    private BaseResult _findSuitableSolutionsResult;

    public SearchServiceState FindSuitableSolutionsState
    {
        get => _findSuitableSolutionsState;
        set
        {
            if (value != _findSuitableSolutionsState)
            {
                _findSuitableSolutionsState = value;
                FindSuitableSolutionsServiceStateChanged?.Invoke(this, EventArgs.Empty);
            }
        }
    }
    public BaseResult FindSuitableSolutionsResult
    {
        get => _findSuitableSolutionsResult;
        set
        {
            // Unlike the other setters, this one has no equality check, so assigning the same
            // result again still raises FindSuitableSolutionsResultChanged.
            _findSuitableSolutionsResult = value;
            FindSuitableSolutionsResultChanged?.Invoke(this, EventArgs.Empty);
        }
    }
    protected BaseSuitableSolutionsControllerStrategy ControllerStrategy { get; }

    public event EventHandler NavigationInformationChanged;
    public event EventHandler FindSuitableSolutionsInputChanged;
    public event EventHandler FindSuitableSolutionsServiceStateChanged;
    public event EventHandler FindSuitableSolutionsResultChanged;
    public event EventHandler ProgressChanged;
    
    protected BaseBaseTypeListController(BaseSuitableSolutionsControllerStrategy controllerStrategy)
    {
        ControllerStrategy = controllerStrategy;
    }

    public virtual void Initialize()
    {
        ControllerStrategy.InputChanged += OnSuitableSolutionsInputChanged;
        ControllerStrategy.StateChanged += OnSuitableSolutionsStateChanged;
        ControllerStrategy.ProgressChanged += OnProgressChanged;

        // Runs after the handlers are attached, so navigation state is computed once the
        // controller is active.
        UpdateNavigationInformation();
    }

    public virtual void Deinitialize()
    {
        ControllerStrategy.InputChanged -= OnSuitableSolutionsInputChanged;
        ControllerStrategy.StateChanged -= OnSuitableSolutionsStateChanged;
        ControllerStrategy.ProgressChanged -= OnProgressChanged;
    }

    /// <summary>
    /// Not attached to any event by this class; derived classes hook it up themselves.
    /// </summary>
    protected abstract void OnSuitableSolutionsResultChanged(object sender, EventArgs e);

    protected void OnProgressChanged(object sender, EventArgs e)
    {
        ProgressChanged?.Invoke(this, EventArgs.Empty);
    }

    private void OnSuitableSolutionsInputChanged(object sender, EventArgs e)
    {
        FindSuitableSolutionsInputChanged?.Invoke(this, EventArgs.Empty);
    }

    private void OnSuitableSolutionsStateChanged(object sender, EventArgs e)
    {
        if (ControllerStrategy == null)
        {
            return;
        }
        FindSuitableSolutionsState = ControllerStrategy.State;
    }

    protected abstract void UpdateNavigationInformation();
}
