/*
 * Keeps a product-family and article summary for one converter device and raises
 * ProductArticlesInformationChanged whenever that summary is replaced. A derived class attaches a
 * device through RegisterForDeviceEvents, which subscribes this instance under the device's id for
 * the two ids in _converterNotifications. Each Notify then rebuilds the summary from the device.
 * Until the first rebuild, the summary is a placeholder of empty strings.
 */
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.UI.Backend.Interfaces;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Converter.Infrastructure.Adapter.Interfaces.Common;
using System.Text;

namespace Desktop.Converter.UI.Backend.Common.Controllers;

public class BaseProductArticlesController : IController, IChangeNotifiable
{
    private ProductArticlesInformation _productArticlesInformation;

    /// <summary>
    /// Ids passed to Register for the attached device; Notify never checks which id arrived, so any
    /// delivered notification causes a rebuild.
    /// </summary>
    private readonly HashSet<int> _converterNotifications =
    [
        40003,
        40005
    ];

    public BaseProductArticlesController(IChangeObserver changeObserver, IReadOnlyAxis axis)
    {
        ChangeObserver = changeObserver;
        Axis = axis;
        // Placeholder so the getter has a value before any device is attached: empty family, empty
        // second string and a single article with empty texts.
        _productArticlesInformation = new ProductArticlesInformation(string.Empty, string.Empty, new[]
        {
            new ArticleInformation(string.Empty, string.Empty)
        });
    }

    public event EventHandler? ProductArticlesInformationChanged;

    protected IChangeObserver ChangeObserver { get; }

    protected IReadOnlyAxis Axis { get; }

    protected IReadOnlyBaseConverter? Device { get; set; }

    public ProductArticlesInformation ProductArticlesInformation
    {
        get => _productArticlesInformation;
        // Raises the event on every assignment, even when the new value equals the old one.
        protected set
        {
            _productArticlesInformation = value;
            ProductArticlesInformationChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Without a Device the result has an empty family and an empty article text. With a Device,
    /// the article string has leading and trailing newlines trimmed, e.g. "A\nB\n" becomes "A\nB";
    /// spaces and '\r' stay. The result is always wrapped in exactly one ArticleInformation.
    /// </summary>
    protected virtual void UpdateCompleteProductArticlesInformations()
    {
        var articlesAsString = new StringBuilder();
        var productFamily = "";

        if (Device != null)
        {
            productFamily = Device.GetSelectedBaseTypeProductFamily();
            var articles = Device.GetArticles();
            articlesAsString.Append(articles.GetArticlesAsString());
        }

        ProductArticlesInformation = new ProductArticlesInformation(productFamily, string.Empty, new[]
        {
            new ArticleInformation(string.Empty, articlesAsString.ToString().Trim('\n'))
        });
    }

    /// <summary>
    /// The notification contents are ignored; every call rebuilds the whole summary.
    /// </summary>
    public void Notify(IReadOnlySet<OccurredNotifications> notifications)
    {
        UpdateCompleteProductArticlesInformations();
    }

    #region IController

    /// <summary>
    /// Drops every subscription of this instance, but the Device reference stays set.
    /// </summary>
    public virtual void Deinitialize()
    {
        ChangeObserver.UnRegisterAll(this);
    }

    public virtual void Initialize()
    {
    }

    #endregion

    #region IChangeObservable

    Type IChangeNotifiable.GetType() => GetType();

    #endregion IChangeObservable

    #region Helpers

    /// <summary>
    /// Unsubscribing first keeps at most one device subscription. Passing null leaves Device null
    /// and nothing registered.
    /// </summary>
    protected void RegisterForDeviceEvents(IReadOnlyBaseConverter? device)
    {
        UnRegisterFromDeviceEvents();
        if (device == null)
        {
            return;
        }

        Device = device;
        ChangeObserver.Register(this, Device.Id, _converterNotifications);
    }

    protected void UnRegisterFromDeviceEvents()
    {
        if (Device == null)
        {
            return;
        }

        // Runs before Device is cleared because the unregistration needs the device's Id.
        ChangeObserver.UnRegister(this, Device.Id);
        Device = null;
    }

    #endregion Helpers
}
