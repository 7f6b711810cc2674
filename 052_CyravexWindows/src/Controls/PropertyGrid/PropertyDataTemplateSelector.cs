/*
 * Picks the WPF DataTemplate for each property grid row from the row's ValueType string, so one
 * item list can show check boxes, combo boxes, numeric fields, text and headers. The templates are
 * plain settable properties, usually filled from XAML. The selector only maps strings to them, so
 * a property left unset makes SelectTemplate return null for that type.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Cyravex.Windows.Controls.PropertyGrid;

class PropertyDataTemplateSelector : DataTemplateSelector
{
   #region Public Properties

   public DataTemplate BooleanDataTemplate { get; set; }

   public DataTemplate DataGridDataTemplate { get; set; }

   public DataTemplate EnumDataTemplate { get; set; }

   public DataTemplate HeaderDataTemplate { get; set; }

   public DataTemplate ListBoxDataTemplate { get; set; }

   public DataTemplate MultiHeaderDataTemplate { get; set; }

   public DataTemplate NumericUpDownTextDataTemplate { get; set; }

   /// <summary>
   /// Used for ValueType "NumericUpDown"; NumericUpDownTextDataTemplate serves the separate
   /// "NumericUpDownText" type.
   /// </summary>
   public DataTemplate NummericUpDownDataTemplate { get; set; }

   public DataTemplate PlainTextDataTemplate { get; set; }

   public DataTemplate RadioButtonDataTemplate { get; set; }

   public DataTemplate RepeatedPropertyDataTemplate { get; set; }

   public DataTemplate TextBoxDataTemplate { get; set; }

   public DataTemplate TextDataTemplate { get; set; }

   public DataTemplate TextWithHyperLinkDataTemplate { get; set; }

   #endregion Public Properties

   #region Public Methods

   /// <summary>
   /// Matching on ValueType is exact and case-sensitive. PropertyGrid.InitPropertyItems switches on
   /// the same strings and throws on unknown ones, so a new row type has to be listed in both
   /// places.
   /// </summary>
   public override DataTemplate SelectTemplate(object item, DependencyObject container)
   {
      var propertyGridItem = item as PropertyGridItemNotificationObject;

      // Any item that is not a PropertyGridItemNotificationObject reaches this throw, not only
      // null.
      if (propertyGridItem == null)
      {
         throw new Exception("item is null");
      }

      switch (propertyGridItem.ValueType)
      {
         case "CheckBox":
            {
               return BooleanDataTemplate;
            }

         case "ComboBox":
            {
               return EnumDataTemplate;
            }

         case "ListBox":
            {
               return ListBoxDataTemplate;
            }

         case "DataGrid":
            {
               return DataGridDataTemplate;
            }

         case "NumericUpDown":
            {
               return NummericUpDownDataTemplate;
            }

         case "NumericUpDownText":
            {
               return NumericUpDownTextDataTemplate;
            }

         case "TextBox":
            {
               return TextBoxDataTemplate;
            }

         case "Text":
            {
               return TextDataTemplate;
            }

         case "TextWithHyperLink":
            {
               return TextWithHyperLinkDataTemplate;
            }

         case "Header":
            {
               return HeaderDataTemplate;
            }

         case "MultiHeader":
            {
               return MultiHeaderDataTemplate;
            }

         case "RepeatedProperty":
            {
               return RepeatedPropertyDataTemplate;
            }

         case "PlainText":
            {
               return PlainTextDataTemplate;
            }

         case "RadioButton":
            {
               return RadioButtonDataTemplate;
            }

         // Unknown or null ValueType strings throw here instead of falling back to some template.
         default:
            {
               throw new Exception("wrong value type.");
            }
      }
   }

   #endregion Public Methods
}
