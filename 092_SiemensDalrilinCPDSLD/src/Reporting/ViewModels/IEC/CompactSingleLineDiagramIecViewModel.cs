/*
 * Lays out one load feeder column of a compact IEC single-line diagram. The constructor copies the
 * feeder, its electrical load and name from the model and calls CreateSldComponents, which picks
 * one drawing path. User-defined, power supply, power socket and motion controlled loads get a
 * connection and a single load symbol. Any other feeder gets a starter, a line from the top down
 * to it, a cable length marker and a load view below the starter, plus a second connection when
 * the start type is star-delta. Load group feeders also draw their part of the horizontal bus that
 * links neighbouring columns.
 */
using Siemens.CPD.LineSideDevices;
using Siemens.Dalrilin.CPD.Common;
using static Siemens.Dalrilin.CPD.Common.Constants;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.SLD.Common;
using Siemens.Dalrilin.CPD.SLD.Reporting.ViewModels.Common;
using Siemens.Dalrilin.CPD.SLD.SLD.FactoryClasses;
using Siemens.Dalrilin.CPD.SLD.SLD.ViewModels.PowerSupplyLoad.ViewModel;
using Siemens.Dalrilin.CPD.SLD.UserDefinedLoad.ViewModels;
using Siemens.Dalrilin.CPD.SLD.ViewModels;
using System.Windows;
using Cyravex.Plugin.Product.LoadFeeder;
using Cyravex.Shared.Units;

namespace Siemens.Dalrilin.CPD.SLD.Reporting.ViewModels.IEC
{
    /// <summary>
    /// View model
    /// </summary>
    public class CompactSingleLineDiagramIecViewModel : CompactSldBaseViewModel
    {
        #region    Data members

        private readonly string m_LoadFeederName;
        private readonly ICpdService m_CpdService;

        /// <summary>
        /// Fetched only on the starter path and shared by AddLoad and AddLoadStardelta.
        /// </summary>
        private CableDimensioningSavingResult m_CalculationResult;
        /// <summary>
        /// Set by AddStarter; the connection and load methods read its position and size, so they
        /// must run after it.
        /// </summary>
        private SldViewModelBase m_Starter;
        private readonly bool m_ShowProperties;
        private readonly bool m_IsFirstRow;
        internal CompactInfeedIecViewModel ParentInfeedVm { get; set; }
        private readonly LoadFeederIecModel m_LoadFeeder;
        private readonly IElectricalLoadIec m_ElectricalLoad;
        private readonly IFeederIec m_Feeder;
        /// <summary>
        /// Hides any inherited member; these diagrams always report not selected and full opacity.
        /// </summary>
        public static new bool IsSelected
        {
            get { return false; }
        }

        public static new double Opacity
        {
            get { return Const_One; }
        }
        /// <summary>
        /// Vertical gap between the bottom of the starter and the top of the load, also used as the
        /// cable marker length.
        /// </summary>
        private readonly double m_CompactConnectionLength = 15.0;
        #endregion

        #region   Constructor

        public CompactSingleLineDiagramIecViewModel(LoadFeederIecModel loadFeeder, ICpdService cpdService, bool showProperties, bool isFirstRow)
        {
            AutomationIdProperties = "SingleLineDiagramProperties";
            AutomationIdSymbol = "SingleLineDiagramView";
            m_ShowProperties = showProperties;
            m_IsFirstRow = isFirstRow;
            m_CpdService = cpdService;
            // Width is set before anything else because SetConnectionToStarter uses it for the
            // right-hand bus end.
            Width = SldConstants.CompactSldWidth;
            m_LoadFeeder = loadFeeder;
            // With a null model only the width and automation ids are set and the diagram stays
            // empty.
            if (m_LoadFeeder != null)
            {
                m_LoadFeederName = m_LoadFeeder.LoadFeederName;
                m_Feeder = m_LoadFeeder.Feeder;
                m_ElectricalLoad = m_LoadFeeder.ElectricalLoad;
                
                CreateSldComponents();
            }
        }
        #endregion

        #region    Private 

