/*
 * Top-level definition of one configuration: id, text, primary and additional order-number
 * definitions, series ids and source file name, plus ordered option lists for evaluation and
 * display. Options that declare extensions are registered with AddExtension. It records each
 * distinct extension once and maps each extension id to the options that carry it, and
 * GetExtendedOptions then looks those options up.
 */
using Shared.Common.Infrastructure.ConfigurationEngine.Interface;
using System.Collections.Generic;
using System.Linq;

namespace Shared.Common.Infrastructure.ConfigurationEngine.Definition.Def
{
    public class ConfigEngineDataDef
    {
        public ConfigEngineDataDef(string id, TextDef text, OrderNumberDef primaryOrderNumber, IList<OrderNumberDef> additionalOrderNumbers, ISet<int> seriesIds, string fileName)
        {
            Text                  = text;
            PrimaryOrderNumber    = primaryOrderNumber;
            AdditionalOrderNumbers = additionalOrderNumbers;
            FileName              = fileName;
            SeriesIds             = seriesIds;
            Id                    = id;
        }

        // Reference properties
        public string                           Id                    { get;  }
        public TextDef                          Text                  { get;  }
        public OrderNumberDef                   PrimaryOrderNumber    { get;  }  
        public IList<OrderNumberDef>            AdditionalOrderNumbers{ get;  }
        public ISet<int>                        SeriesIds             { get;  }
        public string                           FileName              { get;  }

        // Operational properties
        public IList<OptionDef>                     EvaluationOrder     { get; set; } = new List<OptionDef>();
        public IList<OptionDef>                     DisplayOrder        { get; } = new List<OptionDef>();
        public IList<IOptionExtension>              Extensions          { get; } = new List<IOptionExtension>();

        /// <summary>
        /// Maps an extension id to the options that declare it, in registration order.
        /// </summary>
        private readonly IDictionary<string, IList<OptionDef>> _extendedOptions = new Dictionary<string, IList<OptionDef>>();
        public void AddExtension(OptionDef optionDef)
        {            
            foreach (var extension in optionDef.Extensions)
            {
                // insert any new extensions
                if (Extensions.All(x => x.Id != extension.Id))
                {
                    Extensions.Add(extension);
                }

                // register extended option
                _extendedOptions.TryGetValue(extension.Id, out var options);
                if (options == null)
                {
                    options = new List<OptionDef>();
                    _extendedOptions[extension.Id] = options;
                }
                // Registering the same option twice adds it twice to each of its extension lists.
                options.Add(optionDef);
            }
        }

        public IList<OptionDef> GetExtendedOptions(string extensionId)
        {
            _extendedOptions.TryGetValue(extensionId, out var options);
            // An unknown id returns a fresh empty list, so adding to that list registers nothing.
            return options ?? (new List<OptionDef>());
        }
    }
}
