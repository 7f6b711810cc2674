/*
 * Builds the article texts for a motor of the alien kind on an axis. AlienOrderListHelper formats
 * a short name plus optional translated technology. ProductArticlesController keeps a
 * ProductArticlesInformation whose article string comes from the axis's alien motor. It registers
 * with a change observer for the axis and for the current motor, tracking that motor in _motor so
 * only one motor registration exists at a time. Every notification rebuilds the information, which
 * raises ProductArticlesInformationChanged.
 */
using Desktop.Motor.Infrastructure.Globalization.Properties.AlienMotor;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.UI.Backend.Interfaces;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Motor.DomainModel.Enums.AlienMotor;
using Shared.Motor.Infrastructure.Adapter.Interfaces.Alien;
using Shared.Common.Infrastructure.Globalization;
using Desktop.Motor.UI.Backend.Interfaces.Common;

namespace Desktop.Motor.UI.Backend.Helpers.Alien;

public static class AlienOrderListHelper
{
    /// <summary>
    /// Returns an empty string when the axis or its alien motor is null. Otherwise returns the
    /// short name, followed by ", " and the translated technology text only when a technology is
    /// set.
    /// </summary>
    public static string GetArticleDescription(IReadOnlyAxis readOnlyAxis, ISizerGlobalization globalization)
    {
        IReadOnlyAlienMotor? alienMotor = readOnlyAxis?.GetAlienMotor();
        if (alienMotor == null)
        {
            return string.Empty;
        }

        string info = alienMotor.GetShortName();
        Technology? technology = alienMotor.GetTechnology();
        if (technology.HasValue)
            info += ", " + globalization.GetTranslatedText(Desktop.Motor.Infrastructure.Globalization.Properties.AlienMotor.TechnologyEnumExtension.GetTextId(technology.Value), true);

        return info;
    }
}

public class ProductArticlesController : IProductArticlesController, IChangeNotifiable
{
    /// <summary>
    /// Ids registered for the current motor; any of them leads to a rebuild through Notify.
    /// </summary>
    private readonly HashSet<int> _motorNotifications = new() { 31000 };
    /// <summary>
    /// Ids registered for the axis; HandleAxisChanges checks for the same value.
    /// </summary>
    private readonly HashSet<int> _axisNotifications = new() { 20013 };
    protected readonly IReadOnlyAxis Axis;
    protected readonly IChangeObserver ChangeObserver;

    /// <summary>
    /// The motor the observer is currently registered for; null when none is registered.
    /// </summary>
    private IReadOnlyAlienMotor? _motor;
    private ProductArticlesInformation? _productArticlesInformation;
    public ProductArticlesController(IReadOnlyAxis axis, IChangeObserver changeObserver)
    {
        Axis = axis;
        ChangeObserver = changeObserver;
        // Starts with all-empty texts so the getter has a value before the first update.
        _productArticlesInformation = new ProductArticlesInformation(string.Empty, string.Empty, new ArticleInformation(string.Empty, string.Empty));
    }

    public event EventHandler? ProductArticlesInformationChanged;

    /// <summary>
    /// Every assignment raises ProductArticlesInformationChanged, even when the new value equals
    /// the old one.
    /// </summary>
    public ProductArticlesInformation ProductArticlesInformation
    {
        get { return _productArticlesInformation; }
        protected set
        {
            _productArticlesInformation = value;
            ProductArticlesInformationChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Looks up the axis entry by ObjectId; null means no axis change and leaves the motor
    /// registration as it is. The rebuild runs for every notification, motor ones included.
    /// </summary>
    public void Notify(IReadOnlySet<OccurredNotifications> notifications)
    {
        HandleAxisChanges(notifications.FirstOrDefault(notificationContainer => notificationContainer.ObjectId == Axis.Id));
        UpdateCompleteProductArticlesInformation();
    }

    protected virtual void HandleAxisChanges(OccurredNotifications? occurredNotifications)
    {
        if (occurredNotifications == null)
        {
            return;
        }

        // Moves the motor registration to whatever alien motor the axis has now, or drops it if
        // there is none.
        if (occurredNotifications.GetNotificationIds().Contains(20013))
        {
            OnMotorCreatedOrRemoved();
        }
    }

    /// <summary>
    /// Rebuilds from scratch. With no alien motor, all texts stay empty. The list holds at most one
    /// entry, added only when the motor's article is an ArticleWithQuantity.
    /// </summary>
    protected void UpdateCompleteProductArticlesInformation()
    {
        IReadOnlyAlienMotor? alienMotor = null;
        if (Axis != null)
        {
            alienMotor = Axis.GetAlienMotor();
        }

        ProductArticlesInformation productArticlesInformation = new ProductArticlesInformation(string.Empty, string.Empty, new ArticleInformation(string.Empty, string.Empty));
        if (alienMotor != null)
        {
            var articles = new List<ArticleWithQuantity>();
            if (alienMotor.GetArticle() is ArticleWithQuantity article)
            {
                articles.Add(article);
            }

            StringBuilder articlesStrBuilder = new StringBuilder();
            articlesStrBuilder.Append(articles.GetArticlesAsString());
            productArticlesInformation = new ProductArticlesInformation(string.Empty, string.Empty, new ArticleInformation(string.Empty, articlesStrBuilder.ToString()));
        }

        ProductArticlesInformation = productArticlesInformation;
    }

    /// <summary>
    /// Deinitializes the article controller's connections and resets states.
    /// </summary>
    public virtual void Deinitialize()
    {
        UnRegisterFromMotorEvents();
        if (Axis == null)
        {
            return;
        }

        ChangeObserver.UnRegister(this, Axis.Id);
    }

    /// <summary>
    /// Initializes the article controller by setting up required connections and updating the article information.
    /// </summary>
    public virtual void Initialize()
    {
        // Registers the axis, then the motor, then computes, so listeners get an initial value.
        ChangeObserver.Register(this, Axis.Id, _axisNotifications);
        RegisterForMotorEvents(Axis.GetAlienMotor());
        UpdateCompleteProductArticlesInformation();
    }

    protected void OnMotorCreatedOrRemoved()
    {
        RegisterForMotorEvents(Axis.GetAlienMotor());
    }

    /// <summary>
    /// Always unregisters the previous motor first, so replacing or removing a motor leaves no
    /// stale registration. A null motor leaves _motor null.
    /// </summary>
    protected void RegisterForMotorEvents(IReadOnlyAlienMotor? motor)
    {
        UnRegisterFromMotorEvents();
        if (motor == null)
        {
            return;
        }

        _motor = motor;
        ChangeObserver.Register(this, _motor!.Id, _motorNotifications);
    }

    /// <summary>
    /// Does nothing when no motor is registered.
    /// </summary>
    protected void UnRegisterFromMotorEvents()
    {
        if (_motor == null)
        {
            return;
        }

        ChangeObserver.UnRegister(this, _motor!.Id);
        _motor = null;
    }

    /// <summary>
    /// Explicit interface member that returns the runtime type of the instance.
    /// </summary>
    Type IChangeNotifiable.GetType()
    {
        return GetType();
    }
}
