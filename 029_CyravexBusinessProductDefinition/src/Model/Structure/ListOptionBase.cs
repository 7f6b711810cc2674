/*
 * Base for options whose value is a selection among the OptionValue nodes reached through the
 * option's outgoing edges. UserValues holds the user's picks and Values the effective selection;
 * the UserValue and Value overrides expose them, and assigning UserValue fills both. In single
 * selection modes the previous selection is cleared before adding, and only actual targets of this
 * option's edges are accepted. Deserialization has two phases: the constructor only queues
 * referenced ids, and DeserializeReferences later resolves them into the lists.
 */
using System.ComponentModel;
using Cyravex.Business.ProductDefinition.Debugging.Attributes;
using Cyravex.Runtime;
using Cyravex.Runtime.Serialization;

namespace Cyravex.Business.ProductDefinition.Model.Structure;

public abstract class ListOptionBase : Option
{
  private bool _allowEmptyItem;
  private int _count;
  private int _defaultCount;
  private bool _emptyUserSelection;
  private List<OptionValue> _userValues;
  private List<OptionValue> _values;
  /// <summary>
  /// Records how many user and regular references were queued, so DeserializeReferences pops
  /// exactly that many of each.
  /// </summary>
  private readonly (int, int) _deserializedCounts;

  public ListOptionBase(IDeserializationContext context) : base(context)
  {
    _allowEmptyItem = context.ReadBool();
    _count = context.ReadInt();
    _defaultCount = context.ReadInt();
    _emptyUserSelection = context.ReadBool();

    SelectionMode = context.ReadEnum<SelectionModes>();

    // Only ids are read here, because the referenced OptionValue objects may not exist yet. User
    // values are queued before values, the same order Serialize writes them and
    // DeserializeReferences consumes them.
    var userValueCount = context.ReadInt();
    for (var i = 0; i < userValueCount; i++)
      _ = context.ReadAndPushReferenceId<OptionValue>();

    var valueCount = context.ReadInt();
    for (var i = 0; i < valueCount; i++)
      _ = context.ReadAndPushReferenceId<OptionValue>();
    
    _deserializedCounts = (userValueCount, valueCount);
  }

  protected ListOptionBase(string name) : base(name)
  {
  }

  protected ListOptionBase(string name, string typeName, bool initializeId) : base(
    name,
    typeName,
    initializeId)
  {
  }

  protected ListOptionBase(string name, bool active, bool visible) : base(name, active, visible)
  {
  }

  #region PropertiesFromContext

  [PersistentAttribute]
  public bool AllowEmptyItem
  {
    get => _allowEmptyItem;
    set => SetPropertyValue(nameof(AllowEmptyItem), value, ref _allowEmptyItem);
  }

  [PersistentAttribute(false)]
  [Variable]
  public int Count
  {
    get => _count;
    set => SetPropertyValue(nameof(Count), value, ref _count);
  }

  [PersistentAttribute]
  public int DefaultCount
  {
    get => _defaultCount;
    set => SetPropertyValue(nameof(DefaultCount), value, ref _defaultCount);
  }

  [PersistentAttribute(false)]
  public bool EmptyUserSelection
  {
    get => _emptyUserSelection;
    set => SetPropertyValue(nameof(EmptyUserSelection), value, ref _emptyUserSelection);
  }

  [PersistentAttribute]
  [DefaultValue(SelectionModes.Single)]
  public SelectionModes SelectionMode { get; set; }

  [PersistentAttribute(true)]
  public override Value UserValue
  {
    // The lists are handed out as Value through a conversion on Value, so callers see the live
    // selection.
    get => UserValues;
    set
    {
      // A user assignment goes into UserValues with UserSelected set, and into Values with
      // Selected set, so the user's choice also becomes the effective selection.
      AddValues(UserValues, value, true);
      AddValues(Values, value, false);
    }
  }

  public List<OptionValue> UserValues => _userValues ??= [];

  [PersistentAttribute(false)]
  [Variable]
  public override Value Value
  {
    get => Values;
    set => AddValues(Values, value, false);
  }

  public List<OptionValue> Values => _values ??= [];

  [Variable]
  [PersistentAttribute(false)]
  public override bool Visible
  {
    get => base.Visible;
    set
    {
      // Only a change from hidden to visible reapplies the user's choices; assigning the current
      // value does nothing.
      if (base.Visible == value) return;

      base.Visible = value;
      if (base.Visible)
        RestoreUserSelection();
    }
  }

