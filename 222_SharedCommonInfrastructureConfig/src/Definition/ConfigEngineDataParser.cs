/*
 * Turns one XML configuration file into a ConfigEngineDataDef tree. ParseDefinition validates the
 * file against an XSD, stamps every element with its source line in a LineNumber attribute and
 * deserializes it into the Xml model classes. ProcessConfigEngineData then converts order numbers,
 * options, conditions, choices, consequences and extensions recursively, building dotted resource
 * ids as it goes. Afterwards a DependencyResolver sets the evaluation order and PreProcessConfig
 * fills the display order and extensions. Structural errors are thrown as DefinitionException deep
 * in the conversion and caught in ParseDefinition, which then returns null.
 */
using Shared.Common.Infrastructure.ConfigurationEngine.Definition.Condition;
using Shared.Common.Infrastructure.ConfigurationEngine.Definition.Def;
using Shared.Common.Infrastructure.ConfigurationEngine.Definition.Enum;
using Shared.Common.Infrastructure.ConfigurationEngine.Definition.Xml;
using Shared.Common.Infrastructure.ConfigurationEngine.Infrastructure;
using Shared.Common.Infrastructure.ConfigurationEngine.Infrastructure.Dependency;
using Shared.Common.Infrastructure.ConfigurationEngine.Infrastructure.Exception;
using Shared.Common.Infrastructure.ConfigurationEngine.Infrastructure.Extension;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using System.Xml.Serialization;
using Siemens.Sizer.Logging.Interfaces;

namespace Shared.Common.Infrastructure.ConfigurationEngine.Definition
{
    internal class ConfigEngineDataParser
    {
        /// <summary>
        /// Must equal the name of the LineNumber properties on the Xml classes. Their bare
        /// [XmlAttribute] uses the property name, so the stamped attribute is read back into them
        /// during deserialization.
        /// </summary>
        private const string XmlLineNumber = "LineNumber";
        private readonly ISizerLogging _logging;
        private readonly ComparerFactory _comparerFactory = new ComparerFactory();

        /// <summary>
        /// Static, so one extension lookup is shared by every parser instance.
        /// </summary>
        private static readonly ExtensionManager ExtensionManager = new ExtensionManager();

        public ConfigEngineDataParser(ISizerLogging log)
        {
            _logging = log;
        }

        /// <summary>
        /// Returns null when schema validation reports an error, when deserialization yields no
        /// ConfigEngineDataXml, or when one of the five caught exception types is raised; each
        /// caught exception is logged first. Exception types not caught here reach the caller.
        /// </summary>
        internal ConfigEngineDataDef? ParseDefinition(string fileName, string xsdFileName)
        {
            try
            {
                var xmlSchea = new XmlSchemaSet();
                using (var xmlTextReader = new StreamReader(xsdFileName))
                {
                    using var reader = XmlReader.Create(xmlTextReader);
                    xmlSchea.Add(string.Empty, reader);
                }

                var xmlSerializer = new XmlSerializer(typeof(ConfigEngineDataXml));

                using var xmlTextReader1 = new StreamReader(fileName);
                // SetLineInfo is what makes the IXmlLineInfo cast below return real line numbers;
                // without it every stamped LineNumber would be 0.
                var xdocument = XDocument.Load(xmlTextReader1,
                    LoadOptions.PreserveWhitespace | LoadOptions.SetLineInfo);

                // Captured by the validation callback. Only an Error-severity event clears it, so
                // a file with warnings alone still goes through.
                var schemaValid = true;
                // With a handler supplied, schema problems go to the callback instead of being
                // thrown, so every problem in the file is logged before the check below.
                xdocument.Validate(xmlSchea,
                    (_, args) => { ValidationEventHandler(fileName, args, ref schemaValid); });

                if (schemaValid)
                {
                    // Descendants covers the root element and every nested element, so each Xml
                    // model object can carry the line of its own element.
                    foreach (var element in xdocument.Descendants())
                    {
                        var lineinfo = (IXmlLineInfo)element;
                        // Add the line info in the hidden XML attributes
                        // so it can be retrieved after the inflation
                        element.SetAttributeValue(XName.Get(XmlLineNumber), lineinfo.LineNumber);
                    }
                    
                    // The reader runs over the modified tree, which is why the stamped LineNumber
                    // attributes reach the serializer.
                    using var reader = xdocument.CreateReader();
                    // A document shape the serializer cannot map raises InvalidOperationException,
                    // which the first catch logs.
                    if (xmlSerializer.Deserialize(reader) is not ConfigEngineDataXml configEngineDataXml)
                    {
                        return null;
                    }

                    // A DefinitionException thrown anywhere in the conversion lands in the catch
                    // below, so one bad option or condition discards the whole file.
                    return ProcessConfigEngineData(configEngineDataXml, fileName);
                }
            }
            catch (InvalidOperationException e)
            {
                // Each caught type is logged under the same logger name, with a message naming the
                // stage that failed.
                _logging.GetLogger("SizerConfigurationEngine").Error(e, "Internal Error, deserialization");
            }
            catch (IOException e)
            {
                _logging.GetLogger("SizerConfigurationEngine").Error(e, "Internal Error, IO problem");
            }
            catch (XmlException e)
            {
                _logging.GetLogger("SizerConfigurationEngine").Error(e, "Internal Error, xml parsing");

            }
            catch (XmlSchemaException e)
            {
                _logging.GetLogger("SizerConfigurationEngine").Error(e, "Internal Error, xml schema");
            }
            catch (DefinitionException e)
            {
                _logging.GetLogger("SizerConfigurationEngine").Error(e, "Internal error, wrong configuration");
            }

            // Also reached when schema validation failed, since that branch returns nothing
            // itself.
            return null;
        }

