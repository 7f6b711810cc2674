/*
 * Declares a command that adds nothing to SetSoftwareFilterPropertiesCommand; it only passes a
 * device plus the new and previous filter models to the base constructor.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Talnedor.Product.Sinumerik.Core.Model;

namespace Cyravex.Talnedor.Product.Sinumerik.Core.Persistence
{
    // SetMcFilterPropertiesCommand
    internal class SetMcFilterPropertiesCommand : SetSoftwareFilterPropertiesCommand
    {
        /// <summary>
        /// Every argument reaches the base unchanged, with no checks or state of its own.
        /// </summary>
        public SetMcFilterPropertiesCommand (Device device, FilterSoftwareModel filterModel, FilterSoftwareModel oldFilterModel)
            : base (device, filterModel, oldFilterModel)
        {
        }
    }
}
