/*
 * Folder form of WebBusinessObject that adds an account id and a folder name. ConvertFrom copies
 * those fields plus Id and ParentId and sets Type to Folder.
 */
using System;
using Cyravex.Business.SelectionTool.Model;
using System.Runtime.Serialization;

namespace Cyravex.TstCloud.Business.Web.Models
{
  [DataContract]
  public class WebFolder : WebBusinessObject
  {
    [DataMember(Name = "accountId")]
    public Int32? AccountIdentifier { get; set; }

    [DataMember(Name = "folderName")]
    public String FolderName { get; set; }
    #region Public methods and operators

    /// <summary>
    /// Name is left null because the name goes into FolderName. Properties keeps the empty
    /// dictionary from the base constructor.
    /// </summary>
    public static WebFolder ConvertFrom(Folder folder)
    {
      return new WebFolder()
      {
        AccountIdentifier = folder.AccountIdentifier,
        FolderName = folder.FolderName,
        Id = folder.Id,
        ParentId = folder.ParentId,
        Type = "Folder"
      };
    }

    #endregion Public methods and operators
  }
}
