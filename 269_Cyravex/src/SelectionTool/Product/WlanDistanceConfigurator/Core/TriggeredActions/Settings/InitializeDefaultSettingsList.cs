/*
 * Fills the country choice when the trigger id "WlanDistanceConfigurator" fires. Execute reads
 * every country the product service lists, drops a fixed set of names and sorts what is left. It
 * then passes that list, together with the model's country option, to the base class's
 * SetAvailableValuesAndTrySelectValue.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Graph;
using Cyravex.SelectionTool.Product.WlanDistanceConfigurator.Helper;
using Cyravex.SelectionTool.Product.WlanDistanceConfigurator.ValueObjects;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.SelectionTool.Product.WlanDistanceConfigurator.Core.TriggeredActions.Settings
{
    internal class InitializeDefaultSettingsList : WlanDistanceConfiguratorTriggeredAction
    {
        /// <summary>
        /// Same object the base class keeps in its WlanDistanceConfiguratorMetaInfos property.
        /// </summary>
        private readonly WlanDistanceConfiguratorMetaInfos _wlanDistanceConfiguratorMetaInfos;

        public InitializeDefaultSettingsList(WlanDistanceConfiguratorMetaInfos wlanDistanceConfiguratorMetaInfos)
            : base(wlanDistanceConfiguratorMetaInfos)
        {
            _wlanDistanceConfiguratorMetaInfos = wlanDistanceConfiguratorMetaInfos;
        }

        public override IEnumerable<string> Triggers
        {
            get
            {
                yield return "WlanDistanceConfigurator";
            }
        }

        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            var countryOffOption = WlanDistanceStructureHelper.GetCountryOption(model);
            // ToList copies the names into a List so that RemoveAll and Sort can change it in
            // place.
            var listCountries = _wlanDistanceConfiguratorMetaInfos.ProductService.GetCountryList().ToList();
            // Entfernen von unerwünschten Ländern
            listCountries.RemoveAll(country => country == "Belarus" ||
                    country == "Ecuador" || country == "Indonesia" || country == "Ivory Coast" ||
                    country == "Kazakhstan" || country == "Madagascar" || country == "Oman" ||
                    country == "Pakistan" || country == "Russia" || country == "Thailand" || country == "Taiwan");
            // Sorting happens after removal and uses the default string comparer, so the order
            // follows the current culture.
            listCountries.Sort();
            SetAvailableValuesAndTrySelectValue(countryOffOption, listCountries);
        }
    }
}
