/*
 * Turns a product-configurator state into an engine-interface Configuration plus a
 * ConfigurationStatus. BuildConfiguration first runs the instance Build, which groups the root
 * object's visible, non-internal attributes into option collections and maps each attribute and
 * value to options. ProcessInternalAttribute then reads the internal ECSI_ attributes to fill the
 * consequence, the result status and the primary, secondary and base-type order numbers. It also
 * empties the options when the status is invalid and stamps the primary order number onto every
 * collection. Translation lookups go through the wrapped configurator configuration, and help and
 * image paths become relative URIs.
 */
using Bravaza.ECS.ConfigurationPlugin.Helpers;
using Bravaza.ProductConfigurator.Core.Configure;
using Bravaza.ProductConfigurator.Core.State;
using Siemens.Sizer.ConfigurationEngineInterface;
using Siemens.Sizer.ConfigurationEngineInterface.Implementation;
using System.Globalization;
using System.Resources;
using System.Text;

namespace Bravaza.ECS.ConfigurationPlugin
{
    /// <summary>
    /// Builds a <see cref="Configuration"/> object based on input data.
    /// </summary>
    internal class ConfigurationBuilder
    {
        /// <summary>
        /// Serves only as the lock object in FillCheckBoxOptionValues; no resources are read from
        /// it here.
        /// </summary>
        private readonly ResourceManager _strings;
        /// <summary>
        /// Source of translations for attribute ids, collection names and language-dependent
        /// values.
        /// </summary>
        private readonly Bravaza.ProductConfigurator.Core.Configure.Configuration _configuration;
        /// <summary>
        /// Holds the result being built; set by the instance Build before option collections are
        /// created and returned from it.
        /// </summary>
        private Configuration? _currentConfiguration;
        public ConfigurationBuilder(ResourceManager strings, Bravaza.ProductConfigurator.Core.Configure.Configuration configuration)
        {
            _strings = strings;
            _configuration = configuration;
        }

        /// <summary>
        /// The order matters: Build must run first because ProcessInternalAttribute overwrites the
        /// order numbers that Build left empty. It then replaces OptionCollectionList on an invalid
        /// status, and it patches ConnectedOrderNumber on the collections Build created.
        /// </summary>
        public static (Configuration configuration, ConfigurationStatus status) BuildConfiguration(Bravaza.ProductConfigurator.Core.Configure.Configuration configuration, IOrderNumbers inputOrderNumbers, string language, ResourceManager strings)
        {
            var builder = new ConfigurationBuilder(strings, configuration);

            // Builds from the root object only; nested objects of the state are not visited.
            var testConfiguration = builder.Build(configuration.State.RootObject, language);

            var configurationStatus = new ConfigurationStatus();

            // Fills ConfigConsequence, ResultStatus and OrderNumbers on testConfiguration from the
            // ECSI_ attributes that Build skipped.
            ProcessInternalAttribute(testConfiguration, configuration.State.RootObject);
            
            //WORKAROUND PSCT client for Sys15 can make a call GetBaseTypeOrderNumberConsequence, but instead will send checkIfBaseTypeOrderNumber, so we need to make additional check - if BaseTypeOrderNumber is in response configuration or in input configuration
            var baseTypeOrderNumber = string.IsNullOrEmpty(testConfiguration.OrderNumbers.BaseTypeOrderNumber) ? inputOrderNumbers.BaseTypeOrderNumber : testConfiguration.OrderNumbers.BaseTypeOrderNumber;
            
            // The order numbers are rebuilt with the resolved base type, so an engine result with
            // an empty base type and an input base type of X ends up carrying X.
            testConfiguration.OrderNumbers = new OrderNumbers(testConfiguration.OrderNumbers.PrimaryOrderNumber, testConfiguration.OrderNumbers.SecondaryOrderNumbers, baseTypeOrderNumber);

            // The status is copied from the objects created in ProcessInternalAttribute, so caller
            // and configuration share the same instances.
            configurationStatus.ResultStatus = testConfiguration.ResultStatus;
            configurationStatus.ConfigurationConsequence = testConfiguration.ConfigConsequence;

            return (testConfiguration, configurationStatus);
        }

