/*
 * A product-definition element with display text, sorting, a completion status and four mutually
 * exclusive role flags: ProductType, IsSubFamily, IsSubGroup and Template. Setting any of the four
 * to true clears the other three through their setters. Template also forces Active and Visible
 * on, and clearing ProductType clears IsMapping. The group holds a list of ProductTypeInformation
 * entries, stored as a count followed by each entry's Id, Count, AdditionalType and optional
 * Index; the deserializing constructor reads exactly that layout back.
 */
using System.Diagnostics;
using Cyravex.Business.ProductDefinition.Debugging.Attributes;
using Cyravex.Business.ProductDefinition.Model.BaseObjects;
using Cyravex.Runtime;
using Cyravex.Runtime.Serialization;

namespace Cyravex.Business.ProductDefinition.Model.Structure;

[DebuggerDisplay("Name={Name}")]
public class Group : ProductDefinitionElement, ISorting
{
  private bool _clearSubItemsOnChanage;
  private int _count;
  /// <summary>
  /// New groups start as complete; the deserializing constructor overwrites this from the stream.
  /// </summary>
  private CompletionState _status = CompletionState.complete;
  private bool _isAssistentType;
  private bool _isMapping;
  private bool _isSubFamily;
  private bool _isSubGroup;
  private bool _productType;
  private List<ProductTypeInformation> _productTypeInformation;
  private int _sorting;
  private bool _template;
  private string _text;

  public Group(IDeserializationContext context) : base(context)
  {
    // Fields are read in the order Serialize writes them. _productType comes after _text rather
    // than with the other flags, and both sides must keep that placement.
    _clearSubItemsOnChanage = context.ReadBool();
    _count = context.ReadInt();
    _isAssistentType = context.ReadBool();
    _isMapping = context.ReadBool();
    _isSubFamily = context.ReadBool();
    _isSubGroup = context.ReadBool();
    _sorting = context.ReadInt();
    _status = context.ReadEnum<CompletionState>();
    _template = context.ReadBool();
    _text = context.ReadString();
    
    _productType = context.ReadBool();
    var productTypeInformationCount = context.ReadInt();
    // The stored count is used as the list capacity; a negative count makes the List constructor
    // throw.
    _productTypeInformation = new List<ProductTypeInformation>(productTypeInformationCount);
    for (var i = 0; i < productTypeInformationCount; i++)
    {
      var id = context.ReadString();
      var count = context.ReadInt();
      var additionalType = context.ReadString();
      int? index = null;
      // Index is optional: a false flag means no int follows and the entry gets a null Index.
      if (context.ReadBool())
        index = context.ReadInt();
      
      _productTypeInformation.Add(new ProductTypeInformation(id, count, additionalType, index));
    }
  }

  public Group(string name) : base(name)
  {
  }

  public Group(string name, string typeName, bool initializeId) : base(name, typeName, initializeId)
  {
  }

  public Group(string name, bool active, bool visible) : base(name, active, visible)
  {
  }
  
  /// <summary>
  /// Plain auto-property without change notification, neither written by Serialize nor read by the
  /// deserializing constructor.
  /// </summary>
  [Variable(ProductLevels.Mapping, OperandRegions.ProductType)]
  public string AdditionalType { get; set; }

  #region PropertiesFromContext

  [PersistentAttribute]
  public bool ClearSubItemsOnChange
  {
    get => _clearSubItemsOnChanage;
    set => SetPropertyValue(nameof(ClearSubItemsOnChange), value, ref _clearSubItemsOnChanage);
  }

  [PersistentAttribute(false)]
  [Variable]
  public int Count
  {
    get => _count;
    set => SetPropertyValue(nameof(Count), value, ref _count);
  }

  [PersistentAttribute]
  public bool IsAssistentType
  {
    get => _isAssistentType;
    set => SetPropertyValue(nameof(IsAssistentType), value, ref _isAssistentType);
  }

