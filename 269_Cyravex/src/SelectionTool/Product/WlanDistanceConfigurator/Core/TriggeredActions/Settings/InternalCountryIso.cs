/*
 * Keeps the country ISO option in step with the country option. On the "Country" trigger, Execute
 * looks up the ISO code for the selected country name through the product service and stores it in
 * the ISO option.
 */
using System.Collections.Generic;
using Cyravex.Graph;
using Cyravex.SelectionTool.Product.WlanDistanceConfigurator.Helper;
using Cyravex.SelectionTool.Product.WlanDistanceConfigurator.ValueObjects;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.SelectionTool.Product.WlanDistanceConfigurator.Core.TriggeredActions.Settings
{
    internal class InternalCountryIso : WlanDistanceConfiguratorTriggeredAction
    {
        public InternalCountryIso(WlanDistanceConfiguratorMetaInfos wlanDistanceConfiguratorMetaInfos)
            : base(wlanDistanceConfiguratorMetaInfos)
        {
        }

        public override IEnumerable<string> Triggers
        {
            get
            {
                yield return "Country";
            }
        }

        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            var countryOffOption = WlanDistanceStructureHelper.GetCountryOption(model);
            var countryIsoOffOption = WlanDistanceStructureHelper.GetCountryIsoOption(model);
            // With no country selected, the ISO option keeps whatever value it already had.
            if (!countryOffOption.HasValue)
            {
                return;
            }

            // The product service is resolved from the service locator on each run, not taken from
            // the meta infos passed to the constructor.
            var productService = ServiceLocation.ServiceLocator.Current.GetInstance<Cyravex.Business.SelectionTool.Services.IProductService>();
            countryIsoOffOption.Value = productService.GetCountryIsoCode(countryOffOption.Value);
        }
    }
}
