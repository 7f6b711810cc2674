/*
 * Holds one object editor row as display strings: name, polar position, mass, inertias, dimensions
 * and missing mass. The class does no formatting of its own, so the values must already be in
 * their printed form.
 */
namespace Desktop.Common.Infrastructure.Commons.Printing
{
    public class ObjectsEditorRow
    {
        public string Name { get; set; }

        public string PolarDistance { get; set; }

        public string PolarAngle { get; set; }

        public string Mass { get; set; }

        public string InertiaOwn { get; set; }

        public string InertiaParallel { get; set; }

        public string InertiaJ { get; set; }

        public string Length { get; set; }

        public string MassOfMissing { get; set; }

        public string InnerRadius { get; set; }

        public string OuterRadius { get; set; }

        public string Width { get; set; }
    }
}
