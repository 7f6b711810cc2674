/*
 * Narrows the transponder-device choices of an RFID system to devices whose stored transponder
 * MLFB appears in the service's transponder/reader/antenna tuples for the chosen reader, antenna
 * and read distance. Execute reads those selections from the model and filters the tuples down to
 * allowed transponder MLFBs. GetTransponderMlfbs then looks up each candidate device id in the
 * solution graph and checks its persisted user selections against that list.
 */
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.IdentConfigurator.Common.TriggeredActions;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Helper;
using Cyravex.Talnedor.Product.IdentConfigurator.ValueObjects;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.Talnedor.Product.IdentConfigurator.RfidConfigurator.TriggeredActions
{
    internal class TransponderFilter : CommonSystemTriggeredAction
    {
        #region constructors

        public TransponderFilter(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer, ISolutionGraph solutionGraph, Device currentDevice) :
            base(serviceWrapper, modelInitializer, solutionGraph, currentDevice)
        {
        }

        #endregion constructors

        #region properties

        public override IEnumerable<string> Triggers
        {
            get
            {
                yield return "ReadDistance";
                yield return "ReaderMlfb";
                yield return "AntennaMlfb";
                yield return "OptionalAntennaMlfb";
                yield return "IdentTransponderDevice";
            }
        }

        #endregion properties

        #region public functions

        public override void Execute(Graph.IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            // Only RFID system devices are filtered; for any other device type the transponder
            // option is left untouched.
            if (this.CurrentDevice.DeviceTypeId != "RfidSystems")
            {
                return;
            }

            var readDistanceOption = RfidStructureHelper.GetReadDistanceOption(model);
            var readerMlfb = RfidStructureHelper.GetReaderMlfbOption(model).GetValueOrDefault(null);
            var antennaMlfbOption = RfidStructureHelper.GetAntennaMlfbOption(model);
            // A hidden antenna option counts as unset even if it holds a value, so the antenna
            // then does not restrict the tuples.
            var antennaMlfb = antennaMlfbOption.HasValue && antennaMlfbOption.Visible ? antennaMlfbOption.GetValueOrDefault(null) : null;

            // With neither reader nor antenna chosen there is nothing to filter by, and the
            // transponder option keeps its current values.
            if (readerMlfb == null && antennaMlfb == null)
            {
                return;
            }

            // An unset read distance becomes 0. With 50, a tuple reaching 40 is dropped and one
            // reaching 60 is kept.
            var minDistance = readDistanceOption.GetValueOrDefault(0);

            // A null reader or antenna matches every tuple. Everything after ToList stays deferred
            // and is re-evaluated on each Contains call in GetTransponderMlfbs.
            var allowedTransponders = this.ServiceWrapper.GetTransponderReaderTuples().Where(t => t.MaxReadDistance >= minDistance).ToList().Where(t => readerMlfb == null || t.ReaderMlfb == readerMlfb).Where(t => antennaMlfb == null || t.AntennaMlfb == antennaMlfb).Select(t => t.TransponderMlfb);

            var transponderDevicesOption = RfidStructureHelper.GetIdentTransponderDeviceOption(model);
            var availableTransponderMlfbs = this.GetTransponderMlfbs(transponderDevicesOption, allowedTransponders).ToList();

            // A current selection that the filter rejects is added back, so the selected device
            // stays among the values passed on; e.g. filtered [A] with selection B gives [A, B].
            if (transponderDevicesOption.HasValue && !availableTransponderMlfbs.Contains(transponderDevicesOption.Value))
            {
                this.SetAvailableValuesAndTrySelectValue(transponderDevicesOption, availableTransponderMlfbs.Union(new[] { transponderDevicesOption.Value }));
            }
            else
            {
                this.SetAvailableValuesAndTrySelectValue(transponderDevicesOption, availableTransponderMlfbs);
            }
        }

        #endregion public functions

        #region private functions

        /// <summary>
        /// Keeps the order of AvailableValues and skips ids that resolve to no device or whose
        /// device has no matching TransponderMlfb selection.
        /// </summary>
        private IEnumerable<string> GetTransponderMlfbs(UserSelectionConfiguratorOptionalString transponderDevices, IEnumerable<string> allowedTransponders)
        {
            if (!transponderDevices.AvailableValues.Any())
            {
                return Enumerable.Empty<string>();
            }

            var allowedTransponderDevices = new List<string>();

            foreach (var transponder in transponderDevices.AvailableValues)
            {
                var transponderDevice = this.SolutionGraph.GetIdentifiable<Device>(transponder);
                if (transponderDevice == null)
                {
                    continue;
                }

                // When no key matches, FirstOrDefault on a KeyValuePair yields a pair with a null
                // Value, which the empty check below rejects.
                var transponderMlfb = UserSelectionPersistenceHelper.GetUserSelections(transponderDevice, d => Enumerable.Empty<KeyValuePair<string, string>>(), "UserSelections")
                    .ToList()
                    .FirstOrDefault(item => item.Key.EndsWith("TransponderMlfb", StringComparison.InvariantCulture));

                if (!string.IsNullOrEmpty(transponderMlfb.Value) && allowedTransponders.Contains(transponderMlfb.Value))
                {
                    allowedTransponderDevices.Add(transponder);
                }
            }

            return allowedTransponderDevices;
        }

        #endregion private functions
    }
}
