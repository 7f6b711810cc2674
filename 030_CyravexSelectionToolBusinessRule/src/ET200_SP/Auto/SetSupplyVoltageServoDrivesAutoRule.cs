using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Rule;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Graph;
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP.Auto
{
    /// <summary>
    /// Passes the servo drive supply voltage from module to module: a servo drive module whose base
    /// unit has no infeed takes the value of the module before it.
    /// </summary>
    public class SetSupplyVoltageServoDrivesAutoRule
        : BaseSetArticlePropertiesAutoRule
    {
        #region IRule

        public override bool When()
        {
            if (false == base.When())
            {
                return false;
            }

            // Runs only after device defaults are set, so the first module already has a value to
            // pass on.
            if (false == IsDone<SetDevicePropertiesAutoRule>())
            {
                return false;
            }

            // Da wir jetzt jede Regel nur auf bestimmte Produktbereiche anwenden lassen wollen, prüfen wir im when zunächst, ob ein passender Device-Product-Bereich vorhanden ist

            return IterateDevices(d => "ET200_SP" == d.DeviceTypeId);
        }

        public override void Then()
        {
            base.Then();

            foreach (Device? device in SolutionGraph.GetIdentifiables<Device>().Where(d => d.DeviceTypeId == "ET200_SP"))
            {
                List<Module> modulesOnDevice = device.GetArticlesPluggedAnywhere<Module>(SolutionGraph).ToList();

                // The first module of the device starts the chain, whatever its type. The chain
                // follows the order of the list.
                Module? prevModule = modulesOnDevice.FirstOrDefault();

                if (null != prevModule)
                {
                    IEnumerable<Module> modules = modulesOnDevice.Where(m => ProductService.IsMemberOfArticleGroup(m.Mlfb, "TechnologyModuleServoDrive"));

                    foreach (var module in modules)
                    {
                        Accessory? baseUnit = SolutionGraph.GetAccessories(module).FirstOrDefault(IsBaseUnit);

                        // A servo drive module on an infeed base unit keeps its own value and
                        // starts a new stretch for the modules after it.
                        if (false == IsBaseUnitWithInfeed(baseUnit))
                        {
                            object? prevValue = prevModule.GetProperty("SupplyVoltageServoDrives");

                            module.SetProperty("SupplyVoltageServoDrives", prevValue);
                        }

                        // Each servo drive module becomes the source for the next one, so one
                        // value runs on until the next infeed. Other module types in between are
                        // skipped.
                        prevModule = module;
                    }
                }
            }

            MarkAsDone<SetSupplyVoltageServoDrivesAutoRule>();
        }

        private bool IsBaseUnit(Accessory accessory)
        {
            return ProductService.IsMemberOfArticleGroup(accessory.Mlfb, "BaseUnit");
        }

        private bool IsBaseUnitWithInfeed(Accessory? baseUnit)
        {
            // A servo drive module without a base unit accessory counts as having no infeed.
            // The module keeps nothing of its own and so takes the value of the module before it.
            return null != baseUnit && ProductService.GetArticlePropertyValue(baseUnit.Mlfb, "Einspeisung") == ValueWithUnit.Create("Mit", Unit.String, null);
        }

        #endregion
    }
}
