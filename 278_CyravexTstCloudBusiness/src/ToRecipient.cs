using System.Runtime.Serialization;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Cyravex.TstCloud.Business
{
  /// <summary>
  /// Mail recipient tied to one support mail setting. Neither member here carries DataMember, so
  /// both are left out of data-contract output.
  /// </summary>
  [DataContract]
  public class ToRecipient : BaseMailRecipient
  {
    public virtual SupportMailSetting SupportMailSetting { get; set; }
    /// <summary>
    /// A non-nullable int, so in EF Core each recipient must belong to a setting.
    /// </summary>
    public int SupportMailSettingId { get; set; }

  }
}
