using System;
using Cyravex.Graph;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.IdentConfigurator.Common.TriggeredActions;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;
using System.Linq;
using System.Collections.Generic;
using Cyravex.Talnedor.Product.IdentConfigurator.ValueObjects;
using Cyravex.Talnedor.Product.IdentConfigurator.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;

namespace Cyravex.Talnedor.Product.IdentConfigurator.RfidConfigurator.TriggeredActions
{
    /// <summary>
    /// Sets the min, max read distance visibility and computes automatic values for read distance and conflict property.
    /// </summary>
    internal class MinMaxReadDistance : CommonSystemTriggeredAction
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MinMaxReadDistance"/> class.
        /// </summary>
        /// <param name="serviceWrapper">The ServiceWrapper instance.</param>
        /// <param name="modelInitializer">The model initializer.</param>
        /// <param name="solutionGraph">The solution graph.</param>
        /// <param name="currentDevice">The current device.</param>
        public MinMaxReadDistance(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer, ISolutionGraph solutionGraph, Device currentDevice) : base(serviceWrapper, modelInitializer, solutionGraph, currentDevice) //ctor
        {
        }

        //*************************************************************************************************

        /// <summary>
        /// Properties wich triggers the action.
        /// </summary>
        public override IEnumerable<string> Triggers
        {
            get
            {
                yield return "ReadDistance";
                yield return "TransponderMlfb";
                yield return "ReaderMlfb";
                yield return "AntennaMlfb";
                yield return "IdentTransponderDevice";
                yield return "OptionalAntennaMlfb";
            }
        }

        /// <summary>
        /// Executes logic when action is triggered.
        /// </summary>
        /// <param name="model">The graph wich containes the data.</param>
        /// <param name="changedOptions">The options which have been been changed by user or other actions.</param>
        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            var minReadDistanceMillimeterOption = RfidStructureHelper.GetMinReadDistanceMillimeterOption(model);
            var maxReadDistanceMillimeterOption = RfidStructureHelper.GetMaxReadDistanceMillimeterOption(model);
            var maxReadDistanceMeterOption = RfidStructureHelper.GetMaxReadDistanceMeterOption(model);
            var minReadDistanceConflictOption = RfidStructureHelper.GetMinReadDistanceConflictOption(model);

            // All four outputs are hidden first, so every early return below leaves them hidden.
            // Only the branch for the reader's group shows its options again.
            minReadDistanceMillimeterOption.Visible = false;
            maxReadDistanceMillimeterOption.Visible = false;
            maxReadDistanceMeterOption.Visible = false;
            minReadDistanceConflictOption.Visible = false;

            // Only the first tuple matching transponder, reader and antenna is used. Any further
            // matches are ignored.
            TransponderReaderTuple tuple = GetFilteredTuples(model, changedOptions).FirstOrDefault();
            string readerMlfb = RfidStructureHelper.GetReaderMlfbOption(model).GetValueOrDefault(null);

            // With no reader or no matching tuple, the options stay hidden and their previous
            // values are kept.
            if (string.IsNullOrEmpty(readerMlfb) || tuple == null)
            {
                return;
            }

            int minReadDistance = tuple.MinReadDistance;
            int maxReadDistance = tuple.MaxReadDistance;

            // RF600 readers show only the maximum, in the meter option. Other readers show minimum
            // and maximum in the millimeter options. The tuple values are assigned as they are,
            // with no unit conversion here.
            if (ServiceWrapper.IsMemberOfArticleGroup(readerMlfb, "ReaderRf600"))
            {
                maxReadDistanceMeterOption.Visible = true;
                maxReadDistanceMeterOption.Value = maxReadDistance;
            }
            else
            {
                minReadDistanceMillimeterOption.Visible = true;
                minReadDistanceMillimeterOption.Value = minReadDistance;
                maxReadDistanceMillimeterOption.Visible = true;
                maxReadDistanceMillimeterOption.Value = maxReadDistance;
            }

