/*
 * Software list that accepts an entry only when its filter lists the CNC variant selected in the
 * model. It also tracks a shared capacity of five for two specific Mlfbs. NeedsFreeSpace tells
 * whether an item draws on that capacity, and FreeSpace reports how much remains given the counts
 * already selected.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Cyravex.Talnedor.Product.Sinumerik.Core.Data;
using Cyravex.Talnedor.Product.Sinumerik.Core.Model;
using Fs = Cyravex.Talnedor.Product.Sinumerik.Core.Modules.Software.Structure;

namespace Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.Software.Structure
{
    [SuppressMessage("StyleCop.CSharp.ReadabilityRules", "SA1124:Do not use regions")]
    internal class SoftwareList : Fs.SoftwareListBase
    {
        #region Fields

        private readonly FilterSoftwareModel _model;
        private readonly List<Fs.SoftwareFilter> _softwareFilters;

        #endregion

        #region Constructors

        public SoftwareList(FilterSoftwareModel model, ISinumerikDataProvider provider,
                            List<Fs.SoftwareFilter> softwareFilters) : base(model, provider, softwareFilters)
        {
            _model = model;
            _softwareFilters = softwareFilters;
        }

        #endregion

        #region Methods: Protected

        /// <summary>
        /// An Mlfb with no filter entry is incompatible. The variant is read from the model on each
        /// call, so a variant change takes effect at the next check.
        /// </summary>
        protected override bool IsCompatible(string mlfb)
        {
            var currentSoftware = _softwareFilters.FirstOrDefault(f => f.Mlfb == mlfb);
            return currentSoftware != null && currentSoftware.FilterVariants.Contains(_model.SelectedCncVariant);
        }

        #endregion

        #region Methods

        public bool NeedsFreeSpace(Fs.SoftwareItem softwareItem)
        {
            // These are the same two Mlfbs that FreeSpace sums, so the two lists must stay in
            // step.
            return softwareItem.Mlfb is "6FC5800-0CA00-0YB0" or "6FC5800-0CM02-0YB0";
        }

        public int FreeSpace(FilterSoftwareModel model)
        {
            // Example: counts of 2 and 4 for the two Mlfbs give 6 used, and Math.Max(0, 5 - 6)
            // returns 0 rather than a negative value. With neither selected the result is 5.
            var spaceUsed = model.SelectedSoftwareWithCount.Where(x =>
                                                                      x.Key == "6FC5800-0CA00-0YB0" ||
                                                                      x.Key == "6FC5800-0CM02-0YB0")
                                 .Select(z => z.Value).Sum();
            return Math.Max(0, 5 - spaceUsed);
        }

        #endregion
    }
}
