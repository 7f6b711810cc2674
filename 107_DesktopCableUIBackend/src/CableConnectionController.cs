/*
 * Controls one cable connection of an axis. It holds the injected services, caches the persisted
 * selection, the validation result and the successor-product flags, and derives the enable state
 * of the Add, Edit and Remove commands. Initialize and Update both call
 * UpdatePersistedConnectionProperties, which reloads the persisted selection, recomputes
 * validation for the current connection type, and checks each basic cable article for a successor
 * product. Deinitialize does nothing.
 */
using System;
using Desktop.Cable.UI.Backend.Interfaces;
using Desktop.Cable.UI.Common;
using Desktop.Cable.UI.Common.ConnectionSelection.Common;
using Desktop.Common.Infrastructure.Commons.NumericValue;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Cable.DomainModel;
using Shared.Cable.DomainModel.Connections;
using Shared.Cable.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainServices.Interfaces.Database;
using Shared.Converter.Infrastructure.Adapter.Interfaces.FrequencyConverter;
using System.Linq;
using Shared.Common.Infrastructure.Commons.NumericValue;
using Shared.Motor.ApplicationServices.Common;

namespace Desktop.Cable.UI.Backend
{
    public sealed partial class CableConnectionController : ICableConnectionController
    {
        #region Members

        /// <summary>
        /// Empty until Update fills it from Cable.GetDqEndpointId. All Dq provider calls use it as
        /// their key.
        /// </summary>
        private string DqEndPointId { get; set; } = string.Empty;

        /// <summary>
        /// A default selection with nothing persisted, an Undefined segmentation, no SMX and an
        /// UNKNOWN signal type, used until Initialize or Update reloads it.
        /// </summary>
        private PersistedCableSelection PersistedCableSelection { get; set; } =
            new PersistedCableSelection(false, CableSegmentationType.Undefined, false, null, null, null, false,
                                        string.Empty, false, CableOverviewSmxVariant.NoSmx, SignalConnectionType.UNKNOWN);

        #endregion Members

        #region Properties

        public IReadOnlyAxis Axis { get; }
        public ICable Cable { get; }
        public ICableConnectionPersistedDataProvider CableConnectionPersistedDataProvider { get; }
        public IDqConnectionCommandProvider DqConnectionCommandProvider { get; }
        public IDqConnectionInfoProvider DqConnectionInfoProvider { get; }
        public IDBAdapterForSysConstr DbAdapterForSysConstr { get; }
        public IFeatureToggleState FeatureToggleState { get; }

        /// <summary>
        /// A tail-only connection counts as selected even with nothing persisted, so Add stays
        /// disabled for it.
        /// </summary>
        public bool IsConnectionSelected =>
            (CableConnectionVariant == CableConnectionVariant.SingleCableTail) ||
            PersistedCableSelection.IsConnectionPersisted;

        public bool UseCustomCable => !PersistedCableSelection.CableSegmentationType.HasCable();

        /// <summary>
        /// The cabinet wall is suppressed for the Sme12xTemperatureAndEncoder variant even when the persisted
        /// selection has one.
        /// </summary>
        public bool HasCabinetWall =>
            (PersistedCableSelection.HasCabinetWall) && (CableOverviewSmxVariant != CableOverviewSmxVariant.Sme12xTemperatureAndEncoder);

        public bool AddMountingComponents => PersistedCableSelection.PersistedExtensionCablesSelection?.AddMountingComponents ?? false;

        /// <summary>
        /// Add and Edit differ only in IsConnectionSelected, so at most one of them is enabled.
        /// Both are off for a tail-only connection.
        /// </summary>
        public bool IsAddConnectionCommandEnabled => !IsConnectionSelected &&
                                                     ConnectionIsEditable() &&
                                                     (!HasOnlyCableTail);

        public bool IsEditConnectionCommandEnabled => IsConnectionSelected &&
                                                      ConnectionIsEditable() &&
                                                      (!HasOnlyCableTail);

        /// <summary>
        /// Direct measuring system connections can always be removed, even when no selection is
        /// persisted.
        /// </summary>
        public bool IsRemoveConnectionCommandEnabled => PersistedCableSelection.IsConnectionPersisted ||
                                                        CableConnectionType.IsDirectMeasuringSystem();

        public bool HasPowerCableSuccessorProduct { get; private set; }

        public bool HasSignalCableSuccessorProduct { get; private set; }

        public bool HasDirectMeasurementSystem1SuccessorProduct { get; private set; }

        public bool HasDirectMeasurementSystem2SuccessorProduct { get; private set; }

        public ValidationResult ValidationResult { get; private set; }

        /// <summary>
        /// Available when the info reports a valid connection or when a selection is already
        /// persisted.
        /// </summary>
        public bool IsCableConnectionAvailable => (this.CableConnectionInfo?.IsValidConnection ?? false) ||
                                                  this.PersistedCableSelection.IsConnectionPersisted;

        #endregion Properties

        #region Constructor

