using Siemens.Dalrilin.CPD.Common;
using System.Windows;

namespace Siemens.Dalrilin.CPD.SLD.Common
{
    /// <summary>
    /// Defines all the constants used in SLD.
    /// </summary>
    public static class SldConstants
    {
        #region Circuit
        /// <summary>
        /// Gets circuit breaker height.
        /// </summary>
        public static readonly double CircuitBreakerHeight = 30;

        /// <summary>
        /// Gets circuit breaker width.
        /// </summary>
        public static readonly double CircuitBreakerWidth = 40;

        /// <summary>
        /// Gets the Ul circuit breaker height.
        /// </summary>
        public static readonly double CircuitBreakerUlHeightFactor = 2;

        /// <summary>
        /// Gets fuse height.
        /// </summary>
        public static readonly double FuseHeight = 55;

        /// <summary>
        /// Gets fuse width.
        /// </summary>
        public static readonly double FuseWidth = 40;

        /// <summary>
        /// Gets fuses height when parallel.
        /// </summary>
        public static readonly double FusesParallelHeight = 60;

        /// <summary>
        /// Gets fuse width when 2 were put into parallel.
        /// </summary>
        public static readonly double FuseWidth2InParallel = 80;

        /// <summary>
        /// Gets fuse width when 3 were put into parallel.
        /// </summary>
        public static readonly double FuseWidth3InParallel = 120;

        /// <summary>
        /// Gets contactor height.
        /// </summary>
        public static readonly double ContactorHeight = 33;

        /// <summary>
        /// Gets contactor width.
        /// </summary>
        public static readonly double ContactorWidth = 70;

        /// <summary>
        /// Gets semi conductor fuses height.
        /// </summary>
        public static readonly double SemiConductorFuseHeight = 33;

        /// <summary>
        /// Gets load view height.
        /// </summary>
        public static readonly double LoadViewHeight = 90;

        /// <summary>
        /// Gets load height.
        /// </summary>
        public static readonly double LoadHeight = 90;

        /// <summary>
        /// Gets load width.
        /// </summary>
        public static readonly double LoadWidth = 50;

        /// <summary>
        /// Gets load property margin for user defined load type.
        /// </summary>
        public static readonly Thickness LoadPropertyMargin = new Thickness(5, 0, 0, 0);

        /// <summary>
        /// Gets load property margin for vfd load type.
        /// </summary>
        public static readonly Thickness LoadPropertyMarginVfd = new Thickness(5, -35, 0, 0);

        /// <summary>
        /// Gets load property margin for power supply load type.
        /// </summary>
        public static readonly Thickness LoadPropertyMarginPowerSupply = new Thickness(10, -10, 0, 0);

        /// <summary>
        /// Gets load property margin for power socket load type.
        /// </summary>
        public static readonly Thickness LoadPropertyMarginPowerSocket = new Thickness(5, -10, 0, 0);

        /// <summary>
        /// Gets load property margin for motion controlled load type.
        /// </summary>
        public static readonly Thickness LoadPropertyMarginMotionControlled = new Thickness(-1, -10, 0, 0);

        /// <summary>
        /// Gets feeder Name height.
        /// </summary>
        public static readonly double LoadFeederNameHeight = 30;

        /// <summary>
        /// Gets overload relay height.
        /// </summary>
        public static readonly double OverloadRelayHeight = 20;

        /// <summary>
        /// Gets overload relay width.
        /// </summary>
        public static readonly double OverloadRelayWidth = 20;

        /// <summary>
        /// Gets cable height.
        /// </summary>
        public static readonly double CableHeight = 45;

        /// <summary>
        /// Gets cable width.
        /// </summary>
        public static readonly double CableWidth = 45;

        /// <summary>
        /// Gets cable warning Icon height.
        /// </summary>
        public static readonly double CableWarningIconHeight = 26;

        /// <summary>
        /// Gets soft starter height.
        /// </summary>
        public static readonly double SoftStarterHeight = 47;

        /// <summary>
        /// Gets soft starter width.
        /// </summary>
        public static readonly double SoftStarterWidth = 35;

        /// <summary>
        /// Gets motor starter height.
        /// </summary>
        public static readonly double MotorStarterHeight = 90;

