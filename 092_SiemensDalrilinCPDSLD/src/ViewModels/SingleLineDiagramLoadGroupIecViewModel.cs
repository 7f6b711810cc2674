/*
 * Lays out the single-line diagram of an IEC load group: a vertical spine at a fixed x holding an
 * incoming line, the group's protective circuit breaker, a cable, station text and a warning,
 * followed by one feeder diagram per load feeder placed side by side below it and joined by a
 * horizontal bus line. InitInfeed must be called after construction; it runs CreateSldComponents,
 * which builds the group part first because its final Height becomes the top of the feeders, and
 * then grows Height by a feeder diagram's height. Mouse commands are forwarded to the parent
 * infeed, and navigation goes to the load group.
 */
using Cyravex.Plugin.Product;
using Cyravex.Plugin.Product.LoadFeeder;
using Siemens.Dalrilin.CableDimensioning;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Logger;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.ControlPanelDesignerIcons;
using Siemens.Dalrilin.CPD.SLD.SLD.ViewModels.IEC;
using Siemens.Dalrilin.CPD.SLD.Common;
using Siemens.Dalrilin.CPD.SLD.SLD.FactoryClasses;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace Siemens.Dalrilin.CPD.SLD.ViewModels
{
    public class SingleLineDiagramLoadGroupIecViewModel : SingleLineDiagramBaseViewModel
    {
        private readonly LoadGroupIecModel m_LoadGroup;
        /// <summary>
        /// X coordinate of the vertical spine; the group breaker, cable and connectors are centred
        /// on it and the bus line starts there.
        /// </summary>
        private readonly double m_FeederLeftPosition = 79;
        /// <summary>
        /// Top of every feeder diagram, taken from Height once the group components are built.
        /// </summary>
        protected double m_ComponentTop;
        /// <summary>
        /// Left offset of the last feeder diagram placed, used for the bus line end.
        /// </summary>
        private double m_LastSldLeft;
        private readonly IInfeedIecHelper m_InfeedIecHelper;

        public string LoadGroupDisplayName => m_CpdService.TextProvider.GetText("GoToLoadGroup");

        public LoadGroupIecModel LoadGroup { get; }

        public override bool CopyAndSaveButtonVisibility => false;

        public ICommand MouseEnterCommand => new DelegateCommand<object>(MouseEnterCommandAction);

        public ICommand MouseLeaveCommand => new DelegateCommand<object>(MouseLeaveCommandAction);

        public ICommand PreviewMouseUpCommand => new DelegateCommand<object>(PreviewMouseUpCommandAction);

        public ICommand PreviewMouseDownCommand => new DelegateCommand<object>(PreviewMouseDownCommandAction);

        /// <summary>
        /// loadGroup must not be null, since its GroupName is read in the base constructor call. No
        /// components are built here; InitInfeed does that.
        /// </summary>
        internal SingleLineDiagramLoadGroupIecViewModel(double left, double top, LoadGroupIecModel loadGroup, ICpdService cpdService, ICpdAssistant cpdAssistant, InfeedIecViewModel parentInfeed, bool showInsideOutsideText, IInfeedIecHelper infeedIecHelper) : base(cpdService, false, showInsideOutsideText, loadGroup.GroupName, false, cpdAssistant, ElectricalStandard.IEC)
        {
            LoadGroup = loadGroup;
            ParentInfeedViewModel = parentInfeed;
            AutomationIdProperties = "LoadGroupIecProperties";
            AutomationIdSymbol = "LoadGroupIecSymbol";
            m_InfeedIecHelper = infeedIecHelper;
            m_LoadGroup = loadGroup;
            LoadFeederGroup = loadGroup?.Group;
            Left = left;
            Top = top;
            NavigateHeader = LoadGroupDisplayName;
        }

        /// <summary>
        /// The order matters: GetSldHeight looks for a feeder diagram in ComponentCollection, which
        /// CreateSldComponents fills.
        /// </summary>
        public void InitInfeed()
        {
            CreateSldComponents();
            Height += GetSldHeight();
        }

        private double GetSldHeight()
        {
            // Takes the first IEC or UL feeder diagram; with none, the static default height is
            // used, and Const_Ten is added either way.
            SingleLineDiagramBaseViewModel feederSld = ComponentCollection?.OfType<SingleLineDiagramBaseViewModel>().FirstOrDefault(x => x is SingleLineDiagramIecViewModel or SingleLineDiagramUlViewModel);
            double feederHeight = feederSld?.Height ?? SldConstants.StaticSldHeight; // default height of infeed with connections

            return feederHeight + CPD.Common.Constants.Const_Ten;
        }

        protected override void CreateSldComponents()
        {
            if (LoadGroup == null)
            {
                return;
            }

            CreateLoadGroupComponents();

            AddFeederGroupsToInfeed(LoadGroup.LoadFeeders);

            // The bus runs at the feeder top from the spine to the last feeder's left plus the
            // same offset. With three feeders 150 wide, lefts are 0, 150 and 300, so it spans x 79
            // to 379.
            ConnectionViewModel endConnectionPoints = new(new Point(m_FeederLeftPosition, Height), new Point(m_LastSldLeft + m_FeederLeftPosition, Height), 2);
            ConnectionCollection.Add(endConnectionPoints);

            // The separation shown for the group is that of the last feeder diagram, or null when
            // there are none.
            SeparationViewModel = ComponentCollection.OfType<SingleLineDiagramBaseViewModel>().LastOrDefault()?.SeparationViewModel;
        }

        private void AddFeederGroupsToInfeed(IList<IFeederGroup> loadFeederModelsList)
        {
            double controlsCollectionWidth = 0;
            // Feeders start directly below the last group connector, whose bottom
            // CreateLoadGroupComponents stored in Height.
            m_ComponentTop = Height;

            foreach (IFeederGroup feederGroup in loadFeederModelsList)
            {
                // Only IEC load feeder models get a diagram; other feeder groups are skipped and
                // take no width.
                if (feederGroup is LoadFeederIecModel loadFeederModel)
                {
                    AddFeederSldsToLoadGroup(loadFeederModel, ref controlsCollectionWidth);
                }
            }
        }

        private void AddFeederSldsToLoadGroup(LoadFeederIecModel loadFeederModel, ref double left)
        {
            // Only the last feeder in LoadFeeders shows the inside/outside text, and only when
            // this diagram itself was asked to show it.
            bool showInsideOutsideText = m_ShowInsideOutsideText && LoadGroup.LoadFeeders.IndexOf(loadFeederModel) == LoadGroup.LoadFeeders.Count - 1;
            SingleLineDiagramBaseViewModel feederSld = GetSld(left, m_ComponentTop, loadFeederModel, showInsideOutsideText);
            // left is passed by reference so the running x offset carries over to the next feeder;
            // the group also widens by each feeder's width.
            left += feederSld.Width;
            ComponentCollection.Add(feederSld);
            Width += feederSld.Width;
            // After the increment, left minus the width is the left edge of the feeder just added.
            m_LastSldLeft = left - feederSld.Width;
        }

        #region LoadGroup functionality

        private void CreateLoadGroupComponents()
        {
            var incomingConector = new ConnectionViewModel(new Point(m_FeederLeftPosition, 0), new Point((int)m_FeederLeftPosition, SldConstants.ConnectionLength));
            ConnectionCollection.Add(incomingConector);

            double xLoadgroupCircuitBreaker = m_FeederLeftPosition - (SldConstants.CircuitBreakerWidth / 2);
            double yLoadgroupCircuitBreaker = incomingConector.B.Y;

            bool showProperties = LoadgroupSldHelper.ShowLoadGroupProtectionDeviceProperties(m_CpdService?.StatusCalculationService, m_LoadGroup);
            // The initializer replaces the navigate command so it opens the group protector, and
            // marks the device as configured whatever showProperties is.
            SldViewModelBase loadgroupCircuitBreaker = new LoadGroupIecCircuitBreakerViewModel(xLoadgroupCircuitBreaker, yLoadgroupCircuitBreaker, m_LoadGroup?.LoadGroupProtector, m_CpdService, showProperties)
            {
                NavigateCommand = new DelegateCommand(() => m_CpdService?.Navigator.Navigate(m_LoadGroup?.LoadGroupProtector)),
                PropertyDeviceConfigured = true
            };
            ComponentCollection.Add(loadgroupCircuitBreaker);

            var circuitBreakerToCableConnetor = new ConnectionViewModel(loadgroupCircuitBreaker.ConnectionPointOutput, Point.Add(loadgroupCircuitBreaker.ConnectionPointOutput, new Vector(0, SldConstants.ConnectionLength)));
            ConnectionCollection.Add(circuitBreakerToCableConnetor);

            // The cable is centred on the spine and starts where the connector below the breaker
            // ends.
            CableViewModel cableSymbol = LoadgroupSldHelper.AddCableAndWarning(m_LoadGroup?.LoadGroupProtector, m_FeederLeftPosition - (SldConstants.CableWidth / CPD.Common.Constants.Const_Two), circuitBreakerToCableConnetor.B.Y,
                                                             m_CpdService, ComponentCollection, showProperties);

            cableSymbol.CablePropertyMargin = new Thickness(-3, 0, 0, 0);

            TextBlockViewModel infeedTextSymbol = new(m_InfeedIecHelper?.GetLoadGroupStationDetails(LoadGroup?.Group))
            {
                Left = cableSymbol.ConnectionPointOutput.X + CPD.Common.Constants.Const_Ten,
                Top = cableSymbol.ConnectionPointOutput.Y + CPD.Common.Constants.Const_One,
                Width = (LoadGroup.LoadFeeders.Count * SldConstants.DirectStarterWidth) - (SldConstants.DirectStarterWidth / 3)
            };
            ComponentCollection.Add(infeedTextSymbol);

            var yLoadGroupWarning = infeedTextSymbol.Top;
            // The warning sits 30 left of the cable output, level with the station text.
            var xLoadGroupWarning = cableSymbol.ConnectionPointOutput.X - 30;
            LoadgroupSldHelper.AddLoadgroupWarning(LoadGroup.Group, yLoadGroupWarning, xLoadGroupWarning, m_CpdService, ComponentCollection, false);

            // This last connector is longer by OverloadRelayHeight, and its bottom becomes Height,
            // the top of all feeder diagrams.
            var incomingFeederConector = new ConnectionViewModel(cableSymbol.ConnectionPointOutput, Point.Add(cableSymbol.ConnectionPointOutput, new Vector(0, SldConstants.ConnectionLength + SldConstants.OverloadRelayHeight)));
            ConnectionCollection.Add(incomingFeederConector);

            Height = incomingFeederConector.B.Y;
        }

        /// <summary>
        /// Properties are shown only when the data provider and model exist, no feeder device is
        /// missing (a null feeder counts as none missing), the associated load's status is Ok and
        /// the control device status is ok.
        /// </summary>
        private static bool ShowProperties(ICpdService cpdService, LoadFeederIecModel loadFeederModel)
        {
            if (cpdService?.CpdDataProvider == null)
            {
                return false;
            }

            if (loadFeederModel == null)
            {
                return false;
            }

            bool isDeviceMissing = loadFeederModel.Feeder is not null && cpdService.CpdDataProvider.HasFeederMissingDevices(loadFeederModel.Feeder);

            if (!isDeviceMissing &&
                cpdService.CpdDataProvider.GetStatusForLoad(loadFeederModel.Feeder?.AssociatedLoad) == LoadStatus.Ok
                && loadFeederModel.IsControlDeviceStatusOk)
            {
                return true;
            }

            return false;
        }

        #endregion

        #region Common methods

        private SingleLineDiagramBaseViewModel GetSld(double left, double top, LoadFeederIecModel loadFeederIecModel, bool showInsideOutsideText)
        {
            // Each feeder diagram is built for IEC, flagged as coming from a load group and the
            // circuit view, and shares this diagram's parent infeed.
            bool showProperties = ShowProperties(m_CpdService, loadFeederIecModel);
            SldVisibilityInputs sldVisibilityInput = new()
            {
                ShowProperties = showProperties,
                ShowInsideOutsideText = showInsideOutsideText,
                LoadFeederName = loadFeederIecModel.LoadFeederName,
                FromLoadGroup = true,
                FromCircuitView = true,
                ElectricalStandard = ElectricalStandard.IEC
            };

            SingleLineDiagramBaseViewModel feederSldViewModel = new SingleLineDiagramIecViewModel(loadFeederIecModel, m_CpdService, sldVisibilityInput, m_CpdAssistant)
            {
                Left = left,
                Top = top,
                ParentInfeedViewModel = ParentInfeedViewModel
            };

            return feederSldViewModel;
        }

        #endregion

        #region Common Functionality

        /// <summary>
        /// Navigates to the whole load group, not to a single feeder.
        /// </summary>
        private protected override void NavigateCommandAction()
        {
            m_CpdService?.Navigator?.Navigate(LoadGroup);
        }

        /// <summary>
        /// These handlers do nothing when no parent infeed was given.
        /// </summary>
        internal void MouseEnterCommandAction(object sender)
        {
            ParentInfeedViewModel?.MouseEnterCommandAction(sender);
        }

        internal void MouseLeaveCommandAction(object sender)
        {
            ParentInfeedViewModel?.MouseLeaveCommandAction(sender);
        }

        internal void PreviewMouseUpCommandAction(object obj)
        {
            ParentInfeedViewModel?.PreviewMouseUpCommandAction(obj);
        }

        internal void PreviewMouseDownCommandAction(object obj)
        {
            ParentInfeedViewModel?.PreviewMouseDownCommandAction(obj);
        }
        #endregion
    }
}
