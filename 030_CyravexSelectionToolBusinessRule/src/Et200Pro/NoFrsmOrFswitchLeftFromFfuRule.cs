/*
 * Declares part of an error rule for ET200_PRO devices. When limits the rule to those devices,
 * FilterFrequencyConverterModules narrows a list of frequency converter modules in place, and
 * IsFailsafeModule reads a module's failsafe flag from its article properties.
 */
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections.Generic;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Calculation.IoSystems;

namespace Cyravex.SelectionTool.Business.Rules.Et200Pro
{
    /// <summary>
    /// This Rule checks if every fswitch is plugged between a disconnection group end and a frequencyconverter.
    /// </summary>
    public partial class NoFrsmOrFswitchLeftFromFfuRule : BaseDeviceRuleEt200Pro
    {
        /// <inheritdoc />
        public NoFrsmOrFswitchLeftFromFfuRule()
        {
            RuleType = "Error";
        }

        /// <summary>
        /// Mutates the caller's list and removes every module of the "Standard" article group. If
        /// productService is null, the list is left unchanged.
        /// </summary>
        private void FilterFrequencyConverterModules(IList<Module> frequencyConverterModules,
                                                     IProductService productService)
        {
            if (null == productService)
            {
                return;
            }

            // Matches are collected first because the list is still being enumerated by the
            // foreach, and a List<T> throws if it is changed during enumeration.
            List<Module> modulsToRemove = new List<Module>();
            foreach (var freqConvertModule in frequencyConverterModules)
            {
                //The "Standard" FC modules can be plugged at any position!
                if (productService.IsMemberOfArticleGroup(freqConvertModule.Mlfb, "Standard"))
                {
                    modulsToRemove.Add(freqConvertModule);
                }
            }
            frequencyConverterModules.Remove(modulsToRemove);
        }


        /// <inheritdoc />
        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            return IterateDevices(d => "ET200_PRO" == d.DeviceTypeId);
        }

        private bool IsFailsafeModule(Module module)
        {
            // Looks up the "IsFailsafe" property for the module's Mlfb through ProductService and
            // converts the value with AsBool.
            return ProductService.GetArticlePropertyValue(module.Mlfb, "IsFailsafe").AsBool();
        }
    }
}
