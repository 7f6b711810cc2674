// DtConfigurationResultArgument: what a result processor reads from an external configurator's response.
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.Commands.Business.ValueObjects;

namespace Cyravex.Talnedor.Product.MallProductsConfigurator.Core.ValueObjects
{
    /// <summary>
    /// The order lines, the configurator state to store on the device, whether the configuration is complete and
    /// the configured Kmat, as handed on to the command that creates the device's articles.
    /// </summary>
    public class DtConfigurationResultArgument
    {
        public IEnumerable<DtMlfb> ExtractedMlfbs { get; set; } = Enumerable.Empty<DtMlfb>();

        public string ExtractedSaveData { get; set; }

        public bool IsCompleted { get; set; }

        public string Kmat { get; set; }
    }
}