        /// <summary>
        /// Logs each schema event with its file, line and position. Errors also set success to
        /// false; warnings are only logged.
        /// </summary>
        private void ValidationEventHandler(string fileName, ValidationEventArgs e, ref bool success)
        {
            var logger = _logging.GetLogger("SizerConfigurationEngine");
            var logMessage = $"Configuration data schema validation failed! " +
                             $"File:{fileName} " +
                             $"Line:{e.Exception.LineNumber} " +
                             $"Position:{e.Exception.LinePosition} - " +
                             $"{e.Message}";

            switch (e.Severity)
            {
                case XmlSeverityType.Error:
                    logger.Error(logMessage);
                    success = false;
                    break;
                case XmlSeverityType.Warning:
                    logger.Warning(logMessage);
                    break;
            }
        }

        /// <summary>
        /// Order matters here. The definition must hold all converted order numbers before
        /// DependencyResolver inspects it, and EvaluationOrder is set before PreProcessConfig walks
        /// the options. Resource ids grow by appending ids with dots: data id "cfg", order number
        /// "on1" and option "opt" give "cfg.on1" and "cfg.on1.opt".
        /// </summary>
        private ConfigEngineDataDef? ProcessConfigEngineData(ConfigEngineDataXml configEngineDataXml, string fileName)
        {
            if (configEngineDataXml is null)
            {
                return null;
            }

            var baseResourceId = configEngineDataXml.Id;
            var defaultOrderNumber = ProcessOrderNumber(configEngineDataXml.PrimaryOrderNumber, true, baseResourceId);

            var additionalOrderNumberList =
                ProcessOrderNumberList(configEngineDataXml.AdditionalOrderNumbers, baseResourceId);

            var seriesIdList = ProcessSeriesIds(configEngineDataXml.SeriesIds);

            var configEngineData = new ConfigEngineDataDef(configEngineDataXml.Id,
                new TextDef(baseResourceId, configEngineDataXml.Text),
                defaultOrderNumber, additionalOrderNumberList, seriesIdList, fileName);

            var dependencyResolver = new DependencyResolver(configEngineData);
            configEngineData.EvaluationOrder = dependencyResolver.ResolveEvaluationOrder();
            PreProcessConfig(configEngineData);

            return configEngineData;
        }

        /// <summary>
        /// Splits a comma list into a set, dropping empty entries and any entry TryParseInteger
        /// rejects. For example, "1,,2,x,2" yields {1, 2}. Null or empty input gives an empty set.
        /// </summary>
        private ISet<int> ProcessSeriesIds(string? seriesIds)
        {
            var seriesIdSet = new HashSet<int>();
            if (!string.IsNullOrEmpty(seriesIds))
            {
                foreach (var seriesIdString in seriesIds.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    if (DataTypeParser.TryParseInteger(seriesIdString, out var seriesId))
                    {
                        seriesIdSet.Add(seriesId);
                    }
                }
            }

            return seriesIdSet;
        }

