/*
 * Data contract for an update push that carries a license-confirmation flag and the URLs of a
 * source package, its signature and an updater package. Only members marked DataMember are
 * serialized, under the lowercase names given. PushGroup and both token properties lack that
 * attribute, so DataContractSerializer leaves them out.
 */
using System.Diagnostics;
using System.Runtime.Serialization;

namespace Cyravex.SelectionTool.Platform.CloudNotification.Models;

[DataContract]
[DebuggerDisplay("Group={PushGroup}, TST={SourcePackageUrl}, Updater={UpdaterPackageUrl}, License-Confirmation-Required={LicenseConfirmationRequired}")]
public class UpdateContentPush : Push
{
    [DataMember(Name = "licenseConfirmationRequired")]
    public bool LicenseConfirmationRequired { get; set; }

    public string PushGroup { get; set; }

    public string SourcePackageToken { get; set; }

    [DataMember(Name = "sourcePackageUrl")]
    public string SourcePackageUrl { get; set; }

    [DataMember(Name = "sourcePackageSignatureUrl")]
    public string SourcePackageSignatureUrl { get; set; }

    public string UpdaterPackageToken { get; set; }

    [DataMember(Name = "updaterPackageUrl")]
    public string UpdaterPackageUrl { get; set; }
}
