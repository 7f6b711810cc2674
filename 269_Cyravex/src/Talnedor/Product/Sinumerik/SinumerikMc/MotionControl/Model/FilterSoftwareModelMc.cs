/*
 * MC variant of the software filter model; it only forwards the selected PPU to the base.
 */
using Cyravex.Talnedor.Product.Sinumerik.Core.Model;

namespace Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.MotionControl.Model;

internal class FilterSoftwareModelMc :  FilterSoftwareModel
{
    public FilterSoftwareModelMc(string selectedPpu)
        : base(selectedPpu)
    {
    }
}
