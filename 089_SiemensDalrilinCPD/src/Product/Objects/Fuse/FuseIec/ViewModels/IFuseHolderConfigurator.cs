using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.DeviceSelection;
using Siemens.Dalrilin.CPD.DeviceSelection.Iec.Fused;
using System;
using System.Collections.Generic;
using Cyravex.Plugin;
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CPD.Product.Objects.Fuse.ViewModels;

namespace Siemens.Dalrilin.CPD.Product.Objects.Fuse.FuseIec.ViewModels
{
    /// <summary>
    /// Chooses a fuse holder. OnFuseSelected passes in the fuse article the holder is chosen for.
    /// </summary>
    public interface IFuseHolderConfigurator
    {
        IFuseHolder SelectedFuseHolder { get; set; }

        IEnumerable<IFuseHolder> FilteredMlfbs { get; }
        IEnumerable<IFuseHolder> PossibleFuseHolders { get; }

        /// <summary>
        /// Event for fuse holder MLFB selection change
        /// </summary>
        event EventHandler<ElementSelectedEventArgs<string>> MlfbSelected;

        /// <summary>
        /// Returns filters in the same dictionary shape that SetFilters accepts as savedFilters.
        /// </summary>
        IReadOnlyDictionary<string, string> GetAllFilters();

        /// <summary>
        /// Updates the FuseHolder once one got removed
        /// </summary>
        void OnFuseHolderRemoved();

        /// <summary>
        /// Called on a fuse article is selected for the current IFuseHolder
        /// </summary>
        void OnFuseSelected(IReadOnlyArticle fuseArticle);

        void SelectFuseHolderFromArticle(IReadOnlyArticle fuseHolderArticle);

        /// <summary>
        /// infeedIkmax carries its unit with the value as a ValueWithUnit.
        /// </summary>
        void SetFilters(IReadOnlyDictionary<string, string> savedFilters, ICpdFeeder feeder, ValueWithUnit infeedIkmax);
    }
}
