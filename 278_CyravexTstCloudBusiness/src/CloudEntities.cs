using System;
using System.Runtime.Serialization;

namespace Cyravex.TstCloud.Business
{
  /// <summary>
  /// A stored project of an account.
  /// </summary>
  public class Project
  {
    /// <summary>Text id, as the project overview items carry it (ProjectOverviewItem.Id).</summary>
    public string Id { get; set; }

    public string ProjectName { get; set; }
  }

  /// <summary>
  /// A file uploaded by a user (see UserFileMapping).
  /// </summary>
  public class FileStorage
  {
    public int Id { get; set; }

    public byte[] Content { get; set; }
  }

  /// <summary>
  /// The support mail settings; ToRecipient rows belong to one of them.
  /// </summary>
  public class SupportMailSetting
  {
    public int Id { get; set; }
  }

  /// <summary>
  /// A mail address that support mails go to.
  /// </summary>
  [DataContract]
  public abstract class BaseMailRecipient
  {
    [DataMember(Name = "id")]
    public int Id { get; set; }

    [DataMember(Name = "address")]
    public string Address { get; set; }
  }

  /// <summary>
  /// An export of a project to the ECAD service; the list projection (SelectWithoutContent) leaves out its content.
  /// </summary>
  public class QuadatoExportTask
  {
    public Guid Id { get; set; }

    public string ProjectName { get; set; }

    public bool HasAcceptedDisclaimer { get; set; }

    public DateTime DisclaimerAcceptedDate { get; set; }

    public DateTime StartedDate { get; set; }

    public QuadatoExportState State { get; set; }

    public DateTime ExpirationDate { get; set; }

    public string WebSsoId { get; set; }

    public string SolutionId { get; set; }

    public byte[] Content { get; set; }
  }

  /// <summary>
  /// The states of an ECAD export as the desktop side (016) knows them.
  /// </summary>
  public enum QuadatoExportState
  {
    Uploading,
    Succeeded,
    Converting,
    Failed,
    Expired
  }
}

namespace Cyravex.TstCloud.Business.Editions
{
  public enum EditionStatus
  {
    Draft,
    Released
  }
}
