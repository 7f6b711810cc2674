/*
 * Commercial ordering data for one article number: localized and plain quantity unit, package
 * unit, price quantity and minimum proposed order quantity, each under a fixed JSON name.
 */
using System;
using System.Diagnostics;
using System.Runtime.Serialization;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.TstCloud.Business.Web.Models
{
  [DataContract]
  [DebuggerDisplay("Mlfb={Mlfb}, QuantityU.={QuantityUnit}, PriceQ.={PriceQuantity}")]
  public class WebCommercialInfo
  {
    #region Constructors

    /// <summary>
    /// Leaves Mlfb null.
    /// </summary>
    public WebCommercialInfo()
    {
    }

    /// <summary>
    /// Null and empty numbers both throw ArgumentNullException. Mlfb has a private setter, so
    /// outside this class only this constructor and deserialization set it.
    /// </summary>
    public WebCommercialInfo(String mlfb)
    {
      if (String.IsNullOrEmpty(mlfb))
      {
        throw new ArgumentNullException("mlfb");
      }

      this.Mlfb = mlfb;
    }

    #endregion Constructors

    #region Properties

    [DataMember(Name = "localizedQuantityUnit")]
    public String LocalizedQuantityUnit { get; set; }

    [DataMember(Name = "minProposedOrderQuantity")]
    public Int32 MinProposedOrderQuantity { get; set; }

    /// <summary>
    /// Gets the Mlfb number. Commercial info can be requested for mlfbs only.
    /// </summary>
    [DataMember(Name = "mlfb")]
    public String Mlfb { get; private set; }

    [DataMember(Name = "packageUnit")]
    public Int32 PackageUnit { get; set; }

    [DataMember(Name = "priceQuantity")]
    public Int32 PriceQuantity { get; set; }

    [DataMember(Name = "quantityUnit")]
    public String QuantityUnit { get; set; }

    #endregion Properties
  }
}
