/*
 * Shared selection state for software filtering: the chosen Ppu and CNC variant, disclaimer
 * acceptance, and string-keyed counts for CNC and other software, held in two dictionaries that
 * are created once and never replaced.
 */
using System.Collections.Generic;

namespace Cyravex.Talnedor.Product.Sinumerik.Core.Model
{
    internal abstract class FilterSoftwareModel : IDisclaimerModel
    {
        protected FilterSoftwareModel(string selectedPpu)
        {
            SelectedPpu = selectedPpu;
        }

        public Dictionary<string, int> SelectedCncSoftwareWithCount { get; } = new Dictionary<string, int>();

        public Dictionary<string, int> SelectedSoftwareWithCount { get; } = new Dictionary<string, int>();

        public bool DisclaimerAccepted { get; set; }

        public Variant SelectedCncVariant { get; set; }

        public string SelectedPpu { get; set; }
    }
}
