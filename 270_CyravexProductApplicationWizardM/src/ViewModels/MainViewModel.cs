/*
 * Keeps the wizard's ordered page list in step with the model. Pages holds an infrastructure page
 * at index 0, then one page per controller, then one per selected equipment unit other than the
 * none tag, then a final result page. UpdatePages runs from the constructor and from Update and
 * walks these slots in order. It updates a page in place when its type and identity match,
 * otherwise it inserts a new page, and finally it trims everything after the result page.
 */
using System.Collections.ObjectModel;
using Cyravex.ApplicationWizard.Data.EquipmentIdentifier;
using Cyravex.Plugin;
using Cyravex.Product.ApplicationWizard.Modules.Configurator.ViewModels.Pages;
using Cyravex.Product.ApplicationWizard.Modules.Configurator.Models;
using Cyravex.Product.ApplicationWizard.Mvvm;

namespace Cyravex.Product.ApplicationWizard.Modules.Configurator.ViewModels;

internal class MainViewModel : ViewModelBase
{
    private readonly IReadOnlyDevice _device;
    private readonly IResolver _resolver;
    private readonly INavigationService _navigationService;
    private readonly ITranslatorFactory _translator;
    /// <summary>
    /// Edited in place through Insert and RemoveAt, so the ObservableCollection raises its own
    /// collection-change notifications. The Pages setter only matters when the whole collection is
    /// replaced.
    /// </summary>
    private ObservableCollection<PageViewModel> _pages = [];
    private PageViewModel? _selectedPage;
    private readonly ApplicationWizardModel _model;

    public MainViewModel(
        ITranslatorFactory translator,
        IResolver resolver,
        INavigationService navigationService,
        IReadOnlyDevice device,
        ApplicationWizardModel model
    )
    {
        _translator = translator;
        _resolver = resolver;
        _navigationService = navigationService;
        _device = device;
        _model = model;

        UpdatePages();
    }

    public ObservableCollection<PageViewModel> Pages
    {
        get { return _pages; }
        set
        {
            if (ReferenceEquals(_pages, value))
            {
                return;
            }

            _pages = value;
            OnPropertyChanged(nameof(Pages));
        }
    }

    public PageViewModel? SelectedPage
    {
        get { return _selectedPage; }
        set
        {
            if (ReferenceEquals(_selectedPage, value))
            {
                return;
            }

            _selectedPage = value;
            OnPropertyChanged(nameof(SelectedPage));
        }
    }

    public void Update()
    {
        UpdatePages();
    }

    /// <summary>
    /// Example: start with [Infra, C1, C2, Result] and a model holding only C1 and no units. C1 is
    /// updated, and the result slot at index 2 finds C2, so a new result page is inserted there,
    /// giving [Infra, C1, Result, C2, Result]. RemovePages(2) then drops indexes 4 and 3.
    /// </summary>
    private void UpdatePages()
    {
        UpdateInfrastructurePage();
        // Only the count is used here. UpdateControllerPages calls GetControllers again, so both
        // calls must yield the same controllers for the unit start index to line up.
        var controllers = _model.GetControllers().ToList();
        var controllersStartIndex = 1;
        UpdateControllerPages(controllersStartIndex);
        var unitsStartIndex = controllersStartIndex + controllers.Count;
        var units = _model.GetEquipmentUnits()
            .Where(t => t.IsSelected && t.Guid != EquipmentTagProvider.NoneUnitTag.Guid)
            .ToList();
        UpdateUnitPages(unitsStartIndex, units);
        var resultStartIndex = unitsStartIndex + units.Count;
        UpdateResultsPage(resultStartIndex);
        RemovePages(resultStartIndex);
    }

    private void UpdateResultsPage(int resultStartIndex)
    {
        if (Pages.Count <= resultStartIndex
            || Pages[resultStartIndex] is not ResultPageViewModel)
        {
            Pages.Insert(resultStartIndex, new ResultPageViewModel(_resolver, _device, _model, _translator));
        }
        else
        {
            Pages[resultStartIndex].Update();
        }
    }

    private void UpdateUnitPages(int unitsStartIndex, List<EquipmentTagModel> units)
    {
        for (var i = 0; i < units.Count; i++)
        {
            var idx = unitsStartIndex + i;

            // A mismatch does not replace the old page: the new one is inserted and the old one
            // shifts down, to be matched later or removed by RemovePages. Unit pages are matched
            // by Guid.
            if (Pages.Count <= idx
                || Pages[idx] is not UnitPageViewModel unitPage
                || unitPage.UnitGuid != units[i].Guid)
            {
                Pages.Insert(idx, new UnitPageViewModel(units[i]));
            }
            else
            {
                unitPage.Update();
            }
        }
    }

    private void UpdateControllerPages(int controllersStartIndex)
    {
        var controllers = _model.GetControllers().ToList();
        for (var i = 0; i < controllers.Count; i++)
        {
            var idx = controllersStartIndex + i;

            // Controller pages are matched by comparing the page's Controller with the model's
            // controller using !=. A page that fails the match is pushed down, as with unit pages.
            if (Pages.Count <= idx
                || Pages[idx] is not ControllerPageViewModel controllerPage
                || controllerPage.Controller != controllers[i])
            {
                Pages.Insert(idx, new ControllerPageViewModel(_translator, controllers[i], _model));
            }
            else
            {
                controllerPage.Update();
            }
        }
    }

    private void UpdateInfrastructurePage()
    {
        if (Pages.Count == 0 || Pages[0] is not InfrastructurePageViewModel)
        {
            Pages.Insert(0, new InfrastructurePageViewModel(_model, _navigationService, _device));
        }
        else
        {
            Pages[0].Update();
        }
    }

    private void RemovePages(int resultStartIndex)
    {
        // Counts down, so each RemoveAt leaves the indexes still to visit unchanged; the page at
        // resultStartIndex itself is kept.
        for (var page = Pages.Count - 1; page > resultStartIndex; page--)
        {
            Pages.RemoveAt(page);
        }
    }
}
