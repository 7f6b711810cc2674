using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Cyravex.Product.ApplicationWizard.Mvvm;

namespace Cyravex.Product.ApplicationWizard.Modules.Configurator.ViewModels.Components;

/// <summary>
/// A choice among values for a combo box: a user's pick is handed to the setter given at creation;
/// Update refills the values without calling it.
/// </summary>
internal class Selector<T> : ViewModelBase where T : class
{
    private readonly Action<T> _onSelected;
    private T _selected;

    public Selector(IEnumerable<T> values, T selected, Action<T> onSelected)
    {
        _onSelected = onSelected;
        Values = new ObservableCollection<T>(values);
        _selected = selected;
    }

    public ObservableCollection<T> Values { get; }

    public T Selected
    {
        get => _selected;
        set
        {
            if (ReferenceEquals(_selected, value) || value == null)
            {
                return;
            }
            _selected = value;
            OnPropertyChanged();
            _onSelected(value);
        }
    }

    public void Update(IEnumerable<T> values, T selected)
    {
        Values.Clear();
        foreach (var value in values)
        {
            Values.Add(value);
        }
        _selected = selected;
        OnPropertyChanged(nameof(Selected));
    }
}