        private void CreateSldComponents()
        {
            // The three special load kinds are checked in this order and each returns early, so a
            // feeder flagged as more than one kind takes the first match.
            if (m_LoadFeeder.IsUserDefinedLoad)
            {
                SetConnectionToLoad();
                AddUserDefinedLoad();
                return;
            }
            if (m_LoadFeeder.IsPowerSupplyLoad)
            {
                SetConnectionToLoad();
                AddPowerSupplyLoad();
                return;
            }
            if (m_LoadFeeder.IsPowerSocket || m_LoadFeeder.IsMotionControlledLoad)
            {
                SetConnectionToLoad();
                AddPowerSocketOrMotionControlledLoad();
                return;
            }
            // A null service or data provider leaves the result null, which suppresses the
            // short-circuit lines in the load view.
            m_CalculationResult = m_CpdService?.CpdDataProvider?.GetCalculationResult(m_Feeder);
            // AddStarter must come before SetConnectionToStarter, since that method reads
            // m_Starter.Width.
            AddStarter();
            SetConnectionToStarter();

            // Placed Const_Ten left of the origin, with the full cable length of the load; a null
            // load passes a null length.
            ComponentCollection.Add(new CableLengthIndicatorViewModel(-Const_Ten,
                m_CompactConnectionLength, m_ElectricalLoad?.GetCompleteCableLength()));

            // A null feeder is treated as a normal start and gets a single load connection.
            if (m_Feeder?.StartType == StartType.StarDelta)
            {
                AddLoadStardelta();
                return;
            }
            AddLoad();
        }

        private void AddPowerSocketOrMotionControlledLoad()
        {
            // The factory builds the symbol from the electrical load; position and wrapping are
            // set afterwards.
            var loadSymbol =
                     new LoadFactory(m_CpdService).GetLoadSymbol(m_ElectricalLoad, null, false, 0, 0);
            loadSymbol.Top = LoadTop;
            loadSymbol.Left = StarterLeft;
            loadSymbol.PropertiesTextWrapping = TextWrapping.NoWrap;
            ComponentCollection.Add(loadSymbol);
        }

        private void AddUserDefinedLoad()
        {

            var userDefinedLoad = new UserDefinedLoadIecViewModel(m_ElectricalLoad, m_CpdService,
                    m_LoadFeeder.LoadFeederName, true)
            { Top = LoadTop, Left = StarterLeft };
            // Short-circuit values are added only when the feeder exists, and then always with the
            // true flag regardless of m_ShowProperties.
            if (m_LoadFeeder?.Feeder != null)
            {
                var calculationResult = m_CpdService?.CpdDataProvider.GetCalculationResult(m_LoadFeeder.Feeder);
                userDefinedLoad.AddShortCircuitValues(m_ElectricalLoad, calculationResult, true);
            }
            
            userDefinedLoad.PropertiesTextWrapping = TextWrapping.NoWrap;
            ComponentCollection.Add(userDefinedLoad);
        }

        private void AddPowerSupplyLoad()
        {
            var calculationResult = m_CpdService?.CpdDataProvider.GetCalculationResult(m_LoadFeeder?.Feeder);
            var powerSupplyLoad =
                new PowerSupplyLoadIecViewModel(m_ElectricalLoad, this.m_CpdService, m_LoadFeeder?.LoadFeederName,
                    true, calculationResult)
                { Left = StarterLeft, Top=LoadTop };
            // Unlike the user-defined load, this path passes m_ShowProperties to decide on the
            // short-circuit values.
            powerSupplyLoad.AddShortCircuitValues(m_ShowProperties);
            powerSupplyLoad.PropertiesTextWrapping = TextWrapping.NoWrap;
            ComponentCollection.Add(powerSupplyLoad);
        }

        private void AddStarter()
        {

            m_Starter = new CompactStarterIecViewModel(StarterLeft, StarterTop, m_Feeder, m_ShowProperties);
            ComponentCollection.Add(m_Starter);
        }

        private void AddLoadStardelta()
        {
            // loadTopCoord holds the horizontal position that centres the load under the starter
            // and loadLeft the vertical one, and they are passed in that order; for example Left
            // 20, Width 40 and LoadWidth 30 give 20 + 20 - 15 = 25.
            double loadTopCoord = m_Starter.Left + m_Starter.Width / 2 - SldConstants.LoadWidth / 2;
            double loadLeft = m_Starter.Top + m_Starter.Height + m_CompactConnectionLength;
            // Without a service, provider or status the load is treated as UnexpectedError.
            var loadStatus = m_CpdService?.CpdDataProvider?.GetStatusForLoad(m_Feeder?.AssociatedLoad) ??
                             LoadStatus.UnexpectedError;

            var loadViewModel = new CompactLoadDualConnectIecViewModel(loadTopCoord, loadLeft, m_Feeder?.AssociatedLoad,
                m_CpdService, loadStatus, m_ShowProperties, m_CalculationResult, m_LoadFeederName)
            { PropertiesTextWrapping = TextWrapping.NoWrap };

            ComponentCollection.Add(loadViewModel);
            ConnectionCollection.Add(new ConnectionViewModel(
                m_Starter.ConnectionPointOutput,
                loadViewModel.ConnectionPointInput));

            // The cast holds because AddStarter always creates a CompactStarterIecViewModel; this
            // second line feeds the load's second input.
            ConnectionCollection.Add(new ConnectionViewModel(
                ((CompactStarterIecViewModel)m_Starter).StardeltaConnectionOutput,
                loadViewModel.ConnectionPointInput2));
        }

