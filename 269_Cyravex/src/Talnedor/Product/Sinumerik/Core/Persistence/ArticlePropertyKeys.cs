/*
 * Collects the string keys under which the Sinumerik product stores and reads article properties.
 * Some keys carry a "Filter." prefix and others are bare words, so a lookup must use the exact
 * constant value and not the member name.
 */
namespace Cyravex.Talnedor.Product.Sinumerik.Core.Persistence
{
    internal static class ArticlePropertyKeys
    {
        /// <summary>
        /// Only ApplicationArea, SoftwarePackage, Layout, MainAxes and MountingPosition carry the
        /// "Filter." prefix; every other value equals its member name, with the one exception
        /// below.
        /// </summary>
        public const string ApplicationArea = "Filter.ApplicationArea";
        public const string SoftwarePackage = "Filter.SoftwarePackage";
        public const string CamTracks = "CamTracks";
        public const string ControlPanelItemId = "ControlPanelItemId";
        public const string IpcItemId = "IpcItemId";
        /// <summary>
        /// The stored value "IpcHastIntegratedPanel" is spelled differently from the member name;
        /// any data read or written through this constant uses that exact spelling.
        /// </summary>
        public const string IpcHasIntegratedPanel = "IpcHastIntegratedPanel";
        public const string PeripheryItemId = "PeripheryItemId";
        public const string ExternalEncoders = "ExternalEncoders";
        public const string ExternalPlcAuxiliaryAxes = "ExternalPlcAuxiliaryAxes";
        public const string Layout = "Filter.Layout";
        public const string MainAxes = "Filter.MainAxes";
        public const string MeasuringInputs = "MeasuringInputs";
        public const string MountingPosition = "Filter.MountingPosition";
        public const string NcAuxiliarySpindles = "NcAuxiliarySpindles";
        public const string NcFeedAxes = "NcFeedAxes";
        public const string NcPositionAxes = "NcPositionAxes";
        public const string NcSpindles = "NcSpindles";
        public const string OutputCams = "OutputCams";
        public const string PositionAxes = "PositionAxes";
        public const string RotationAxes = "RotationAxes";
        public const string SynchronizationAxes = "SynchronizationAxes";
        public const string ApplyDefaultSoftwareArticlesSelection = "ApplyDefaultSoftwareArticlesSelection";
        public const string DriveControlledAxes = "DriveControlledAxes";
        public const string ModeGroups = "ModeGroups";
        public const string MachiningChannels = "MachiningChannels";
        public const string HandlingChannels = "HandlingChannels";
        public const string CncRam = "CncRam";
        public const string PlcRam = "PlcRam";
    }
}
