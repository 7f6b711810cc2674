/*
 * Data contract holding two URL strings, ResolveDevicesUrl and WebsiteUrl, under fixed serialized
 * key names.
 */
using System.Runtime.Serialization;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.Model.SpecificationTexts
{
  [DataContract]

  public class SpecificationTextResponse
  {
    [DataMember(Name = "ResolveDevicesUrl")]
    public string ResolveDevicesUrl { get; set; }
    [DataMember(Name = "WebsiteUrl")]
    public string WebsiteUrl { get; set; }
  }
}
