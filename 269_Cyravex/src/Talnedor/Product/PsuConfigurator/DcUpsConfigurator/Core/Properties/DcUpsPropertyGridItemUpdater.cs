/*
 * Narrows the DC UPS property grid to a set of restrictions. For each restricted parameter, it
 * finds the combo box with the matching setting name and swaps its possible values for the allowed
 * ones. It also caps the current and duration numeric inputs and rewrites their footers. Allowed
 * values are matched to instances in the full possible-values dictionary, and the order of that
 * dictionary also orders the combo box entries. A combo box stores its selection as an index
 * string, so the selection is read before the list changes and written back at its new index
 * afterward.
 */
using Cyravex.Talnedor.Product.PsuConfigurator.DcUpsConfigurator.Views.Converter;
using Cyravex.Text;
using Cyravex.PropertyGrid;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Talnedor.Product.PsuConfigurator.DcUpsConfigurator.Core.Calculation.Requirements;
using Cyravex.Talnedor.Product.PsuConfigurator.DcUpsConfigurator.ViewModels.Properties.Converter;
using Cyravex.Shared.Units;
using Cyravex.Shared;

namespace Cyravex.Talnedor.Product.PsuConfigurator.DcUpsConfigurator.Core.Properties;

internal class DcUpsPropertyGridItemUpdater
{
    private readonly ITextProvider<string> _textProvider;

    /// <summary>
    /// Maps requirement parameters back to the setting names the grid items carry.
    /// </summary>
    private readonly DcUpsRequirementsConverter _requirementsConverter = new();

    public DcUpsPropertyGridItemUpdater(ITextProvider<string> programTextProvider)
    {
        _textProvider = programTextProvider;
    }

    public void ApplyRestrictions(
        DcUpsRequirementsRestrictions restrictionsToApply,
        IReadOnlyList<IPropertyGridItem> properties, 
        IDcUpsParameterPossibleValuesDictionary allPossibleValues)
    {
        foreach (KeyValuePair<DcUpsRequirementsParameter, IList<ValueWithUnit>> para in restrictionsToApply.PossiblePredefinedValues)
        {
            var settingName = _requirementsConverter.ConvertBack(para.Key);
            
            // If no item has this setting name, or that item is not a combo box, the parameter is
            // skipped.
            var comboBox = PropertyFromSettingName(settingName, properties);
            if (comboBox != null)
            {
                SetPossibleValues(comboBox, para.Value, para.Key, allPossibleValues);
            }
        }
        
        // Each maximum applies only if a numeric up-down item with that setting name exists.
        SetMaxValue(restrictionsToApply.MaxCurrent, _requirementsConverter.ConvertBack(DcUpsRequirementsParameter.Current), properties);
        SetMaxValue(restrictionsToApply.MaxDuration, _requirementsConverter.ConvertBack(DcUpsRequirementsParameter.Duration), properties);
    }

    private IPropertyGridComboBoxItem PropertyFromSettingName(string settingName, IEnumerable<IPropertyGridItem> properties)
    {
        // SingleOrDefault throws if two items share the setting name ignoring case.
        return properties.SingleOrDefault(p => SettingsNameMatch(p, settingName)) as IPropertyGridComboBoxItem;
    }

    private bool SettingsNameMatch(IPropertyGridItem comboBox, string settingNameB)
    {
        return comboBox.SettingName.Equals(settingNameB, System.StringComparison.OrdinalIgnoreCase);
    }

    private void SetPossibleValues(IPropertyGridComboBoxItem comboBox, IEnumerable<ValueWithUnit> values, DcUpsRequirementsParameter parameter, IDcUpsParameterPossibleValuesDictionary allPossibleValues)
    {
        var possibleValues = PossibleValuesInstances(values, parameter, allPossibleValues);
        UpdatePossibleValues(comboBox, possibleValues, parameter, allPossibleValues);
    }

    private IList<IPossibleValueItem> PossibleValuesInstances(IEnumerable<ValueWithUnit> forValues, DcUpsRequirementsParameter forParameter, IDcUpsParameterPossibleValuesDictionary allPossibleValues)
    {
        // Restricted values with no matching instance are dropped, so entries always come from
        // allPossibleValues.
        return forValues
            .Select(v => PossibleValueInstance(forParameter, v, allPossibleValues))
            .Where((x) => x != null)
            .Select((x) => x)
            .ToList();
    }

    private IPossibleValueItem PossibleValueInstance(DcUpsRequirementsParameter parameter, ValueWithUnit fromValue, IDcUpsParameterPossibleValuesDictionary allPossibleValues)
    {
        // A parameter missing from the dictionary yields no instances, so its combo box ends up
        // empty and loses its selection.
        if (!allPossibleValues.ContainsKey(parameter))
        {
            return null;
        }

        var targetValue = fromValue.ToString();
        // Matching is by string form, and SingleOrDefault throws if two instances print the same
        // text.
        return allPossibleValues[parameter].SingleOrDefault(p => (p.Value?.ToString() ?? string.Empty).Equals(targetValue));
    }

    private void SetMaxValue(ValueWithUnit maxValue, string settingName, IEnumerable<IPropertyGridItem> properties)
    {
        IPropertyGridNumericUpDownItem propertyGridItem = properties.FirstOrDefault(p => p.SettingName.Equals(settingName, System.StringComparison.InvariantCultureIgnoreCase)) as IPropertyGridNumericUpDownItem;
        if (propertyGridItem == null)
        {
            return;
        }

        // Stored as the value's string form; the footer below reads it back.
        propertyGridItem.Max = maxValue.ToString();
        UpdateFooter(settingName, propertyGridItem);
    }

