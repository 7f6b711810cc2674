/*
 * Builds the printable variants of an IPC from its type structure graph. The basic variant is
 * named with the localized base-order-number text and uses the base Mlfb that the IPC service
 * derives from the type. The preferred variants are the optional preconfigured IPCs read from the
 * same graph. Every variant gets a hyperlink for its Mlfb and the options configured for it by the
 * options collector. The type structure is fetched anew on each public call.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Printing.IPCProvider.Interfaces;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Services;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Printing.Helper;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Printing.ValueObjects;
using Cyravex.Text;
using Cyravex.XGraph;
using Cyravex.Business.ProductDefinition.Helper.Ipc;
using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Business.ProductDefinition.Model.Ipc;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Printing.IPCProvider.Collectors
{
    public class IpcVariantCollector : IIpcVariantCollector
    {
        private const string BaseMlfbId = "BaseMlfb";
        private readonly IIpcService _ipcService;
        private readonly IProductDefinitionGraphService _graphService;
        private readonly IIpcVariantOptionsCollector _ipcVariantOptionsCollector;
        private readonly ITextProvider<string> _textProvider;
        private readonly HyperlinkBuilder _hyperLinkBuilder;

        public IpcVariantCollector(IIpcService ipcService, IProductDefinitionGraphService graphService, IIpcVariantOptionsCollector ipcVariantOptionsCollector, ITextProvider<string> textProvider, HyperlinkBuilder hyperLinkBuilder)
        {
            _ipcService = ipcService;
            _ipcVariantOptionsCollector = ipcVariantOptionsCollector;
            _textProvider = textProvider;
            _hyperLinkBuilder = hyperLinkBuilder;
            _graphService = graphService;
        }

        /// <summary>
        /// The base Mlfb depends on the IPC type read from the same structure, so both service
        /// calls receive that one graph.
        /// </summary>
        public IpcVariant BasicVariant(string ipcId)
        {
            var ipcTypeStructure = IpcTypeStructure(ipcId);
            var basicArticleMlfb = _ipcService.GetBaseMlfb(ipcTypeStructure, _ipcService.GetIpcType(ipcTypeStructure));

            return new IpcVariant(_textProvider.GetText(BaseMlfbId),
                basicArticleMlfb,
                _hyperLinkBuilder.BuildNodeHyperlink(basicArticleMlfb),
                _ipcVariantOptionsCollector.ConfiguredOptions(_graphService, basicArticleMlfb, ipcId, ipcTypeStructure as IProductDefinitionGraph).ToList());
        }

        public IEnumerable<IpcVariant> PreferredVariants(string ipcId)
        {
            var ipcTypeStructure = IpcTypeStructure(ipcId);
            // Only preconfigured IPCs flagged IsOptional become preferred variants. The list is
            // materialized before sorting.
            var preConfiguredVariants = PreConfiguredIndustrialPcs(ipcTypeStructure)
                .Select(preConfiguredIpc =>
                {
                    var options = _ipcVariantOptionsCollector.ConfiguredOptions(_graphService, preConfiguredIpc.Mlfb, ipcId , ipcTypeStructure as IProductDefinitionGraph);
                    return new IpcVariant(preConfiguredIpc.Name, preConfiguredIpc.Mlfb,
                        _hyperLinkBuilder.BuildNodeHyperlink(preConfiguredIpc.Mlfb),
                        options.ToList());
                }).ToList();

            return SortVariantsByVariantNumber(preConfiguredVariants);
        }

        /// <summary>
        /// Sorts by the number after the last '#' in the name. For example, "PC #3" splits into "PC
        /// " and "3" and sorts as 3, while "PC #12" sorts after it as 12. A name without '#' is
        /// parsed whole.
        /// </summary>
        private static IEnumerable<IpcVariant> SortVariantsByVariantNumber(IList<IpcVariant> preConfiguredVariants)
        {
            try
            {
                return preConfiguredVariants.OrderBy(variant =>
                    int.Parse(variant.Name.Split(new[] {'#'}).Last())).ToList();
            }

            catch
            {
                return preConfiguredVariants;
            }
        }
        
        private IXGraph IpcTypeStructure(string ipcId)
        {
            var ipcTypeStructure = _ipcService.GetIpcTypeStructure(ipcId);
            return ipcTypeStructure;
        }

        /// <summary>
        /// The preconfigured IPCs are read from the structure as a product definition graph and
        /// filtered to the optional ones.
        /// </summary>
        private static IEnumerable<PreConfiguredIpc> PreConfiguredIndustrialPcs(IXGraph ipcTypeStructure)
        {
            return IpcHelper
                .GetPreConfiguredIpcs(ipcTypeStructure as IProductDefinitionGraph)
                .Where(pci => pci.IsOptional);
        }
    }
}
