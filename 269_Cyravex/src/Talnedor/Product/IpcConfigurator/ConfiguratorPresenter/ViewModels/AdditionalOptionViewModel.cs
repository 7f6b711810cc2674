using System;
using Cyravex.Business.ProductDefinition.Model.Structure;
using Cyravex.Talnedor.Product.IpcConfigurator.ConfiguratorPresenter.ValueObjects;

namespace Cyravex.Talnedor.Product.IpcConfigurator.ConfiguratorPresenter.ViewModels;

internal class AdditionalOptionViewModel : IpcOptionViewModel
{
    int _articleCount;

    string _parentDescription;

    public AdditionalOptionViewModel(IpcConfiguratorMetaInfos ipcMetaInfos,
        OptionListValue option, OptionList parentOption) : base(ipcMetaInfos, option, parentOption)
    {
    }

    /// <summary>
    /// Gets or sets the amount of articles.
    /// </summary>
    public int ArticleCount
    {
        get
        {
            return _articleCount;
        }

        set
        {
            // Assigning the current value returns early, so listeners and the view are notified
            // only on a real change.
            if (value == _articleCount)
            {
                return;
            }

            // The field is stored before notifying, so ArticleCountChanged handlers run before the
            // view's PropertyChanged, and both read the new value.
            _articleCount = value;
            OnArticleCountChanged();
            RaisePropertyChanged(nameof(ArticleCount));
        }
    }

    /// <summary>
    /// Gets the maximum amount of articles.
    /// </summary>
    public int MaxArticleCount
    {
        get
        {
            return 10;
        }
    }

    public string ParentDescription
    {
        get
        {
            return _parentDescription;
        }

        set
        {
            // String equality compares text, so assigning equal text raises no notification.
            if (value == _parentDescription)
            {
                return;
            }

            _parentDescription = value;
            RaisePropertyChanged(nameof(ParentDescription));
        }
    }

    /// <summary>
    /// Raises the <see cref="ArticleCountChanged"/> event.
    /// </summary>
    protected virtual void OnArticleCountChanged()
    {
        // Without subscribers nothing is invoked.
        ArticleCountChanged?.Invoke(this);
    }

    /// <summary>
    /// Event which is raised when the number of <see cref="ArticleCount"/> is changed.
    /// </summary>
    public event Action<AdditionalOptionViewModel> ArticleCountChanged;
}
