namespace Cyravex.Base.ValueObjects
{
    /// <summary>
    /// The manufacturer of an article. The two shared instances are compared by reference.
    /// </summary>
    public class ManufacturerInfo
    {
        public static readonly ManufacturerInfo SiemensAg = new ManufacturerInfo { Name = "Siemens AG" };

        public static readonly ManufacturerInfo Other = new ManufacturerInfo { Name = "Other" };

        public string Name { get; set; }
    }
}