        /// <summary>
        /// Starts with empty primary and base-type numbers and no secondary numbers, so every
        /// collection built here first gets an empty ConnectedOrderNumber.
        /// </summary>
        private Configuration Build(ConfigurationObject obj, string lang)
        {
            _currentConfiguration = new Configuration()
            {
                OrderNumbers = new OrderNumbers("", new List<IOrderNumberWithQuantity>(), "")
        };           
            // Stored on the field before returning so the configuration object exists while its
            // collections are built.
            _currentConfiguration.OptionCollectionList = Build(obj.Attributes, _currentConfiguration.OrderNumbers, lang);
            return _currentConfiguration;
        }
        /// <summary>
        /// Processes internal attributes for MLFB, config consequence and response status based on config object
        /// </summary>
        /// <param name="configuration">Configuration object</param>
        /// <param name="cfgObject">Config Object: as part of configuration report</param>
        private static void ProcessInternalAttribute(Configuration configuration, ConfigurationObject cfgObject)
        {
            // Both builders are fresh per call. Each attribute is tested against them in a fixed
            // order, so an attribute claimed by the consequence builder never reaches the status
            // or MLFB branches.
            var configConsequenceBuilder = new ConfigurationConsequenceBuilder();
            var configStatusBuilder = new ConfigurationStatusBuilder();

            // Fresh objects are assigned first, so earlier values on the configuration are
            // discarded even when no matching attribute exists.
            configuration.ConfigConsequence = new ConfigurationConsequence();
            configuration.ResultStatus = new ResultStatus();

            foreach (var attribute in cfgObject.Attributes)
            {
                // Consequence attributes are merged into the single ConfigConsequence object.
                // Status attributes replace ResultStatus with the builder's returned value.
                if (configConsequenceBuilder.IsConfigConsequenceAttribute(attribute))
                {
                    configConsequenceBuilder.AddConfigurationConsequence(configuration.ConfigConsequence, attribute);
                }
                else if (configStatusBuilder.IsStatusAttribute(attribute))
                {
                    configuration.ResultStatus = configStatusBuilder.UpdateConfigurationStatus(configuration.ResultStatus, attribute);
                }
                else if (attribute.Id == "ECSI_MLFB")
                {
                    // Only the first selected value is used. OrderNumbers is rebuilt with the
                    // other two parts kept, so a repeated ECSI_MLFB attribute lets the later one
                    // win.
                    var orderNumber = Convert.ToString(attribute.Values.FirstOrDefault(x => x.IsSelected)?.Value, CultureInfo.InvariantCulture);
                    configuration.OrderNumbers = new OrderNumbers(orderNumber, configuration.OrderNumbers.SecondaryOrderNumbers, configuration.OrderNumbers.BaseTypeOrderNumber);
                }
                else if (attribute.Id == "ECSI_MLFB_SEC")
                {
                    // The selected text is split into secondary order numbers with quantities; see
                    // ParseSecOrderNumbers.
                    var orderNumber = Convert.ToString(attribute.Values.FirstOrDefault(x => x.IsSelected)?.Value, CultureInfo.InvariantCulture);
                    configuration.OrderNumbers = new OrderNumbers(configuration.OrderNumbers.PrimaryOrderNumber, ParseSecOrderNumbers(orderNumber), configuration.OrderNumbers.BaseTypeOrderNumber);
                }
                else if (attribute.Id == "ECSI_MLFB_BASE_TYPE")
                {
                    // Sets the base type from the engine. BuildConfiguration falls back to the
                    // caller's value only when this ends up null or empty.
                    var baseTypeOrderNumber = Convert.ToString(attribute.Values.FirstOrDefault(x => x.IsSelected)?.Value, CultureInfo.InvariantCulture);
                    configuration.OrderNumbers = new OrderNumbers(configuration.OrderNumbers.PrimaryOrderNumber, configuration.OrderNumbers.SecondaryOrderNumbers, baseTypeOrderNumber);
                }
            }

            //efect of status:
            if (configuration.ResultStatus.State == ResultState.Invalid)
            {
                //SysWeb has problem to process when response with status is invalid and cfg. data is not empty
                //To make SysWeb happy we need to empty OptionCollectionList when status is invalid
                configuration.OptionCollectionList = new List<IOptionCollection>();
            }
            // Needed because Build ran before the primary order number was known. Every collection
            // was created with the empty placeholder, so each is updated here. The cast holds
            // because the instance Build creates only OptionCollection instances.
            foreach (var optionCollection in configuration.OptionCollectionList)
            {
                //WORKAROUND for SysWeb : on response side OptionCollection hsa ConnectedOrderNumber property, SysWeb was checking was there some input value - but former code allways returrned null: Bravaza.ECS.ConfigurationPlugin/ConfigurationProcessor.cs
                //now Siemens.Sizer.ConfigurationEngineInterface.Implementation.OptionCollection has property ConnectedOrderNumber, that is why we need update it
                ((OptionCollection)optionCollection).ConnectedOrderNumber = configuration.OrderNumbers.PrimaryOrderNumber;
            }

        }