        /// <summary>
        /// Handles the primary order number first, then each additional one in list order, so
        /// DisplayOrder follows document order across order numbers.
        /// </summary>
        private void PreProcessConfig(ConfigEngineDataDef config)
        {
            PreProcessOptionList(config.PrimaryOrderNumber.Options, config);
            foreach (var additionalOrderNumberDef in config.AdditionalOrderNumbers)
            {
                PreProcessOptionList(additionalOrderNumberDef.Options, config);
            }
        }

        /// <summary>
        /// Walks depth-first in pre-order: each option is added before its sub-options, so a parent
        /// always precedes its children in DisplayOrder.
        /// </summary>
        private void PreProcessOptionList(IList<OptionDef>? optionList, ConfigEngineDataDef config)
        {
            if (optionList is null)
            {
                return;
            }

            foreach (var option in optionList)
            {
                // Options with RenderType.None are left out of DisplayOrder, but their sub-options
                // are still visited and may be added.
                if (option.RenderType != RenderType.None)
                {
                    config.DisplayOrder.Add(option);
                }

                // Every option is passed on here, whatever its render type.
                PreProcessExtensions(config, option);
                PreProcessOptionList(option.SubOptions, config);
            }
        }

        private static void PreProcessExtensions(ConfigEngineDataDef config, OptionDef optionDef)
        {
            config.AddExtension(optionDef);
        }

        /// <summary>
        /// Builds the non-primary order numbers; a null collection gives an empty list.
        /// </summary>
        private IList<OrderNumberDef> ProcessOrderNumberList(ICollection<OrderNumberXml>? orderNumberXmlList,
            string baseResourceId)
        {
            var orderNumberList = new List<OrderNumberDef>();
            if (orderNumberXmlList is null)
            {
                return orderNumberList;
            }

            foreach (var orderNumberXml in orderNumberXmlList)
            {
                orderNumberList.Add(ProcessOrderNumber(orderNumberXml, false, baseResourceId));
            }

            return orderNumberList;
        }

        private OrderNumberDef? ProcessOrderNumber(OrderNumberXml? orderNumberXml, bool isPrimary,
            string baseResourceId)
        {
            if (orderNumberXml is null)
            {
                return null;
            }

            // For example, base "cfg" and order number id "on1" give "cfg.on1", which prefixes all
            // option resource ids beneath it.
            var resourceId = baseResourceId + "." + orderNumberXml.Id;

            // Enum.TryParse without ignoreCase is case-sensitive, so the attribute must match the
            // enum member's spelling exactly. Numeric strings are accepted as well.
            if (!System.Enum.TryParse(orderNumberXml.Type, out OrderNumberType orderNumberType))
            {
                throw new DefinitionException(
                    $"Invalid OrderNumber type=\"{orderNumberXml.Type}\". Line: {orderNumberXml.LineNumber}");
            }

            var orderNumberDef = new OrderNumberDef(orderNumberXml.Id, isPrimary, orderNumberType,
                new TextDef(resourceId, orderNumberXml.GroupText), orderNumberXml.LineNumber);

            // Process options for orderNumber
            orderNumberDef.Options = ProcessOptionList(orderNumberXml.Options, null, orderNumberDef, resourceId);

            return orderNumberDef;
        }

