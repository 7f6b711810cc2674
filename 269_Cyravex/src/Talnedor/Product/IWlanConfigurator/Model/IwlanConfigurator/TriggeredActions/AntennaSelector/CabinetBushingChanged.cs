/*
 * Reacts to an Antenna change by looking for an antenna option whose parent composition has a
 * cabinet bushing choice with a value, then uses that composition as the source for accessory
 * values. Execute picks that source and walks every Device node. SetDefaultAntennaOptionValues
 * then visits each antenna element under the device and hands it to
 * IwlanStructureHelper.UpdateAntennaAccessoryValues. It skips the source composition itself, any
 * antenna with no selection, and any antenna whose article reports a "male" connection design.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Collections;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.IWlanConfigurator.Helper;

namespace Cyravex.Talnedor.Product.IWlanConfigurator.Model.IwlanConfigurator.TriggeredActions.AntennaSelector
{
    internal sealed class CabinetBushingChanged : IwlanTriggeredActionBase
    {
        public CabinetBushingChanged(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer)
                : base(serviceWrapper, modelInitializer)
        {
        }

        /// <summary>
        /// Yields the single name Antenna, so this is the only option name listed for this action.
        /// </summary>
        public override IEnumerable<string> Triggers
        {
            get { yield return "Antenna"; }
        }

        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            List<UserSelectionConfiguratorOptionalString> allAntennaOptions =
                    model.GetAllAntennaOption();

            // An empty or null antenna list leaves nothing to copy from, so the action returns
            // without touching the model.
            if (allAntennaOptions == null || !allAntennaOptions.Any())
            {
                return;
            }

            // Takes the first antenna option, in the order GetAllAntennaOption returns them, whose
            // parent composition's cabinet bushing option has a value. FirstOrDefault gives null
            // when none qualifies, and the check below handles that.
            var changedAntennaBushing = allAntennaOptions.FirstOrDefault(option =>
                                                                         {
                                                                             var composition = UserSelectionConfiguratorHelper.GetParent(model, option) as UserSelectionConfiguratorComposition;
                                                                             return model.GetClientCabinetBushingOption(composition).HasValue;
                                                                         });

            // Also stops when the chosen antenna option itself is empty, for example when a
            // bushing choice exists but no antenna has been picked yet.
            if (changedAntennaBushing == null || !changedAntennaBushing.HasValue)
            {
                return;
            }

            // This parent composition is both the TreeId to skip and the filledOption whose values
            // are copied to the other antennas.
            var selectableOption = UserSelectionConfiguratorHelper.GetParent(model, changedAntennaBushing) as UserSelectionConfiguratorComposition;

            // Every Device node in the graph is processed, not only the one that owns the changed
            // antenna.
            model.Nodes.OfType<UserSelectionConfiguratorOptionalString>()
                    .Where(option => option.Name == "Device")
                   .ForEach(
                           device => { SetDefaultAntennaOptionValues(model, device, selectableOption); });
        }

        /// <summary>
        /// For one device, copies accessory values from filledOption onto each of its other antenna
        /// elements that has a selected, non-male antenna article.
        /// </summary>
        private void SetDefaultAntennaOptionValues(
                IGraph model, UserSelectionConfiguratorOptionalString device, UserSelectionConfiguratorComposition filledOption)
        {
            IEnumerable<UserSelectionConfiguratorComposition> antennaElements = IwlanStructureHelper.GetAntennaElements(model, device);

            antennaElements.ForEach(
                                    antenna =>
                                    {
                                        // Compares by TreeId so the source composition is not
                                        // updated from itself.
                                        if (filledOption.TreeId == antenna.TreeId)
                                        {
                                            return;
                                        }

                                        var antennaOption = model.GetAntennaOption(antenna);

                                        if (!antennaOption.HasValue)
                                        {
                                            return;
                                        }

                                        // Looks up the AntennaConnectionDesign property of the
                                        // selected antenna article through the product service and
                                        // reads it as a string.
                                        var antennaArticle = ServiceWrapper.ProductService.GetArticlePropertyValue(
                                                                                         antennaOption.Value, "AntennaConnectionDesign")
                                                                                 .AsString();

                                        // Antennas with a "male" design are left unchanged.
                                        if (antennaArticle == "male")
                                        {
                                            return;
                                        }

                                        IwlanStructureHelper.UpdateAntennaAccessoryValues(model, antenna, model, filledOption);
                                    });
        }
    }
}
