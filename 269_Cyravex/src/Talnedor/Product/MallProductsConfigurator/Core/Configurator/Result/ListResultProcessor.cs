/*
 * Extracts a single <list> block from a configurator result and removes "ns1:" prefixes and
 * namespaces, so elements can be found by plain local names. It then builds a
 * DtConfigurationResultArgument from the first savedata value and from one DtMlfb per qualifying
 * entry inside each position. The argument goes to CreateOrUpdateMallProductsArticleCommand for
 * the device through the virtual Process, and is then returned. When the text holds no list block
 * or more than one, null is returned and no command runs; XML that fails to parse raises
 * MallProductsConfiguratorException.
 */
using Cyravex.Talnedor.Product.MallProductsConfigurator.Core.ValueObjects;
using Cyravex.Base.Prism.SelectionTool.Commands;
using Cyravex.Base.Prism.SelectionTool.Commands.Business;
using Cyravex.Collections;
using Cyravex.Base.Prism.SelectionTool.Commands.Business.ValueObjects;
using Cyravex.Business.SelectionTool.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace Cyravex.Talnedor.Product.MallProductsConfigurator.Core.Configurator.Result
{
    internal class ListResultProcessor : IResultProcessor
    {
        /// <summary>
        /// [\s\S] spans line breaks, and the lazy quantifier keeps each match to one opening and
        /// one closing tag, so two separate list blocks yield two matches and Parse rejects them.
        /// </summary>
        private const string ListPattern = "<list[\\s\\S]*?</list>";
        private const string DtNamespace = "ns1";

        public DtConfigurationResultArgument ProcessResult(string result, Device forDevice)
        {
            var toProcess = Parse(result);
            if (toProcess == null)
            {
                return null;
            }

            Process(toProcess, forDevice);

            return toProcess;
        }

        private static DtConfigurationResultArgument Parse(string result)
        {

            MatchCollection matchCollection = Regex.Matches(result, ListPattern, RegexOptions.RightToLeft);
            if (matchCollection.Count != 1)
            {
                return null;
            }

            var xmlData = ParseXml(matchCollection[0].Value);
            if (xmlData == null)
            {
                return null;
            }

            // Required because the string overloads of DescendantsAndSelf look up names with no
            // namespace; an element still in a default namespace would not match XmlNodes.
            xmlData = StripNamespace(xmlData);
            if (xmlData == null)
            {
                return null;
            }

            return new DtConfigurationResultArgument()
            {
                ExtractedSaveData = ExtractSaveData(xmlData),
                ExtractedMlfbs = ExtractListMlfbs(xmlData).ToList()
            };
        }

        private static string ExtractSaveData(XElement data)
        {
            // Takes the first savedata element anywhere in the tree, including the root; a missing
            // value and an empty value both give null.
            var saveData = data?.DescendantsAndSelf(XmlNodes.SaveData).FirstOrDefault();
            if (saveData == null)
            {
                return null;
            }

            string d = saveData.Value;
            if (!string.IsNullOrEmpty(d))
            {
                return d;
            }

            return null;
        }

        private static IEnumerable<DtMlfb> ExtractListMlfbs(XElement decodedData)
        {
            // Counts positions to name mall groups: 1 becomes "A" via character code 65, 2 becomes
            // "B", and so on.
            var counter = 1;
            foreach (var positionData in decodedData?.DescendantsAndSelf(XmlNodes.Position) ?? Enumerable.Empty<XElement>())
            {
                foreach (var matchData in positionData?.DescendantsAndSelf(XmlNodes.Entry) ?? Enumerable.Empty<XElement>())
                {
                    // Entries without an order number or an integer quantity are skipped without
                    // error.
                    if (TryFilterListMlfbAndQuantity(matchData, out var mlfbAndQuantity))
                    {

                        {
                            // The first name element marks a Z-option: with order number O and
                            // name N, the result is Mlfb "O-Z" with ZOptions holding just N;
                            // without a name, the order number is used unchanged and ZOptions is
                            // empty.
                            var cinAndZOptions = FilterCinAndZOptions(matchData);
                            // Every entry of one position shares that position's first id, or an
                            // empty string if it has none.
                            var id = FilterId(positionData);
                            // UserInputs holds an item only when the entry has name, type and text
                            // elements; a null from FilterUserInputs becomes an empty sequence.
                            yield return new DtMlfb
                            {

                                Mlfb = mlfbAndQuantity.mlfb +
                                    (cinAndZOptions == null ? string.Empty : "-Z"),

                                Quantity = mlfbAndQuantity.quantity,
                                UserInputs = FilterUserInputs(matchData)?.Yield() ?? Enumerable.Empty<DtUserInput>(),
                                ZOptions = cinAndZOptions?.Yield() ?? Enumerable.Empty<string>(),
                                MallGroup = ((char)(counter + 64)).ToString(),
                                Id = id,
                            };
                            
                        }
                    }
                }
                // Incremented for every position, even one that yields no entries, so group
                // letters can skip: if the second position has none, the third position's entries
                // get "C".
                counter++;
            }
        }

        /// <summary>
        /// Requires both an order-number and a quantity that int.TryParse accepts; on failure the
        /// out value is an empty number with quantity 0.
        /// </summary>
        private static bool TryFilterListMlfbAndQuantity(XElement matchData, out (string mlfb, int quantity) mlfbAndQuantity)
        {
            var mlfb = matchData.DescendantsAndSelf(XmlNodes.OrderNumber).FirstOrDefault()?.Value;

            if (int.TryParse(matchData.DescendantsAndSelf(XmlNodes.Quantity).FirstOrDefault()?.Value, out var quantity) && mlfb != null)
            {
                mlfbAndQuantity = new(mlfb, quantity);
                return true;
            }

            mlfbAndQuantity = new(string.Empty, 0);
            return false;
        }

        /// <summary>
        /// Reads the same name element that FilterUserInputs turns into KagName.
        /// </summary>
        private static string FilterCinAndZOptions(XElement matchData) => matchData.DescendantsAndSelf(XmlNodes.Name).FirstOrDefault()?.Value;

        private static DtUserInput FilterUserInputs(XElement matchData)
        {
            var name = matchData.DescendantsAndSelf(XmlNodes.Name).FirstOrDefault();
            var type = matchData.DescendantsAndSelf(XmlNodes.Type).FirstOrDefault();
            var text = matchData.DescendantsAndSelf(XmlNodes.Text).FirstOrDefault();

            if (name == null || type == null || text == null)
            {
                return null;
            }

            return new DtUserInput
            {
                RowType = DtUserInput.Convert(type.Value),
                UserText = text.Value,
                KagName = name.Value
            };
        }

        private static string FilterId(XElement positionData) => positionData?.DescendantsAndSelf(XmlNodes.Id).FirstOrDefault()?.Value ?? string.Empty;

        /// <summary>
        /// Virtual, so a subclass can replace the article update while keeping the parsing; the
        /// command is marked completed and executed with a null parameter.
        /// </summary>
        protected virtual void Process(DtConfigurationResultArgument resultData, Device forDevice)
        {
            new CreateOrUpdateMallProductsArticleCommand
            {
                CurrentDevice = forDevice,
                ExtractedMlfbs = resultData.ExtractedMlfbs,
                ExtractedSaveData = resultData.ExtractedSaveData,
                IsCompleted = true
            }
            .Execute(null);
        }

        /// <summary>
        /// Parses a string to an <see cref="XElement"/>.
        /// </summary>
        /// <exception cref="MallProductsConfiguratorException"></exception>
        private static XElement ParseXml(string data)
        {
            if (data == null)
            {
                return null;
            }

            try
            {
                // Normalizing inside the try means any failure, including XElement.Parse on the
                // null left by an empty string, is wrapped in MallProductsConfiguratorException.
                data = Normalize(data);

                return XElement.Parse(data);
            }
            catch (Exception innerException)
            {
                throw new MallProductsConfiguratorException($"could not convert data to 'System.Xml.Linq.XElement'\r\nData: {data}", innerException);
            }
        }

        /// <summary>
        /// Normalizes the string if it's not empty or null.
        /// </summary>
        private static string Normalize(string data)
        {
            if (string.IsNullOrEmpty(data))
            {
                return null;
            }

            // Plain text replacement: it removes "ns1:" from element names and also from attribute
            // values and text, while an "xmlns:ns1" declaration stays, since no colon follows ns1
            // there.
            return data.Replace($"{DtNamespace}:", string.Empty).ToString();

        }

        /// <summary>
        /// This replaces the namespace element with a unnamespaced element.
        /// </summary>
        private static XElement StripNamespace(XElement root)
        {
            // Rebuilds the tree recursively: an element with child elements keeps only those
            // children, dropping any mixed text, and a leaf keeps its text value.
            var name = XName.Get(root.Name.LocalName);
            var content = root.HasElements
                ? root.Elements().Select(StripNamespace)
                : (object)root.Value;

            var newRoot = new XElement(name, content);
            // Namespace declarations are dropped so the rebuilt elements carry no namespace; other
            // attributes are copied as they are.
            newRoot.ReplaceAttributes(root.Attributes().Where(attr => !attr.IsNamespaceDeclaration));

            return newRoot;
        }

        private struct XmlNodes
        {
            public const string SaveData = "savedata";
            public const string Position = "position";
            public const string Entry = "entry";
            public const string OrderNumber = "order-number";
            public const string Quantity = "quantity";
            public const string Name = "name";
            public const string Type = "type";
            public const string Text = "text";
            public const string Id = "id";
        }
    }
}
