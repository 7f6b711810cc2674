/*
 * Turns the HwConfigImport context of a device type's XML, or any given element, into
 * property-grid items. Each Category element under each Group element yields one item, built by
 * XmlService.CreatePropertyGridItem from an OptionParameter and a ValueParameter. Attribute values
 * go into locals that live for the whole walk and are overwritten only when an attribute is
 * present, so a missing attribute inherits the value from the previously read category or group.
 * Helpers take these locals by ref or return them, filling in the fields for list-type, numeric
 * and hyperlink categories.
 */
using System.Xml.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.PropertyGrid;
using Cyravex.SelectionTool.Platform.Data.XmlService.Parameter;

namespace Cyravex.SelectionTool.Platform.Data.XmlService;

public static class XmlHwConfigHelper
{
   /// <summary>
   /// Loads the XML by device family name and device type name, then reads its HwConfigImport
   /// context.
   /// </summary>
   public static IEnumerable<PropertyGridItem> GetHwConfigInformations(IXmlService xmlService, DeviceType deviceType)
   {
      var xmlElement = xmlService.GetXmlFileByDeviceType(deviceType.DeviceFamily.Name, deviceType.Name);

      return DeserializeHwConfigInformations(xmlElement);
   }

   /// <summary>
   /// Uses the first Context whose Type is "HwConfigImport"; if there is none, null is passed on
   /// and yields an empty list.
   /// </summary>
   private static IEnumerable<PropertyGridItem> DeserializeHwConfigInformations(XElement xmlElement)
   {
      //find hw config context element
      var hwConfigContextElement =
         xmlElement.Descendants("Context").FirstOrDefault(element => element.Attribute("Type")?.Value == "HwConfigImport");

      return DeserializePropertyGridItem(hwConfigContextElement);
   }

   /// <summary>
   /// Reads the groups and categories below any element (a context of a device type's XML, or a whole property grid
   /// file) into property-grid items, one per category, as for the "HwConfigImport" context; null gives no items.
   /// </summary>
   internal static IEnumerable<PropertyGridItem> DeserializePropertyGridItems(XElement xmlElement)
   {
      return DeserializePropertyGridItem(xmlElement);
   }