        /// <summary>
        /// Parse secondary order numbers from string.
        /// </summary>
        /// <param name="secOrderNumbersList"></param>
        /// <returns></returns>
        private static List<IOrderNumberWithQuantity> ParseSecOrderNumbers(string secOrderNumbersList)
        {
            // Null or empty input yields an empty list rather than null.
            var result = new List<IOrderNumberWithQuantity>();
            if (string.IsNullOrEmpty(secOrderNumbersList))
            {
                return result;
            }

            // The helper parse is tried first; only when it returns null is the raw text split on
            // semicolons.
            var mlfbSecList = MlfbSec.ParseMlfbSec(secOrderNumbersList);

            var datas = new List<MlfbSec>();
            // Counts occurrences per order number with the dictionary's default case-sensitive
            // string keys, while datas keeps the first occurrence of each in input order.
            var datasWithCount = new Dictionary<string, int>();
            if (mlfbSecList is not null)
            {
                foreach (var mlfbSec in mlfbSecList)
                {
                    // Entries without an order number are dropped, so they count toward nothing.
                    if (string.IsNullOrWhiteSpace(mlfbSec.mlfb))
                    {
                        continue;
                    }
                    if (datasWithCount.ContainsKey(mlfbSec.mlfb))
                    {
                        datasWithCount[mlfbSec.mlfb]++;
                    }
                    else
                    {
                        datasWithCount[mlfbSec.mlfb] = 1;
                        // Only the first entry for an order number is kept, so its article text
                        // and manufacturer are the ones reported.
                        datas.Add(mlfbSec);
                    }

                }
            }
            else
            {
                // For example, "A;B;;A" gives A twice and B once. The empty segment is skipped, so
                // the result is A with quantity 2 followed by B with quantity 1.
                var pairs = secOrderNumbersList.Split(';');
                foreach (var s in pairs)
                {
                    if (string.IsNullOrWhiteSpace(s))
                    {
                        continue;
                    }

                    if (datasWithCount.ContainsKey(s))
                    {
                        datasWithCount[s]++;
                    }
                    else
                    {
                        datasWithCount[s] = 1;
                        // Entries made in this fallback path set only the order number, leaving
                        // article text and manufacturer unassigned.
                        var mlfbSec = new MlfbSec()
                        {
                            mlfb = s,
                        };
                        datas.Add(mlfbSec);
                    }
                }
            }

            foreach (var sec in datas)
            {
                // The quantity is the total count for that order number across the whole input,
                // not for this entry.
                var orderNumberWithQuantity = new OrderNumberWithQuantity(sec.articleText, sec.manufacturer, sec.mlfb, datasWithCount[sec.mlfb]);

                result.Add(orderNumberWithQuantity);
            }

            return result;
        }