        /// <summary>
        /// Builds a condition tree recursively. And, Or, Xor and Not become containers of their
        /// converted children. Every other operation is a leaf comparison: it must have no children
        /// and must carry a valid target, a targetId and a value, with an optional data type that
        /// defaults to String.
        /// </summary>
        private IList<ConditionDef> ProcessConditionList(IList<ConditionXml>? conditionXmlList)
        {
            var conditionDefList = new List<ConditionDef>();
            if (conditionXmlList is null)
            {
                return conditionDefList;
            }

            foreach (var conditionXml in conditionXmlList)
            {
                if (!System.Enum.TryParse(conditionXml.Operation, out Operation op))
                {
                    throw new DefinitionException(
                        $"Invalid Condition op=\"{conditionXml.Operation}\". Line: {conditionXml.LineNumber}");
                }

                // Is this only a container for more condition - boolean logic ?
                if (op is Operation.And or Operation.Or or Operation.Xor or Operation.Not)
                {
                    // A container whose Conditions is null gets an empty child list rather than an
                    // error.
                    var conditionDefList1 = ProcessConditionList(conditionXml.Conditions);
                    conditionDefList.Add(new ConditionDef(op, conditionDefList1, conditionXml.LineNumber));
                }
                else
                {
                    if (conditionXml.Conditions.Count > 0)
                    {
                        throw new DefinitionException(
                            $"Only boolean logic (e.g.: And, Or) conditions can have sub conditions. Line: {conditionXml.LineNumber}");
                    }

                    if (!System.Enum.TryParse(conditionXml.Target, out ConditionTarget target))
                    {
                        throw new DefinitionException(
                            $"Invalid Condition target=\"{conditionXml.Target}\". Line: {conditionXml.LineNumber}");
                    }

                    if (string.IsNullOrEmpty(conditionXml.TargetId))
                    {
                        throw new DefinitionException(
                            $"Missing mandatory targetId attribute on condition. Line: {conditionXml.LineNumber}");
                    }

                    var targetId = conditionXml.TargetId;
                    // Without a #field suffix, the comparison reads the target's Value.
                    var field = ConditionField.Value;

                    // Check is this a complex query - #Field present ? (e.g.: "my-option#Value")
                    // if there is no # in the targetId, it means it is a simple value comparison
                    var targetIdParts = conditionXml.TargetId.Split(new[] { '#' }, StringSplitOptions.RemoveEmptyEntries);
                    // RemoveEmptyEntries drops blank parts. So "a#Value#x" gives three parts and
                    // fails here, while "opt#" gives one part and leaves targetId as "opt#"
                    // unchanged.
                    if (targetIdParts.Length > 2)
                    {
                        throw new DefinitionException(
                            $"Only one # character is allowed in targetId=\"{conditionXml.TargetId}\". Line: {conditionXml.LineNumber}");
                    }

                    // For example, "my-option#Value" splits into targetId "my-option" and a field
                    // parsed from "Value".
                    if (targetIdParts.Length == 2)
                    {
                        targetId = targetIdParts[0];
                        if (!System.Enum.TryParse(targetIdParts[1], out field))
                        {
                            throw new DefinitionException(
                                $"Unsupported field '#{targetIdParts[1]}' in targetId=\"{conditionXml.TargetId}\". Line: {conditionXml.LineNumber}");
                        }
                    }

                    // Only null is rejected; an empty value string passes on to the comparer.
                    if (conditionXml.Value is null)
                    {
                        throw new DefinitionException(
                            $"Missing mandatory value attribute on condition. Line: {conditionXml.LineNumber}");
                    }

                    var conditionValue = conditionXml.Value;

                    var dataType = DataType.String;
                    // A missing or empty type keeps String; a type that is present but unknown
                    // throws.
                    if (!string.IsNullOrEmpty(conditionXml.Type) &&
                        !System.Enum.TryParse(conditionXml.Type, out dataType))
                    {
                        throw new DefinitionException(
                            $"Invalid Condition type=\"{conditionXml.Type}\". Line: {conditionXml.LineNumber}");
                    }

                    // The comparer is built here from the raw value, data type and operation, and
                    // is stored in the definition with them.
                    var comparer = _comparerFactory.CreateComparer(conditionXml.Value, dataType, op, conditionXml.LineNumber);
                    conditionDefList.Add(new ConditionCompareDef(op, target, targetId, field, conditionValue, dataType,
                        comparer, conditionXml.LineNumber));
                }
            }

            return conditionDefList;
        }

        /// <summary>
        /// Converts options in list order. Parent is null for the top-level options of an order
        /// number and is the enclosing option for sub-options.
        /// </summary>
        private IList<OptionDef> ProcessOptionList(IList<OptionXml>? optionXmlList, OptionDef? parent,
            OrderNumberDef orderNumber, string baseResourceId)
        {
            var optionDefList = new List<OptionDef>();
            if (optionXmlList is null)
            {
                return optionDefList;
            }

            foreach (var optionXml in optionXmlList)
            {
                optionDefList.Add(ProcessOption(optionXml, parent, orderNumber, baseResourceId));
            }

            return optionDefList;
        }

