// The stored properties of one DRIVE-CLiQ additional article (written from DriveCliqAdditionalArticlesConfig and AdditionalArticleAdapter).
using Shared.Common.PlugIn.Article;
using Siemens.Sizer.Significance;

namespace Desktop.DQ.PlugIn.Types.Article;

/// <summary>
/// Creation time, custom flag, comment, length and description of an additional article, compared by value so that
/// the article config stores an article again only when one of them changed.
/// </summary>
public sealed class DriveCliqAdditionalArticlesProperties : ArticleProperties, IEquatable<DriveCliqAdditionalArticlesProperties>
{
    public DateTime CreationTime { get; set; }
    public bool IsCustom { get; set; }
    public string Comment { get; set; }
    public SZDouble Length { get; set; }
    public string Description { get; set; }

    public bool Equals(DriveCliqAdditionalArticlesProperties other) =>
        other != null && base.Equals(other) && CreationTime == other.CreationTime && IsCustom == other.IsCustom &&
        Comment == other.Comment && Siemens.Sizer.Significance.Compare.Double.IsEqual(Length, other.Length) && Description == other.Description;

    public override bool Equals(object obj) => Equals(obj as DriveCliqAdditionalArticlesProperties);

    public override int GetHashCode() => HashCode.Combine(base.GetHashCode(), CreationTime, IsCustom, Comment, Length, Description);
}