    private void UpdateFooter(string settingName, IPropertyGridNumericUpDownItem propertyGridItem)
    {
        // The buffer time footer shows the new maximum formatted as seconds; any other setting
        // gets the load current footer with Min and Max.
        if (settingName == "UpsProperties.BufferTime")
        {
            object formatedMin = FormatSecondsConverter.Instance.Convert(propertyGridItem.Max, null, null, null);
            var footerText = StringFormatter.Format(_textProvider.GetText("UpsProperties.BufferTime.Footer"), formatedMin);
            propertyGridItem.Footer = footerText;
        }
        else
        {
            var footerText = StringFormatter.Format(_textProvider.GetText("UpsProperties.LoadCurrent.Footer"), propertyGridItem.Min, propertyGridItem.Max);
            propertyGridItem.Footer = footerText;
        }
    }

    private void UpdatePossibleValues(IPropertyGridComboBoxItem forItem, ICollection<IPossibleValueItem> possibleValues,
        DcUpsRequirementsParameter requirementsParameter, IDcUpsParameterPossibleValuesDictionary allPossibleValues)
    {
        // Read before any change, because removals and moves shift the index that CurrentValue
        // refers to.
        IPossibleValueItem selectedItemValue = SelectedValue(forItem);
        IReadOnlyList<IPossibleValueItem> currentValues = forItem.PossibleValuesEnumerable;
        
        // Only the difference is applied, so entries already present stay as the same instances.
        var toAdd = possibleValues.Where(item => !currentValues.Contains(item)).ToList();
        var toRemove = currentValues.Where(current => !possibleValues.Contains(current)).ToList();
        
        foreach (IPossibleValueItem item in toRemove.ToList())
        {
            forItem.RemovePossibleValue(item);
        }

        foreach (IPossibleValueItem item in toAdd)
        {
            forItem.AddPossibleValue(item);
        }

        // Entries follow the order of the full list for this parameter; an entry not found there
        // gets -1 and sorts first.
        Sort((item) =>
        {
            var sortedList = allPossibleValues[requirementsParameter];
            return sortedList.IndexOf(item);
        }, forItem);

        // E.g. entries [5 s, 10 s, 30 s] with CurrentValue "1" select 10 s. If 5 s is removed,
        // CurrentValue becomes "0"; if 10 s is removed, the selection is cleared.
        RestoreSelection(forItem, selectedItemValue);
    }

    private void RestoreSelection(IPropertyGridComboBoxItem comboBox, IPossibleValueItem selection)
    {
        if (selection == null || !comboBox.PossibleValuesEnumerable.Contains(selection))
        {
            comboBox.CurrentValue = null;
            return;
        }

        // The new position is found by Key, ignoring case.
        var index = IndexOf(selection, comboBox);
        if (index < 0)
        {
            comboBox.CurrentValue = null;
            return;
        }
        comboBox.CurrentValue = index.ToString();
    }
    
    private int IndexOf(IPossibleValueItem possibleValue, IPropertyGridComboBoxItem ofComboBox)
    {
        foreach ((IPossibleValueItem item, int index) in ofComboBox.PossibleValuesEnumerable.Select((item, index) => (item, index)))
        {
            if (item.Key.Equals(possibleValue.Key, System.StringComparison.OrdinalIgnoreCase))
            {
                return index;
            }
        }
        return -1;
    }

    private IPossibleValueItem SelectedValue(IPropertyGridComboBoxItem forItem)
    {
        // A non-numeric or out-of-range CurrentValue counts as no selection.
        bool parsed = int.TryParse(forItem.CurrentValue, out var selectedIndex);
        if (!parsed)
        {
            return null;
        }
        
        if (selectedIndex < 0 || selectedIndex >= forItem.PossibleValuesEnumerable.Count)
        {
            return null;
        }
        
        return forItem.PossibleValuesEnumerable[selectedIndex];
    }
    
    private static void Sort(System.Func<IPossibleValueItem, int> sortingKeySelector, IPropertyGridComboBoxItem comboBox)
    {
        // OrderBy is stable, so entries with equal keys keep their relative order. Entries are
        // then visited in target order, and each one is moved to its target index if it is not
        // already there.
        var sorted = comboBox.PossibleValuesEnumerable.OrderBy(sortingKeySelector).ToList();
        IReadOnlyList<IPossibleValueItem> previous = comboBox.PossibleValuesEnumerable;
        foreach (IPossibleValueItem item in sorted)
        {
            int previousIndex = IndexOf(item, previous);
        
            int currentIndex = sorted.IndexOf(item);
            if (previousIndex != currentIndex)
            {
                comboBox.MovePossibleValue(previousIndex, currentIndex);
            }
        }
    }
    
    /// <summary>
    /// Compares by reference, unlike the key-based IndexOf used for the selection.
    /// </summary>
    private static int IndexOf(IPossibleValueItem item, IReadOnlyList<IPossibleValueItem> inList)
    {
        for (int i = 0; i < inList.Count; i++)
        {
            if (inList[i] == item)
            {
                return i;
            }
        }
        return -1;
    }
}