        public CableConnectionController(IReadOnlyAxis axis,
                                         ICable cable,
                                         ICableConnectionPersistedDataProvider cableConnectionPersistedDataProvider,
                                         IDqConnectionCommandProvider dqConnectionCommandProvider,
                                         IDqConnectionInfoProvider dqConnectionInfoProvider,
                                         IDBAdapterForSysConstr dbAdapterForSysConstr,
                                         IFeatureToggleState featureToggleState)
        {
            Axis = axis;
            Cable = cable;
            CableConnectionPersistedDataProvider = cableConnectionPersistedDataProvider;
            DqConnectionCommandProvider = dqConnectionCommandProvider;
            DqConnectionInfoProvider = dqConnectionInfoProvider;
            DbAdapterForSysConstr = dbAdapterForSysConstr;
            FeatureToggleState = featureToggleState;

            // All four successor flags stay false until the first
            // UpdatePersistedConnectionProperties call sets them.
            HasPowerCableSuccessorProduct = false;
            HasSignalCableSuccessorProduct = false;
            HasDirectMeasurementSystem1SuccessorProduct = false;
            HasDirectMeasurementSystem2SuccessorProduct = false;
        }

        #endregion Constructor

        #region Public

        public void Initialize()
        {
            UpdatePersistedConnectionProperties();
        }

        public void Deinitialize()
        {
        }

        #endregion Public

        #region Private

        /// <summary>
        /// The persisted selection is loaded with a cabinet-wall flag derived from the axis. For
        /// each of power, signal, DMS1 and DMS2, the flag is reset to false and the basic cable
        /// order number is read. Power and signal use the first article of type BasicCable, and the
        /// DMS cables use their dedicated getters. A non-blank number has its hyphens removed and
        /// is looked up in the database adapter.
        /// </summary>
        private void UpdatePersistedConnectionProperties()
        {
            PersistedCableSelection = CableConnectionPersistedDataProvider.GetPersistedCableSelection(PortfolioHelper.HasConverterCabinetWall(Axis), Cable);
            ValidationResult = GetValidationResult();
            HasPowerCableSuccessorProduct = false;
            
            string? powerCable = Cable.GetPowerConnectionArticles().FirstOrDefault(x => x.ArticleAtConnectionType == ArticleAtConnectionType.BasicCable)?.OrderNumber;
            // A missing or blank order number skips the lookup and leaves the flag false.
            if (!string.IsNullOrWhiteSpace(powerCable))
            {
                powerCable = ArticleWithQuantity.RemoveHyphens(powerCable);
                HasPowerCableSuccessorProduct = Shared.Motor.ApplicationServices.Common.SuccessorProductHelper.HasSuccessorProduct(this.DbAdapterForSysConstr, powerCable);
            }

            HasSignalCableSuccessorProduct = false;

            string? signalCable = Cable.GetSignalConnectionArticles().FirstOrDefault(x => x.ArticleAtConnectionType == ArticleAtConnectionType.BasicCable)?.OrderNumber;
            if (!string.IsNullOrWhiteSpace(signalCable))
            {
                signalCable = ArticleWithQuantity.RemoveHyphens(signalCable);
                HasSignalCableSuccessorProduct = Shared.Motor.ApplicationServices.Common.SuccessorProductHelper.HasSuccessorProduct(this.DbAdapterForSysConstr, signalCable);
            }

            HasDirectMeasurementSystem1SuccessorProduct = false;

            string? dms1Cable = Cable.GetDms1ConnectionBasicCableArticle()?.OrderNumber;
            if (!string.IsNullOrWhiteSpace(dms1Cable))
            {
                dms1Cable = ArticleWithQuantity.RemoveHyphens(dms1Cable);
                HasDirectMeasurementSystem1SuccessorProduct = Shared.Motor.ApplicationServices.Common.SuccessorProductHelper.HasSuccessorProduct(this.DbAdapterForSysConstr, dms1Cable);
            }

            HasDirectMeasurementSystem2SuccessorProduct = false;

            string? dms2Cable = Cable.GetDms2ConnectionBasicCableArticle()?.OrderNumber;
            if (!string.IsNullOrWhiteSpace(dms2Cable))
            {
                dms2Cable = ArticleWithQuantity.RemoveHyphens(dms2Cable);
                HasDirectMeasurementSystem2SuccessorProduct = Shared.Motor.ApplicationServices.Common.SuccessorProductHelper.HasSuccessorProduct(this.DbAdapterForSysConstr, dms2Cable);
            }
        }

        /// <summary>
        /// If there is no validation result, or no entry for the current connection type, the
        /// result is Ok. Otherwise the entry's results are reduced to one state by GetSumState.
        /// </summary>
        private ValidationResult GetValidationResult()
        {
            ConnValidationResult4OneConn? connectionValidationResult = GetConnectionValidationResult();
            return connectionValidationResult?.ConnValidationResult.GetSumState() ?? ValidationResult.Ok;
        }

        /// <summary>
        /// List.Find returns the first entry whose type matches the current connection type, or
        /// null. A null overall result also gives null through the null-conditional access.
        /// </summary>
        private ConnValidationResult4OneConn? GetConnectionValidationResult()
        {
            return this.Cable.GetCableConnectionsValidationResult()
                ?.ValidationResults.Find(x => x.Type == CableConnectionType);
        }

        #endregion Private
    }
}
