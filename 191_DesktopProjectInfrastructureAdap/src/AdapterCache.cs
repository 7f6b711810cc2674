/*
 * Keeps four separate string-keyed lookups of adapter objects: axes, multi-axes, DC links and
 * control supply modules. The Add and TryGetValue overloads choose the dictionary by the
 * compile-time type of the value argument, so the same key can exist in several dictionaries at
 * once. Remove drops a key from all four, and Clear empties all four.
 */
using System.Collections.Generic;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.DCLink.Infrastructure.Adapter.Interfaces;
using Shared.Multiaxis.Adapter.Interfaces;


namespace Desktop.Project.Infrastructure.Adapter;

internal sealed class AdapterCache
{  
  private readonly Dictionary<string, IAxis> _axisDictionary;
  private readonly Dictionary<string, IDCLink> _dcLinkDictionary;
  private readonly Dictionary<string, IMultiAxis> _multiAxisDictionary;
  private readonly Dictionary<string, IControlSupplyModule> _csmDictionary;

  public AdapterCache()
  {
    _axisDictionary = new Dictionary<string, IAxis>();
    _dcLinkDictionary = new Dictionary<string, IDCLink>();
    _multiAxisDictionary = new Dictionary<string, IMultiAxis>();
    _csmDictionary = new Dictionary<string, IControlSupplyModule>();
  }

  public void Clear()
  {
    _axisDictionary.Clear();
    _dcLinkDictionary.Clear();
    _multiAxisDictionary.Clear();
    _csmDictionary.Clear();
  }

  /// <summary>
  /// Dictionary.Add throws if the key already exists in this dictionary or is null, so callers must
  /// not add an id twice without first calling Remove or Clear.
  /// </summary>
  public void Add(string key, IAxis value)
  {
    _axisDictionary.Add(key, value);
  }

  public void Add(string key, IMultiAxis value)
  {
    _multiAxisDictionary.Add(key, value);
  }

  public void Add(string key, IDCLink value)
  {
    _dcLinkDictionary.Add(key, value);
  }

  public void Add(string key, IControlSupplyModule value)
  {
    _csmDictionary.Add(key, value);
  }

  /// <summary>
  /// On a miss, value is set to null and false is returned.
  /// </summary>
  public bool TryGetValue(string key, out IAxis value)
  {
    return _axisDictionary.TryGetValue(key, out value);

  }

  public bool TryGetValue(string key, out IMultiAxis value)
  {
    return _multiAxisDictionary.TryGetValue(key, out value);
  }

  public bool TryGetValue(string key, out IDCLink value)
  {
    return _dcLinkDictionary.TryGetValue(key, out value);
  }

  public bool TryGetValue(string key, out IControlSupplyModule value)
  {
    return _csmDictionary.TryGetValue(key, out value);
  }

  /// <summary>
  /// Returns the live dictionary rather than a copy, so calling Add, Remove or Clear while
  /// enumerating it throws.
  /// </summary>
  public IEnumerable<KeyValuePair<string, IAxis>> GetAxes()
  {
    return _axisDictionary;
  }

  public IEnumerable<KeyValuePair<string, IDCLink>> GetDcLinks()
  {
    return _dcLinkDictionary;
  }

  /// <summary>
  /// A key missing from some of the dictionaries is skipped there without error.
  /// </summary>
  internal void Remove(string id)
  {
    _axisDictionary.Remove(id);
    _multiAxisDictionary.Remove(id);    
    _dcLinkDictionary.Remove(id);
    _csmDictionary.Remove(id);
  } 
}
