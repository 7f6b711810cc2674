/*
 * String names of navigation targets. Each value is produced by nameof from its own constant, so
 * renaming a constant also changes the string it holds.
 */
namespace Cyravex.SelectionTool.Program.Navigation.ModuleNavigation.Model
{
    public struct ModuleNavigationTypes
    {
        public const string Cart = nameof(Cart);
        public const string NewDevice = nameof(NewDevice);
        public const string AllDevices = nameof(AllDevices);
        public const string Solution = nameof(Solution);
        public const string ProductSearch = nameof(ProductSearch);
        public const string Options = nameof(Options);
        public const string PortalStart = nameof(PortalStart);
    }
}
