/*
 * Serializable entry holding one device's Mlfb, name and quantity. Because the keys come from
 * nameof, renaming a property also renames its serialized key.
 */
using System.Runtime.Serialization;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.Model.SpecificationTexts
{
  [DataContract]
  public class SpecificationTextDevice
  {
    public SpecificationTextDevice(string mlfb, string name, int quantity)
    {
      Mlfb = mlfb;
      Name = name;
      Quantity = quantity;
    }

    [DataMember(Name=nameof(Mlfb))]
    public string Mlfb { get; set; }
    [DataMember(Name = nameof(Name))]
    public string Name { get; set; }
    [DataMember(Name = nameof(Quantity))]
    public int Quantity { get; set; }
  }
}
