// Missing type of this part, written from its callers (the eight feeder strategies, SldComponentStrategyHelper and the
// diagram view models): the common layout of a feeder's single-line diagram.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CableDimensioning.Helpers;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.SLD.Common;
using Siemens.Dalrilin.CPD.SLD.Enums;
using Siemens.Dalrilin.CPD.SLD.Interfaces;
using Siemens.Dalrilin.CPD.SLD.SLD.FactoryClasses;
using Siemens.Dalrilin.CPD.SLD.ViewModels;

namespace Siemens.Dalrilin.CPD.SLD.SLD.Strategy
{
    /// <summary>
    /// Lays out the parts that all feeders share, top to bottom: the infeed line (not in the main circuit view, where
    /// the busbar feeds the feeder), the short-circuit protection device, the cable inside the cabinet, the separation
    /// between inside and outside of the cabinet, the cable outside with its length, the load, and the texts around
    /// them. A derived strategy places its own devices between the protection device and the inside cable.
    /// </summary>
    internal abstract class SldComponentStrategy : ISldComponentStrategy, IDisposable
    {
        protected readonly SldStrategyModel m_SldStrategyModel;
        protected readonly ISldComponentCreator m_SldComponentCreator;
        protected readonly ICpdService m_CpdService;
        protected readonly ICpdFeeder m_Feeder;
        protected readonly LoadStatus m_LoadStatus;
        protected readonly bool m_ShowProperties;
        protected readonly bool m_ShowCableProperties;
        protected readonly bool m_IsFromMainCircuitView;
        protected readonly bool m_IsFromReport;
        protected bool m_ShowInsideOutsideText;

        protected double m_CbLeft = 50;
        protected double m_CbTop = 20;
        protected double m_InfeedLineHeight = SldConstants.InfeedLineHeight;
        protected double m_ContactorWidth = SldConstants.ContactorWidth;
        protected double m_CableWidth = SldConstants.CableWidth;

        protected SldViewModelBase m_ShortCircuitProtectionDevice;
        protected SldViewModelBase m_CableInsideCabinet;
        protected SldViewModelBase m_Load;

        protected SldComponentStrategy(SldStrategyModel sldStrategyModel, ISldComponentCreator sldComponentCreator,
            ICpdService cpdService)
        {
            m_SldStrategyModel = sldStrategyModel;
            m_SldComponentCreator = sldComponentCreator;
            m_CpdService = cpdService;
            m_Feeder = sldStrategyModel?.CpdFeeder;
            m_LoadStatus = sldStrategyModel?.LoadStatus ?? LoadStatus.NotConfigured;
            m_ShowProperties = sldStrategyModel?.ShowProperties ?? false;
            // Cable texts follow the properties, as in the diagram view models.
            m_ShowCableProperties = m_ShowProperties;
            m_IsFromMainCircuitView = sldStrategyModel?.IsFromMainCircuitView ?? false;
            m_IsFromReport = sldStrategyModel?.IsFromReport ?? false;
            m_ShowInsideOutsideText = sldStrategyModel?.ShowInsideOutsideText ?? false;
        }

        public IList<SldViewModelBase> Components { get; } = new List<SldViewModelBase>();

        public IList<ConnectionViewModel> Connections { get; } = new List<ConnectionViewModel>();

        public double Width { get; protected set; }

        public SeparationViewModel SeparationViewModel { get; private set; }

        /// <summary>
        /// The lowest point that a component or a connection reaches, plus one connection length of margin.
        /// </summary>
        public double CanvasHeight
        {
            get
            {
                double componentsBottom = Components.Select(c => c.Top + c.Height).DefaultIfEmpty(0).Max();
                double connectionsBottom = Connections.Select(c => Math.Max(c.A.Y, c.B.Y)).DefaultIfEmpty(0).Max();
                return Math.Max(componentsBottom, connectionsBottom) + SldConstants.ConnectionLength;
            }
        }

        /// <summary>
        /// Places the load below the outside cable; a strategy with its own load layout overrides this.
        /// </summary>
        public virtual void CreateLoadComponents(SldViewModelBase cableOutsideCabinet)
        {
            m_Load = new LoadFactory(m_CpdService).GetLoadSymbol(m_SldStrategyModel?.ElectricalLoad);
            AddLoad(cableOutsideCabinet, m_Load);
        }

