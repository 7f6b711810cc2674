// Missing from the first commit: the XML product data service; here its property grid item factory, which the XML readers of this folder call.
using Cyravex.PropertyGrid;
using Cyravex.SelectionTool.Platform.Data.XmlService.Parameter;

namespace Cyravex.SelectionTool.Platform.Data.XmlService;

public partial class XmlService
{
   /// <summary>
   /// Builds the property grid item of one category of a device type's XML: the option describes where and how it
   /// is shown (group, setting name, texts, flags), the value its type, default and choices. The item type follows
   /// the category type as the property grid item factory reads it; radio buttons take the combo box's choices.
   /// </summary>
   public static PropertyGridItem CreatePropertyGridItem(OptionParameter option, ValueParameter value)
   {
      var container = new KeyValueContainer<string, object>();

      container[PropertyGridItem.ValueTopic] = option.Group;
      container[PropertyGridItem.ValueSettingName] = option.Category;
      container[PropertyGridItem.ValueDescription] = option.CategoryDescription;
      container[PropertyGridItem.ValueEnabled] = option.Enabled;
      container[PropertyGridItem.ValueExpand] = option.Expand;
      container[PropertyGridItem.ValueIsResettable] = option.IsResettable;
      container[PropertyGridItem.ValueIgnoreSettingsName] = option.IgnoreSettingsName;
      container[PropertyGridItem.ValueFooter] = option.Footer;
      container[PropertyGridTextWithHyperLinkItem.ValueHyperLinks] = option.HyperLinks;
      container[PropertyGridHeader.ValueAdditionalHeader1] = option.AdditionalHeader1;
      container[PropertyGridHeader.ValueAdditionalHeader2] = option.AdditionalHeader2;
      container[PropertyGridItem.RepeatedPropertyChildItems] = option.ChildItems;
      container[PropertyGridItem.RepetitionCountProperty] = option.RepetitionCountProperty;

      container[PropertyGridItem.ValueValueType] = value.CategoryType;
      container[PropertyGridItem.ValueDefaultValue] = value.CategoryDefaultValue;
      container[PropertyGridComboBoxItem.ValuePossibleValues] = value.Options as Dictionary<string, object> ?? value.Options?.ToDictionary(pair => pair.Key, pair => pair.Value);
      container[PropertyGridNumericUpDownItem.ValueMin] = value.NumericUpDownMin;
      container[PropertyGridNumericUpDownItem.ValueMax] = value.NumericUpDownMax;
      container[PropertyGridNumericUpDownItem.ValueStepSize] = value.NumericUpDownStepSize;
      container[PropertyGridNumericUpDownItem.ValueDecimalPlace] = value.NumericUpDownDecimalPlace;
      container[PropertyGridItem.ValueDataSource] = value.DataSource;
      container[PropertyGridItem.ValueItems] = value.Items;
      if (value.MaxLength > 0)
      {
         container[PropertyGridItem.ValueMaxLength] = value.MaxLength;
      }

      return value.CategoryType == "RadioButton"
         ? new PropertyGridRadioButtonItem(container)
         : PropertyGridItemFactory.CreatePropertyGridItem(container);
   }
}
