/*
 * Builds the single deferred action this persistence manager runs for SITOP accessories. It reads
 * the advice option, the current distribution count option and the minimum current distribution
 * count from the graph model. From these it makes a closure that either removes or writes the
 * CurrentDistributionCount and SelectivityRequiredCount properties on the Identifiable element.
 * The model is read when GetActions is enumerated, but the properties change only when the caller
 * invokes the returned action.
 */
using System;
using System.Collections.Generic;
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Specific.PowerSupplies;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core.PersistenceManager;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.Talnedor.Product.SitopAccessoryConfigurator.Core
{
    /// <summary>
    /// Persistence manager for SITOP accessories.
    /// </summary>
    /// <seealso cref="Cyravex.Tst.Base.UserSelection.Engine.Core.PersistenceManager.UserSelectionPersistenceManagerWithActions" />
    internal class SitopAccessoryPersistenceManager : UserSelectionPersistenceManagerWithActions
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SitopAccessoryPersistenceManager"/> class.
        /// </summary>
        /// <param name="device">The device.</param>
        /// <param name="userSelectionService">The user selection service.</param>
        public SitopAccessoryPersistenceManager(IBusinessObject device, IUserSelectionService userSelectionService) : base(device, userSelectionService)
        {
        }

        /// <summary>
        /// Gets the actions.
        /// </summary>
        /// <param name="model">The model.</param>
        /// <param name="mlfbs">The Mlfbs.</param>
        /// <returns></returns>
        protected override IEnumerable<Action> GetActions(IGraph model, IEnumerable<Tuple<string, int>> mlfbs = null)
        {
            // As an iterator, this yields exactly one action, and SetCurrentDistributionCount runs
            // only when the sequence is enumerated.
            yield return SetCurrentDistributionCount(model);
        }

        /// <summary>
        /// Sets the current distribution count.
        /// </summary>
        /// <param name="model">The model.</param>
        private Action SetCurrentDistributionCount(IGraph model)
        {
            // The cast requires the advice option to be a UserSelectionConfiguratorBusinessObject;
            // any other type throws InvalidCastException here.
            var advise = (UserSelectionConfiguratorBusinessObject)StructureHelper.GetAdviceOption(model);

            // With the advice hidden, both properties are removed rather than left holding earlier
            // values.
            if (!advise.Visible)
            {
                return () =>
                    {
                        ((IGraphElement)Identifiable).RemoveProperty("CurrentDistributionCount");
                        ((IGraphElement)Identifiable).RemoveProperty("SelectivityRequiredCount");
                    };
            }
            
            // These values are read now and captured by the closure, so model changes made before
            // the action is invoked do not alter what it writes.
            var currentDistributionCountOption = StructureHelper.GetCurrentDistributionCountOption(model);
            var minCurrentDistributionCount = StructureHelper.GetMinCurrentDistributionCount(model);
            // The required selectivity module count comes from the minimum count and the chosen
            // option value together.
            var requiredCount = Cyravex.Business.SelectionTool.Specific.PowerSupplies.Helper.CalculateRequiredSelectivityModuleCount(minCurrentDistributionCount, currentDistributionCountOption.Value);
            return () =>
                {
                    ((IGraphElement)Identifiable).SetProperty("CurrentDistributionCount", currentDistributionCountOption.Value, true);
                    ((IGraphElement)Identifiable).SetProperty("SelectivityRequiredCount", requiredCount, true);
                };
        }
    }
}
