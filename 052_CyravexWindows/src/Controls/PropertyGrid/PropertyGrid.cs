/*
 * Code-behind for the property grid control: it loads setting values from a key-value container
 * into the grid's item objects and writes user edits back into that container. Assigning
 * PropertyGridKeyValueContainerItem triggers InitPropertyItems, which fills each item's
 * CurrentValue. The combo box, text box, numeric and radio-button handlers first raise
 * PreviewChangeProperties through ShouldCancelPropertyChange and revert the control if a
 * subscriber cancels; the check box handler skips that step. Otherwise every edit ends in
 * OnChangeProperties, which updates the container and raises ChangeProperties. The handlers share
 * _controlsBeingReset and _oldTextBoxValue.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Cyravex.Annotations;
using Cyravex.Graph;
using Cyravex.PropertyGrid;
using Cyravex.Windows.Controls.NumericUpDown;

namespace Cyravex.Windows.Controls.PropertyGrid;

public partial class PropertyGrid
{
   #region Delegates

   /// <summary>
   /// Both events use this signature; the args carry the container, the key and NewValue, and in
   /// the preview case also a Cancel flag.
   /// </summary>
   public delegate void ChangePropertiesEventHandler(object sender, PropertyChangedEventArgs e);

   #endregion Delegates

   #region Public Events

   /// <summary>
   /// Raised after the container has been written, with NewValue null when a key was removed.
   /// </summary>
   public event ChangePropertiesEventHandler ChangeProperties;

   /// <summary>
   /// Raised before a change is written; a handler that sets Cancel stops the change and makes the
   /// grid restore the control's previous value. Check boxes do not raise it.
   /// </summary>
   public event ChangePropertiesEventHandler PreviewChangeProperties;

   #endregion Public Events

   #region Public Constructors

   public PropertyGrid()
   {
      InitializeComponent();
   }

   #endregion Public Constructors

   #region Public Methods

   /// <summary>
   /// Controls whose value is being restored by code; their change handlers return early while
   /// listed, so a revert does not itself raise a preview or write to the container.
   /// </summary>
   private readonly List<object> _controlsBeingReset = [];

   /// <summary>
   /// The container and item list that the grid edits; assigning a new one reloads all items
   /// through OnPropertyGridKeyValueContainerItemChanged.
   /// </summary>
   public PropertyGridKeyValueContainerNotificationObject PropertyGridKeyValueContainerItem
   {
      get => (PropertyGridKeyValueContainerNotificationObject)GetValue(PropertyGridKeyValueContainerItemProperty);
      set => SetValue(PropertyGridKeyValueContainerItemProperty, value);
   }

   // Using a DependencyProperty as the backing store for PropertyGridKeyValueContainerItem.  This enables animation, styling, binding, etc...
   public static DependencyProperty PropertyGridKeyValueContainerItemProperty =
    DependencyProperty.Register(nameof(PropertyGridKeyValueContainerItem),
       typeof(PropertyGridKeyValueContainerNotificationObject),
       typeof(PropertyGrid),
       new PropertyMetadata(null, OnPropertyGridKeyValueContainerItemChanged));

   #endregion Public Methods

   #region Private Fields

   /// <summary>
   /// Text a text box held when it gained focus or when it was last committed; one field serves all
   /// text boxes and is reset on each GotFocus.
   /// </summary>
   private string _oldTextBoxValue;

   #endregion Private Fields

   #region Public Methods

   /// <summary>
   /// Attached bool with default false, read and written through GetShowToolbar and SetShowToolbar.
   /// </summary>
   public static readonly DependencyProperty ShowToolbarProperty = DependencyProperty.RegisterAttached(
       "ShowToolbar",
       typeof(bool),
       typeof(PropertyGrid),
       new PropertyMetadata(default(bool)));

   #endregion Public Methods

   #region Private Methods

   /// <summary>
   /// A null (indeterminate) IsChecked is written as False; the key comes from the check box Tag.
   /// </summary>
   private void CheckBoxSelectionChanged(object sender, RoutedEventArgs e)
   {
      if (sender is not CheckBox checkBox)
      {
         return;
      }

      var key = checkBox.Tag as string;
      string value = checkBox.IsChecked.HasValue && checkBox.IsChecked.Value
       ? bool.TrueString
       : bool.FalseString;

      OnChangeProperties(key, value);
   }

   public static bool GetShowToolbar(DependencyObject obj)
   {
      return (bool)obj.GetValue(ShowToolbarProperty);
   }

   /// <summary>
   /// Reads each item's setting from the container and sets CurrentValue in the form its template
   /// expects, e.g. a combo box gets the position of the matching possible value as a string. It is
   /// also called after every numeric change, so all items are then refreshed from the container.
   /// </summary>
   private void InitPropertyItems()
   {
      IKeyValueContainer<string, object> propertyContainer = PropertyGridKeyValueContainerItem?.KeyValueContainer;

      if (propertyContainer == null)
      {
         return;
      }

      foreach (PropertyGridItemNotificationObject propertyGridItem in PropertyGridKeyValueContainerItem.PropertyGridItems)
      {
         // Text items and items without a SettingName never read the container and always take the
         // empty-value branch below.
         string propertyValue = propertyGridItem.ValueType == "Text" || propertyGridItem.SettingName == null
          ? null
          : PropertiesHelper.GetValue(propertyContainer, propertyGridItem.SettingName)?.ToString();

         // initialize empty values with default values.
         if (string.IsNullOrEmpty(propertyValue))
         {
            // For a missing value only combo boxes, radio buttons and plain text get a default;
            // the other types keep whatever CurrentValue they already hold.
            switch (propertyGridItem.ValueType)
            {
               case "CheckBox":
               case "DataGrid":
               case "TextBox":
               case "ListBox":
               case "Text":
               case "TextWithHyperLink":
               case "NumericUpDownText":
               case "Header":
               case "MultiHeader":
               case "NumericUpDown":
               case "RepeatedProperty":
                  {
                     break;
                  }

               case "ComboBox":
                  {
                     InitPropertyItemsForComboBox(propertyGridItem as PropertyGridComboBoxItemNotificationObject,
                      propertyGridItem.DefaultValue);

                     break;
                  }

               case "RadioButton":
               case "PlainText":
                  {
                     // An existing CurrentValue is kept, so the default only fills a blank.
                     if (string.IsNullOrEmpty(propertyGridItem.CurrentValue))
                     {
                        propertyGridItem.CurrentValue = propertyGridItem.DefaultValue;
                     }

                     break;
                  }

               default:
                  {
                     throw new Exception("wrong value type.");
                  }
            }

            continue;
         }

         // initialize with existing values
         switch (propertyGridItem.ValueType)
         {
            case "ComboBox":
               {
                  InitPropertyItemsForComboBox((PropertyGridComboBoxItemNotificationObject)propertyGridItem, propertyValue);

                  break;
               }

            case "CheckBox":
            case "TextBox":
            case "NumericUpDown":
            case "NumericUpDownText":
            case "Text":
            case "RadioButton":
            case "PlainText":
               {
                  propertyGridItem.CurrentValue = propertyValue;

                  break;
               }

            case "TextWithHyperLink":
               {
                  // do not explicitly set the value. This value is calculated.
                  propertyGridItem.CurrentValue = propertyGridItem.DefaultValue;

                  break;
               }

            // Headers show their fixed default text whatever value is stored.
            case "MultiHeader":
            case "Header":
               {
                  propertyGridItem.CurrentValue = propertyGridItem.DefaultValue;

                  break;
               }

            // These items keep their own table or list data and ignore the string value.
            case "DataGrid":
            case "ListBox":
               {
                  break;
               }

            // Unknown types throw here too, so this list and the first switch must cover every
            // type PropertyDataTemplateSelector knows.
            default:
               {
                  throw new Exception("wrong value type.");
               }
         }
      }
   }

   /// <summary>
   /// Stores the position of the first possible value equal to defaultValue as an invariant-culture
   /// string, or "-1" when none matches. Example: values "A","B","C" and defaultValue "B" give "1";
   /// "D" gives "-1".
   /// </summary>
   private static void InitPropertyItemsForComboBox(PropertyGridComboBoxItemNotificationObject propertyGridItem,
      string defaultValue)
   {
      int i = 0;

      propertyGridItem.CurrentValue = "-1";
      foreach (PossibleValueItemNotificationObject possible in propertyGridItem.PossibleValues)
      {
         if ((string)possible.Value == defaultValue)
         {
            propertyGridItem.CurrentValue = i.ToString(CultureInfo.InvariantCulture);

            return;
         }

         i++;
      }
   }

   /// <summary>
   /// Single write path for all edits: it returns on an empty key or a missing container, and
   /// removes the key when value is null and the key exists. A null value for a key not yet present
   /// falls through to PropertiesHelper.SetValue. Some keys also clear an auto-correction flag
   /// before the value is stored and ChangeProperties is raised.
   /// </summary>
   private void OnChangeProperties(string key, string value)
   {
      if (string.IsNullOrEmpty(key))
      {
         return;
      }

      if (PropertyGridKeyValueContainerItem == null)
      {
         return;
      }

      // some checkboxes are only in a single-choice input field and can not be unselected
      if (value == null && PropertyGridKeyValueContainerItem.KeyValueContainer.ContainsKey(key))
      {
         PropertyGridKeyValueContainerItem.KeyValueContainer.RemoveProperty(key);
         RaiseChangePropertiesEvent(key, null);

         return;
      }

      if (key == "EquipmentLocation" || key == "EquipmentUnit" || key == "EquipmentLabel" || key == "EquipmentSubLabel")
      {
         // special behavior for EquipmentIdentifier: since this property is no longer automatically corrected when saving,
         // we have to reset the according "HasAutoCorrectedValue" properties as soon as the user changes any value in the
         // equipment identifier - otherwise, the property will stay with its old value until the model is saved.
         RemovePropertyFromValueContainer(PropertyGridKeyValueContainerItem.KeyValueContainer, "HasAutoCorrectedEquipmentIdentifier");
      }

      if (key == "ActiveBackplaneBusSlots" || key == "ActiveBackplaneBus")
      {
         // same behavior as compared for the equipment identifier, but this time for the "active back plane bus"
         RemovePropertyFromValueContainer(PropertyGridKeyValueContainerItem.KeyValueContainer,
            "HasAutoCorrectedActiveBackplaneBusSlots");
      }

      PropertiesHelper.SetValue(PropertyGridKeyValueContainerItem.KeyValueContainer, key, value);
      RaiseChangePropertiesEvent(key, value);
   }

   /// <summary>
   /// Does nothing unless the container is also an IGraphElement, since RemoveProperty is called
   /// through that interface.
   /// </summary>
   private static void RemovePropertyFromValueContainer(IKeyValueContainer<string, object> keyValueContainer, string propertyKey)
   {
      if (keyValueContainer is IGraphElement graphElement)
            {
                graphElement.RemoveProperty(propertyKey);
            }
   }
       
   /// <summary>
   /// The key is the control's Tag, and the value is read from its NummericValue rather than from
   /// the numericValue argument. A cancelled preview leaves the control unchanged; a committed
   /// change reloads every item through InitPropertyItems.
   /// </summary>
   [UsedImplicitly]
    public void OnNumericUpDownValueChanged(object sender, string numericValue)
    {
        if (!(sender is NumericUpDownControl numericUpDown))
        {
            return;
        }

        if (ShouldCancelPropertyChange(numericUpDown.Tag as string, numericUpDown.NummericValue))
        {
            return;
        }
          
        OnChangeProperties(numericUpDown.Tag as string, numericUpDown.NummericValue);
        InitPropertyItems();
    }

   /// <summary>
   /// Any new container, null included, triggers a reload; with null, InitPropertyItems returns at
   /// once.
   /// </summary>
   private static void OnPropertyGridKeyValueContainerItemChanged(DependencyObject d,
      DependencyPropertyChangedEventArgs e)
   {
      ((PropertyGrid)d).InitPropertyItems();
   }

   private void OnSelectionChangedInComboBox(object sender, SelectionChangedEventArgs e)
   {
      if (!(sender is ComboBox comboBox))
      {
         return;
      }

      // initialization in progress. Asynchronous call with ComboBox.SelectedIndex = 0 was done.
      if (_controlsBeingReset.Contains(comboBox))
      {
         return;
      }

      // The ChangeProperties lead to an empty ComboBox. To avoid exceptions, it is checked for an empty ComboBox.
      if (comboBox.Items.Count <= 0 || comboBox.SelectedIndex < 0 || comboBox.SelectedIndex >= comboBox.Items.Count)
      {
         return;
      }

      // The SelectedItem already was updated thanks to the SelectionChanged event. We can not use comboBox.SelectedItem.
      int selectedIndex = comboBox.SelectedIndex;

      // The combo box Tag must hold the item's SettingName; SingleOrDefault throws if two ComboBox
      // items share it.
      PropertyGridItemNotificationObject propertyGridItem =
       PropertyGridKeyValueContainerItem.PropertyGridItems.SingleOrDefault(propertyGridItem =>
                                            propertyGridItem.ValueType == "ComboBox" &&
                                            propertyGridItem.SettingName == (string)comboBox.Tag);

      if (propertyGridItem == null)
      {
         return;
      }

      string value = null;

      if (selectedIndex >= 0)
      {
         // Takes the value stored at the selected position; a value that is not a string becomes
         // null here and reaches OnChangeProperties as null.
         value = ((PropertyGridComboBoxItemNotificationObject)propertyGridItem).PossibleValues.ElementAt(selectedIndex).Value as
         string;
      }

      string key = comboBox.Tag as string;

      if (ShouldCancelPropertyChange(key, value))
      {
         // Assigning SelectedItem raises SelectionChanged again right away, so the combo box is
         // listed during that call and the nested handler exits. The first removed item is the
         // previous selection, or null if there was none.
         _controlsBeingReset.Add(comboBox);
         comboBox.SelectedItem = e.RemovedItems.Count > 0 ? e.RemovedItems[0] : null;
         _controlsBeingReset.Remove(comboBox);
         
         return;
      }

      OnChangeProperties(key, value);
   }

   /// <summary>
   /// Records the starting text, so focusing and leaving without an edit writes nothing.
   /// </summary>
   private void OnTextBoxGotFocus(object sender, RoutedEventArgs e)
   {
      if (!(sender is TextBox textBox))
      {
         return;
      }

      textBox.SelectAll();
      _oldTextBoxValue = textBox.Text;
   }

   private void OnTextBoxKeyDown(object sender, KeyEventArgs e)
   {
      if (e.Key != Key.Enter && e.Key != Key.Return)
      {
         return;
      }

      if (!(sender is TextBox textBox))
      {
         return;
      }

      // Enter is marked handled even when the text is unchanged, so the key goes no further.
      e.Handled = true;

      string value = textBox.Text;

      if (_oldTextBoxValue == value)
      {
         return;
      }

      // initialization in progress
      if (_controlsBeingReset.Contains(textBox))
      {
         return;
      }

      string key = textBox.Tag as string;

      if (ShouldCancelPropertyChange(key, value))
      {
         _controlsBeingReset.Add(textBox);
         // Restores the text from focus time or from the last commit; the guard keeps the handlers
         // from treating this restore as an edit.
         textBox.Text = _oldTextBoxValue;
         _controlsBeingReset.Remove(textBox);
         
         return;
      }

      OnChangeProperties(key, value);

      // Moving the baseline stops the following LostFocus from committing the same text again.
      _oldTextBoxValue = value;
   }

   /// <summary>
   /// Commits when the box loses focus, using the same compare, preview and revert steps as
   /// OnTextBoxKeyDown.
   /// </summary>
   private void OnTextBoxLostFocus(object sender, RoutedEventArgs e)
   {
      if (!(sender is TextBox textBox))
      {
         return;
      }

      // initialization in progress
      if (_controlsBeingReset.Contains(textBox))
      {
         return;
      }

      string value = textBox.Text;

      if (_oldTextBoxValue == value)
      {
         return;
      }

      string key = textBox.Tag as string;

      if (ShouldCancelPropertyChange(key, value))
      {
         _controlsBeingReset.Add(textBox);
         textBox.Text = _oldTextBoxValue;
         _controlsBeingReset.Remove(textBox);
         
         return;
      }

      OnChangeProperties(key, value);

      _oldTextBoxValue = value;
   }

   /// <summary>
   /// Marks the event handled and forces a synchronous layout pass, so the text block is measured
   /// and arranged again right after its size changes.
   /// </summary>
   private void OnTextWithHyperlinkSizeChanged(object sender, SizeChangedEventArgs e)
   {
      if (!(sender is System.Windows.Controls.TextBlock textBlock))
      {
         return;
      }

      e.Handled = true;
      textBlock.UpdateLayout();
   }

   /// <summary>
   /// Needs PropertyGridKeyValueContainerItem to be non-null; OnChangeProperties checks this before
   /// it calls here.
   /// </summary>
   private void RaiseChangePropertiesEvent(string key, string value)
   {
      ChangeProperties?.Invoke(this, new PropertyChangedEventArgs(PropertyGridKeyValueContainerItem.KeyValueContainer, key)
      {
         NewValue = value
      });
   }

   public static void SetShowToolbar(DependencyObject obj, bool value)
   {
      obj.SetValue(ShowToolbarProperty, value);
   }

   /// <summary>
   /// Returns false without a container; OnChangeProperties also returns early then. Otherwise one
   /// args object goes to every PreviewChangeProperties subscriber, and Cancel as it stands after
   /// all of them decides.
   /// </summary>
   private bool ShouldCancelPropertyChange(string key, string value)
   {
      if (PropertyGridKeyValueContainerItem == null)
      {
         return false;
      }

      var args = new PreviewPropertyChangedEventArgs(PropertyGridKeyValueContainerItem.KeyValueContainer, key)
      {
         NewValue = value
      };

      PreviewChangeProperties?.Invoke(this, args);

      return args.Cancel;
   }
    
   /// <summary>
   /// Key and value come from Tag and SelectedValue as strings; a cleared selection (SelectedValue
   /// null) and reverts done by code are ignored. A cancelled change restores the previous item in
   /// the same way as the combo box handler.
   /// </summary>
   private void RadioButtons_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
   {
      if (sender is not System.Windows.Controls.ListBox listBox || _controlsBeingReset.Contains(listBox) || listBox.SelectedValue == null)
      {
         return;
      }

      string key = listBox.Tag.ToString();
      string value = listBox.SelectedValue.ToString();

      if (ShouldCancelPropertyChange(key, value))
      {
         _controlsBeingReset.Add(listBox);
         listBox.SelectedItem = e.RemovedItems.Count > 0 ? e.RemovedItems[0] : null;
         _controlsBeingReset.Remove(listBox);

         return;
      }

      OnChangeProperties(key, value);
   }

   #endregion Private Methods
}
