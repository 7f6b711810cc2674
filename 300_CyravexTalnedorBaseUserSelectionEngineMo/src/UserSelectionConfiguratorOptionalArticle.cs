namespace Cyravex.Talnedor.Base.UserSelection.Engine.Model;

/// <summary>
/// An article proposed to the user; Value tells whether the user wants it created automatically.
/// </summary>
public class UserSelectionConfiguratorOptionalArticle : UserSelectionConfiguratorOptionalValue<bool>
{
    public string Mlfb
    {
        get => this[nameof(Mlfb)] as string;
        set => this[nameof(Mlfb)] = value;
    }

    public string ArticleText
    {
        get => this[nameof(ArticleText)] as string;
        set => this[nameof(ArticleText)] = value;
    }

    public int Count
    {
        get => this[nameof(Count)] is int count ? count : 0;
        set => this[nameof(Count)] = value;
    }

    public string ImageUrl
    {
        get => this[nameof(ImageUrl)] as string;
        set => this[nameof(ImageUrl)] = value;
    }

    public string InfoText
    {
        get => this[nameof(InfoText)] as string;
        set => this[nameof(InfoText)] = value;
    }

    /// <summary>Removes the value and the proposed article with it.</summary>
    public void ClearAll()
    {
        ClearValue();
        foreach (var key in new[] { nameof(Mlfb), nameof(ArticleText), nameof(Count), nameof(ImageUrl), nameof(InfoText) })
        {
            if (ContainsKey(key))
            {
                RemoveProperty(key);
            }
        }
    }
}