        /// <summary>
        /// Puts the cable warning beside the inside cable when there is a warning to show.
        /// </summary>
        public virtual void AddCableCrossSectionWarning(SldViewModelBase cableInsideCabinet)
        {
            if (!CanAddCableCrossSectionWarning())
            {
                return;
            }

            double left = m_CbLeft + SldConstants.LengthIndicatorWidth * Constants.Const_Two;
            double top = cableInsideCabinet.ConnectionPointOutput.Y;
            Components.Add(GetWarningView(left, top));
        }

        /// <summary>
        /// Width of the first device below the protection device; the protection device is centred above it.
        /// </summary>
        private protected virtual double GetFirstFeederDeviceWidth()
        {
            return SldConstants.CircuitBreakerWidth;
        }

        /// <summary>
        /// The feeder's comment under the load.
        /// </summary>
        private protected virtual void AddComment()
        {
            if (string.IsNullOrEmpty(m_SldStrategyModel?.Comment) || m_Load == null)
            {
                return;
            }

            Components.Add(new TextBlockViewModel(m_SldStrategyModel.Comment)
            {
                Width = SldConstants.SldWidth - 55,
                Top = m_Load.Top + m_Load.Height,
                Left = 5
            });
        }

        /// <summary>
        /// The upper part: infeed line, short-circuit protection device and the rating of the load feeder.
        /// </summary>
        protected void CreateSldComponents()
        {
            double deviceCentre = m_CbLeft + GetFirstFeederDeviceWidth() / 2;
            double deviceLeft = deviceCentre - SldConstants.CircuitBreakerWidth / 2;

            if (!m_IsFromMainCircuitView)
            {
                SldViewModelBase infeedLine = m_SldComponentCreator.GetFeederComponent(FeederComponentType.InfeedLine,
                    deviceCentre - SldConstants.InfeedLineWidth / 2, 0, m_ShowProperties);
                if (infeedLine != null)
                {
                    Components.Add(infeedLine);
                    m_CbTop = infeedLine.ConnectionPointOutput.Y + SldConstants.ConnectionLength / 2;
                    Connections.Add(new ConnectionViewModel(infeedLine.ConnectionPointOutput, new Point(deviceCentre, m_CbTop)));
                }
            }

            m_ShortCircuitProtectionDevice = m_SldComponentCreator.GetFeederComponent(
                FeederComponentType.ShortCircuitProtection, deviceLeft, m_CbTop, m_ShowProperties);
            if (m_ShortCircuitProtectionDevice != null)
            {
                Components.Add(m_ShortCircuitProtectionDevice);
            }
            else
            {
                // A feeder without a protection device (semiconductor switching) gets a plain line in its place.
                var input = new Point(deviceCentre, m_CbTop);
                var output = new Point(deviceCentre, m_CbTop + SldConstants.FuseHeight);
                m_ShortCircuitProtectionDevice = new SldViewModelBase
                {
                    Left = deviceLeft,
                    Top = m_CbTop,
                    Width = SldConstants.CircuitBreakerWidth,
                    Height = SldConstants.FuseHeight,
                    ConnectionPointInput = input,
                    ConnectionPointOutput = output
                };
                Connections.Add(new ConnectionViewModel(input, output));
            }

            SldViewModelBase rating = m_SldComponentCreator.GetLoadFeederShortCircuitCurrent(
                deviceLeft + SldConstants.CircuitBreakerWidth + Constants.Const_Five, m_CbTop, m_ShowProperties);
            if (rating != null)
            {
                Components.Add(rating);
            }

            // From here on m_CbTop is the protection device's output, where the next device is connected.
            m_CbTop = m_ShortCircuitProtectionDevice.ConnectionPointOutput.Y;
        }

