/*
 * Reports contactor devices whose "IsSymmetric" property is false as Info violations and all other
 * contactors as conformities. When restricts IterateDevices to devices of type "Contactor",
 * OnDeviceSelected classifies the selected device graph, and the rule is then marked done.
 */
using System;
using Cyravex.Business.Rules;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.Contactor
{
    /// <summary>
    /// Checks if a contactor or E-Contactor is symmetrical -> Info
    /// </summary>
    public class AsymmetricConfigurationRule : BaseDeviceRule, IAcknowledgeableRule
    {
        #region Conctructors

        public AsymmetricConfigurationRule()
        {
            RuleType = "Info";
        }

        #endregion

        #region Methods

        #region Protected

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            Device device = GetDevice(deviceGraph);

            // A missing property falls back to true through ??, so a contactor without it counts
            // as symmetric. Convert.ToBoolean accepts a bool or a string such as "False", and
            // throws FormatException on other strings.
            bool isSymmetric = Convert.ToBoolean(device.GetProperty("IsSymmetric") ?? true);
            if (isSymmetric)
            {
                Conformities.Add(new RuleConformity { Object = device, Rule = this });
            }
            else
            {
                // The device is the only involved object, so it also supplies the violation's
                // arguments.
                object[] involvedObjects = { device };

                RuleConstraintViolation violation = new RuleConstraintViolation
                {
                    Object = device,
                    Rule = this,
                    InvolvedObjects = involvedObjects
                };

                ConstraintViolations.Add(violation);
            }
        }

        #endregion

        #region Public

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            bool result = IterateDevices(d => "Contactor" == d.DeviceTypeId);
            
            // Marked done whatever IterateDevices returned, including when no contactor was found.
            MarkAsDone<AsymmetricConfigurationRule>();
    
            return result;
        }

        #endregion

        #endregion
    }
}
