/*
 * Maintains the unit module distance option of every decentral unit. The offered values are the
 * distinct "Length" property values of the ET200_AL "PowerCableM8" article group, sorted in
 * ascending order. Outside units show the option only when the outside periphery device type is
 * "ET200_AL" and get these values; inside units always have it hidden and keep their values.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Cyravex.Graph;
using Cyravex.SelectionTool.Product.PlantConfigurator.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.TriggeredActions
{
    internal class DecentralModulesModuleDistances : TriggeredAction
    {
        /// <summary>
        /// Set once in the constructor, but it holds a deferred LINQ query, so the article lookups
        /// run again each time it is enumerated.
        /// </summary>
        private readonly IEnumerable<string> _moduleDistances;

        public DecentralModulesModuleDistances(ServiceWrapper serviceWrapper)
            : base(serviceWrapper)
        {
            _moduleDistances = CreateModuleDistances();
        }

        public override IEnumerable<string> Triggers
        {
            get
            {
                yield return "Units";
                yield return "PeripheryOutside";
            }
        }

        /// <summary>
        /// Members without a "Length" property are skipped, then duplicates are removed and the
        /// values are sorted. For example, lengths 1.5, 0.5 and 1.5 become "0.5" and "1.5". The
        /// invariant culture keeps the decimal point regardless of the user's locale.
        /// </summary>
        private IEnumerable<string> CreateModuleDistances()
        {
            return ServiceWrapper.GetArticleGroupMembers("ET200_AL", "PowerCableM8")
                .Where(mlfb => ServiceWrapper.HasProperty(mlfb, "Length"))
                .Select(mlfb => ServiceWrapper.GetDoublePropertyValue(mlfb, "Length"))
                .Distinct()
                .OrderBy(length => length)
                .Select(v => v.ToString(CultureInfo.InvariantCulture));
        }

        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            var unitsInside = StructureHelper.GetAllUnits(model, "DecentralModules");
            var unitsOutside = StructureHelper.GetAllUnits(model, "DecentralModulesOutside");
            RefreshUnits(model, false, unitsInside);
            RefreshUnits(model, true, unitsOutside);
        }

        private void RefreshUnits(IGraph model, bool isOutside, IEnumerable<UserSelectionConfiguratorListElement> units)
        {
            foreach (var unit in units)
            {
                var unitModuleDistanceOption = StructureHelper.GetUnitModuleDistanceOption(model, unit);
                var selectedDeviceType = StructureHelper.GetSelectedPeripheryOutsideDeviceType(model);
                // Inside units (isOutside false) are always hidden, whatever device type is
                // selected.
                unitModuleDistanceOption.Visible = isOutside && selectedDeviceType == "ET200_AL";

                // Values are assigned only to outside units; the options of inside units are left
                // with whatever values they already have.
                if (isOutside)
                {
                    SetAvailableValuesAndSelectValue(unitModuleDistanceOption, _moduleDistances);
                }
            }
        }
    }
}
