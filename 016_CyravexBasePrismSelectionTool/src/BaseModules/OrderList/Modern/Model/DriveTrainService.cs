/*
 * Builds drive-train objects from graph networks of type "DriveTrain" that link exactly two
 * articles. It keeps a token and an MLFB for each drive train in a structured context, keyed by
 * network id under the category "Attributes". Creation asks the communication service for a token,
 * and registration trades that token for an MLFB, which is written back to the context. Any token
 * change made through SetToken drops the cached commercial data for the old token and for the
 * prefixed order number, and clears the stored MLFB. Graph change notifications and company
 * changes reset tokens to empty, so the next creation run requests new ones.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Cyravex.Logging;
using Cyravex.Base.Prism.SelectionTool.Plugin;
using Cyravex.Base.Services;
using Cyravex.Base.SelectionTool.Helper;
using Cyravex.Base.Text;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ComponentModel;
using Cyravex.DesignPatterns;
using Cyravex.Graph;
using Cyravex.Plugin;
using Cyravex.Structures;
using Cyravex.TstCloud.Business.DriveTrain;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.Model
{
    public class DriveTrainService : DriveTrainServiceBase, IDriveTrainService, IObserver
    {
        private readonly ITextAppComponent _localeText;
        private readonly IDriveTrainTstCloudCommunicationService _tstCloudCommunicationService;
        private readonly IStructuredContextService _structuredContextService;
        private readonly IChangeTrackingService _changeTrackingService;
        private readonly ICommercialService _commercialService;
        private readonly ISolutionGraph _solutionGraph;

        /// <summary>
        /// These names locate every stored value; GetContextValue, SetContextValue and the token
        /// search all depend on them, so renaming them orphans existing data.
        /// </summary>
        private const string DriveTrainCategoryName = "Attributes";
        private const string DriveTrainContextName = "DriveTrains";

        public DriveTrainService(ITextAppComponent text, IDriveTrainTstCloudCommunicationService tstCloudCommunicationService, IStructuredContextService structuredContextService, IChangeTrackingService changeTrackingService, ICommercialService commercialService, ISolutionGraph solutionGraph)
        {
            _localeText = text;
            _tstCloudCommunicationService = tstCloudCommunicationService;
            _structuredContextService = structuredContextService;
            _commercialService = commercialService;
            _changeTrackingService = changeTrackingService;
            _solutionGraph = solutionGraph;

            // Registers this instance so ObserverSubjectUpdated runs on graph changes; with no
            // manager, no change-driven token resets happen.
            _changeTrackingService.Manager?.Attach(this);
            commercialService.CompanyChanged += CommercialServiceOnCompanyChanged;
        }

        public DriveTrainDevice CreateDriveTrainDevice(DriveTrain driveTrain)
        {
            return new DriveTrainDevice(_localeText.GetText("OrderList.DriveTrain"), driveTrain);
        }

        public bool ShouldShowPrice()
        {
            // Prices are shown only when the currency string is exactly "EUR".
            return _commercialService.GetCurrency() == "EUR";
        }

        public Mlfb CreateDriveTrainMlfb(DriveTrain driveTrain)
        {
            // The order number is the prefix plus the network id, so network "N7" gives
            // "TST:DriveTrain:N7"; the raw id is passed as the second argument.
            return new Mlfb(MlfbPrefix + driveTrain.Network.Id, driveTrain.Network.Id)
            {
                IsDriveTrain = true
            };
        }

        public IEnumerable<DriveTrain> GetAllDriveTrainsInGraph(ISolutionGraph solutionGraph)
        {
            // The method is an iterator, so each enumeration scans the graph again; callers such
            // as GetDriveTrain and IsInDriveTrain pay a full scan per call.
            var networks = NetworkHelper.GetNetworks(solutionGraph, "DriveTrain");

            foreach (var network in networks)
            {
                var devicesInNetwork = solutionGraph.GetIncomingEdges(network, AggregationType.Reference)
                    .OfType<Connection>()
                    .Select(x => x.Source);

                var articles = devicesInNetwork.OfType<Article>().ToList();
                // Networks with any article count other than two are skipped and produce no drive
                // train.
                if (articles.Count == 2)
                {
                    var firstArticle = articles[0];
                    var secondArticle = articles[1];

                    // When the helper classifies the second article's MLFB as a motor MLFB, the
                    // pair is swapped so that article comes first; the real device is then taken
                    // from it.
                    if (DriveTrainTemplateInformationHelper.IsDriveTrainMotorMlfb(secondArticle.Mlfb))
                    {
                        // Aufstellreihenfolge ist falsch herum
                        // --> drehen, da dieser die spätere Order / Aufstellreihenfolge repräsentiert
                        (firstArticle, secondArticle) = (secondArticle, firstArticle);
                    }

                    var realDevice = firstArticle.GetDevice(solutionGraph);
                    yield return new DriveTrain(network, firstArticle, secondArticle, realDevice);
                }
            }
        }

        #region Context Container

        public string GetContextContainerValue(DriveTrain driveTrain, DriveTrainContextContainerKey key)
        {
            // A null drive train or network falls back to the group name "", so the lookup finds
            // no matching group and returns null unless a group has that name.
            return GetContextValue(driveTrain?.Network?.Id ?? "", key);
        }

        public string GetContextContainerValue(string mlfb, DriveTrainContextContainerKey key)
        {
            // Removes the prefix wherever it occurs, so an unprefixed network id passes through
            // unchanged.
            string networkId = mlfb.Replace(MlfbPrefix, string.Empty);
            return GetContextValue(networkId, key);
        }

        #endregion

        #region Get Drivetrain

        public DriveTrain GetDriveTrain(string dtId, ISolutionGraph solutionGraph)
        {
            if (dtId.StartsWith(MlfbPrefix))
            {
                dtId = dtId.Replace(MlfbPrefix, string.Empty);
            }

            // Returns null when no drive train's network id matches.
            return GetAllDriveTrainsInGraph(solutionGraph).FirstOrDefault(dt => dt.Network.Id == dtId);
        }


        public DriveTrain GetDriveTrain(Device realDevice, ISolutionGraph solutionGraph)
        {
            // Matches against the device derived from each drive train's first article.
            return GetAllDriveTrainsInGraph(solutionGraph).FirstOrDefault(dt => dt.RealDevice == realDevice);
        }

        /// <summary>
        /// Tokens are stored as element names, so a matching element marks its group, and the group
        /// name (the network id) is turned back into the prefixed order number.
        /// </summary>
        public string GetDriveTrainNetworkMlfbFromContextContainer(string token)
        {
            var contextContainer = _structuredContextService.GetStructuredContext(DriveTrainContextName);
            foreach (var contextContainerGroup in contextContainer.Groups)
            {
                var attributeCategory = contextContainerGroup.GetCategory(DriveTrainCategoryName);
                foreach (Element element in attributeCategory.Elements)
                {
                    if (element.Name == token)
                    {
                        return MlfbPrefix + contextContainerGroup.Name;
                    }
                }
            }

            return null;
        }

        #endregion

        public bool IsInDriveTrain(Article article, ISolutionGraph solutionGraph)
        {
            var allDriveTrains = GetAllDriveTrainsInGraph(solutionGraph);

            foreach (var driveTrain in allDriveTrains)
            {
                // Matches by article Id across all drive trains, not by object identity.
                if (driveTrain.Articles.Any(a => a.Id == article.Id))
                {
                    return true;
                }
            }

            return false;
        }

        #region Observer Pattern

        public void ObserverSubjectUpdated(object sender, object arg)
        {
            // The change set is taken for the current transaction's context name; a missing or
            // empty set means nothing to reset.
            GraphChangeSet graphChangeSet = GraphChangeSetHelper.GetChangeSet(sender, _changeTrackingService.Manager.Transaction?.ContextName);
            if (graphChangeSet == null || !graphChangeSet.HasChanges)
            {
                return;
            }

            // Collects devices changed directly plus the devices that own changed articles;
            // Distinct keeps each device from being looked up twice.
            var deviceFromDeviceTable = graphChangeSet.DeviceChanges.Select(dc => _solutionGraph.GetNode(dc.Device.Id)).OfType<Device>();
            var deviceFromArticleTable = graphChangeSet.ArticleChanges
                .Select(ac => _solutionGraph.GetNode(ac.Article.Id))
                .OfType<Article>()
                .Select(a => _solutionGraph.GetDevice(a));

            var updatedDrivetrains = deviceFromDeviceTable.Concat(deviceFromArticleTable).Distinct().Select(d => GetDriveTrain(d, _solutionGraph));
            foreach (DriveTrain driveTrain in updatedDrivetrains)
            {
                if (driveTrain != null)
                {
                    // An empty token marks the drive train for re-creation, because
                    // StartDriveTrainCreationAsync treats empty as missing.
                    SetToken(driveTrain, string.Empty);
                }
            }
        }

        #endregion

        internal void SetToken(DriveTrain driveTrain, string token)
        {
            // Caches are cleared only on a real change: with a stored "abc" and a new "", the
            // cache entry for "abc" is dropped and the MLFB is cleared; writing "abc" again leaves
            // both untouched.
            if (HasDriveTrainChanged(driveTrain, token))
            {
                ClearPriceCacheAndMlfb(driveTrain);
            }

            // The write must come after the clearing step, which still needs to read the old
            // token.
            SetContextValue(driveTrain.Network.Id, DriveTrainContextContainerKey.Token, token);
        }

        private bool HasDriveTrainChanged(DriveTrain driveTrain, string newToken)
        {
            return GetContextValue(driveTrain.Network.Id, DriveTrainContextContainerKey.Token) != newToken;
        }

        private void ClearPriceCacheAndMlfb(DriveTrain driveTrain)
        {
            // Still reads the old token, because SetToken writes the new one only afterwards.
            var oldCalculationToken = GetContextValue(driveTrain.Network.Id, DriveTrainContextContainerKey.Token);
            RemovePriceFromCache(driveTrain, oldCalculationToken);
            SetMlfb(driveTrain.Network.Id, string.Empty);
        }

        private void RemovePriceFromCache(DriveTrain driveTrain, string oldToken)
        {
            if (!string.IsNullOrEmpty(oldToken))
            {
                _commercialService.RemoveFromCommercialDataCache(oldToken);
            }

            var newMlfb = CreateDriveTrainMlfb(driveTrain);
            // Also drops the cache entry keyed by the prefixed order number, which is independent
            // of the token.
            _commercialService.RemoveFromCommercialDataCache(newMlfb.OrderNumber);
        }

        private void SetMlfb(string mlfb, string value)
        {
            // Accepts either a prefixed order number or a raw network id.
            string networkId = mlfb.Replace(MlfbPrefix, string.Empty);
            SetContextValue(networkId, DriveTrainContextContainerKey.MLFB, value);
        }

        #region Create Drivetrain

        public async Task StartDriveTrainCreationAsync(ISolutionGraph solutionGraph)
        {
            var driveTrains = GetAllDriveTrainsInGraph(solutionGraph);
            foreach (var driveTrain in driveTrains)
            {
                // An existing token is reused unless the service reports Error or Expired.
                string token = GetContextContainerValue(driveTrain, DriveTrainContextContainerKey.Token);
                if (!string.IsNullOrEmpty(token))
                {
                    DriveTrainState dtStatus = await _tstCloudCommunicationService.GetDriveTrainStatus(token);
                    if (dtStatus == DriveTrainState.Error || dtStatus == DriveTrainState.Expired)
                    {
                        token = null;
                    }
                }

                if (string.IsNullOrEmpty(token))
                {
                    // The network's "ATEXcode" property is passed along as the id, or an empty
                    // string when that property is absent.
                    string id = driveTrain.Network.GetProperty("ATEXcode")?.ToString() ?? string.Empty;

                    token = await _tstCloudCommunicationService.CreateDriveTrain(
                        driveTrain.MotorArticle.Mlfb,
                        driveTrain.GearboxArticle.Mlfb,
                        id,
                        driveTrain.MotorEcRows,
                        driveTrain.GearboxEcRows);

                    // Goes through SetToken so the stale cache entries and the MLFB are cleared
                    // before the new token is stored.
                    SetToken(driveTrain, token);
                }
            }
        }

        #endregion

        #region RegisterDriveTrain

        public async Task<DriveTrainRegisterResponse> StartDriveTrainRegistrationAsync(string dtMlfb)
        {
            string token = GetContextContainerValue(dtMlfb, DriveTrainContextContainerKey.Token);
            // Only a null token (no stored value) skips registration.
            if (token != null)
            {
                try
                {
                    DriveTrainRegisterResponse response = await _tstCloudCommunicationService.RegisterDriveTrain(token);
                    if (response != null)
                    {
                        // The returned MLFB is stored under this drive train's network id.
                        SetMlfb(dtMlfb, response.DriveTrainMlfb);
                        return response;
                    }
                }
                catch (Exception e)
                {
                    // Failures are logged and the method falls through to return null.
                    GLog.Error(this, e);
                }
            }

            return null;
        }

        #endregion

        #region PropertyAccessorMethods

        /// <summary>
        /// Liefert einen bestimmten ContextStructure Key aus dem ContextContainer Namen (entspricht ID des Grafen)
        /// </summary>
        private string GetContextValue(string group, DriveTrainContextContainerKey key)
        {
            // Each step of the null-conditional chain yields null when the context, group,
            // category or element is missing.
            var structuredContext = _structuredContextService.GetStructuredContext(DriveTrainContextName);
            var element = structuredContext?.Groups
                .FirstOrDefault(g => g.Name == group)?
                .Categories.FirstOrDefault(c => c.Name == DriveTrainCategoryName)?
                .Elements.FirstOrDefault(e => e.Id == key.ToString());

            return element?.Name;
        }

        private void SetContextValue(string networkId, DriveTrainContextContainerKey key, string value)
        {
            // Writes into the element's Name, the same field GetContextValue reads.
            var element = _structuredContextService.GetStructuredContext(DriveTrainContextName).GetGroup(networkId).GetCategory(DriveTrainCategoryName).GetElement(key.ToString());
            element.Name = value;
        }
        #endregion

        private void CommercialServiceOnCompanyChanged()
        {
            // A company change resets every drive train in the injected graph, so each one gets a
            // new token on the next creation run.
            IEnumerable<DriveTrain> drivetrainsInGraph = GetAllDriveTrainsInGraph(_solutionGraph);
            foreach (DriveTrain driveTrain in drivetrainsInGraph)
            {
                SetToken(driveTrain, string.Empty);
            }
        }
    }

    public abstract class DriveTrainServiceBase
    {
        private const string ExportMlfbPrefix = "T1A";
        protected const string MlfbPrefix = "TST:DriveTrain:";

        public bool IsDriveTrainMlfb(string mlfb)
        {
            // A string counts as a drive-train MLFB if it has either prefix or parses as a GUID.
            return mlfb.StartsWith(MlfbPrefix) || mlfb.StartsWith(ExportMlfbPrefix) || Guid.TryParse(mlfb, out _);
        }
    }
}
