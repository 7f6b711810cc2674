/*
 * Pairs an identifier object with display text for a combo box entry. ToString returns the text,
 * and two entries are equal only when both identifier and text match by object.Equals.
 */
using System;
namespace Desktop.Common.UI.Frontend
{
  public class ComboboxValue
  {
    public object Id { get; set; }
    public string Value { get; set; }

    public ComboboxValue(object id, string value)
    {
      this.Id = id;
      this.Value = value;
    }

    public override string ToString()
    {
      return this.Value;
    }

    /// <summary>
    /// Any argument that is not a ComboboxValue becomes null here and so compares unequal.
    /// </summary>
    public override bool Equals(object obj)
    {
      return this.Equals(obj as ComboboxValue);
    }

    public override int GetHashCode()
    {
      return HashCode.Combine<object, string>(this.Id, this.Value);
    }

    public bool Equals(ComboboxValue comboboxValue)
    {
      if (comboboxValue == null)
        return false;
      return object.Equals(this.Id, comboboxValue.Id) && object.Equals((object) this.Value, (object) comboboxValue.Value);
    }
  }
}
