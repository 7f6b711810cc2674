/*
 * Works out, for an RFID system, which reader, antenna and transponder MLFBs fit the current
 * selections, and passes each option's leftover values to SetConflictingValues. Execute first
 * calls Initialize, which loads the options and their value/visibility tuples into fields. The
 * getters then read those fields to pick the effective reader, antenna and transponder MLFB.
 * Tuples from the service are filtered by read distance and by those MLFBs. For each option, the
 * available values not found in the matching tuples are computed with Except. The fields are
 * per-call state and are rewritten on each Execute.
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
    internal class TransponderReaderConflicts : CommonSystemTriggeredAction
    {
        #region fields

        private UserSelectionConfiguratorOptionalString _antennaMlfbOption;

        /// <summary>
        /// These tuples come from GetOptionValueAndVisibility. Item1 is read as the MLFB value, and
        /// Item2 is the flag deciding whether that value is used.
        /// </summary>
        private Tuple<string, bool> _antennaMlfbVisibility;

        private UserSelectionConfiguratorOptionalString _optionalAntennaMlfbOption;

        private Tuple<string, bool> _optionalAntennaMlfbVisibility;

        private UserSelectionConfiguratorOptionalInt _readDistanceOption;

        private UserSelectionConfiguratorOptionalString _readerMlfbOption;

        private Tuple<string, bool> _readerMlfbVisibility;

        private UserSelectionConfiguratorOptionalString _transponderMlfbOption;

        private Tuple<string, bool> _transponderMlfbVisiblity;

        #endregion fields

        #region constructors

        public TransponderReaderConflicts(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer, ISolutionGraph solutionGraph, Device currentDevice) :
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
                yield return "TransponderMlfb";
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
            // Must run first, because every getter below reads the fields it sets.
            this.Initialize(model);

            // An unset read distance becomes 0, which keeps every tuple whose MaxReadDistance is
            // at least 0.
            var minDistance = this._readDistanceOption.GetValueOrDefault(0);

            var readerAntennaTransponderTuples = this.ServiceWrapper.GetTransponderReaderTuples().Where(t => t.MaxReadDistance >= minDistance).ToList();

            var transponderMlfb = this.GetTransponderMlfb(changedOptions.ToList());

            var readerMlfb = this.GetReaderMlfb();

            var antennaMlfb = this.GetAntennaMlfb();

            // Antenna candidates are matched on transponder and reader but not on the antenna
            // itself, so choosing an antenna never narrows its own list. A null MLFB matches all
            // tuples.
            var conflictingAntennaMlfbs = readerAntennaTransponderTuples
                .Where(t => transponderMlfb == null || t.TransponderMlfb == transponderMlfb)
                .Where(t => readerMlfb == null || t.ReaderMlfb == readerMlfb)
                .Select(t => t.AntennaMlfb).ToList();

            // Readers are matched on the transponder only; the chosen reader and antenna do not
            // narrow this list.
            var conflictingReaderMlfbs = readerAntennaTransponderTuples
                .Where(t => transponderMlfb == null || t.TransponderMlfb == transponderMlfb)
                .Select(t => t.ReaderMlfb);

            var conflictingTransponderMlfbs = readerAntennaTransponderTuples
                .Where(t => readerMlfb == null || t.ReaderMlfb == readerMlfb)
                .Where(t => antennaMlfb == null || t.AntennaMlfb == antennaMlfb)
                .Select(t => t.TransponderMlfb);

            // Except removes every MLFB found in some matching tuple and also drops duplicates.
            // For example, available [R1, R2] with matching [R1] passes [R2].
            this.SetConflictingValues(this._antennaMlfbOption, this._antennaMlfbOption.AvailableValues.Except(conflictingAntennaMlfbs));
            // Both antenna options are checked against the same antenna list.
            this.SetConflictingValues(this._optionalAntennaMlfbOption, this._optionalAntennaMlfbOption.AvailableValues.Except(conflictingAntennaMlfbs));
            this.SetConflictingValues(this._readerMlfbOption, this._readerMlfbOption.AvailableValues.Except(conflictingReaderMlfbs));
            this.SetConflictingValues(this._transponderMlfbOption, this._transponderMlfbOption.AvailableValues.Except(conflictingTransponderMlfbs));
        }

        #endregion public functions

        #region private functions

        /// <summary>
        /// The main antenna wins. The optional antenna's value is used only when the main one is
        /// unflagged or empty, and null means no antenna restriction.
        /// </summary>
        private string GetAntennaMlfb()
        {
            string result = null;

            if (this._antennaMlfbVisibility.Item2 && !string.IsNullOrEmpty(this._antennaMlfbVisibility.Item1))
            {
                result = this._antennaMlfbVisibility.Item1;
            }
            else if (this._optionalAntennaMlfbVisibility.Item2 && !string.IsNullOrEmpty(this._optionalAntennaMlfbVisibility.Item1))
            {
                result = this._optionalAntennaMlfbVisibility.Item1;
            }

            return result;
        }

        /// <summary>
        /// When the tuple's flag is set, its value is used, with empty read as null. Otherwise the
        /// option's own value counts only if the option is visible.
        /// </summary>
        private string GetReaderMlfb()
        {
            if (this._readerMlfbVisibility.Item2)
            {
                return string.IsNullOrEmpty(this._readerMlfbVisibility.Item1) ? null : this._readerMlfbVisibility.Item1;
            }

            return !this._readerMlfbOption.Visible ? null : this._readerMlfbOption.GetValueOrDefault(null);
        }

        /// <summary>
        /// A change of only the transponder device takes priority, and that device's stored MLFB is
        /// used if it is non-empty. With other or several changed options, or an empty lookup, the
        /// transponder MLFB tuple decides, and null means any transponder.
        /// </summary>
        private string GetTransponderMlfb(List<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            var transponderTypeChanged = changedOptions.FirstOrDefault(item => item.Name.EndsWith("IdentTransponderDevice"));

            if (changedOptions.Count == 1 && transponderTypeChanged != null)
            {
                var changedTransponderMlfb = this.GetTransponderMlfbFromChangedOption(transponderTypeChanged);

                if (!string.IsNullOrEmpty(changedTransponderMlfb))
                {
                    return changedTransponderMlfb;
                }
            }

            if (this._transponderMlfbVisiblity.Item2)
            {
                return string.IsNullOrEmpty(this._transponderMlfbVisiblity.Item1) ? null : this._transponderMlfbVisiblity.Item1;
            }

            return null;
        }

        /// <summary>
        /// Returns an empty string, never null, when the option is not an optional string or has no
        /// value. The same happens when it names no device in the solution graph, or the device has
        /// no selection key ending in TransponderMlfb.
        /// </summary>
        private string GetTransponderMlfbFromChangedOption(UserSelectionConfiguratorBusinessObject transponderOption)
        {
            if (!(transponderOption is UserSelectionConfiguratorOptionalString transponder) || !transponder.HasValue)
            {
                return string.Empty;
            }

            var transponderDevice = this.SolutionGraph.GetIdentifiable<Device>(transponder.Value);
            if (transponderDevice == null)
            {
                return string.Empty;
            }

            var transponderMlfb = UserSelectionPersistenceHelper.GetUserSelections(transponderDevice, d => Enumerable.Empty<KeyValuePair<string, string>>(), "UserSelections").ToList()
                .FirstOrDefault(item => item.Key.EndsWith("TransponderMlfb", StringComparison.InvariantCulture));

            return transponderMlfb.Value ?? string.Empty;
        }

        /// <summary>
        /// The reader and transponder tuples use their own connection lookups, while both antenna
        /// options share GetAntennaOptionFromConnection.
        /// </summary>
        private void Initialize(Graph.IGraph model)
        {
            this._readDistanceOption = RfidStructureHelper.GetReadDistanceOption(model);

            this._readerMlfbOption = RfidStructureHelper.GetReaderMlfbOption(model);
            this._readerMlfbVisibility = this.GetOptionValueAndVisibility(this._readerMlfbOption, this.GetReaderOptionFromConnection);

            this._transponderMlfbOption = RfidStructureHelper.GetTransponderMlfbOption(model);
            this._transponderMlfbVisiblity = this.GetOptionValueAndVisibility(this._transponderMlfbOption, this.GetTransponderOptionFromConnection);

            this._antennaMlfbOption = RfidStructureHelper.GetAntennaMlfbOption(model);
            this._antennaMlfbVisibility = this.GetOptionValueAndVisibility(this._antennaMlfbOption, this.GetAntennaOptionFromConnection);

            this._optionalAntennaMlfbOption = RfidStructureHelper.GetOptionalAntennaMlfbOption(model);
            this._optionalAntennaMlfbVisibility = this.GetOptionValueAndVisibility(this._optionalAntennaMlfbOption, this.GetAntennaOptionFromConnection);
        }

        #endregion private functions
    }
}
