/*
 * Represents one software article whose Count and IsSelected are not stored on the item itself.
 * Both are read and written through the model's SelectedSoftwareWithCount entry keyed by Mlfb, so
 * items with the same Mlfb and model share one entry.
 */
using Cyravex.Talnedor.Product.Sinumerik.Core.Model;

namespace Cyravex.Talnedor.Product.Sinumerik.Core.Modules.Software.Structure;

internal class SoftwareItem : ArticleListItem
{
    public SoftwareItem(string mlfb, FilterSoftwareModel model, bool multiplesAllowed)
    {
        Model = model;
        Mlfb = mlfb;
        MultiplesAllowed = multiplesAllowed;
    }

    public override int Count
    {
        get => Model.SelectedSoftwareWithCount.ContainsKey(Mlfb) ? Model.SelectedSoftwareWithCount[Mlfb] : 0;
        set
        {
            // A count of 0 removes the entry, which also makes IsSelected false. A missing Mlfb is
            // added with the value, and an existing entry is overwritten only when the value
            // differs.
            if (value == 0)
            {
                Model.SelectedSoftwareWithCount.Remove(Mlfb);
                return;
            }

            if (!Model.SelectedSoftwareWithCount.ContainsKey(Mlfb))
            {
                Model.SelectedSoftwareWithCount.Add(Mlfb, value);
                return;
            }

            if (Model.SelectedSoftwareWithCount.ContainsKey(Mlfb) &&
                Model.SelectedSoftwareWithCount[Mlfb] != value)
            {
                Model.SelectedSoftwareWithCount[Mlfb] = value;
            }
        }
    }

    public override bool IsSelected
    {
        get => Model.SelectedSoftwareWithCount.ContainsKey(Mlfb);
        set
        {
            // Selecting adds a count of 1. The early return keeps Add from being called for a key
            // that is already present.
            if (value == IsSelected)
            {
                return;
            }

            if (value)
            {
                Model.SelectedSoftwareWithCount.Add(Mlfb, 1);
            }
            else
            {
                Model.SelectedSoftwareWithCount.Remove(Mlfb);
            }
        }
    }

    public FilterSoftwareModel Model { get; }
}