        private OptionDef? ProcessOption(OptionXml? optionXml, OptionDef? parent,
            OrderNumberDef orderNumber, string baseResourceId)
        {
            if (optionXml is null)
            {
                return null;
            }

            // For example, base "cfg.on1" and option id "opt" give "cfg.on1.opt" and the group
            // text id "cfg.on1.opt.GroupText". This id is also the base for choice and sub-option
            // ids.
            var resourceId = baseResourceId + "." + optionXml.Id;
            var groupResourceId = resourceId + ".GroupText";

            if (!System.Enum.TryParse(optionXml.Output, out OutputType output))
            {
                throw new DefinitionException(
                    $"Invalid Option output=\"{optionXml.Output}\". Line: {optionXml.LineNumber}");
            }

            if (!System.Enum.TryParse(optionXml.RenderType, out RenderType renderType))
            {
                throw new DefinitionException(
                    $"Invalid Option renderType=\"{optionXml.RenderType}\". Line: {optionXml.LineNumber}");
            }

            // bool.TryParse leaves false for a missing or unparsable value, so readOnly and
            // ignoreQuantityCheck default to false. Any casing of true is accepted.
            bool.TryParse(optionXml.ReadOnly, out var readOnly);
            bool.TryParse(optionXml.IgnoreQuantityCheck, out var ignoreQuantityCheck);

            // process conditions, they define whether this option is hidden
            var conditionDefList = ProcessConditionList(optionXml.Conditions);

            // The render type decides whether choices must carry numeric bounds.
            var choice = ProcessChoiceList(optionXml.Choices, resourceId, renderType);

            var optionExtensions = ProcessOptionExtensionList(optionXml.OptionExtensions);

            // The option is created before its sub-options so it can be passed to them as their
            // parent.
            var optionDef = new OptionDef(optionXml.Id, output, new TextDef(resourceId, optionXml.Text), renderType,
                readOnly,
                new TextDef(groupResourceId, optionXml.GroupText), conditionDefList, choice,
                optionExtensions, parent, orderNumber, optionXml.LineNumber, ignoreQuantityCheck);

            // A missing SubOption element yields null here, which ProcessOptionList turns into an
            // empty list.
            optionDef.SubOptions =
                ProcessOptionList(optionXml.SubOption?.Options, optionDef, orderNumber, resourceId);

            return optionDef;
        }

        /// <summary>
        /// Converts each choice. Numeric attributes are required only for NumericUpDown options,
        /// and quantity is either an integer or "#input".
        /// </summary>
        private IList<ChoiceDef> ProcessChoiceList(IList<ChoiceXml>? choiceXmlList, string baseResourceId,
            RenderType renderType)
        {
            var choiceList = new List<ChoiceDef>();
            if (choiceXmlList is null)
            {
                return choiceList;
            }

            foreach (var choiceXml in choiceXmlList)
            {
                bool.TryParse(choiceXml.Checked, out var isChecked);
                bool.TryParse(choiceXml.Default, out var isDefault);
                // Both bounds stay at -1 for choices of any other render type.
                var minNumber = -1;
                var maxNumber = -1;

                if (renderType == RenderType.NumericUpDown)
                {
                    // DefaultInput only has to parse as an integer; the original string is what
                    // gets stored.
                    if (string.IsNullOrEmpty(choiceXml.DefaultInput) ||
                        !int.TryParse(choiceXml.DefaultInput, out _))
                    {
                        throw new DefinitionException(
                            $"Choice defaultInput=\"{choiceXml.DefaultInput}\" is not a number. Line: {choiceXml.LineNumber}");
                    }

                    if (string.IsNullOrEmpty(choiceXml.NumMinimum) ||
                        !int.TryParse(choiceXml.NumMinimum, out minNumber))
                    {
                        throw new DefinitionException(
                            $"Choice numMinimum=\"{choiceXml.NumMinimum}\" is not a number. Line: {choiceXml.LineNumber}");
                    }

                    if (string.IsNullOrEmpty(choiceXml.NumMaximum) ||
                        !int.TryParse(choiceXml.NumMaximum, out maxNumber))
                    {
                        throw new DefinitionException(
                            $"Choice numMaximum=\"{choiceXml.NumMaximum}\" is not a number. Line: {choiceXml.LineNumber}");
                    }
                }

                // For example, quantity "3" gives 3 with QuantityField.None, and "#input" gives
                // QuantityField.Input with quantity left at -1. A missing quantity keeps -1 and
                // None.
                var quantity = -1;
                var quantityField = QuantityField.None;

                if (!string.IsNullOrEmpty(choiceXml.Quantity))
                {
                    // This is an exact, case-sensitive match; any other non-integer string throws.
                    if (choiceXml.Quantity == "#input")
                    {
                        quantityField = QuantityField.Input;
                    }
                    else if (!int.TryParse(choiceXml.Quantity, out quantity))
                    {
                        throw new DefinitionException(
                            $"Invalid Choice quantity=\"{choiceXml.Quantity}\". Line: {choiceXml.LineNumber}");
                    }
                }

                // process conditions, they define whether this choice is hidden
                var conditionDefList = ProcessConditionList(choiceXml.Conditions);

                var consequenceDefList = ProcessConsequenceList(choiceXml.Consequences);

                // For example, base "cfg.on1.opt" and choice id "c1" give the text ids
                // "cfg.on1.opt.c1", "cfg.on1.opt.c1.ArticleText" and
                // "cfg.on1.opt.c1.ManufacturerText".
                choiceList.Add(new ChoiceDef(choiceXml.Id, new TextDef(
                        baseResourceId + "." + choiceXml.Id, choiceXml.Text),
                    new TextDef(baseResourceId + "." + choiceXml.Id + ".ArticleText",
                        choiceXml.ArticleText), new TextDef(
                        baseResourceId + "." + choiceXml.Id + ".ManufacturerText",
                        choiceXml.ManufacturerText),
                    choiceXml.Value, isChecked, isDefault,
                    choiceXml.SubOptionId, quantity, quantityField,
                    minNumber, maxNumber, choiceXml.DefaultInput, conditionDefList, consequenceDefList,
                    choiceXml.LineNumber));
            }

            return choiceList;
        }

