/*
 * Keeps the number of IM entries in step with the units. When the unit list or the equal-IMs
 * setting changes, the IM list is resized to the new count through the list helper, using the
 * injected model initializer.
 */
using System.Collections.Generic;
using Cyravex.Graph;
using Cyravex.SelectionTool.Product.PlantConfigurator.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.TriggeredActions
{
    internal class CpuImImCount : TriggeredAction
    {
        /// <summary>
        /// Model initializer handed to UpdateCount whenever the IM list is resized.
        /// </summary>
        private readonly IModelInitializer _factory;

        public CpuImImCount(ServiceWrapper serviceWrapper, IModelInitializer factory)
            : base(serviceWrapper)
        {
            _factory = factory;
        }

        public override IEnumerable<string> Triggers
        {
            get
            {
                yield return "Units";
                yield return "EqualIms";
            }
        }

        private void AdjustCountTo(IGraph model, int newImCount)
        {
            var imListOption = model.GetImsList();

            UserSelectionConfiguratorListHelper.UpdateCount(model, imListOption, newImCount, _factory);
        }

        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            var newImCount = GetNewImCount(model);

            this.AdjustCountTo(model, newImCount);
        }

        /// <summary>
        /// All IMs equal gives one shared IM; otherwise there is one per unit, so 4 units give 1 or
        /// 4 entries. With no units and unequal IMs the count is 0.
        /// </summary>
        private static int GetNewImCount(IGraph model)
        {
            var allImsEqual = model.AreAllImsEqual();
            var unitCount = model.GetUnitsList().Count;

            return allImsEqual
                       ? 1
                       : unitCount;
        }
    }
}
