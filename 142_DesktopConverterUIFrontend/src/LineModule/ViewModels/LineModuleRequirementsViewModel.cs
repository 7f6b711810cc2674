/*
 * Configures the shared requirements view model for line modules. It passes the base class a
 * line-module requirements controller and requirement factory, and sets the header and
 * no-requirements text ids. The header id can be overridden through the optional constructor
 * argument.
 */
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Converter.UI.Backend.LineModule.Controllers;
using Desktop.Converter.UI.Frontend.Common.ViewModels;
using Desktop.Converter.UI.Frontend.LineModule.Models;
using Shared.Converter.Infrastructure.Factories.Interfaces; 
using Shared.DCLink.Infrastructure.Adapter.Interfaces;

namespace Desktop.Converter.UI.Frontend.LineModule.ViewModels
{
    public class LineModuleRequirementsViewModel : BaseRequirementsViewModel
    {
        public LineModuleRequirementsViewModel(IChangeObserver changeObserver, 
                                               IReadOnlyDCLink readOnlyDCLink,
                                               IDCLinkForLineModuleFactory dCLinkForLineModuleFactory,
                                               string headerText = "ID_ApplicationRequirementsForLineModule") 
            : base(new RequirementsForLineModuleController(changeObserver, readOnlyDCLink, dCLinkForLineModuleFactory), new LineModuleRequirementFactory())
        {
            // The no-requirements text id is fixed, while the header id comes from the argument.
            NoRequirementsAvailableTextId = "ID_ApplicationRequirementsForLineModuleNoDcLinkPowerAvailable";
            RequirementsHeaderTextId = headerText;
        }
    }
}
