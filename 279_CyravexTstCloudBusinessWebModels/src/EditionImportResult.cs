/*
 * Serializable result of an edition import; the error-list constructor copies the messages into an
 * array and sets Success to true exactly when that array is empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Runtime.Serialization;

namespace Cyravex.TstCloud.Business.Web.Models
{
  [DataContract]
  public class EditionImportResult
  {
    #region Constructor

    public EditionImportResult()
    {
    }

    public EditionImportResult(IEnumerable<String> errors)
    {
      // A null errors sequence throws here.
      this.Errors = errors.ToArray();
      this.Success = !this.Errors.Any();
    }

    #endregion Constructor

    #region Properties

    [DataMember(Name = "errors")]
    public String[] Errors { get; set; }

    [DataMember(Name = "success")]
    public Boolean Success { get; set; }

    #endregion Properties
  }
}