            UserSelectionConfiguratorOptionalInt readDistanceOption = RfidStructureHelper.GetReadDistanceOption(model);
            // The conflict is shown only when a read distance is entered and the tuple minimum is
            // strictly greater. For example, a minimum of 20 with an entry of 15 shows it, and an
            // entry of 20 does not.
            minReadDistanceConflictOption.Visible = readDistanceOption.HasValue && minReadDistance > readDistanceOption.Value;
        }

        /// <summary>
        /// Gets the filtered tuples.
        /// </summary>
        /// <param name="model">The model.</param>
        /// <param name="changedOptions">The changed options.</param>
        /// <returns><see cref="T:TransponderReaderTuple"/></returns>
        private IEnumerable<TransponderReaderTuple> GetFilteredTuples(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            var readerMlfbOption = RfidStructureHelper.GetReaderMlfbOption(model);
            var antennaMlfbOption = RfidStructureHelper.GetAntennaMlfbOption(model);
            var optionalAntennaMlfbOption = RfidStructureHelper.GetOptionalAntennaMlfbOption(model);

            string transponderMlfb = GetTransponderMlfb(model, changedOptions);
            string readerMlfb = readerMlfbOption.GetValueOrDefault(null);
            // If neither antenna option is visible, the antenna stays null, and only tuples whose
            // antenna mlfb is null will match.
            string antennaMlfb = null;
            // When both antenna options are visible, the mandatory one takes precedence over the
            // optional one.
            if (antennaMlfbOption.Visible)
            {
                antennaMlfb = antennaMlfbOption.GetValueOrDefault(null);
            }
            else if (optionalAntennaMlfbOption.Visible)
            {
                antennaMlfb = optionalAntennaMlfbOption.GetValueOrDefault(null);
            }

            // This uses ordinal string equality, so a null transponder matches only tuples whose
            // transponder mlfb is null. The filter is lazy and runs when the caller enumerates it.
            return ServiceWrapper.GetTransponderReaderTuples().Where(t => t.TransponderMlfb == transponderMlfb && t.ReaderMlfb == readerMlfb && t.AntennaMlfb == antennaMlfb);
        }

        //*************************************************************************************************

        /// <summary>
        /// Gets the transponder mlfb.
        /// Gets the mlfb from the mlfb option.
        /// If the mlfb is not set, try to get it from the connection.
        /// If the connection has no transponder, try to get mlfb from the ident transponder option.
        /// </summary>
        /// <param name="model">The model.</param>
        /// <param name="changedOptions">The changed options.</param>
        /// <returns>the transponder mlfb.</returns>
        private string GetTransponderMlfb(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            // The precedence is the explicit option first, then the connection, then the ident
            // device. The first non-empty result wins.
            var transponderMlfbOption = RfidStructureHelper.GetTransponderMlfbOption(model);
            if (transponderMlfbOption.HasValue)
            {
                return transponderMlfbOption.Value;
            }

            // A null or empty mlfb from the connection falls through to the ident device.
            Tuple<string, bool> connectedMlfbResult = GetTransponderOptionFromConnection();
            if (!string.IsNullOrEmpty(connectedMlfbResult.Item1))
            {
                return connectedMlfbResult.Item1;
            }

            Tuple<string, bool> identMlfb = GetTransponderMlfbFromDeviceId(model, changedOptions);
            if (!string.IsNullOrEmpty(identMlfb.Item1))
            {
                return identMlfb.Item1;
            }

            // This is reached when no source yields an mlfb. Filtering then only matches tuples
            // without a transponder.
            return null;
        }

        /// <summary>
        /// Gets the transponder mlfb from the ident device.
        /// </summary>
        /// <param name="model">The model.</param>
        /// <param name="changedOptions">The changed options.</param>
        /// <returns>The transponder mlfb.</returns>
        private Tuple<string, bool> GetTransponderMlfbFromDeviceId(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            var identTransponderOption = RfidStructureHelper.GetIdentTransponderDeviceOption(model);
            
            // The ident device is consulted only when its option changed in this run. Otherwise
            // this step is skipped even if the option holds a value.
            if (!changedOptions.Contains(identTransponderOption))
            {
                return Tuple.Create<string, bool>(string.Empty, false);
            }

            if (!identTransponderOption.HasValue)
            {
                return new Tuple<string, bool>(string.Empty, false);
            }

            var mlfbValues = GetUserSelectionFromDeviceId(identTransponderOption.Value);
            if (!mlfbValues.Any())
            {
                return Tuple.Create<string, bool>(string.Empty, false);
            }

            // This takes the first key ending in "TransponderMlfb", compared case-sensitively. If
            // nothing matches, the default pair has a null Value, which the next check catches.
            var mlfbElement = mlfbValues.FirstOrDefault(item => item.Key.EndsWith("TransponderMlfb", StringComparison.InvariantCulture));
            if (mlfbElement.Value == null)
            {
                return Tuple.Create<string, bool>(string.Empty, false);
            }

            // The flag is true only on this success path. GetTransponderMlfb reads only Item1.
            return Tuple.Create<string, bool>(mlfbElement.Value, true);
        }

        private List<KeyValuePair<string, string>> GetUserSelectionFromDeviceId(string deviceId)
        {
            // An unknown device id yields an empty list, so the caller returns an empty mlfb.
            var connectDevice = SolutionGraph.GetIdentifiable<Device>(deviceId);
            if (null == connectDevice)
            {
                return new List<KeyValuePair<string, string>>();
            }

            // This reads the "UserSelections" persisted on the device. The fallback supplies no
            // pairs.
            return Cyravex.Business.SelectionTool.Helper.UserSelectionPersistenceHelper.GetUserSelections(connectDevice, d => Enumerable.Empty<KeyValuePair<string, string>>(), "UserSelections").ToList();
        }
    }
}