        /// <summary>
        /// Gets motor starter width.
        /// </summary>
        public static readonly double MotorStarterWidth = 58;

        /// <summary>
        /// Gets separation height.
        /// </summary>
        public static readonly double SeparationHeight = 110;

        /// <summary>
        /// Gets separation width.
        /// </summary>
        public static readonly double SeparationWidth = 400;

        /// <summary>
        /// Gets connection length.
        /// </summary>
        public static readonly double ConnectionLength = 24;

        /// <summary>
        /// Gets the connection length from infeed source to circuit breaker.
        /// </summary>
        public static readonly int ConnectionLengthInfeedSourceToCircuitBreaker = 40;

        /// <summary>
        /// Gets the connection length from circuit breaker to busbar.
        /// </summary>
        public static readonly int ConnectionLengthCircuitBreakerToBusBar = 35;

        /// <summary>
        /// Gets connection thickness.
        /// </summary>
        public static readonly double ConnectionThickness = 1;

        /// <summary>
        /// Gets length indicator height.
        /// </summary>
        public static readonly double LengthIndicatorHeight = 48;

        /// <summary>
        /// Gets length indicator width.
        /// </summary>
        public static readonly double LengthIndicatorWidth = 28;

        /// <summary>
        /// Gets the infeedLine width.
        /// </summary>
        public static readonly double InfeedLineWidth = 150;

        /// <summary>
        /// Gets the infeedLine height.
        /// </summary>  
        public static readonly double InfeedLineHeight = 35;

        /// <summary>
        /// Gets width for the complete sld.
        /// </summary>
        public static readonly double SldWidth = 400;

        /// <summary>
        /// Gets width for the direct starter.
        /// </summary>
        public static readonly double DirectStarterWidth = 250;

        /// <summary>
        /// Gets width for the reverse starter.
        /// </summary>
        public static readonly double ReverseStarterWidth = 300;

        /// <summary>
        /// Gets width for the star delta starter.
        /// </summary>
        public static readonly double StarDeltaStarterWidth = 350;

        /// <summary>
        /// Gets SLD width in Report.
        /// </summary>
        public static readonly double SldInReportWidth = 650;

        /// <summary>
        /// Gets Separtion line width in Report.
        /// </summary>
        public static readonly double SepartionLineWidthInReport = 550;

        /// <summary>
        /// Gets height for table of cable properties.
        /// </summary>
        public static readonly double TableHeight = 220;

        /// <summary>
        /// Gets the left for the text showing Cable ampacity details.
        /// </summary>
        public static readonly double ConductorAmpacityTextLeft = 183;

        /// <summary>
        /// Gets the top for the text showing Cable ampacity details.
        /// </summary>
        public static readonly double ConductorAmpacityTextTop = 32;

        /// <summary>
        /// Gets Extra Connection line.
        /// </summary>
        public static readonly double ExtraConnectionLine = 121;

        /// <summary>
        /// Gets the infeed source height.
        /// </summary>
        public static readonly double InfeedSourceHeight = 30;

        /// <summary>
        /// Gets the infeed source width.
        /// </summary>
        public static readonly double InfeedSourceWidth = 30;

        /// <summary>
        /// Gets the space between infeeds.
        /// </summary>
        public static readonly double SpaceBetweenInfeeds = 30;

        /// <summary>
        /// Gets the add button height.
        /// </summary>
        public static readonly double AddButtonHeight = InfeedSourceHeight;

        /// <summary>
        /// Gets the minimum height of the SLD, made readonly rather than const to avoid sonarcube issues.
        /// </summary>
        public static readonly double StaticSldHeight = 665;

        /// <summary>
        /// Gets the minimum height of the SLD, made readonly rather than const to avoid sonarcube issues.
        /// </summary>
        public static readonly double StaticInsideCabinetSldHeight = 358;

        /// <summary>
        /// Gets the unchanged view height.
        /// </summary>
        public static readonly int StaticSeparationViewHeight = 323;

        /// <summary>
        /// Gets width for the compact sld.
        /// When we need to fit the SLD at smaller scale.
        /// </summary>
        public static readonly double CompactSldViewBoxWidth = 200;

