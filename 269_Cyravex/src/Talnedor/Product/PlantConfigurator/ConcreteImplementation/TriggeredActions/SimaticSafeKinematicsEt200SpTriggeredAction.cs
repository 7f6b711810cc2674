/*
 * Keeps each IM's safe-kinematics option and single-runtime-license option in step with the IM's
 * selected article. When Execute runs, every IM is revisited in the order given by
 * GetOrderedChildren. Its two options are then shown or hidden based on the article's
 * "MotionControlSimaticSafeKinematics" property and on the kinematics option's own value.
 */
using System.Collections.Generic;
using Cyravex.SelectionTool.Product.PlantConfigurator.Helper;
using Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation;
using Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.TriggeredActions;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Graph;

namespace Cyravex.Talnedor.Product.PlantConfigurator.ConcreteImplementation.TriggeredActions
{
    internal class SimaticSafeKinematicsEt200SpTriggeredAction : TriggeredAction
    {
        public SimaticSafeKinematicsEt200SpTriggeredAction(ServiceWrapper serviceWrapper) : base(serviceWrapper) { }

        public override IEnumerable<string> Triggers
        {
            get
            {
                yield return "Failsafe";
                yield return "ImMlfb";
                yield return "SimaticSafeKinematicsOption";
            }
        }

        /// <summary>
        /// Every IM is re-evaluated whatever the changed options are; an IM with no selected
        /// article keeps its options' current visibility.
        /// </summary>
        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            // Execute Code for every Im
            var imsList = StructureHelper.GetImsList(model);
            var ims = UserSelectionConfiguratorListHelper.GetOrderedChildren(model, imsList);

            foreach (var im in ims)
            {
                var simaticSafeKinematicsOption = UserSelectionStructureHelper.GetChildBool(model, im, "SimaticSafeKinematicsOption");
                var singleRuntimeLicenseOption  = UserSelectionStructureHelper.GetChildString(model, im, "SingleRuntimeLicenseOption");

                var selectedCpuMlfb = StructureHelper.GetImMlfbOption(model, im);
                if (selectedCpuMlfb.HasValue)
                    HandleKinematicOptionsVisibility(selectedCpuMlfb.Value, simaticSafeKinematicsOption, singleRuntimeLicenseOption);
            }
        }
        
        /// <summary>
        /// Needed to avoid duplicated Code
        /// </summary>
        private void HandleKinematicOptionsVisibility(string selectedCpuMlfb, UserSelectionConfiguratorOptionalBool simaticSafeKinematicsOption, UserSelectionConfiguratorOptionalString singleRuntimeLicenseOption)
        {
            // Traced: a false property hides both options, and the later check hides the license
            // again. A true property with the kinematics option unset or false shows kinematics
            // but hides the license. Only when that option holds true does the license show and
            // receive the three article numbers through SetAvailableValuesAndSelectValue.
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