        /// <summary>
        /// Replicates a text n-times without separator.
        /// </summary>
        /// <param name="text">The text to replicate.</param>
        /// <param name="n">The number of replications.</param>
        /// <returns>The replicated text.</returns>
        public static string ReplicateString(string text, int n)
        {
            // For example, ("ab", 3) gives "ababab", while any n of zero or below gives an empty
            // string.
            if (n == 1)
            {
                return text;
            }

            if (n > 1)
            {
                var sb = new StringBuilder();
                for (var i = 0; i < n; ++i)
                {
                    sb.Append(text);
                }

                return sb.ToString();
            }

            return "";
        }

        /// <summary>
        /// Formats a value as a culture-invariant string, so the decimal separator is always a dot.
        /// </summary>
        public static string GenerateContextValueString(object value)
        {
            switch (value)
            {
                case null:
                    return "";
                // Uses the general format, so 2.5 becomes "2.5" regardless of the current culture.
                case double doubleValue:
                    return doubleValue.ToString("G", CultureInfo.InvariantCulture);
                case int intValue:
                    return intValue.ToString(CultureInfo.InvariantCulture);
                case bool boolValue:
                    // Booleans become digits, so true gives "1" and false gives "0".
                    return boolValue ? "1" : "0";
                // Joins the integers with semicolons. For example, {1, 2, 3} first builds "1;2;3;"
                // and the trailing separator is then cut to give "1;2;3"; an empty list gives "".
                case List<int> values:
                    {
                        var numbersAsString = "";
                        foreach (var j in values)
                        {
                            numbersAsString += j.ToString(CultureInfo.InvariantCulture) + ";";
                        }

                        if (numbersAsString.Length > 0)
                        {
                            numbersAsString = numbersAsString[..^1];
                        }

                        return numbersAsString;
                    }
                default:
                    // Every other type goes through Convert.ToString, with null mapped to an empty
                    // string.
                    return Convert.ToString(value, CultureInfo.InvariantCulture) ?? string.Empty;
            }
        }

        /// <summary>
        /// Groups options into collections in order of first appearance, keyed by the translated
        /// collection name.
        /// </summary>
        private IReadOnlyList<IOptionCollection> Build(IList<ConfigurationAttribute> attributes, IOrderNumbers orderNumbers, string lang)
        {
            // Maps a translated collection name to the same list object held by its
            // OptionCollection, so options added later show up in that collection.
            var collections = new Dictionary<string, List<IOption>>();
            var result = new List<OptionCollection>();
            foreach (var attribute in attributes)
            {
                // When no ViewLevel property matches, the null-conditional chain yields null, so
                // only an explicit "0" hides an attribute.
                var viewLevel = Convert.ToString(attribute?.Properties?.FirstOrDefault(x => x.Key == "ViewLevel").Value?.Value, CultureInfo.InvariantCulture);
                // ECSI_ attributes are skipped here because ProcessInternalAttribute consumes them
                // instead.
                if (IsInternalAttribute(attribute) || viewLevel == "0")
                    continue;

                var option = Build(attribute, lang);
                // The Control property names the collection. An attribute without one falls into a
                // collection with an empty id.
                var collectionId = Convert.ToString(attribute?.Properties?.FirstOrDefault(x => x.Key == "Control").Value?.Value, CultureInfo.InvariantCulture) ?? "";
                var collectionName = _configuration.GetTranslationForLanguage(collectionId, lang);
                // Two Control ids that translate to the same name share one collection, which
                // keeps the id of the first.
                if (!collections.ContainsKey(collectionName))
                {
                    var options = new List<IOption>();
                    result.Add(new OptionCollection
                    {
                        CollectionId = collectionId,
                        CollectionName = collectionName,
                        OptionList = options,
                        ConnectedOrderNumber = orderNumbers.PrimaryOrderNumber
                    });
                    collections[collectionName] = options;
                }
                collections[collectionName].Add(option);
            }

            return result;
        }

