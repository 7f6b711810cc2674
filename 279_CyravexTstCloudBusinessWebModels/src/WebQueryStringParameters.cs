/*
 * Holds query string parameters in a dictionary, plus constants for their key names. The default
 * dictionary ignores key case, so LANGUAGE and language reach the same entry.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Runtime.Serialization;

namespace Cyravex.TstCloud.Business.Web.Models
{
  [DataContract]
  public class WebQueryStringParameters
  {
    #region Constructor

    public WebQueryStringParameters()
    {
    }

    /// <summary>
    /// The given dictionary replaces the default and keeps its own comparer, so a case-sensitive
    /// dictionary makes lookups case-sensitive. Null is stored as is.
    /// </summary>
    public WebQueryStringParameters(Dictionary<String, String> parameters)
    {
      this.Parameters = parameters;
    }

    #endregion Constructor

    #region Const

    /// <summary>
    /// Key names differ in casing, for example LANGUAGE, Region and shareId, which matters only
    /// with a case-sensitive dictionary.
    /// </summary>
    public const String Language = "LANGUAGE";
    public const String Region = "Region";
    public const String ConfigId = "CONFIGID";
    public const String HookUrl = "HOOKURL";
    public const String HookTarget = "HOOKTARGET";
    public const String Kmat = "KMAT";
    public const String ManufacturerPid = "MANUFACTURER_PID";
    public const String InternationalPid = "INTERNATIONAL_PID";
    public const String Node = "NODE";
    public const String Mlfb = "MLFB";
    public const String ReturnUrl = "RETURNURL";
    public const String ReturnTarget = "RETURNTARGET";
   
    // tst community addons
    public const String ShareId = "shareId";
    public const String Edition = "edition";
    public const String Search = "search";
    public const String Debug = "debug";
    public const String TechnicalComparison = "TechnicalComparison";

    #endregion Const

    #region Properties

    [DataMember(Name = "mallParameters")]
    public Dictionary<String, string> Parameters { get; set; } = new Dictionary<String, String>(StringComparer.OrdinalIgnoreCase);

    #endregion Properties
  }
}