        private void AddLoad()
        {
            // The same centring as for star-delta; the top is the starter bottom plus the gap, for
            // example Top 50 and Height 60 give 50 + 60 + 15 = 125.
            double loadTopCoord = m_Starter.Left + m_Starter.Width / 2 - SldConstants.LoadWidth / 2;
            double loadTop = m_Starter.Top + m_Starter.Height + m_CompactConnectionLength;
            var loadStatus = m_CpdService?.CpdDataProvider?.GetStatusForLoad(m_Feeder?.AssociatedLoad) ??
                             LoadStatus.UnexpectedError;

            var loadViewModel = new CompactLoadIecViewModel(loadTopCoord, loadTop, m_Feeder?.AssociatedLoad,
                m_CpdService, loadStatus, m_CalculationResult, m_ShowProperties, m_LoadFeederName)
            { PropertiesTextWrapping = TextWrapping.NoWrap };

            ComponentCollection.Add(loadViewModel);
            ConnectionCollection.Add(new ConnectionViewModel(
                m_Starter.ConnectionPointOutput,
                loadViewModel.ConnectionPointInput));
        }

        /// <summary>
        /// Draws the vertical line from the top of the column down to the starter, and for load
        /// group feeders first the horizontal bus piece at y = topConnection + Const_Ten.
        /// </summary>
        private void SetConnectionToStarter()
        {
            // Start of the vertical line; it stays 0 for plain feeders and the first group member,
            // so their line starts above the bus.
            int topConnection = 0;
            if (m_LoadFeeder is LoadGroupFeederIecModel loadGroupFeeder)
            {
                var pos = loadGroupFeeder.PostionInLoadGroup;
                // In a group of three, position 0 takes this branch, 1 the middle branch and 2 the
                // last; a single-member group takes only this one.
                if (pos == 0)
                {
                    var firstConnectionPointStart =
                    new Point(StarterLeft + m_Starter.Width * Constants.Const_Half, topConnection + Const_Ten);
                    // The first member reaches right to the column edge in the first row and left
                    // to 0 in other rows.
                    var firstConnectionPointEnd = new Point(m_IsFirstRow ? Width : 0, topConnection + Const_Ten);
                    ConnectionCollection.Add(
                        new ConnectionViewModel(firstConnectionPointStart, firstConnectionPointEnd));
                }

                else if (pos > Const_Zero && loadGroupFeeder.PostionInLoadGroup <
                    loadGroupFeeder.TotalFeedersInLoadGroup - Const_One)
                {
                    // A middle member draws the bus in both directions so it joins both
                    // neighbours.
                    var firstConnectionPointStart =
                        new Point(StarterLeft + m_Starter.Width * Constants.Const_Half, topConnection + Const_Ten);
                    var firstConnectionPointEnd = new Point(0, topConnection + Const_Ten);
                    ConnectionCollection.Add(
                        new ConnectionViewModel(firstConnectionPointStart, firstConnectionPointEnd));

                    var firstSecondConnectionPointStart =
                        new Point(StarterLeft + m_Starter.Width * Constants.Const_Half, topConnection + Const_Ten);
                    var firstSecondConnectionPointEnd = new Point(Width, topConnection + Const_Ten);
                    ConnectionCollection.Add(
                        new ConnectionViewModel(firstSecondConnectionPointStart, firstSecondConnectionPointEnd));

                    // Middle and last members start the vertical line at the bus height instead of
                    // the top edge.
                    topConnection = (int)Const_Ten;
                }

                else if (pos > Const_Zero && loadGroupFeeder.PostionInLoadGroup ==
                         loadGroupFeeder.TotalFeedersInLoadGroup - Const_One)
                {
                    var firstConnectionPointStart =
                        new Point(StarterLeft + m_Starter.Width * Constants.Const_Half, topConnection + Const_Ten);
                    // The last member reaches left to 0 in the first row and right to the column
                    // edge in other rows, the mirror of the first member.
                    double x = m_IsFirstRow ? Const_Zero : Width;
                    var firstConnectionPointEnd = new Point(x, topConnection + Const_Ten);
                    ConnectionCollection.Add(
                        new ConnectionViewModel(firstConnectionPointStart, firstConnectionPointEnd));
                    topConnection = (int)Const_Ten;
                }
            }

            // Both ends share the starter's horizontal centre, so the line is vertical.
            var startPoint = new Point(StarterLeft + m_Starter.Width * Constants.Const_Half, topConnection);
            var endPoint = new Point(StarterLeft + m_Starter.Width * Constants.Const_Half, StarterTop);
            ConnectionCollection.Add(new ConnectionViewModel(startPoint, endPoint));
        }
        #endregion
    }
}
