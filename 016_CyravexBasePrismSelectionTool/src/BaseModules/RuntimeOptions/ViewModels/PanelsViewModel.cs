/*
 * View model for panels. On construction it resolves the group and product-application services
 * from the service locator. It then gathers the members of the "Panel" group whose product modules
 * include "RuntimeOptions".
 */
using Cyravex.Collections.Generic;
using System.Linq;
using Cyravex.Base.Services;
using Cyravex.Base.Windows.SelectionTool;
using Cyravex.Business.SelectionTool;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ServiceLocation;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Windows.Prism;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.RuntimeOptions.ViewModels
{
    public class PanelsViewModel : OptionsSelectorViewModel
    {
        private readonly IGroupService _groupService;
        private readonly IProductApplicationService _productApplicationService;
        public PanelsViewModel()
        {
            _productApplicationService = ServiceLocator.Current.GetInstance<IProductApplicationService>();
            _groupService = ServiceLocator.Current.GetInstance<IGroupService>();
            
            DefinePanels();
        }

        private void DefinePanels()
        {
            // Calls GetModules once per group member; Contains matches only the exact module
            // string "RuntimeOptions".
            var mlfbs = _groupService.GetGroupMembers("Panel")
                .ToList()
                .Where(panel => _productApplicationService.GetModules(panel).Contains("RuntimeOptions"))
                .ToList();
        }
    }
}
