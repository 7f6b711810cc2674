/*
 * Holds string keys naming kinds of state, such as devices, projects, racks, slots and solutions.
 */
namespace Cyravex.Business.SelectionTool.States
{
    /// <summary>
    /// Each constant equals its own member name through nameof, so renaming a member also changes
    /// the key string, and any key stored or compared elsewhere as a literal must change with it.
    /// </summary>
    public struct StateProperties
    {
        public const string Accessory = nameof(Accessory);
        public const string Accessories = nameof(Accessories);
        public const string CatalogItem = nameof(CatalogItem);
        public const string Device = nameof(Device);
        public const string Devices = nameof(Devices);
        public const string DeviceFamily = nameof(DeviceFamily);
        public const string DeviceType = nameof(DeviceType);
        public const string Modules = nameof(Modules);
        public const string PlantConfigurations = nameof(PlantConfigurations);
        public const string Project = nameof(Project);
        public const string Projects = nameof(Projects);
        public const string Racks = nameof(Racks);
        public const string Sketches = nameof(Sketches);
        public const string SketchItems = nameof(SketchItems);
        public const string Slots = nameof(Slots);
        public const string Solution = nameof(Solution);
        public const string Solutions = nameof(Solutions);
    }
}