        /// <summary>
        /// The lower part, from the inside cable on: separation, outside cable with its length, load, warning,
        /// and the name or the comment.
        /// </summary>
        protected void CreateOutsideCabinetComponents(SldViewModelBase cableInsideCabinet)
        {
            Components.Add(cableInsideCabinet);
            AddHorizontalSeparationLine(cableInsideCabinet);

            double cableOutsideTop = cableInsideCabinet.ConnectionPointOutput.Y + SldConstants.ConnectionLength * Constants.Const_Two;
            Poles poles = m_Feeder?.AssociatedLoad?.LoadType == CpdElectricalLoadType.MotorSoftStarted
                ? Poles.One
                : m_SldStrategyModel?.ElectricalLoad?.Pole ?? Poles.Three;
            SldViewModelBase cableOutsideCabinet = m_SldComponentCreator.GetCable(cableInsideCabinet.Left, cableOutsideTop,
                m_SldStrategyModel?.CrossSectionOutside, m_ShowCableProperties, poles);
            cableOutsideCabinet.AutomationIdProperties = SldConstants.AutoNameCableOutsideProp;
            cableOutsideCabinet.AutomationIdSymbol = SldConstants.AutoNameCableOutsideSymbol;
            Components.Add(cableOutsideCabinet);
            Connections.Add(new ConnectionViewModel(cableInsideCabinet.ConnectionPointOutput, cableOutsideCabinet.ConnectionPointInput));

            SldViewModelBase lengthIndicator = m_SldComponentCreator.GetFeederComponent(FeederComponentType.CableLengthIndicator,
                cableOutsideCabinet.Left - SldConstants.LengthIndicatorWidth * Constants.Const_OneAndHalf, cableOutsideCabinet.Top,
                m_ShowProperties);
            if (lengthIndicator != null)
            {
                Components.Add(lengthIndicator);
            }

            SeparationViewModel.TextOutsideCabinetMaxWidth =
                Width - cableOutsideCabinet.Left - cableOutsideCabinet.Width - GetSeparationConstant();

            CreateLoadComponents(cableOutsideCabinet);
            AddCableCrossSectionWarning(cableInsideCabinet);

            if (m_IsFromMainCircuitView)
            {
                AddLoadFeederName(m_SldStrategyModel?.ElectricalLoad);
            }
            else if (m_ShowProperties)
            {
                AddComment();
            }
        }

        /// <summary>
        /// A feeder whose load stays inside the cabinet: a line from the protection device, the inside cable, the load
        /// below it, the warning and the separation under the load.
        /// </summary>
        protected void AddInsideCabinetComponents(Poles poles, SldViewModelBase load)
        {
            double cableTop = m_ShortCircuitProtectionDevice.Top + SldConstants.CableHeight + SldConstants.ExtraConnectionLine +
                              (Constants.Const_Ten + Constants.Const_Eight);
            var cableInput = new Point(m_ShortCircuitProtectionDevice.ConnectionPointOutput.X, cableTop);
            Connections.Add(new ConnectionViewModel(m_ShortCircuitProtectionDevice.ConnectionPointOutput, cableInput));

            m_CableInsideCabinet = m_SldComponentCreator.GetCable(
                m_ShortCircuitProtectionDevice.Left + m_ShortCircuitProtectionDevice.Width / 2 - SldConstants.CableWidth / 2,
                cableTop, m_SldStrategyModel?.CrossSectionInside, m_ShowCableProperties, poles);
            m_CableInsideCabinet.AutomationIdProperties = SldConstants.AutoNameCableInsideProp;
            m_CableInsideCabinet.AutomationIdSymbol = SldConstants.AutoNameCableInsideSymbol;
            Components.Add(m_CableInsideCabinet);

            if (load != null)
            {
                double loadTop = m_CableInsideCabinet.ConnectionPointOutput.Y + SldConstants.ConnectionLength * Constants.Const_OneAndHalf;
                load.Top = loadTop;
                load.Left = m_CableInsideCabinet.Left - Constants.Const_Two;
                load.ConnectionPointInput = new Point(m_CableInsideCabinet.ConnectionPointOutput.X,
                    loadTop + Constants.Const_Ten * Constants.Const_Two);
                load.ConnectionPointOutput = new Point(load.ConnectionPointInput.X,
                    load.ConnectionPointInput.Y + SldConstants.LoadHeight + SldConstants.FuseHeight + Constants.Const_Four);
                Components.Add(load);
                Connections.Add(new ConnectionViewModel(m_CableInsideCabinet.ConnectionPointOutput, load.ConnectionPointInput));
                m_Load = load;
            }

            AddCableCrossSectionWarning(m_CableInsideCabinet);
            AddHorizontalSeparationLine(m_Load ?? m_CableInsideCabinet);
            SeparationViewModel.TextOutsideCabinetMaxWidth =
                Width - m_CableInsideCabinet.Left - m_CableInsideCabinet.Width - GetSeparationConstant();

            if (m_IsFromMainCircuitView)
            {
                AddLoadFeederName(m_SldStrategyModel?.ElectricalLoad);
            }
            else if (m_ShowProperties)
            {
                AddComment();
            }
        }

