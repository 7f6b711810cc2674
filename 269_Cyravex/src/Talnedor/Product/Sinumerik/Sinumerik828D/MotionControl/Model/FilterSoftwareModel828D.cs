/*
 * Extends the core software filter model, built from the selected PPU, with the 828D application
 * area, mounting position and software package. SoftwareType derives a code number from the area
 * and the package.
 */
using Cyravex.Talnedor.Product.Sinumerik.Core.Model;

namespace Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.MotionControl.Model;

class FilterSoftwareModel828D(string? selectedPpu)
    : FilterSoftwareModel(selectedPpu)
{
    public ApplicationArea ApplicationArea { get; set; }

    public MountingPosition MountingPosition { get; set; }

    public SoftwarePackage SoftwarePackage { get; set; }

    public int SoftwareType
    {
        get
        {
            // Each of the nine area and package pairs maps to its own number, so Milling with
            // Sw26X gives 33. Any other combination, including an area outside these three, yields
            // 0.
            return ApplicationArea switch
            {
                ApplicationArea.Turning when SoftwarePackage == SoftwarePackage.Sw24X => 31,
                ApplicationArea.Turning when SoftwarePackage == SoftwarePackage.Sw26X => 34,
                ApplicationArea.Turning when SoftwarePackage == SoftwarePackage.Sw28X => 37,
                ApplicationArea.Milling when SoftwarePackage == SoftwarePackage.Sw24X => 30,
                ApplicationArea.Milling when SoftwarePackage == SoftwarePackage.Sw26X => 33,
                ApplicationArea.Milling when SoftwarePackage == SoftwarePackage.Sw28X => 36,
                ApplicationArea.Grinding when SoftwarePackage == SoftwarePackage.Sw24X => 32,
                ApplicationArea.Grinding when SoftwarePackage == SoftwarePackage.Sw26X => 35,
                ApplicationArea.Grinding when SoftwarePackage == SoftwarePackage.Sw28X => 38,
                _ => 0
            };
        }
    }
}
