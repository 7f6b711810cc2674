/*
 * Maps the extra properties of additional DriveCliq articles to and from article storage, for a
 * config named "DriveCliqAdditionalArticles" that starts with an empty list. Restoring and storing
 * run the base class step first and then handle creation time, custom flag, comment, length and
 * description, but only when the properties object is of the matching type.
 */
using Shared.Common.PlugIn.Article;
using Desktop.Common.PlugIn.Types;
using System.Collections.Generic;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Cyravex.Plugin;
using Siemens.Sizer.Significance;


namespace Desktop.DQ.PlugIn.Types.Article;

public class DriveCliqAdditionalArticlesConfig : Desktop.Common.PlugIn.Types.Article.ArticleConfig
{
    internal DriveCliqAdditionalArticlesConfig()
        : base("DriveCliqAdditionalArticles", new List<string>())
    {
    }

    protected override Shared.Common.PlugIn.Article.ArticleProperties CreateArticleProperties()
    {
        return new DriveCliqAdditionalArticlesProperties();
    }

    /// <summary>
    /// A missing custom flag restores as false and a missing length as 0.0, so older articles
    /// without these keys still load with set values.
    /// </summary>
    protected override void RestoreArticleProperties(IReadOnlyArticle article,
        Shared.Common.PlugIn.Article.ArticleProperties properties)
    {
        base.RestoreArticleProperties(article, properties);
        if (properties is DriveCliqAdditionalArticlesProperties props)
        {
            props.CreationTime =
                SerializationHelperCommons.RestoreDateTime(article, "CreationTime")!.Value;
            
            props.IsCustom = SerializationHelperCommons.RestoreBool(article, "DQCustom") ?? false;
            props.Comment = SerializationHelperCommons.RestoreString(article, "DQComment")!;
            props.Length = SerializationHelperCommons.RestoreSZDouble(article, "DQLength") ?? new SZDouble(0.0);
            props.Description = SerializationHelperCommons.RestoreString(article, "DQDescription")!;
        }
    }

    /// <summary>
    /// Creation time, custom flag and length are always written. An empty or null comment or
    /// description deletes its key instead of storing an empty string, so clearing the text removes
    /// it from storage.
    /// </summary>
    protected override void StoreArticleProperties(IArticle article, Shared.Common.PlugIn.Article.ArticleProperties properties)
    {
        base.StoreArticleProperties(article, properties);
        if (properties is not DriveCliqAdditionalArticlesProperties props)
            return;
        
        SerializationHelperCommons.StoreDateTime(article, "CreationTime", props.CreationTime);
        SerializationHelperCommons.StoreBool(article, "DQCustom", props.IsCustom);
        if (!string.IsNullOrEmpty(props.Comment))
        {
            SerializationHelperCommons.StoreString(article, "DQComment", props.Comment);
        }
        else
        {
            SerializationHelperCommons.DeleteString(article, "DQComment");
        }
        SerializationHelperCommons.StoreSZDouble(article, "DQLength", props.Length);
        if (!string.IsNullOrEmpty(props.Description))
        {
            SerializationHelperCommons.StoreString(article, "DQDescription", props.Description);
        }
        else
        {
            SerializationHelperCommons.DeleteString(article, "DQDescription");
        }
    }
}