        /// <summary>
        /// Places a load centred under the outside cable and connects it.
        /// </summary>
        protected void AddLoad(SldViewModelBase cableOutsideCabinet, SldViewModelBase load)
        {
            if (load == null)
            {
                return;
            }

            double loadTop = cableOutsideCabinet.Top + SldConstants.CableHeight + SldConstants.ConnectionLength;
            load.Left = cableOutsideCabinet.ConnectionPointOutput.X - SldConstants.LoadWidth / 2;
            load.Top = loadTop;
            load.ConnectionPointInput = new Point(cableOutsideCabinet.ConnectionPointOutput.X, loadTop + SldConstants.ConnectionLength - 5);
            Components.Add(load);
            Connections.Add(new ConnectionViewModel(cableOutsideCabinet.ConnectionPointOutput, load.ConnectionPointInput));
        }

        /// <summary>
        /// The separation between inside and outside of the cabinet, centred one connection length below the given part.
        /// </summary>
        protected void AddHorizontalSeparationLine(SldViewModelBase lastViewModel)
        {
            double width = m_IsFromReport ? SldConstants.SepartionLineWidthInReport : Width;
            SeparationViewModel = new SeparationViewModel(0, lastViewModel.ConnectionPointOutput.Y,
                m_CpdService?.TextProvider, m_ShowInsideOutsideText, width);
            Components.Add(SeparationViewModel);
        }

        /// <summary>
        /// The phase (L1, L2, L3) that a single-phase load is connected to, left of the protection device.
        /// </summary>
        protected void AddPhaseSymbol(bool isFromMainCircuitView, Phase phase)
        {
            double top = isFromMainCircuitView ? 0 : m_ShortCircuitProtectionDevice?.Top ?? m_CbTop;
            Components.Add(GetPhaseConnectionSymbol(m_CbLeft - 25, top, phase));
        }

        protected SldViewModelBase GetPhaseConnectionSymbol(double left, double top, Phase phase)
        {
            return new ContentViewModel(phase.ToString())
            {
                Left = left,
                Top = top,
                AutomationIdSymbol = "PhaseSymbol"
            };
        }

        /// <summary>
        /// The summation sign of a load that belongs to the highest concurrency group, above the load's line.
        /// </summary>
        protected void AddSummationSymbol()
        {
            Components.Add(new ContentViewModel("\u03A3")
            {
                Left = m_CbLeft,
                Top = m_InfeedLineHeight,
                AutomationIdSymbol = "SummationSymbol"
            });
        }

        /// <summary>
        /// The editable feeder name below the load (main circuit view).
        /// </summary>
        protected void AddLoadFeederName(ICpdElectricalLoad electricalLoad)
        {
            if (electricalLoad == null)
            {
                return;
            }

            double top = m_Load != null ? m_Load.Top + m_Load.Height : CanvasHeight;
            LoadFeederNameViewModel name = m_SldComponentCreator.GetLoadFeederName(m_CbLeft, top + Constants.Const_Five);
            if (name != null)
            {
                Components.Add(name);
            }
        }

        protected bool CanAddCableCrossSectionWarning()
        {
            return !string.IsNullOrEmpty(m_SldStrategyModel?.WarningMessage);
        }

        protected SldViewModelBase GetWarningView(double left, double top)
        {
            CalculationStatus status = m_SldStrategyModel?.OutsideCalculationStatus ?? CalculationStatus.CalculationFailed;
            IconType iconType = SldUtility.GetIconType(status);
            string title = m_CpdService?.TextProvider?.GetCurrentCultureText(iconType == IconType.WarningIcon ? "Warning" : "Information");
            return m_SldComponentCreator.GetWarningView(left, top, m_SldStrategyModel?.WarningMessage, title, iconType);
        }

        /// <summary>
        /// The margin kept free between the separation texts and the cable.
        /// </summary>
        protected double GetSeparationConstant()
        {
            return SldConstants.SeparationWidthConstant;
        }

        /// <summary>
        /// The value rounded to whole units in the current culture; the no-value text for zero; null without a value.
        /// </summary>
        protected string TryGetValueOrNoValueText(ValueWithUnit value, Unit unit)
        {
            if (value == null)
            {
                return null;
            }

            ITextProvider textProvider = m_CpdService?.TextProvider;
            if (value.GetDouble(unit).IsZero())
            {
                return textProvider?.GetCurrentCultureText("NoValue");
            }

            return value.GetRoundString(unit, textProvider?.GetCurrentCulture());
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!disposing)
            {
                return;
            }

            foreach (SldViewModelBase component in Components)
            {
                component.Dispose();
            }

            Components.Clear();
            Connections.Clear();
        }
    }
}
