/*
 * Mutable result of a configurator run: error and warning messages, preview devices, the result
 * graph with its subgraph roots, and a success flag, all settable and unset until assigned.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Collections.Generic;
using System.Collections.Generic;

namespace Cyravex.Talnedor.Base.UserSelection.Engine.ValueObjects
{
    public class ConfiguratorResultBase
    {
        public IEnumerable<string> ErrorMessages { get; set; }

        public IEnumerable<string> WarningMessages { get; set; }

        public IEnumerable<PreviewDevice> PreviewDevices { get; set; }

        public ISolutionGraph ResultGraph { get; set; }

        public IEnumerable<Identifiable> SubGraphRoots { get; set; }

        public bool Successful { get; set; }
    }
}