  #endregion PropertiesFromContext

  /// <inheritdoc />
  public override void DeserializeReferences(IDeserializationContext context)
  {
    base.DeserializeReferences(context);
    
    // Pops the ids queued by the constructor, so this must run once all referenced objects exist.
    for (var i = 0; i < _deserializedCounts.Item1; i++)
      UserValues.Add(context.ReadReference<OptionValue>(context.PopReferenceId()));
    
    for (var i = 0; i < _deserializedCounts.Item2; i++)
      Values.Add(context.ReadReference<OptionValue>(context.PopReferenceId()));
  }

  public bool IsSingleSelection()
  {
    // SingleCount also counts as single selection, so it too clears earlier choices before adding.
    return SelectionMode == SelectionModes.Single || SelectionMode == SelectionModes.SingleCount;
  }

  /// <inheritdoc />
  public override void ResetToUserOrDefault()
  {
    base.ResetToUserOrDefault();

    // The effective selection is cleared first. It is then set to nothing if the user explicitly
    // chose an empty selection, or else to every option value marked as default. The user's
    // choices are laid over that, and Count goes back to DefaultCount. Example in single mode:
    // default A and user-selected B end with only B selected, because the restore goes through the
    // Value setter, which clears Values first.
    ClearSelection();

    if (EmptyUserSelection)
    {
      Value = new Value(new List<OptionValue>(0));
    }
    else
    {
      var value = GetOptionValues().Where(optionValue => optionValue.IsDefault()).ToList();
      Value = new Value(value);
    }

    RestoreUserSelection();
    Count = DefaultCount;
  }

  /// <inheritdoc />
  public override void Serialize(ISerializationContext context)
  {
    base.Serialize(context);
    context.Write(_allowEmptyItem);
    context.Write(_count);
    context.Write(_defaultCount);
    context.Write(_emptyUserSelection);
    context.Write(SelectionMode);

    context.Write(UserValues.Count);
    foreach (var userValue in UserValues)
      context.WriteReference(userValue);
    
    context.Write(Values.Count);
    foreach (var value in Values)
      context.WriteReference(value);
  }

  protected IEnumerable<OptionValue> GetOptionValues()
  {
    // Only direct edge targets that are OptionValues count. The sequence is lazy, so it reflects
    // the edges present when it is enumerated.
    return GetOutgoingEdges().Select(edge => edge.Target).OfType<OptionValue>();
  }

  private void AddValue(ICollection<OptionValue> list, OptionValue value, bool setByUser)
  {
    var values = GetOptionValues();
    // A value that is not a target of this option's edges is ignored, which keeps foreign nodes
    // out of both lists.
    if (!values.Contains(value))
      return;

    // An entry already in the list is not added twice, but its selected flag is still set.
    if (!list.Contains(value))
      list.Add(value);

    if (setByUser)
      value.UserSelected = true;
    else
      value.Selected = true;
  }

  private void AddValues(ICollection<OptionValue> list, Value value, bool setByUser)
  {
    if (value is null) return;

    // if user is able to select values after he choose EmptyUserSelection
    if (setByUser)
      EmptyUserSelection = false;

    // In single mode the matching list is cleared once, before adding. A ListValue with several
    // entries therefore still adds all of them.
    if (IsSingleSelection())
    {
      if (setByUser)
        ClearUserSelection();
      else
        ClearSelection();
    }

    // A single OptionValue takes precedence, and ListValue is used only when it is null. A Value
    // with neither adds nothing, although in single mode the clear above has already happened.
    if (value.OptionValue != null)
      AddValue(list, value.OptionValue, setByUser);
    else if (null != value.ListValue)
      foreach (var optionValue in value.ListValue)
        AddValue(list, optionValue, setByUser);
  }

  private void ClearSelection()
  {
    foreach (var child in Values) child.Selected = false;
    Values.Clear();
  }

  private void ClearUserSelection()
  {
    foreach (var child in UserValues) child.UserSelected = false;
    UserValues.Clear();
  }

  private void RestoreUserSelection()
  {
    // If any edge is null the restore is skipped, leaving the current selection as it is.
    if (Edges.Any(localEdge => localEdge == null))
      return;
    var userValues = GetOptionValues().Where(optionValue => optionValue.UserSelected).ToList();

    // With no user-selected values the current selection is kept, rather than replaced by an empty
    // one.
    if (!userValues.Any()) return;

    Value = new Value(userValues);
  }
}
