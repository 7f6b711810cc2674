/*
 * Shows an IPC list item as an article list row. It keeps the Id, the two availability flags it
 * was built with, and one accessory view model for each accessory item passed in.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Cyravex.Collections.Generic;
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;

namespace Cyravex.Talnedor.Product.Sinumerik.Core.ViewModels.IPC;

internal class IpcViewModel : ArticleListItemViewModel
{
    public IpcViewModel(ILocalizationService localizationService, IpcListItem listItem, Guid id, IEnumerable<IpcAccessoryItem> accessories, bool hasAccessoriesAvailable, bool hasIntegratedPanel) : base(localizationService, listItem)
    {
        Item                     = listItem;
        Id                       = id;
        // The accessories sequence is enumerated once, here, and later changes to the source are
        // not reflected.
        Accessories.AddRange(accessories.Select(a => new IpcAccessoryViewModel(localizationService, a)));
        AccessoriesAvailable = hasAccessoriesAvailable;
        HasIntegratedPanel   = hasIntegratedPanel;
    }

    public Guid Id { get; }

    public IpcListItem Item { get; }

    public ObservableCollection<IpcAccessoryViewModel> Accessories { get; } = new();

    /// <summary>
    /// Computed on each read from the accessory collection.
    /// </summary>
    public int AccessoriesCount => Accessories.Count;

    public bool AccessoriesAvailable { get; }

    public bool HasIntegratedPanel { get; }
}
