/*
 * Holds already formatted strings for the printed stretch section: distance, Fresnel zone radius
 * and free space loss, each paired with its own header, plus a section title.
 */
namespace Cyravex.SelectionTool.Product.WlanDistanceConfigurator.Printing.ValueObjects
{
    public class StretchPrintObject
    {
        public string DistanceHeader { get; set; }
        public string Distance { get; set; }
        public string RadiusFresnelZoneHeader { get; set; }
        public string RadiusFresnelZone { get; set; }
        public string FreeSpaceLossHeader { get; set; }
        public string FreeSpaceLoss { get; set; }
        public string Title { get; set; }
    }
}
