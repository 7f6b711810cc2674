/*
 * Holds the result of one configuration run and turns it into the interface objects handed
 * outward. It keeps option data keyed by option id, top-level consequences, order-number data and
 * a status. ConvertToConfiguration builds one option collection titled with the translated
 * definition text, listing options in the definition's display order, and adds the consequences,
 * order numbers and status. ConvertToConfigurationStatus returns only the consequences and the
 * status. Options must be added with AddOption before conversion, because only ids found in the
 * dictionary appear in the output.
 */
using System.Collections.Generic;
using System.Linq;
using Shared.Common.Infrastructure.ConfigurationEngine.Definition.Def;
using Shared.Common.Infrastructure.ConfigurationEngine.Implementation;
using Shared.Common.Infrastructure.ConfigurationEngine.Interface;
using Siemens.Sizer.ConfigurationEngineInterface;

namespace Shared.Common.Infrastructure.ConfigurationEngine.DataObject
{
    internal class ActualConfigData : IActualConfigData
    {
        /// <summary>
        /// Lookup table filled by AddOption and read by GetOption; its own order does not matter,
        /// since output follows ConfigDef.DisplayOrder.
        /// </summary>
        readonly IDictionary<string, IOptionData>  _options = new Dictionary<string, IOptionData>();


        public ConfigEngineDataDef      ConfigDef       { get; set; }
        public IDictionary<string, object>    Consequences    { get; } = new Dictionary<string, object>();
        public IOrderNumbersData        OrderNumbers    { get; set; }
        /// <summary>
        /// Starts as Ok with an empty message; an Error state makes ConvertToConfiguration skip all
        /// conversion.
        /// </summary>
        public IResultStatus            Status          { get; set; } = new SizerResultStatus(ResultState.Ok, string.Empty);

        public IConfiguration ConvertToConfiguration(ITranslationHelper translationHelper)
        {
            // On error no options, consequences or order numbers are built, so ConfigDef and the
            // option data are never read and may be incomplete.
            if (Status.State == ResultState.Error)
            {
                return new SizerConfiguration(null, null, null, Status);
            }

            var optionCollection = new SizerOptionCollection(translationHelper.GetText(ConfigDef.Text),
                ConvertToOptionList(translationHelper), null);

            return new SizerConfiguration(new List<IOptionCollection> {optionCollection},
                ConvertToConfigConsequence(),
                OrderNumbers?.ConvertToOrderNumbers(),
                Status);
        }

        public IConfigurationStatus ConvertToConfigurationStatus()
        {
            return new SizerConfigurationStatus(ConvertToConfigConsequence(), Status);
        }

        /// <summary>
        /// Walks ConfigDef.DisplayOrder rather than the dictionary, so the output order follows the
        /// definition. Definitions without added data are skipped, and data whose id is not in
        /// DisplayOrder is left out. Example: display order A, B, C with data for A and C gives [A,
        /// C].
        /// </summary>
        IReadOnlyList<IOption> ConvertToOptionList(ITranslationHelper translationHelper)
        {
            List<Siemens.Sizer.ConfigurationEngineInterface.IOption> resultList = new List<Siemens.Sizer.ConfigurationEngineInterface.IOption>();

            foreach (var optionDef in ConfigDef.DisplayOrder)
            {
                var optionData = GetOption(optionDef.Id);
                if (optionData != null)
                {
                    resultList.Add(optionData.ConvertToOption(translationHelper));
                }
            }

            return resultList;
        }

        IConfigurationConsequence ConvertToConfigConsequence()
        {
            // top level consequences
            Dictionary<string, object> topLevel = new Dictionary<string, object>();
            // Copies into a fresh dictionary so the returned consequence does not share the
            // Consequences instance held here.
            foreach (var consequence in Consequences)
            {
                topLevel.Add(consequence.Key, consequence.Value);
            }
            IDictionary<string, IDictionary<string, object>> ordNumbers = new Dictionary<string, IDictionary<string, object>>();

            // if no order numbers return here
            if (OrderNumbers == null)
            {
                return new SizerConfigurationConsequence(topLevel, ordNumbers);
            }

            // order number level consequences
            IEnumerable<IOrderNumberData> ordNumberCollection = OrderNumbers.EnumerateOrderNumbers();
            foreach (var orderNumber in ordNumberCollection)
            {
                // Order numbers without consequences get no entry at all.
                if (orderNumber.Consequences.Any())
                {
                    var ordNumber = orderNumber.ConvertToOrderNumber();
                    // Keyed by the order-number string. Two order numbers with the same string
                    // overwrite each other, and the last one wins. One without digits converts to
                    // null and is left out.
                    if (ordNumber != null)
                    {
                        ordNumbers[ordNumber.OrderNumber] = orderNumber.Consequences;
                    }
                }
            }

            return new SizerConfigurationConsequence(topLevel, ordNumbers);
        }

        /// <summary>
        /// Keyed by optionData.Option.Id; adding another entry with the same id replaces the
        /// earlier one.
        /// </summary>
        public void AddOption(IOptionData optionData)
        {
            _options[optionData.Option.Id] = optionData;
        }
        /// <summary>
        /// Returns null instead of throwing for an unknown id; ConvertToOptionList relies on this
        /// to skip options.
        /// </summary>
        public IOptionData GetOption(string id)
        {
            if (_options.ContainsKey(id))
            {
                return _options[id];
            }
            return null;
        }
    }
}
