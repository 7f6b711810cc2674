/*
 * Presents one software order number as a list item. Its selection and quantity live in the shared
 * FilterSoftwareModel's SelectedCncSoftwareWithCount dictionary, keyed by Mlfb, so several items
 * can share one model.
 */
using Cyravex.Talnedor.Product.Sinumerik.Core.Model;

namespace Cyravex.Talnedor.Product.Sinumerik.Core.Modules.CncSoftware.Structure;

internal class CncSoftwareItem : ArticleListItem {
    public CncSoftwareItem(string mlfb, FilterSoftwareModel model) {
        Model = model;
        Mlfb = mlfb;
    }

    /// <summary>
    /// An absent key reads as 0; a present entry returns its stored count.
    /// </summary>
    public override int Count {
        get {
            if (!Model.SelectedCncSoftwareWithCount.ContainsKey(Mlfb)) {
                return 0;
            }

            return Model.SelectedCncSoftwareWithCount[Mlfb];
        }
        // Setting 0 on an existing entry removes the key, so IsSelected becomes false, whatever
        // value the entry held before.
        set {
            // A missing key is added with the given value even when that value is 0, which makes
            // IsSelected true. Setting the same non-zero value again leaves the entry unchanged.
            if (!Model.SelectedCncSoftwareWithCount.ContainsKey(Mlfb)) {
                Model.SelectedCncSoftwareWithCount.Add(Mlfb, value);
            } else {
                if (Model.SelectedCncSoftwareWithCount.ContainsKey(Mlfb) &&
                    Model.SelectedCncSoftwareWithCount[Mlfb] != value && value != 0) {
                    Model.SelectedCncSoftwareWithCount[Mlfb] = value;
                } else {
                    if (Model.SelectedCncSoftwareWithCount.ContainsKey(Mlfb) && value == 0) {
                        Model.SelectedCncSoftwareWithCount.Remove(Mlfb);
                    }
                }
            }
        }
    }

    public override bool IsSelected {
        get { return Model.SelectedCncSoftwareWithCount.ContainsKey(Mlfb); }
        set {
            // The early return keeps Add from hitting a duplicate key. Selecting starts the count
            // at 1, and deselecting removes the entry whatever its count, so a count of 3 then
            // reads as 0.
            if (value == IsSelected) {
                return;
            }

            if (value) {
                Model.SelectedCncSoftwareWithCount.Add(Mlfb, 1);
            } else {
                Model.SelectedCncSoftwareWithCount.Remove(Mlfb);
            }
        }
    }

    public FilterSoftwareModel Model { get; }
}