        /// <summary>
        /// Converts each consequence. Enum values are kept as the raw string; any other type must
        /// parse through DataTypeParser, or the whole file is rejected.
        /// </summary>
        private IList<ConsequenceDef> ProcessConsequenceList(List<ConsequenceXml> consequences)
        {
            IList<ConsequenceDef> consequenceDefList = new List<ConsequenceDef>();

            foreach (var consequenceXml in consequences)
            {
                if (!System.Enum.TryParse(consequenceXml.Type, out DataType dataType))
                {
                    throw new DefinitionException(
                        $"Invalid Consequence type=\"{consequenceXml.Type}\". Line: {consequenceXml.LineNumber}");
                }

                object value;
                // Enum values are not checked here.
                if (dataType == DataType.Enum)
                {
                    value = consequenceXml.Value;
                }
                else if (!DataTypeParser.TryParse(consequenceXml.Value, dataType, out value))
                {
                    throw new DefinitionException(
                        $"Consequence {consequenceXml.Id} value \"{consequenceXml.Value}\" is not a valid {dataType}. Line: {consequenceXml.LineNumber}");
                }

                // A missing or unparsable primary flag counts as false.
                bool.TryParse(consequenceXml.Primary, out var primary);
                var consequenceDef = new ConsequenceDef(consequenceXml.Id, value, dataType, primary,
                    consequenceXml.LineNumber);

                consequenceDefList.Add(consequenceDef);
            }

            return consequenceDefList;
        }

        /// <summary>
        /// Resolves each extension by its code through the shared ExtensionManager. An unknown code
        /// throws DefinitionException, which rejects the whole file.
        /// </summary>
        private IList<Interface.IOptionExtension> ProcessOptionExtensionList(
            IList<OptionExtensionXml>? optionExtensionXmlList)
        {
            var optionExtensionList = new List<Interface.IOptionExtension>();
            if (optionExtensionXmlList is null)
            {
                return optionExtensionList;
            }

            foreach (var optionExtensionXml in optionExtensionXmlList)
            {
                var optionExtension =
                    ExtensionManager.GetOptionExtension(optionExtensionXml.Code);
                if (optionExtension is null)
                {
                    throw new DefinitionException(
                        "OptionExtension with code " + optionExtensionXml.Code + " not found");
                }

                optionExtensionList.Add(optionExtension);
            }

            return optionExtensionList;
        }
    }
}