   private static IEnumerable<PropertyGridItem> DeserializePropertyGridItem(XElement xmlElement)
   {
      // A null element gives an empty list rather than an exception.
      if (xmlElement == null) return new List<PropertyGridItem>();

      var propertyGridItems = new List<PropertyGridItem>();

      // These locals persist across all groups and categories. For example, a category without
      // Description reuses the description of the category read before it.
      var selectionGroup = (string)null;
      var selectionCategory = (string)null;
      var selectionCategoryDescription = (string)null;
      var selectionOption = (string)null;
      var selectionOptionValue = (string)null;
      var selectionCategoryType = (string)null;
      var selectionCategoryDefaultValue = (string)null;

      var numericUpDownMin = (string)null;
      var numericUpDownMax = (string)null;
      var numericUpDownStepSize = (string)null;
      var numericUpDownDecimalPlace = (string)null;

      // maxLength stays 0 until some category has a parseable MaxLength, and later categories then
      // keep that value.
      var maxLength = 0;

      var hyperLinks = new List<Tuple<string, string>>();

      // Both flags start false and keep the last explicitly read value for later categories and
      // groups.
      var enabled = false;
      var expand = false;

      // The option list is replaced only for ListBox, ComboBox and RadioButton categories. Other
      // types pass on the last list built, or this initial empty one.
      var selectionCategoryOptionList = new Dictionary<string, object>();


      //loop through group
      foreach (var selectionGroupItem in xmlElement.Descendants("Group"))
      {
         // A group without SelectionTypeId keeps the id of the previous group.
         var attribute1 = selectionGroupItem.Attribute("SelectionTypeId");
         if (attribute1 != null) selectionGroup = attribute1.Value;

         //Expand is optional!
         var selectionGroupExpand = selectionGroupItem.Attribute("Expand");
         // Convert.ToBoolean accepts "True" or "False" in any case and throws FormatException on
         // other text.
         if (selectionGroupExpand != null) expand = Convert.ToBoolean(selectionGroupExpand.Value);

         //loop through category
         foreach (var selectionCategoryItem in selectionGroupItem.Descendants("Category"))
         {
            // A fresh list per category keeps links from accumulating; non-hyperlink categories
            // get an empty list.
            hyperLinks = new List<Tuple<string, string>>();

            //get attributes
            var selectionCategoryAttribute = GetAttributeForSelectionCategory(selectionCategoryItem,
               ref selectionCategory, ref selectionCategoryDescription, ref selectionCategoryType,
               ref selectionCategoryDefaultValue, ref enabled, ref maxLength);

            // IsResettable is read per category: false when missing or unparseable, and never
            // carried over.
            bool.TryParse(selectionCategoryItem.Attribute("IsResettable")?.Value, out var isResettable);

            var footer = selectionCategoryItem.Attribute("Footer")?.Value ?? string.Empty;

            //check for type
            switch (selectionCategoryType)
            {
               // selectionOption and selectionOptionValue are never assigned in this method, so
               // the helper starts from nulls.
               case "ListBox":
               case "ComboBox":
               case "RadioButton":
                  //create option list for ListBox, ComboBox and RadioButton 
                  selectionCategoryOptionList = GetOptionListForComboOrListBoxAndRadioButton(selectionCategoryItem,
                     selectionOption, selectionOptionValue);
                  break;
               // The NumericUpDown bounds also carry over when a later numeric category omits
               // them.
               case "NumericUpDown":
                  //get option list for NumericUpDown
                  selectionCategory = GetSelectionCategoryForNumericUpDown(selectionCategoryAttribute,
                     selectionCategory, selectionCategoryItem, ref numericUpDownMin, ref numericUpDownMax,
                     ref numericUpDownStepSize, ref numericUpDownDecimalPlace);
                  break;
               case "TextWithHyperLink":
                  //get option list for TextWithHyperLink
                  selectionCategory = GetSelectionCategoryForTextWithHyperLink(selectionCategoryAttribute,
                     selectionCategory,
                     selectionCategoryItem, hyperLinks);
                  break;
            }

            //add item to the list used for the PropertyGrid
            if (selectionGroup != null)
            {
               // Items are created only once any group so far has supplied a SelectionTypeId.
               var optionParameter = new OptionParameter
               {
                  Group = selectionGroup,
                  Category = selectionCategory,
                  AdditionalHeader1 = null,
                  AdditionalHeader2 = null,
                  IgnoreSettingsName = false,
                  CategoryDescription = selectionCategoryDescription,
                  IsResettable = isResettable,
                  Footer = footer,
                  HyperLinks = hyperLinks,
                  Expand = expand,
                  Enabled = enabled
               };

               var valueParameter = new ValueParameter
               {
                  NumericUpDownMin = numericUpDownMin,
                  NumericUpDownMax = numericUpDownMax,
                  NumericUpDownStepSize = numericUpDownStepSize,
                  NumericUpDownDecimalPlace = numericUpDownDecimalPlace,
                  MaxLength = maxLength,
                  DataSource = null,
                  Items = null,
                  Options = selectionCategoryOptionList,
                  CategoryType = selectionCategoryType,
                  CategoryDefaultValue = selectionCategoryDefaultValue
               };

               // The item carries references to the current hyperLinks and option-list instances.
               propertyGridItems.Add(XmlService.CreatePropertyGridItem(optionParameter, valueParameter));
            }
         }
      }

      return propertyGridItems;
   }

   /// <summary>
   /// Collects Hyperlink descendants into the caller's list. Index, UriTextId and UriId are read
   /// through .Value directly, so a missing attribute throws NullReferenceException. Entries with
   /// any empty value are skipped.
   /// </summary>
   private static string GetSelectionCategoryForTextWithHyperLink(XAttribute attribute, string selectionCategory,
      XElement selectionCategoryItem, List<Tuple<string, string>> hyperLinks)
   {
      if (attribute != null) selectionCategory = attribute.Value;

      var innerItems = selectionCategoryItem.Descendants("Hyperlink");
      List<Tuple<string, string, string>> collection = new();
      foreach (var innerItem in innerItems)
      {
         var index = innerItem.Attribute("Index").Value;
         var uriTextId = innerItem.Attribute("UriTextId").Value;
         var uriId = innerItem.Attribute("UriId").Value;

         if (!string.IsNullOrEmpty(index) &&
             !string.IsNullOrEmpty(uriTextId) &&
             !string.IsNullOrEmpty(uriId))
         {
            collection.Add(new Tuple<string, string, string>(index, uriTextId, uriId));
         }
      }

      // Index is compared as a string, so "10" sorts before "2".
      var hyperLinkElements = from linkItem in collection
         orderby linkItem.Item1 select linkItem;

      // The caller's list is filled in place; it is the same instance later stored in the
      // OptionParameter.
      hyperLinks.AddRange(from sortedHyperLinkElement in hyperLinkElements
         select new Tuple<string, string>(sortedHyperLinkElement.Item2, sortedHyperLinkElement.Item3));

      // A TextWithHyperLink category with no usable link throws ArgumentNullException and aborts
      // the whole deserialisation.
      if (!hyperLinks.Any())
         throw new ArgumentNullException("xmlElement");

      return selectionCategory;
   }

