// One row of the gearbox comparison dialog (the class was missing): what CompareGearboxesDialogViewModel fills in from a gearbox series.
namespace Desktop.Axis.UI.Frontend.ViewModels.PortfolioSelectionSubViewModels
{
    /// <summary>
    /// A gearbox series as the comparison dialog lists it: picture, description, kind and the planetary ratings.
    /// </summary>
    public class GearboxCompareItemViewModel
    {
        public string ImageId { get; set; }

        public string Series { get; set; }

        public string Type { get; set; }

        public string Aligment { get; set; }

        public string Installation { get; set; }

        public int? OutputTorque { get; set; }

        public int? Backlash { get; set; }

        public int? Bearing { get; set; }

        public int? Torsional { get; set; }

        public int? Price { get; set; }

        public int? ProductOrder { get; set; }
    }
}
