namespace Cyravex.Business.SelectionTool.Model
{
    /// <summary>
    /// Defines a set of static references for various image types.
    /// </summary>
    public enum ImageTypes
    {
        /// <summary>
        /// Normal image. Might be used as reference.
        /// </summary>
        Normal,

        /// <summary>
        /// Id-Image
        /// </summary>
        Mdc,

        /// <summary>
        /// The image for Potential -&gt; TypeDisplayImage
        /// </summary>
        Potential,

        /// <summary>
        /// Th representational image for an empty module in a <see cref="Rack"/>
        /// </summary>
        Empty,

        /// <summary>
        /// XAML Sketch definition
        /// </summary>
        Xaml,

        /// <summary>
        /// Small representation image of an item.
        /// </summary>
        Icon,

        /// <summary>
        /// Representational image for an empty slot in a <see cref="Rack"/>
        /// </summary>
        EmptySlot,

        /// <summary>
        /// Device Images of the Catalog, represents the hero "medium" image of a catalog tile in the catalog view. 
        /// </summary>
        Catalog,

        /// <summary>
        /// Represents an article image for an unplugged accessory and consequently a direct article presentationin in the catalog view.
        /// </summary>
        Direct,

        /// <summary>
        /// Represents a network diagram image of the logical network
        /// </summary>
        NetworkLogical,

        /// <summary>
        /// Represents a network diagram image of the topological network
        /// </summary>
        NetworkTopological,

        /// <summary>
        /// Represents a network diagram image of the Dc 24 Volt network
        /// </summary>
        NetworkDc24,

        /// <summary>
        /// Represents a article specific image that may be used in the catalog as zoomed image or the article, device and accessory navigation bars.
        /// </summary>
        Thumbnail = 14,

        /// <summary>
        /// Represents a network diagram image of the Mdc (Machine data card)
        /// </summary>
        NetworkMdc,

        /// <summary>
        /// Represents a device image for sketches
        /// </summary>
        Sketches,

        /// <summary>
        /// Represents the exporter´s device image
        /// </summary>
        Export,

        /// <summary>
        /// Represents an SIA image for an article
        /// </summary>
        ProductSymbol,


        /// <summary>
        /// Represents the topological network grafic of a device
        /// </summary>
        NetworkDevice = 800,

        /// <summary>
        /// An unambiguous reference of the null or non existing image object.
        /// </summary>
        Kein = 999,

        // The image kinds 016's graphic areas ask for (another version of this enum).
        Article,
        BigIcon,
        ClusterEmergency,
        Colored,
        ConnectionDiagram,
        ConnectionView,
        Dc24Volt,
        Default,
        DetailView,
        DeviceView,
        EXTERNAL_GRAPHIC,
        EmptyImage,
        ExternalServerNetworkView,
        Full,
        GeneralTerminalNetworkView,
        Graphic,
        HighDiagnostic,
        HighSafety,
        Image18,
        Image19,
        InternalServerNetworkView,
        Logical,
        MdcComposite,
        MdcImage,
        MdcView,
        MdcWithFrontPanel,
        MdcWithFrontPanelWithoutSlot,
        Network,
        NetworkView,
        NetworkView3,
        NetworkView3HV,
        Neutral,
        NeutralDefault,
        NodeThumbnail,
        Object,
        OpcUaDataTypes,
        OptionalPackage,
        Overview,
        Path,
        Physical,
        Picture,
        ProductImage,
        Rectangle,
        RedundancyTerminalNetworkView,
        S7_1500_Unterbus,
        Schematic,
        Sketch,
        Standard,
        StandardTerminalNetworkView,
        StationConfigurationView,
        SvgOverview,
        Table,
        ThumbnailLarge,
        TradingPlatform,
        UssReportContent,
        Web,
        WebNetworkView,
        WebSwitchingNetworkView,
        Package,

        // The fallback images for items the user may not see (077's graphic service: NoAccess.zip).
        NoAccess
}
}
