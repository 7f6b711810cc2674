/*
 * Backs a single-choice combo box with a list of text ids and a selected index. When the index
 * changes outside an update, the caller's handler receives the selected text id. Update refills
 * the list and reselects with that notification suppressed, and Clear detaches the handler.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Microsoft.Practices.Prism.Mvvm;
using Shared.Common.DomainModel.Commons.GuardClauses;
using Shared.Common.Infrastructure.Globalization;

namespace Desktop.Common.UI.DataTypes;

/// <summary>
/// Viewmodel to display SingleSelectComboBox.
/// Values: IReadOnlyList<string> ValueList
/// TextId: string SelectedValue
/// </summary>
public class SingleSelectComboBoxViewModel : BindableBase
{
    public delegate void SelectionChangedCommandHandler(string selectedTextId);

    /// <summary>
    /// Wenn sich der Wert ändert, muss ein Event ausgelöst werden
    /// </summary>
    internal SelectionChangedCommandHandler SelectionChangedEvent { get; private set; }

    internal ISizerGlobalization Globalization { get; }
    public ObservableCollection<string> ValueList { get; }

    private bool _isAvailable;
    public bool IsAvailable
    {
        get => _isAvailable;
        set => SetProperty(ref _isAvailable, value);
    }

    private bool _isEnabled;
    public bool IsEnabled
    {
        get => _isEnabled;
        set => SetProperty(ref _isEnabled, value);
    }

    private int _selectedValueIndex;
    public int SelectedValueIndex
    {
        get => _selectedValueIndex;
        set
        {
            // SetProperty returns true only when the index actually changed, so reassigning the
            // same index never calls the handler.
            var oh = SetProperty(ref _selectedValueIndex, value);
            if (oh && !_updateIsRunning)
            {
                SelectionChangedEvent?.Invoke(ValueList[_selectedValueIndex]);
            }
        }
    }

    /// <summary>
    /// Set while Update runs so that index changes made during the refill are not reported.
    /// </summary>
    private bool _updateIsRunning;




    /// <summary>
    /// Konstruktor der ComboBox mit Einfachauswahl
    /// </summary>
    /// <param name="globalization">Globalization service</param>
    public SingleSelectComboBoxViewModel(bool isAvailable, bool isEnabled, IReadOnlyList<string> valueList,
        string selectedValue, SelectionChangedCommandHandler selectionChangedHandler, ISizerGlobalization globalization)
    {
        Precondition.IsNotNull(valueList);
        Precondition.IsNotNull(selectionChangedHandler);
        Precondition.IsNotNull(globalization);

        IsAvailable = isAvailable;
        IsEnabled = isEnabled;
        ValueList = [.. valueList];
        // The handler is assigned only after this line, so the initial selection is never
        // reported.
        SelectedValueIndex = GetValueIndex(selectedValue);
        SelectionChangedEvent = selectionChangedHandler;

        Globalization = globalization;
    }


    public void Update(bool isAvailable, bool isEnabled, IReadOnlyList<string> valueList,
        string valuesToSelect)
    {
        ArgumentNullException.ThrowIfNull(valueList);

        _updateIsRunning = true;

        IsAvailable = isAvailable;
        IsEnabled = isEnabled;

        // Clearing and re-adding keeps the same collection instance, so a bound combo box stays
        // attached to it.
        ValueList.Clear();
        foreach (var value in valueList)
        {
            ValueList.Add(value);
        }

        // Reselects by text id in the new list; an id that is missing gives -1.
        SelectedValueIndex = GetValueIndex(valuesToSelect);

        _updateIsRunning = false;
    }


    private int GetValueIndex(string value)
    {
        return ValueList.IndexOf(value);
    }


    /// <summary>
    /// After Clear, selection changes notify nobody, but the view model stays usable.
    /// </summary>
    public void Clear()
    {
        SelectionChangedEvent = null;
    }
}
