// The stored properties of one article of a DRIVE-CLiQ connection (written from ConnectionAdapter).
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.PlugIn.Article;
using Siemens.Sizer.Significance;

namespace Desktop.DQ.PlugIn.Types.Article;

/// <summary>
/// The kind of the connection article (cable, connector, ...) and its length, compared by value.
/// </summary>
public sealed class DriveCliqConnectionArticleProperties : ArticleProperties, IEquatable<DriveCliqConnectionArticleProperties>
{
    public ArticleAtConnectionType Type { get; set; }
    public SZDouble? Length { get; set; }

    public bool Equals(DriveCliqConnectionArticleProperties other) =>
        other != null && base.Equals(other) && Type == other.Type && Siemens.Sizer.Significance.Compare.Double.IsEqual(Length, other.Length);

    public override bool Equals(object obj) => Equals(obj as DriveCliqConnectionArticleProperties);

    public override int GetHashCode() => HashCode.Combine(base.GetHashCode(), Type, Length);
}
