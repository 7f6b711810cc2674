/*
 * Flattens a PropertyGridItem into a serializable form for the web client. Texts are localized
 * through an ITextProvider, and the current value is taken either from an Article or from an
 * Identifiable. Both converters first fill the common fields, then switch on ValueType to fill the
 * current value and any options, limits or links that type needs. Value types that match no case
 * keep only the common fields, and "DataGrid" throws. Numeric values pass through
 * ConvertToNullableDouble, which parses with the invariant culture.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.PropertyGrid;
using Cyravex.Text;

namespace Cyravex.TstCloud.Business.Web.Models.DeviceProperties
{
    /// <summary>
    /// Which of the current-value properties is meaningful depends on ValueType; the rest keep
    /// their default values.
    /// </summary>
    [DataContract]
    public class WebPropertyGridItem
    {
        /// <summary>
        /// Gets or sets the current value (if defined as boolean).
        /// </summary>
        [DataMember(Name = "currentBooleanValue")]
        public bool CurrentBooleanValue { get; set; }

        /// <summary>
        /// Gets or sets the current value (if defined as numeric).
        /// </summary>
        [DataMember(Name = "currentNumericValue")]
        public double? CurrentNumericValue { get; set; }

        /// <summary>
        /// Gets or sets the current value (if defined as string).
        /// </summary>
        [DataMember(Name = "currentStringValue")]
        public string CurrentStringValue { get; set; }

        /// <summary>
        /// Gets or sets the decimal places.
        /// </summary>
        [DataMember(Name = "decimalPlace")]
        public int DecimalPlace { get; set; }

        /// <summary>
        /// Gets or sets the default value.
        /// </summary>
        [DataMember(Name = "defaultValue")]
        public string DefaultValue { get; set; }

        /// <summary>
        /// Gets or sets the item description.
        /// </summary>
        [DataMember(Name = "description")]
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="WebPropertyGridItem"/> is enabled.
        /// </summary>
        [DataMember(Name = "enabled")]
        public bool Enabled { get; set; }

        /// <summary>
        /// Gets or sets the hyper links.
        /// </summary>
        [DataMember(Name = "hyperLinks")]
        public IList<Tuple<string, string>> HyperLinks { get; set; }

        /// <summary>
        /// Gets or sets the localized name of the item.
        /// </summary>
        [DataMember(Name = "localizedName")]
        public string LocalizedName { get; set; }

        /// <summary>
        /// Gets or sets the max value.
        /// </summary>
        [DataMember(Name = "max")]
        public string Max { get; set; }

        /// <summary>
        /// Gets or sets the minimum value for numeric values.
        /// </summary>
        [DataMember(Name = "min")]
        public string Min { get; set; }

        /// <summary>
        /// Gets or sets a collection of possible values (if defined as multi value item).
        /// </summary>
        [DataMember(Name = "possibleValues")]
        public Dictionary<string, string> PossibleValues { get; set; }

        /// <summary>
        /// Gets or sets the name of the setting.
        /// </summary>
        [DataMember(Name = "settingName")]
        public string SettingName { get; set; }

        /// <summary>
        /// Gets or sets the position of the slot in the rack.
        /// </summary>
        [DataMember(Name = "slotPositionInRack")]
        public int SlotPositionInRack { get; set; }

        /// <summary>
        /// Gets or sets the step size of the picker value (if defined as numeric).
        /// </summary>
        [DataMember(Name = "stepSize")]
        public double StepSize { get; set; }

        /// <summary>
        /// Gets or sets the temporary value.
        /// </summary>
        [DataMember(Name = "temporaryValue")]
        public string TemporaryValue { get; set; }

        /// <summary>
        /// Gets or sets the topic of the item.
        /// </summary>
        [DataMember(Name = "topic")]
        public string Topic { get; set; }

        /// <summary>
        /// Gets or sets the topic id used to group property items.
        /// </summary>
        [DataMember(Name = "topicId")]
        public string TopicId { get; set; }

        /// <summary>
        /// Gets or sets the type of the value.
        /// </summary>
        [DataMember(Name = "valueType")]
        public string ValueType { get; set; }

        /// <summary>
        /// Convert a PropertyGridItem to a WebPropertyGridItem for an article.
        /// </summary>
        /// <param name="propertyGridItem">The property grid item.</param>
        /// <param name="article">The article.</param>
        /// <param name="textProvider">The current text provider.</param>
        /// <param name="slotPositionInRack">The position of the slot in the rack.</param>
        public static WebPropertyGridItem ConvertFromPropertyGridItemForArticle(PropertyGridItem propertyGridItem, Article article, ITextProvider<string> textProvider, int slotPositionInRack)
        {
            // An empty Description or TextId becomes a single space and is never passed to
            // GetText. Topic is stored twice: localized for display and raw as TopicId for
            // grouping.
            var webPropertyGridItem = new WebPropertyGridItem
                                      {
                                          Description = string.IsNullOrEmpty(propertyGridItem.Description) ? " " : textProvider.GetText(propertyGridItem.Description),
                                          DefaultValue = propertyGridItem.DefaultValue,
                                          ValueType = propertyGridItem.ValueType,
                                          Enabled = propertyGridItem.Enabled,
                                          SettingName = propertyGridItem.SettingName,
                                          LocalizedName = string.IsNullOrEmpty(propertyGridItem.TextId) ? " " : textProvider.GetText(propertyGridItem.TextId),
                                          Topic = textProvider.GetText(propertyGridItem.Topic),
                                          TopicId = propertyGridItem.Topic,
                                          SlotPositionInRack = slotPositionInRack
                                      };

            // ValueType is matched by exact, case-sensitive strings; any other value leaves every
            // value field at its default.
            switch (propertyGridItem.ValueType)
            {
                case "CheckBox":
                    // A stored setting wins over DefaultValue. A string other than "true" or
                    // "false" in any case throws FormatException, and a null string gives false.
                    webPropertyGridItem.CurrentBooleanValue = article.ContainsKey(propertyGridItem.SettingName) ? Convert.ToBoolean(article[propertyGridItem.SettingName]) : Convert.ToBoolean(propertyGridItem.DefaultValue);
                    break;

                case "TextBox":
                case "Text":
                    // If GetProperty returns null, CurrentStringValue stays null and DefaultValue
                    // is not used. A non-empty value is treated as a text id and localized.
                    var currentValue = article.GetProperty(propertyGridItem.SettingName)?.ToString();
                    if (!string.IsNullOrEmpty(currentValue))
                    {
                        currentValue = textProvider.GetText(currentValue);
                    }

                    webPropertyGridItem.CurrentStringValue = currentValue;
                    break;

                case "ComboBox":
                case "ListBox":
                case "RadioButton":
                    // All three list-like types are reported to the client as "ComboBox", while
                    // the identifiable converter keeps the original name.
                    webPropertyGridItem.ValueType = "ComboBox";
                    // The options below need the PropertyGridItemMultiValue subtype, so any other
                    // subtype throws here.
                    if (propertyGridItem is not PropertyGridItemMultiValue propertyGridItemMultiValue)
                    {
                        throw new NullReferenceException("propertyGridItem is null or cannot cast item to PropertyGridItemMultiValue");
                    }

                    if (propertyGridItemMultiValue.PossibleValues != null)
                    {
                        // Options are keyed by the value's string form and mapped to a localized
                        // label, e.g. an entry with key "txt.on" and value 1 maps "1" to
                        // GetText("txt.on"). Two values with the same string form make
                        // ToDictionary throw.
                        webPropertyGridItem.PossibleValues = propertyGridItemMultiValue.PossibleValues.ToDictionary(k => k.Value.ToString(), v => textProvider.GetText(v.Key));
                    }

                    webPropertyGridItem.CurrentStringValue = article.ContainsKey(propertyGridItem.SettingName) ? article[propertyGridItem.SettingName].ToString() : propertyGridItem.DefaultValue;
                    break;

                case "DataGrid":
                    throw new NotImplementedException();

                case "NumericUpDown":
                case "NumericUpDownText":
                    if (propertyGridItem is not PropertyGridNumericUpDownItem propertyGridNumericUpDownItem)
                    {
                        throw new NullReferenceException("propertyGridItem is null or cannot cast item to PropertyGridNumericUpDownItem");
                    }

                    // Max and Min are passed through as strings without parsing.
                    webPropertyGridItem.Max = propertyGridNumericUpDownItem.Max;
                    webPropertyGridItem.Min = propertyGridNumericUpDownItem.Min;
                    webPropertyGridItem.DecimalPlace = propertyGridNumericUpDownItem.DecimalPlace;
                    // A missing step size is sent as 0.
                    webPropertyGridItem.StepSize = propertyGridNumericUpDownItem.StepSize.HasValue ? propertyGridNumericUpDownItem.StepSize.Value : 0d;
                    // Both the stored setting and the default string use invariant-culture
                    // parsing, so "2.5" reads as 2.5 regardless of server culture. A null stored
                    // value or a null default stays null.
                    webPropertyGridItem.CurrentNumericValue = article.ContainsKey(propertyGridItem.SettingName) ? ConvertToNullableDouble(article[propertyGridItem.SettingName]) : ConvertToNullableDouble(propertyGridItem.DefaultValue);
                    break;

                case "TextWithHyperLink":
                    if (propertyGridItem is not PropertyGridTextWithHyperLinkItem textWithHyperLiknkItem)
                    {
                        throw new NullReferenceException("propertyGridItem is null or cannot cast item to PropertyGridTextWithHyperLinkItem");
                    }

                    // Both elements of each link tuple are localized, and ToList materializes the
                    // result into a new list.
                    webPropertyGridItem.HyperLinks = textWithHyperLiknkItem.HyperLinks.Select(hyperLink => new Tuple<string, string>(textProvider.GetText(hyperLink.Item1), textProvider.GetText(hyperLink.Item2))).ToList();

                    break;
                case "PlainText":
                    // Copied from the item's own CurrentValue, without localization and without
                    // looking at the article.
                    webPropertyGridItem.CurrentStringValue = propertyGridItem.CurrentValue;
                    break;
            }

            return webPropertyGridItem;
        }

        /// <summary>
        /// Converts from property grid item for an identifiable.
        /// </summary>
        /// <param name="propertyGridItem">The property grid item.</param>
        /// <param name="identifiable">The identifiable.</param>
        /// <param name="textProvider">The text provider.</param>
        public static WebPropertyGridItem ConvertFromPropertyGridItemForIdentifiable(PropertyGridItem propertyGridItem, Identifiable identifiable, ITextProvider<string> textProvider)
        {
            // A null SettingName becomes a single space, which is also what gets looked up as the
            // localized name below.
            var settingName = propertyGridItem.SettingName ?? " ";

            // Unlike the article converter, LocalizedName is derived from the setting name rather
            // than TextId, and SlotPositionInRack stays 0.
            var webPropertyGridItem = new WebPropertyGridItem
            {
                Description = string.IsNullOrEmpty(propertyGridItem.Description) ? " " : textProvider.GetText(propertyGridItem.Description),
                DefaultValue = propertyGridItem.DefaultValue,
                ValueType = propertyGridItem.ValueType,
                Enabled = propertyGridItem.Enabled,
                SettingName = settingName,
                LocalizedName = textProvider.GetText(settingName),
                Topic = textProvider.GetText(propertyGridItem.Topic),
                TopicId = propertyGridItem.Topic
            };

            switch (propertyGridItem.ValueType)
            {
                case "CheckBox":
                    // Same precedence and Convert.ToBoolean rules as the article path: stored
                    // value first, DefaultValue otherwise.
                    webPropertyGridItem.CurrentBooleanValue = identifiable.ContainsKey(propertyGridItem.SettingName) ? Convert.ToBoolean(identifiable[propertyGridItem.SettingName]) : Convert.ToBoolean(propertyGridItem.DefaultValue);
                    break;

                case "TextBox":
                    // A missing key and a stored null both fall back to DefaultValue, and the
                    // value is not localized.
                    if (identifiable.ContainsKey(propertyGridItem.SettingName) && identifiable[propertyGridItem.SettingName] != null)
                    {
                        webPropertyGridItem.CurrentStringValue = identifiable[propertyGridItem.SettingName].ToString();
                    }
                    else
                    {
                        webPropertyGridItem.CurrentStringValue = webPropertyGridItem.DefaultValue;
                    }

                    break;

                case "Text":
                    // Only a present key sets a value. A stored null localizes DefaultValue
                    // instead, while a missing key leaves CurrentStringValue null.
                    if (identifiable.ContainsKey(propertyGridItem.SettingName))
                    {
                        webPropertyGridItem.CurrentStringValue =
                            textProvider.GetText(identifiable[propertyGridItem.SettingName] != null
                                ? identifiable[propertyGridItem.SettingName].ToString()
                                : webPropertyGridItem.DefaultValue);
                    }

                    break;

                case "ComboBox":
                case "ListBox":
                case "RadioButton":
                    // Throws unless the item is a PropertyGridItemMultiValue; on this path
                    // ValueType keeps its original name.
                    if (propertyGridItem is not PropertyGridItemMultiValue propertyGridItemMultiValue)
                    {
                        throw new NullReferenceException("propertyGridItem is null or cannot cast item to PropertyGridItemMultiValue");
                    }

                    // Built as in the article converter: value strings as keys and localized
                    // labels as values, and duplicate value strings make ToDictionary throw.
                    webPropertyGridItem.PossibleValues = propertyGridItemMultiValue.PossibleValues.ToDictionary(k => k.Value.ToString(), v => textProvider.GetText(v.Key));
                    // A stored null is treated like a missing key and falls back to DefaultValue.
                    webPropertyGridItem.CurrentStringValue = identifiable.ContainsKey(propertyGridItem.SettingName) && identifiable[propertyGridItem.SettingName] != null ? identifiable[propertyGridItem.SettingName].ToString() : propertyGridItem.DefaultValue;

                    break;

                case "DataGrid":
                    throw new NotImplementedException();

                case "NumericUpDown":
                case "NumericUpDownText":
                    if (propertyGridItem is not PropertyGridNumericUpDownItem propertyGridNumericUpDownItem)
                    {
                        throw new NullReferenceException("propertyGridItem is null or cannot cast item to PropertyGridNumericUpDownItem");
                    }

                    webPropertyGridItem.Max = propertyGridNumericUpDownItem.Max;
                    webPropertyGridItem.Min = propertyGridNumericUpDownItem.Min;
                    webPropertyGridItem.DecimalPlace = propertyGridNumericUpDownItem.DecimalPlace;
                    webPropertyGridItem.StepSize = propertyGridNumericUpDownItem.StepSize.HasValue ? propertyGridNumericUpDownItem.StepSize.Value : 0d;
                    // A key that is present with a null value gives null, not the converted
                    // default.
                    webPropertyGridItem.CurrentNumericValue = identifiable.ContainsKey(propertyGridItem.SettingName) ? ConvertToNullableDouble(identifiable[propertyGridItem.SettingName]) : ConvertToNullableDouble(propertyGridItem.DefaultValue);
                    break;

                case "TextWithHyperLink":
                    if (propertyGridItem is not PropertyGridTextWithHyperLinkItem textWithHyperLiknkItem)
                    {
                        throw new NullReferenceException("propertyGridItem is null or cannot cast item to PropertyGridTextWithHyperLinkItem");
                    }
                    // Both tuple elements are localized as in the article converter; this path has
                    // no "PlainText" case.
                    webPropertyGridItem.HyperLinks = textWithHyperLiknkItem.HyperLinks.Select(hyperLink => new Tuple<string, string>(textProvider.GetText(hyperLink.Item1), textProvider.GetText(hyperLink.Item2))).ToList();

                    break;
            }

            return webPropertyGridItem;
        }

        /// <summary>
        /// Returns null for null input. Otherwise it converts with the invariant culture, so
        /// strings need '.' as the decimal separator and an unparseable string throws
        /// FormatException.
        /// </summary>
        private static double? ConvertToNullableDouble(object value)
        {
            return value == null ? null : Convert.ToDouble(value, System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
