/*
 * Extends the filter software model, built from a selected PPU, with a flag for applying the
 * default software article selection.
 */
using Cyravex.Talnedor.Product.Sinumerik.Core.Model;
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;

namespace Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.MotionControl.Model;

internal class FilterSoftwareModelOne : FilterSoftwareModel
{
    public FilterSoftwareModelOne(string selectedPpu) : base(selectedPpu)
    {

    }

    public bool ApplyDefaultSoftwareArticlesSelection { get; set; }
}
