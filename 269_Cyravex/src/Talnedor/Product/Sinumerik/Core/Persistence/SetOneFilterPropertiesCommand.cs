/*
 * Declares a command that forwards its device and filter models unchanged to
 * SetSoftwareFilterPropertiesCommand and overrides one decision, ShouldRemoveSoftware.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Talnedor.Product.Sinumerik.Core.Model;

namespace Cyravex.Talnedor.Product.Sinumerik.Core.Persistence
{
    // SetOneFilterPropertiesCommand
    internal class SetOneFilterPropertiesCommand : SetSoftwareFilterPropertiesCommand
    {
        public SetOneFilterPropertiesCommand (Device device, FilterSoftwareModel filterModel, FilterSoftwareModel oldFilterModel)
            : base (device, filterModel, oldFilterModel)
        {
        }

        /// <summary>
        /// Answers false for every device and every pair of filter models, without reading any of
        /// them.
        /// </summary>
        public override bool ShouldRemoveSoftware ()
        {
            return false;
        }
    }
}