        /// <summary>
        /// Gets the height of the compact sld.
        /// When we need to fit the SLD at smaller scale.
        /// </summary>
        public static readonly double CompactSldViewBoxHeight = 150;

        /// <summary>
        /// Gets the width of the compact sld.
        /// </summary>
        public static readonly double CompactSldWidth = 220;

        /// <summary>
        /// Gets the height of the compact sld.
        /// </summary>
        public static readonly double CompactSldHeight = 170;

        /// <summary>
        /// Gets the the height of the starter symbol in a compact graph.
        /// </summary>
        public static readonly int CompactStarterHeight = 45;

        /// <summary>
        /// Gets the the width of the starter symbol in a compact graph.
        /// </summary>
        public static readonly int CompactStarterWidth = 35;

        /// <summary>
        /// Gets the margin between separator lines.
        /// </summary>
        public static readonly int SeparationWidthConstant = 60;

        /// <summary>
        /// Gets the width for the circuit breaker type text box.
        /// </summary>
        public static readonly int CircuitBreakerTextWidth = 200;

        /// <summary>
        /// Gets the additional height for delta connection.
        /// </summary>
        public static readonly int AdditionalHeightForInsideDeltaConnection = 38;

        /// <summary>
        /// Gets the default text color.
        /// </summary>
        public static readonly System.Windows.Media.Brush DefaultTextColor = System.Windows.Media.Brushes.Black;

        /// <summary>
        /// Gets the highlight color.
        /// </summary>
        public static readonly System.Windows.Media.Brush HighlightedTextColor = System.Windows.Media.Brushes.Gray;

        /// <summary>
        /// Gets the infeed position constant.
        /// </summary>
        public static readonly int InfeedPositionConstant = -1;

        /// <summary>
        /// Gets the load group title bar height.
        /// </summary>
        public static readonly int LoadGroupTop = 105;

        /// <summary>
        /// Gets the load group group title bar height.
        /// </summary>
        public static readonly int LoadGroupGroupTop = 40;
        #endregion

        #region StateParameter Atttributes
        /// <summary>
        /// The main circuit zoom value.
        /// </summary>
        public static readonly string MainCircuitZoomPercentage = "MainCircuitZoomPercentage";

        /// <summary>
        /// The main circuit horizontal offset value.
        /// </summary>
        public static readonly string MainCircuitHorizontalScrollOffset = "MainCircuitHorizontalScrollOffset";

        /// <summary>
        /// The main circuit vertical offset value.
        /// </summary>
        public static readonly string MainCircuitVerticalScrollOffset = "MainCircuitVerticalScrollOffset";

        /// <summary>
        /// The load circuit zoom value.
        /// </summary>
        public static readonly string CircuitZoomPercentage = "CircuitZoomPercentage";

        /// <summary>
        /// The infeed Postion Index in Mcv.
        /// </summary>
        public static readonly string InfeedPostionInMcv = "InfeedPostionInMcv";

        /// <summary>
        /// The infeed Group Id.
        /// </summary>
        public static readonly string InfeedGroupId = "InfeedGroupId";
        #endregion

        #region Default cable constants

        /// <summary>
        /// Default cable DesignName for "Within the cabinet separate from other circuits". 
        /// </summary>
        public static readonly string AutoNameCableInsideProp = "CableInsideProperties";

        /// <summary>
        /// Default cable DesignName for "Outside the cabinet".
        /// </summary>
        public static readonly string AutoNameCableOutsideProp = "CableOutsideProperties";

        /// <summary>
        /// Default cable DesignName for "From and to delta connection inside the cabinet".
        /// </summary>
        public static readonly string AutoNameCableStardeltaProp = "CableStardeltaProperties";

        /// <summary>
        /// Default cable DesignName for "Within the cabinet separate from other circuits". 
        /// </summary>
        public static readonly string AutoNameCableInsideSymbol = "CableInsideSymbol";

        /// <summary>
        /// Default cable DesignName for "Outside the cabinet".
        /// </summary>
        public static readonly string AutoNameCableOutsideSymbol = "CableOutsideSymbol";

        /// <summary>
        /// Default cable DesignName for "From and to delta connection inside the cabinet".
        /// </summary>
        public static readonly string AutoNameCableStardeltaSymbol = "CableStardeltaSymbol";
        #endregion
    }
}