        /// <summary>
        /// Maps one attribute to an Option, choosing value lists by render type and translating the
        /// attribute id for the display name.
        /// </summary>
        private IOption Build(ConfigurationAttribute attribute, string lang)
        {
            var renderType = MapToRenderType(attribute);
            // An attribute is shown read-only if the engine disallows it or marks it read-only.
            var isReadOnly = !attribute.IsAllowed || attribute.IsReadOnly;
            var infoFile = Convert.ToString(attribute?.Properties?.FirstOrDefault(x => x.Key == "InfoFile").Value?.Value, CultureInfo.InvariantCulture);
            Uri? uriInfoFile = null;
            if (!string.IsNullOrEmpty(infoFile))
            {
                // A help-file URI is built only when an InfoFile property is present and
                // non-empty.
                uriInfoFile = CreateUri(infoFile, lang);
            }

            // Each render type supplies its own selected value and list. Any other type gets no
            // selection and no values.
            var (selectedValue, optionValues) = renderType switch
            {
                RenderTypes.Combobox => FillComoBoxOptionValues(attribute, lang),
                RenderTypes.Checkbox => FillCheckBoxOptionValues(attribute, lang),
                RenderTypes.EditBox => FillEditFieldOptionValues(attribute),
                _ => (null, new List<IOptionValue>())
            };
            var name = _configuration.GetTranslationForLanguage(attribute.Id, lang);
            // The option's collection name comes from the attribute's first group, unlike the
            // Control property used for grouping in the collection Build.
            var collectionName = _configuration.GetTranslationForLanguage(attribute?.Groups?.FirstOrDefault() ?? "", lang);
            return new Option(attribute.Id, collectionName, name,
                                optionValues, selectedValue, renderType,
                                uriInfoFile, attribute.IsActive && attribute.IsVisible, isReadOnly);
        }

        /// <summary>
        /// Every value becomes an option value. If several are selected, the last selected one is
        /// returned as the selection; a null Values list gives an empty list and no selection.
        /// </summary>
        private (IOptionValue?, IReadOnlyList<IOptionValue>) FillComoBoxOptionValues(ConfigurationAttribute attribute, string lang)
        {
            IOptionValue? optionSelected = null;
            var optionValues = new List<IOptionValue>();
            if (attribute.Values != null)
            {
                foreach (var value in attribute.Values)
                {
                    var optionValue = Build(attribute, value, lang);
                    if (value.IsSelected)
                    {
                        optionSelected = optionValue;
                    }
                    optionValues.Add(optionValue);
                }
            }

            return (optionSelected, optionValues);
        }
        /// <summary>
        /// The engine values are only checked for a selection. The returned list is always the
        /// fixed pair False then True, with True chosen if any engine value is selected.
        /// </summary>
        private (IOptionValue?, IReadOnlyList<IOptionValue>) FillCheckBoxOptionValues(ConfigurationAttribute attribute, string lang)
        {
            var valueIsTrue = false;
            var optionValues = new List<IOptionValue>();
            if (attribute.Values != null)
            {
                foreach (var value in attribute.Values)
                {
                    if (value.IsSelected)
                    {
                        valueIsTrue = true;
                        break;
                    }
                }
            }

            IOptionValue opTrue;
            IOptionValue opFalse;
            lock (_strings)
            {
                opTrue = new OptionValue("True", "True", true, false, null, null, null, null);
                opFalse = new OptionValue("False", "False", true, false, null, null, null, null);
            }

            optionValues.Add(opFalse);
            optionValues.Add(opTrue);

            IOptionValue selectedValue;
            if (valueIsTrue)
            {
                selectedValue = opTrue;
            }
            else
            {
                selectedValue = opFalse;
            }

            return (selectedValue, optionValues);
        }
        /// <summary>
        /// The first engine value becomes both the only option value and the selection. An
        /// attribute with no values gives a single empty-string value.
        /// </summary>
        private static (IOptionValue?, IReadOnlyList<IOptionValue>) FillEditFieldOptionValues(ConfigurationAttribute attribute)
        {

            var optionValues = new List<IOptionValue>();

            var value = Convert.ToString(attribute.Values.FirstOrDefault()?.Value, CultureInfo.InvariantCulture) ?? "";
            var valueOption = new OptionValue(value, value, true, true, null, null, null, null);
            optionValues.Add(valueOption);

            return (valueOption, optionValues);
        }

