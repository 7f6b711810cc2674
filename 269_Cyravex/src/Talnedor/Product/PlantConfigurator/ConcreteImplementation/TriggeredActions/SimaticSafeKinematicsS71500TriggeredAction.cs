/*
 * Keeps the safe-kinematics and single-runtime-license options on the CpuIm page in step with the
 * chosen controller. Each changed option is handled on its own. A software-controller change reads
 * the options under the "SoftwareControllerRT" composition and gets the article number from the
 * delivery type through MlfbHelper. Any other change reads them directly under the page and uses
 * the selected CPU article number. The options are then shown or hidden from that article's
 * "MotionControlSimaticSafeKinematics" property and the kinematics option's value.
 */
using System;
using System.Collections.Generic;
using Cyravex.SelectionTool.Product.PlantConfigurator.Helper;
using Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation;
using Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.TriggeredActions;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Graph;

namespace Cyravex.Talnedor.Product.PlantConfigurator.ConcreteImplementation.TriggeredActions
{
    internal class SimaticSafeKinematicsS71500TriggeredAction : TriggeredAction
    {
        public SimaticSafeKinematicsS71500TriggeredAction(ServiceWrapper serviceWrapper) : base(serviceWrapper) { }

        public override IEnumerable<string> Triggers
        {
            get
            {
                yield return "Failsafe";
                yield return "Cpu";
                yield return "SimaticSafeKinematicsOption";
                yield return "SoftwareController";
            }
        }

        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            // The page is fetched anew for each changed option, because the branch below may
            // narrow it to a child composition for that option only.
            foreach (var changedOption in changedOptions)
            {
                var cpuImPage = UserSelectionStructureHelper.GetPage(model, "CpuIm");
                string mlfb;
                
                // A prefix match, so options whose tree id continues past "SoftwareController"
                // also take this branch.
                if (changedOption.TreeId.StartsWith("PlantConfiguration.CpuIm.SoftwareController"))
                {
                    // Narrowing cpuImPage here moves the lookup of both runtime options below to
                    // the software controller's composition.
                    cpuImPage = UserSelectionStructureHelper.GetComposition(model, cpuImPage, "SoftwareControllerRT");
                    
                    var softwareControllerDeliveryTypeOption = StructureHelper.GetSoftwareControllerDeliveryTypeOption(model);
                    // Without a delivery type there is no article number to test, so this changed
                    // option is skipped and both options keep their visibility.
                    if (!softwareControllerDeliveryTypeOption.HasValue)
                        continue;
                    
                    mlfb = MlfbHelper.GetMlfb(model, ServiceWrapper, softwareControllerDeliveryTypeOption.Value);
                }
                else
                {
                    var selectedCpuOption = StructureHelper.GetCpuMlfbOption(model);
                    // Likewise skipped when no CPU article is selected.
                    if (!selectedCpuOption.HasValue)
                        continue;
                    
                    mlfb = selectedCpuOption.Value;
                }
                
                // Check new Visibility State
                var simaticSafeKinematicsOption = (UserSelectionConfiguratorOptionalBool) StructureHelper.GetRuntimeOptionOptionOfParent(model, cpuImPage, "SimaticSafeKinematicsOption");
                var singleRuntimeLicenseOption  = (UserSelectionConfiguratorOptionalString) StructureHelper.GetRuntimeOptionOptionOfParent(model, cpuImPage, "SingleRuntimeLicenseOption");
                
                // Only update if the selected cpu is valid
                // (This must be a implicit behavior because it could fail if there is no softwarecontroller articles)
                if (!String.IsNullOrEmpty(mlfb))
                {
                    HandleKinematicOptionsVisibility(mlfb, simaticSafeKinematicsOption, singleRuntimeLicenseOption);
                }
            }
        }
        
        /// <summary>
        /// Needed to avoid duplicated Code
        /// </summary>
        private void HandleKinematicOptionsVisibility(string selectedCpuMlfb, UserSelectionConfiguratorOptionalBool simaticSafeKinematicsOption, UserSelectionConfiguratorOptionalString singleRuntimeLicenseOption)
        {
            // A false property hides both options. A true property shows kinematics, and the
            // license shows with the three article numbers only when the kinematics option holds
            // true; otherwise the license stays hidden.
            if (ServiceWrapper.ProductService.GetArticlePropertyValue(selectedCpuMlfb, "MotionControlSimaticSafeKinematics").AsBool())
                simaticSafeKinematicsOption.Visible = true;
            else
            {
                simaticSafeKinematicsOption.Visible = false;
                singleRuntimeLicenseOption.Visible = false;
                
            }
        
            // RunTime Option needs to be visible if the KinematicsOption is visible && true
            if (simaticSafeKinematicsOption.Visible && simaticSafeKinematicsOption.HasValue && simaticSafeKinematicsOption.Value)
            {
                singleRuntimeLicenseOption.Visible = true;
                SetAvailableValuesAndSelectValue(singleRuntimeLicenseOption, new List<string> { "6ES7823-0FE04-1AA0", "6ES7823-0FE03-1AA0", "6ES7823-0FE02-1AA0" });
            }
            else
            {
                singleRuntimeLicenseOption.Visible = false;
            }
        }
    }
}
