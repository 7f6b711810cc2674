/*
 * One row of a technical comparison. Two items are equal when their keys, header flag and
 * structure level match and both value lists hold the same entries in the same order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.TstCloud.Business.Web.Models
{
  [DataContract]
  public class WebCompareItem : IEquatable<WebCompareItem>
  {
    [DataMember(Name = "isHeader")]
    public Boolean IsHeader { get; set; }

    [DataMember(Name = "localizedPropertyKey")]
    public String LocalizedPropertyKey { get; init; }

    [DataMember(Name = "localizedPropertyValues")]
    public List<String> LocalizedPropertyValues { get; set; }

    [DataMember(Name = "propertyKey")]
    public String PropertyKey { get; init; }

    [DataMember(Name = "propertyValues")]
    public List<String> PropertyValues { get; set; }

    [DataMember(Name = "structureLevel")]
    public Int32 StructureLevel { get; set; }

    public override bool Equals(object? obj)
    {
      var other = obj as WebCompareItem;
      if (other is null) return false;

      return Equals(other);
    }

    /// <summary>
    /// Hashes only the two keys, with null counted as 0. This fits Equals, since equal items share
    /// both keys. Equal keys cancel out, for example both "Width" give 0.
    /// </summary>
    public override int GetHashCode()
    {
      var lowerHashCode = this.PropertyKey == null ? 0 : PropertyKey.GetHashCode();
      var upperHashCode = this.LocalizedPropertyKey == null ? 0 : LocalizedPropertyKey.GetHashCode();

      return lowerHashCode ^ upperHashCode;
    }

    public bool Equals(WebCompareItem other)
    {
      if (other is null) return false;

      // The scalar checks run before the list comparisons; strings compare by ordinal value with
      // ==.
      if (this.PropertyKey != other.PropertyKey) return false;
      if (this.IsHeader != other.IsHeader) return false;
      if (this.StructureLevel != other.StructureLevel) return false;
      if (this.LocalizedPropertyKey != other.LocalizedPropertyKey) return false;

      // SequenceEqual checks both count and order, and throws if either item's list is null.
      if (!this.PropertyValues.SequenceEqual(other.PropertyValues)) return false;
      if (!this.LocalizedPropertyValues.SequenceEqual(other.LocalizedPropertyValues)) return false;

      return true;
    }
  }
}