  [PersistentAttribute]
  public bool IsMapping
  {
    get => _isMapping;
    set => SetPropertyValue(nameof(IsMapping), value, ref _isMapping);
  }

  [PersistentAttribute]
  public bool IsSubFamily
  {
    get => _isSubFamily;
    set
    {
      SetPropertyValue(nameof(IsSubFamily), value, ref _isSubFamily);

      // Clearing the flag leaves the others untouched. The cascading setters are called with
      // false, so they return right after storing and the chain ends. Because ProductType = false
      // runs its own setter, IsMapping is cleared as well.
      if (!value) return;

      ProductType = false;
      IsSubGroup = false;
      Template = false;
    }
  }

  [PersistentAttribute]
  public bool IsSubGroup
  {
    get => _isSubGroup;
    set
    {
      // Same cascade as IsSubFamily: setting true clears the other roles, and IsMapping too
      // through the ProductType setter.
      SetPropertyValue(nameof(IsSubGroup), value, ref _isSubGroup);

      if (!value) return;

      ProductType = false;
      Template = false;
      IsSubFamily = false;
    }
  }

  [PersistentAttribute]
  public bool ProductType
  {
    get => _productType;
    set
    {
      SetPropertyValue(nameof(ProductType), value, ref _productType);

      // For example, setting ProductType true on a Template group clears Template. Turning
      // ProductType off turns IsMapping off.
      if (value)
      {
        IsSubFamily = false;
        IsSubGroup = false;
        Template = false;
      }
      else
      {
        IsMapping = false;
      }
    }
  }

  [Variable(ProductLevels.ProductType, OperandRegions.ProductType)]
  public List<ProductTypeInformation> ProductTypeInformations {
    // Created lazily, so the getter never returns null, even for groups built by name. With no
    // setter, callers change the list in place.
    get => _productTypeInformation ??= [];
  }

  [PersistentAttribute]
  public int Sorting
  {
    get => _sorting;
    set => SetPropertyValue(nameof(Sorting), value, ref _sorting);
  }

  [PersistentAttribute(false)]
  public CompletionState Status
  {
    get => _status;
    set => SetPropertyValue(nameof(Status), value, ref _status);
  }

  /// <summary>
  ///   Describes if this group is used as template for product data sharing
  ///   Template will always be active - and visible - independent of the product data.
  /// </summary>
  [PersistentAttribute]
  public bool Template
  {
    get => _template;
    set
    {
      SetPropertyValue(nameof(Template), value, ref _template);

      if (!value) return;
      
      // Becoming a template forces Active and Visible on, as the summary requires. Clearing
      // Template does not restore their earlier values.
      Active = true;
      Visible = true;
      
      ProductType = false;
      IsSubGroup = false;
      IsSubFamily = false;
    }
  }

  [PersistentAttribute]
  public string Text
  {
    get => _text;
    set => SetPropertyValue(nameof(Text), value, ref _text);
  }

  #endregion PropertiesFromContext

  /// <inheritdoc />
  public override void Serialize(ISerializationContext context)
  {
    base.Serialize(context);
    context.Write(_clearSubItemsOnChanage);
    context.Write(_count);
    context.Write(_isAssistentType);
    context.Write(_isMapping);
    context.Write(_isSubFamily);
    context.Write(_isSubGroup);
    context.Write(_sorting);
    context.Write(_status);
    context.Write(_template);
    context.Write(_text);
    
    context.Write(_productType);
    // A null list is written as count 0, so the reader always finds a count. Each entry's Index
    // uses the same flag-then-value layout the constructor expects.
    context.Write(_productTypeInformation?.Count ?? 0);
    if (_productTypeInformation != null)
    {
      foreach (var child in _productTypeInformation)
      {
        context.Write(child.Id);
        context.Write(child.Count);
        context.Write(child.AdditionalType);
        context.Write(child.Index.HasValue);
        if (child.Index.HasValue)
          context.Write(child.Index.Value);
      }
    }
  }
}