   /// <summary>
   /// The attribute passed in is the SelectionTypeId attribute already applied by
   /// GetAttributeForSelectionCategory, so the category name comes back unchanged. Each bound is
   /// overwritten only when its attribute exists.
   /// </summary>
   private static string GetSelectionCategoryForNumericUpDown(XAttribute attribute, string selectionCategory,
      XElement selectionCategoryItem, ref string numericUpDownMin, ref string numericUpDownMax,
      ref string numericUpDownStepSize, ref string numericUpDownDecimalPlace)
   {
      if (attribute != null) selectionCategory = attribute.Value;
      var boundsAttribute = selectionCategoryItem.Attribute("Min");
      if (boundsAttribute != null) numericUpDownMin = boundsAttribute.Value;

      boundsAttribute = selectionCategoryItem.Attribute("Max");
      if (boundsAttribute != null) numericUpDownMax = boundsAttribute.Value;

      boundsAttribute = selectionCategoryItem.Attribute("StepSize");
      if (boundsAttribute != null) numericUpDownStepSize = boundsAttribute.Value;

      boundsAttribute = selectionCategoryItem.Attribute("DecimalPlace");
      if (boundsAttribute != null) numericUpDownDecimalPlace = boundsAttribute.Value;
      return selectionCategory;
   }

   /// <summary>
   /// Builds a new SelectionTypeId-to-Value map per category. An Option missing either attribute
   /// reuses the previous Option's value, and Options are skipped while no key has been seen.
   /// Dictionary.Add throws ArgumentException on a repeated key.
   /// </summary>
   private static Dictionary<string, object> GetOptionListForComboOrListBoxAndRadioButton(XElement selectionCategoryItem,
      string selectionOption, string selectionOptionValue)
   {
      var selectionCategoryOptionList = new Dictionary<string, object>();
      foreach (var item in selectionCategoryItem.Descendants("Option"))
      {
         var attribute = item.Attribute("SelectionTypeId");
         if (attribute != null) selectionOption = attribute.Value;

         attribute = item.Attribute("Value");
         if (attribute != null) selectionOptionValue = attribute.Value;

         if (selectionOption != null)
            selectionCategoryOptionList.Add(selectionOption, selectionOptionValue);
      }

      return selectionCategoryOptionList;
   }

   /// <summary>
   /// Reads the attributes common to all category types into the caller's ref locals. It returns
   /// the SelectionTypeId attribute, which may be null, for the type-specific helpers.
   /// </summary>
   private static XAttribute GetAttributeForSelectionCategory(XElement selectionCategoryItem,
      ref string selectionCategory, ref string selectionCategoryDescription, ref string selectionCategoryType,
      ref string selectionCategoryDefaultValue, ref bool enabled, ref int maxLength)
   {
      var selectionCategoryAttribute = selectionCategoryItem.Attribute("SelectionTypeId");
      if (selectionCategoryAttribute != null)
         selectionCategory = selectionCategoryAttribute.Value;

      var attribute = selectionCategoryItem.Attribute("Description");
      if (attribute != null)
         selectionCategoryDescription = attribute.Value;

      attribute = selectionCategoryItem.Attribute("CategoryType");
      if (attribute != null)
         selectionCategoryType = attribute.Value;

      attribute = selectionCategoryItem.Attribute("DefaultValue");
      if (attribute != null)
         selectionCategoryDefaultValue = attribute.Value;

      attribute = selectionCategoryItem.Attribute("Enabled");
      // bool.Parse throws FormatException unless the text is "true" or "false" in any case.
      if (attribute != null)
         enabled = bool.Parse(attribute.Value);

      attribute = selectionCategoryItem.Attribute("MaxLength");

      if (attribute == null) return selectionCategoryAttribute;

      var result = 0;
      // An unparseable MaxLength leaves the previous maxLength in place.
      var optResult = int.TryParse(attribute.Value, out result);
      if (optResult)
      {
         maxLength = result;
      }

      return selectionCategoryAttribute;
   }
}
