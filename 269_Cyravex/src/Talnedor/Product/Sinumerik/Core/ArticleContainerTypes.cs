/*
 * Names the article container kinds as string constants. Each value equals its member name, so
 * nameof of a member gives the same string. The struct has no instance members and serves only to
 * hold the constants.
 */
namespace Cyravex.Talnedor.Product.Sinumerik.Core
{
    internal struct ArticleContainerTypes
    {
        public const string Ppu = "Ppu";
        public const string Software = "Software";
        public const string CncSoftware = "CncSoftware";
        public const string ControlPanels = "ControlPanels";
        public const string Ipc = "Ipc";
        public const string Panels = "Panels";
        public const string OtherPanels = "OtherPanels";
        public const string Documentation = "Documentation";
        public const string Periphery = "Periphery";
    }
}
