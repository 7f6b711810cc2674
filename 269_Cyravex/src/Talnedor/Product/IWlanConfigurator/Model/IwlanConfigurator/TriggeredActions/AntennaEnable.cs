/*
 * Runs when an antenna list or an antenna option changes, and walks every antenna list in the
 * model. For each list it visits the elements in display order and tracks how many connection
 * slots the most recent selected antenna still covers, and whether a slot that should start a new
 * antenna was left empty.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.IWlanConfigurator.Helper;

namespace Cyravex.Talnedor.Product.IWlanConfigurator.Model.IwlanConfigurator.TriggeredActions; 

/// <inheritdoc />
internal sealed class AntennaEnable : IwlanTriggeredActionBase {
	/// <summary>
	/// Initializes a new instance of the <see cref="AntennaEnable" /> class.
	/// </summary>
	/// <param name="serviceWrapper">The <see cref="ServiceWrapper" /> instance to use.</param>
	/// <param name="modelInitializer">The <see cref="IModelInitializer" /> instance to use.</param>
	public AntennaEnable(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer)
		: base(serviceWrapper, modelInitializer) {
	}

	/// <inheritdoc />
	public override IEnumerable<string> Triggers {
		get {
			yield return IwlanConstants.Options.AntennaList;
            yield return IwlanConstants.Options.Antenna;
		}
	}

	/// <inheritdoc />
	public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions) {
        // Every node named as an antenna list is cast to a list, so each list is handled
        // independently.
        foreach (var antennaList in model.Nodes.Where(node => node.Name == IwlanConstants.Options.AntennaList).Cast<UserSelectionConfiguratorList>()) {
            List<UserSelectionConfiguratorListElement> antennaListElements = UserSelectionConfiguratorListHelper.GetOrderedChildren(model, antennaList).ToList();

            // Both counters are reset per list, so one list's antenna never carries into the next.
            int remainingAntennaConnections = 0;
            bool doNotSkip = false;
            foreach (UserSelectionConfiguratorListElement antennaListElement in antennaListElements) {
                UserSelectionConfiguratorOptionalString antennaOption = IwlanStructureHelper.GetAntennaOption(model, antennaListElement);

                // Example: an antenna with connection count 2 sits in slot 0, leaving 1 after the
                // decrement; slot 1 is then not first, and slot 2 is first again.
                bool isFirstAntenna = remainingAntennaConnections == 0 && !doNotSkip;
                // Once a first slot is found empty, this stays true for the rest of the list, so
                // no later slot counts as first.
                doNotSkip = doNotSkip || (isFirstAntenna && !antennaOption.HasValue);

                if (antennaOption.HasValue) {
                    remainingAntennaConnections = ServiceWrapper.ProductService.GetPropertyValueById(antennaOption.Value, IwlanConstants.ArticleProperties.AntennaConnectionsCount, false).AsInt();
                }

                // Counting down one slot per element stops at zero, so an empty or zero-count
                // antenna never drives the counter negative.
                if (remainingAntennaConnections > 0) {
                    remainingAntennaConnections--;
                }
            }
        }
	}
}
