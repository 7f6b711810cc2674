/*
 * Builds Selector objects from model data and later refreshes their items while keeping the same
 * selector instance. Each value is wrapped in a view model, the current selection is looked up
 * among the new wrappers, and a callback unwraps the chosen item back to its plain value (enum
 * value, article number or tag guid) before handing it to the caller's setter. Create and Update
 * use the same lookup, so a selection that is not in the new list becomes null in both.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Plugin;
using Cyravex.Product.ApplicationWizard.Modules.Configurator.Models;

namespace Cyravex.Product.ApplicationWizard.Modules.Configurator.ViewModels.Components;

/// <summary>
/// Builds and refreshes the selectors of the wizard pages from the model; enum texts are read as
/// "&lt;prefix&gt;.&lt;value&gt;", articles by their order number, tags by their guid.
/// </summary>
internal class SelectorLogic
{
    private readonly ApplicationWizardModel _model;
    private readonly ITranslatorFactory _translator;

    public SelectorLogic(ApplicationWizardModel model, ITranslatorFactory translator)
    {
        _model = model;
        _translator = translator;
    }

    public Selector<EquipmentTagViewModel> CreateEquipmentUnits(string selectedGuid, Action<string> setGuid)
    {
        return CreateEquipmentTagSelector(_model.GetEquipmentUnits(), selectedGuid, setGuid);
    }

    public Selector<EquipmentTagViewModel> CreateEquipmentLocations(string selectedGuid, Action<string> setGuid)
    {
        return CreateEquipmentTagSelector(_model.GetEquipmentLocations(), selectedGuid, setGuid);
    }

    public Selector<EnumViewModel<T>> CreateEnumSelector<T>(IEnumerable<T> values, T selected, Action<T> set, string textPrefix)
    {
        var viewModels = EnumViewModels(values, textPrefix);
        // The selected item is one of the new wrappers, found by value, so it is always an element
        // of the list the selector holds, or null.
        return new Selector<EnumViewModel<T>>(viewModels, Find(viewModels, selected), v => set(v.Value));
    }

    public void UpdateEnumSelector<T>(Selector<EnumViewModel<T>> selector, IEnumerable<T> values, T selected, string textPrefix)
    {
        var viewModels = EnumViewModels(values, textPrefix);
        selector.Update(viewModels, Find(viewModels, selected));
    }

    public Selector<ArticleViewModel> CreateArticleSelector(IEnumerable<string> mlfbs, string selected, Action<string> set)
    {
        var viewModels = mlfbs.Select(m => new ArticleViewModel(m, _translator)).ToList();
        // Articles match by Mlfb string equality, so a selected number that is not offered leaves
        // no selection.
        return new Selector<ArticleViewModel>(viewModels, viewModels.FirstOrDefault(a => a.Mlfb == selected), a => set(a.Mlfb));
    }

    public void UpdateArticleSelector(Selector<ArticleViewModel> selector, IEnumerable<string> mlfbs, string selected)
    {
        var viewModels = mlfbs.Select(m => new ArticleViewModel(m, _translator)).ToList();
        selector.Update(viewModels, viewModels.FirstOrDefault(a => a.Mlfb == selected));
    }

    public void UpdateEquipmentTagSelector(Selector<EquipmentTagViewModel> selector, IEnumerable<EquipmentTagModel> tags, string selectedGuid)
    {
        var viewModels = tags.Select(t => new EquipmentTagViewModel(t)).ToList();
        selector.Update(viewModels, viewModels.FirstOrDefault(t => t.Guid == selectedGuid));
    }

    /// <summary>
    /// Static because tag wrappers are built from the tag models alone and need no translator.
    /// </summary>
    private static Selector<EquipmentTagViewModel> CreateEquipmentTagSelector(IEnumerable<EquipmentTagModel> tags, string selectedGuid, Action<string> setGuid)
    {
        var viewModels = tags.Select(t => new EquipmentTagViewModel(t)).ToList();
        return new Selector<EquipmentTagViewModel>(viewModels, viewModels.FirstOrDefault(t => t.Guid == selectedGuid), t => setGuid(t.Guid));
    }

    private List<EnumViewModel<T>> EnumViewModels<T>(IEnumerable<T> values, string textPrefix)
    {
        // The text id is built from the value's ToString; for an enum that is the member name, so
        // prefix "P" and member Foo read the text "P.Foo".
        return values.Select(v => new EnumViewModel<T>(v, _translator.ForText($"{textPrefix}.{v}").Text)).ToList();
    }

    private static EnumViewModel<T> Find<T>(IEnumerable<EnumViewModel<T>> viewModels, T value)
    {
        // Matches by value with the default comparer rather than by reference, because the
        // wrappers are new on every call; it also handles null values.
        return viewModels.FirstOrDefault(v => EqualityComparer<T>.Default.Equals(v.Value, value));
    }
}
