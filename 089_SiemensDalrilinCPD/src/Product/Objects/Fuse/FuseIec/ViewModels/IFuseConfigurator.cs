using Siemens.Dalrilin.CPD.DeviceSelection;
using Siemens.Dalrilin.CPD.DeviceSelection.Iec.Fused;
using System;
using System.Collections.Generic;
using Accessories = Siemens.Dalrilin.CPD.Product.Objects.Accessories;
using Siemens.Dalrilin.CPD.Common;
using System.Windows.Controls.Primitives;
using System.Windows.Controls;
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Product.Objects.Fuse.ViewModels;

namespace Siemens.Dalrilin.CPD.Product.Objects.Fuse.FuseIec.ViewModels
{
    /// <summary>
    /// Holds the chosen fuse article and how many of it are used. Both are reported together
    /// through FuseSelected.
    /// </summary>
    public interface IFuseConfigurator
    {
        /// <summary>
        /// Gets or sets the selected fuse article.
        /// </summary>
        /// <value>The selected fuse article.</value>
        IecFusesTableElement SelectedFuse { get; set; }

        /// <summary>
        /// This count belongs to SelectedFuse. FuseSelected carries the pair as a tuple of element
        /// and count.
        /// </summary>
        int SelectedFuseCount { get; set; }

        /// <summary>
        /// Occurs when the fusesize changed.
        /// </summary>
        event EventHandler<ElementSelectedEventArgs<(IecFusesTableElement Fuse, int Count)>> FuseSelected;

        /// <summary>
        /// Returns filters keyed by name, in the same dictionary shape that SetFilters accepts as
        /// savedFilters.
        /// </summary>
        IReadOnlyDictionary<string, string> GetAllFilters();

        /// <summary>
        /// Updates the Fuse once one got removed
        /// </summary>
        void OnFuseRemoved();

        void SelectFuseFromArticle(IReadOnlyArticle article);

        /// <summary>
        /// savedMlfbResults is optional and defaults to null.
        /// </summary>
        void SetFilters(IReadOnlyDictionary<string, string> savedFilters, ICpdFeeder feeder, string initialMlfb, string[] savedMlfbResults = null);
    }
}