        /// <summary>
        /// The untranslated value text is kept as the key while the display text may be translated.
        /// </summary>
        private IOptionValue Build(ConfigurationAttribute attribute, ConfigurationValue attributeValue, string lang)
        {
            var infoFile =
                Convert.ToString(attributeValue?.Properties?.FirstOrDefault(x => x.Key == "InfoFile").Value?.Value, CultureInfo.InvariantCulture);
            // Image and info-file paths go through CreateUri, which returns null for blank paths.
            var uriImage = CreateUri(attributeValue.Image, lang);
            var uriInfoFile = CreateUri(infoFile, lang);
            var optionValueText = Convert.ToString(attributeValue?.Value, CultureInfo.InvariantCulture);            
            var text = optionValueText;
            if (attribute.IsLanguageDependent)
            {
                // The attribute id is passed as context so the same value text can translate
                // differently per attribute.
                text = _configuration.GetTranslationForLanguageAndContext(text, lang, attribute.Id);//include context in key to make sure cfgObject values will be transleted only for one attribute (in other case it maybe returns not correct translation)
            }
            var optionValue = new OptionValue(optionValueText, text, attributeValue.IsActive, false, null, uriImage, uriInfoFile, null);
            return optionValue;
        }

        /// <summary>
        /// Editable attributes are always edit boxes. An attribute whose only value is "T" becomes
        /// a checkbox. Everything else, including ["T", "F"], becomes a combobox.
        /// </summary>
        private static RenderTypes MapToRenderType(ConfigurationAttribute attribute)
        {
            if (attribute.IsEditable)
            {
                return RenderTypes.EditBox;
            }

            if (attribute.Values.Count == 1)
            {
                var value = Convert.ToString(attribute.Values[0]?.Value, CultureInfo.InvariantCulture);
                if (value == "T")
                {
                    return RenderTypes.Checkbox;
                }
            }

            return RenderTypes.Combobox;
        }

        /// <summary>
        /// Resolves a help or image path to a relative URI with the %LANG% placeholder replaced by
        /// a two-letter upper-case language code.
        /// </summary>
        private static Uri? CreateUri(string path, string lang)
        {
            // <siafilterhelpdata>GBPPartsGuidance/Help_Data/%LANG%/Images/Sample_EffectivePowerCurve_en.jpg</siafilterhelpdata>

            var lang3 = lang?.Substring(0, 2)?.ToUpperInvariant() ?? "EN";
            // Chinese falls back to English, so "zh-CN" resolves to EN while "de-DE" resolves to
            // DE. A null language also gives EN.
            if (lang3 == "ZH")
            {
                lang3 = "EN";
            }

            // Blank or whitespace paths give null rather than a URI.
            Uri? uri = null;
            if (!string.IsNullOrWhiteSpace(path))
            {
                // Backslashes are normalised and leading slashes removed so the path stays
                // relative under BravazaEngine/Help_Data. For example, "\Img\%LANG%\a.jpg" with
                // "de" gives "BravazaEngine/Help_Data/Img/DE/a.jpg".
                var convertedPath = path.Replace('\\', '/').TrimStart('/').Replace("%LANG%", lang3);
                uri = new Uri($"BravazaEngine/Help_Data/{convertedPath}", UriKind.Relative);
            }

            return uri;
        }

        /// <summary>
        /// Attributes whose id begins with ECSI_ are treated as internal, hidden from the option
        /// lists and read by ProcessInternalAttribute.
        /// </summary>
        private static bool IsInternalAttribute(ConfigurationAttribute attribute)
        {
            var result = false;
            if (attribute.Id.StartsWith("ECSI_"))
            {
                result = true;
            }

            return result;
        }

    }
}
