using System;
using System.Collections.Generic;
using System.Linq;
 
namespace Shared.Common.Infrastructure.Globalization;
 
/// <summary>
/// Lookups from enum to text id throw for unmapped values, while reverse lookups return default(T)
/// when no text id matches.
/// </summary>
public abstract class EnumMapperBase<T>
    where T : Enum
{
    /// <summary>
    /// Holds the reference that was passed in, not a copy, so later changes to the source
    /// dictionary show up here.
    /// </summary>
    protected IReadOnlyDictionary<T, string> uiTextValues;
 
    protected EnumMapperBase(IReadOnlyDictionary<T, string> values)
    {
        uiTextValues = values;
    }
 
    /// <summary>
    /// Gets the enum value from user interface text identifier.
    /// </summary>
    /// <param name="uiTextId">The UI text id.</param>
    /// <returns>The enum value</returns>
    public virtual T GetEnumFromUITextId(string uiTextId) => uiTextValues.FirstOrDefault(d => d.Value == uiTextId).Key;
 
    /// <summary>
    /// Gets the user interface text from a specific enumeration value.
    /// </summary>
    /// <param name="inputEnum">The enumeration value.</param>
    /// <returns>The corresponding UI text for the enum value</returns>
    public virtual string GetUITextIdFromEnum(T inputEnum) => uiTextValues[inputEnum];
 
    /// <summary>
    /// Gets a list of all available UI text ids handled by this map..
    /// </summary>
    /// <returns>All user interface test ids</returns>
    public IList<string> GetAllUITextId() => uiTextValues.Values.ToList();
 
    /// <summary>
    /// Gets an enumerable of all values which are available in the C# code..
    /// </summary>
    /// <returns>All values of the enumeration</returns>
    public IEnumerable<T> GetAllEnumValues() => Enum.GetValues(typeof(T)).Cast<T>();
 
    /// <summary>
    /// Gets a dedicated list of values of this map..
    /// </summary>
    /// <returns>A read only list with all mapped value</returns>
    public IReadOnlyDictionary<T, string> GetAllValues() => this.uiTextValues;
 
    /// <summary>
    /// The base constructor never calls this, so an override runs only where a derived class calls
    /// it.
    /// </summary>
    protected virtual void CreateMap()
    {
 
    }
}
