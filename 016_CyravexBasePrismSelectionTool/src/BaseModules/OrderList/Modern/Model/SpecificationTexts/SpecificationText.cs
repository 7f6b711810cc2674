/*
 * Data contract pairing a set of devices with a language code; the DataMember names fix the
 * serialized keys whatever the properties are called.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ServiceLocation;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.Model.SpecificationTexts
{
  [DataContract]
  public class SpecificationText
  {
    [DataMember(Name = "Devices")]
    public IEnumerable<SpecificationTextDevice> Devices { get; set; }
    [DataMember(Name = "LanguageCode")]
    public string LanguageCode { get; set; }
  }
}
