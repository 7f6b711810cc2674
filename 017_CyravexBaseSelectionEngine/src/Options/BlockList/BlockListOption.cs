// BlockListOption: a list of blocks that the user adds, edits and deletes one by one; each entry wraps the part that
// the option's item factory creates (missing from the first commit).
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using Cyravex.SelectionEngine.Core.Configuration.Options;
using Cyravex.SelectionEngine.Core.Configuration.Options.Specific.Collection;
using Cyravex.SelectionEngine.Core.Configuration.Options.Specific.Collection.Checklist;
using Cyravex.SelectionEngine.Core.Configuration.Options.Specific.ObjectWrapping;

namespace Cyravex.Base.SelectionEngine.Options.BlockList;

public class BlockListOption : DisplayOption, ICollectionOption, INotifyCollectionChanged
{
    private readonly Func<IConfigurationPart> _createItem;
    private readonly ObservableCollection<IWrappingOption> _editedList = new();

    public BlockListOption(Func<IConfigurationPart> createItem, string textId = "") : base(textId)
    {
        _createItem = createItem;
    }

    public event NotifyCollectionChangedEventHandler CollectionChanged
    {
        add => _editedList.CollectionChanged += value;
        remove => _editedList.CollectionChanged -= value;
    }

    /// <summary>The blocks of the list.</summary>
    public IEnumerable<IConfigurationPart> Parts => _editedList.Select(wrapper => wrapper.Target);

    /// <summary>A new block, not yet in the list.</summary>
    public IConfigurationPart CreateNewItem() => _createItem();

    public void AddToEditedList(IConfigurationPart item)
    {
        if (item != null) _editedList.Add(new WrappingOption(item));
    }

    /// <summary>The entry of the block with this id (the entry's own or its block's); null if none.</summary>
    public IWrappingOption Wrapper(Guid guid)
    {
        return _editedList.FirstOrDefault(wrapper => wrapper.Guid == guid || wrapper.Target.Guid == guid);
    }

    public void RemoveFromEditedList(Guid guid)
    {
        var wrapper = Wrapper(guid);
        if (wrapper == null) return;

        _editedList.Remove(wrapper);
        wrapper.Dispose();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            foreach (var wrapper in _editedList) wrapper.Dispose();
            _editedList.Clear();
        }

        base.Dispose(disposing);
    }
}
