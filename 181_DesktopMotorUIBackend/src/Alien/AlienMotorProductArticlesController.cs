/*
 * Builds and publishes a product articles summary for the alien motor attached to an axis and
 * keeps it current through the change observer. Initialize subscribes to axis notification 20001
 * and to notification 31000 of the current motor, then builds the summary. Deinitialize removes
 * both subscriptions. Each Notify call lets the axis handler re-subscribe to whichever motor the
 * axis now holds, then rebuilds the summary, which raises ProductArticlesInformationChanged
 * through the property setter.
 */
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.UI.Backend.Interfaces;
using Desktop.Motor.UI.Backend.Interfaces.Common;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Motor.Infrastructure.Adapter.Interfaces.Alien;
using System.Text;

namespace Desktop.Motor.UI.Backend.Alien;

/// <summary>
/// Provides common interfaces to get the product articles information of an alien motor.
/// </summary>
public class AlienMotorProductArticlesController : IProductArticlesController, IChangeNotifiable
{
    private readonly HashSet<int> _motorNotifications =
    [
        31000
    ];

    private readonly HashSet<int> _axisNotifications =
    [
        20001
    ];

    public AlienMotorProductArticlesController(IReadOnlyAxis axis, IChangeObserver changeObserver)
    {
        Axis = axis;
        ChangeObserver = changeObserver;

        // Seeds a placeholder with empty ids and one empty article, so the property is never null
        // before the first build.
        _productArticlesInformation = new ProductArticlesInformation(
            string.Empty,
            string.Empty,
            new[] { new ArticleInformation(string.Empty, string.Empty) });
    }

    protected readonly IReadOnlyAxis Axis;
    protected readonly IChangeObserver ChangeObserver;

    /// <summary>
    /// The motor currently subscribed to, or null when there is none; UnRegisterFromMotorEvents
    /// uses null to skip.
    /// </summary>
    private IReadOnlyAlienMotor? _motor;
    private ProductArticlesInformation _productArticlesInformation;

    /// <inheritdoc/>
    public event EventHandler? ProductArticlesInformationChanged;

    /// <inheritdoc/>
    public ProductArticlesInformation ProductArticlesInformation
    {
        get => _productArticlesInformation;
        protected set
        {
            _productArticlesInformation = value;

            // Raised on every assignment, even when the new value equals the old one.
            ProductArticlesInformationChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <inheritdoc/>
    public void Notify(IReadOnlySet<OccurredNotifications> notifications)
    {
        // Picks the container for this axis's id, or null if the batch concerns only the motor;
        // the summary is rebuilt in both cases.
        HandleAxisChanges(notifications.FirstOrDefault(notificationContainer => notificationContainer.ObjectId == Axis.Id));

        UpdateCompleteProductArticlesInformation();
    }

    /// <summary>
    /// This method must be overwritten in case the axis notifications should be handled.
    /// </summary>
    /// <param name="occurredNotifications">
    /// This parameter holds the notifications occurred for an axis entity.
    /// </param>
    protected virtual void HandleAxisChanges(OccurredNotifications? occurredNotifications)
    {
        if (occurredNotifications == null)
        {
            return;
        }

        // When the axis batch contains 20001, the motor subscription is moved to the axis's
        // current motor.
        if (occurredNotifications.GetNotificationIds().Contains(20001))
        {
            OnMotorCreatedOrRemoved();
        }
    }

    protected void UpdateCompleteProductArticlesInformation()
    {
        IReadOnlyAlienMotor? motor = null;

        if (Axis != null)
        {
            motor = Axis.GetAlienMotor();
        }

        // This placeholder is published when no axis or motor is reachable.
        ProductArticlesInformation articleInformation = new ProductArticlesInformation(
            string.Empty,
            string.Empty,
            new[] { new ArticleInformation(string.Empty, string.Empty) });

        if (motor != null)
        {
            var motherArticleCatalogId = "Sizer_ID_Portfolio_tile_motor_thirdparty";

            // Stays empty when the motor has no article, so the article text is then built from an
            // empty list.
            List<ArticleWithQuantity> articles = [];

            var motorArticle = motor.GetArticle();

            if (motorArticle != null)
            {
                articles.Add((ArticleWithQuantity)motorArticle);
            }

            StringBuilder motorArticleBuilder = new StringBuilder();
            motorArticleBuilder.Append(articles.GetArticlesAsString());

            // The result holds the catalog id and a single article whose second field is the
            // joined article text.
            articleInformation = new(
                motherArticleCatalogId,
                string.Empty,
                new ArticleInformation(
                    string.Empty,
                    motorArticleBuilder.ToString()));
        }

        ProductArticlesInformation = articleInformation;
    }

    /// <inheritdoc/>
    public virtual void Deinitialize()
    {
        // Motor first, then axis; a null Axis ends the method after the motor subscription is
        // removed.
        UnRegisterFromMotorEvents();

        if (Axis == null)
        {
            return;
        }

        ChangeObserver.UnRegister(this, Axis.Id);
    }
    
    /// <inheritdoc/>
    public virtual void Initialize()
    {
        // Order is axis, then motor, then summary, so listeners get an initial value once both
        // subscriptions exist.
        ChangeObserver.Register(this, Axis.Id, _axisNotifications);

        RegisterForMotorEvents(Axis.GetAlienMotor());

        UpdateCompleteProductArticlesInformation();
    }

    protected void OnMotorCreatedOrRemoved()
    {
        RegisterForMotorEvents(Axis.GetAlienMotor());
    }

    protected void RegisterForMotorEvents(IReadOnlyAlienMotor? motor)
    {
        // Dropping the old subscription first keeps at most one motor registered; a null motor
        // leaves none.
        UnRegisterFromMotorEvents();

        if (motor == null)
        {
            return;
        }
        _motor = motor;

        ChangeObserver.Register(this, _motor.Id, _motorNotifications);
    }

    protected void UnRegisterFromMotorEvents()
    {
        if (_motor == null)
        {
            return;
        }

        ChangeObserver.UnRegister(this, _motor.Id);
        _motor = null;
    }

    Type IChangeNotifiable.GetType()
    {
        return GetType();
    }
}
