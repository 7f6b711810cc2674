/*
 * Lists the localized unit texts of one unit group and keeps the selected row and SelectedUnit in
 * step both ways. Setting UnitGroup reloads the items and reapplies the current unit, setting
 * SelectedUnit selects the row with its text, and a user selection maps the row index back to a
 * UnitId.
 */
using Siemens.Sizer.UnitHandling.Ids;
using System.Windows;
using System.Windows.Controls;
using System.Collections.Generic;
using Desktop.Common.Infrastructure.Globalization;
using Shared.Common.Infrastructure.Globalization;
using Siemens.Sizer.UnitHandling;
namespace Desktop.Common.UI.Controls
{
  public class UnitSelectorComboBox : ComboBox
  {
    /// <summary>
    /// True only while the selection handler writes SelectedUnit, so UnitChanged skips the text
    /// lookup for that write instead of reselecting the same row.
    /// </summary>
    private bool _unitChangeFromUi;

    public static readonly DependencyProperty UnitGroupProperty =
        DependencyProperty.Register("UnitGroup", typeof(UnitGroupId), typeof(UnitSelectorComboBox), new PropertyMetadata(default(UnitGroupId), UnitGroupChange));

    public static readonly DependencyProperty SelectedUnitProperty =
        DependencyProperty.Register("SelectedUnit", typeof(UnitId), typeof(UnitSelectorComboBox), new PropertyMetadata(default(UnitId), UnitChanged));

    public UnitGroupId UnitGroup
    {
      get
      {
        return (UnitGroupId)GetValue(UnitGroupProperty);
      }

      set
      {
        SetValue(UnitGroupProperty, value);
      }
    }

    public UnitId SelectedUnit
    {
      get
      {
        return (UnitId)GetValue(SelectedUnitProperty);
      }

      set
      {
        SetValue(SelectedUnitProperty, value);
      }
    }

    private static void UnitChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      UnitSelectorComboBox comboBox = d as UnitSelectorComboBox;
      if (comboBox == null || comboBox.ItemsSource == null || comboBox._unitChangeFromUi == true)
      {
        return;
      }

      string selectedUnitText = UnitGlobalizationFactory.MakeUnitGlobalization().GetUnitText(comboBox.SelectedUnit);
      // A row is selected only when the items are a List<string>. A text missing from the list
      // gives index -1, which clears the selection.
      List<string> strings = comboBox.ItemsSource as List<string>;
      if (strings != null)
      {
        comboBox.SelectedIndex = strings.IndexOf(selectedUnitText);
      }
    }

    private static void UnitGroupChange(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      UnitSelectorComboBox comboBox = d as UnitSelectorComboBox;

      if (comboBox == null)
      {
        return;
      }

      // Clearing first drops the old selection, and the selection handler ignores the resulting -1
      // index. The UnitChanged call afterwards reselects the current SelectedUnit in the new list.
      comboBox.ItemsSource = null;
      var unitTexts = UnitGlobalizationFactory.MakeUnitGlobalization();
      comboBox.ItemsSource = unitTexts.GetAllUnitTexts(comboBox.UnitGroup, default(UnitListType));
      UnitChanged(d, e);
    }

    public UnitSelectorComboBox()
    {
      _unitChangeFromUi = false;
      SelectionChanged += UnitSelectorComboBox_SelectionChanged;
    }

    private void UnitSelectorComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      if (SelectedIndex == -1 || ItemsSource == null)
      {
        return;
      }

      // The row position is passed directly as the unit index, so the order of the loaded texts
      // must match the indexing of GetUnitIdByIndex.
      var uniteId = UnitGroupInfoFactory.MakeUnitGroupInfo().GetUnitIdByIndex(UnitGroup, SelectedIndex);
      _unitChangeFromUi = true;
      SelectedUnit = uniteId;
      _unitChangeFromUi = false;
    }
  }
}
