/*
 * Keeps a snapshot of the axis's ambient conditions, read from its portfolio settings, and raises
 * DataChanged each time that snapshot is replaced. Initialize registers with the change observer
 * for this axis and builds the first snapshot. Every later notification rebuilds it, and
 * Deinitialize unregisters. The two setters first pass the new motor value through the
 * update-article modal. They then build a transform descriptor, apply it with the updated articles
 * to every axis in scope, and save. Both setters read the current snapshot, so Initialize must
 * have run before either is called.
 */
using Desktop.Common.UI.Backend.Controller.UpdateArticles;
using Desktop.Axis.UI.Backend.PortfolioControllers.ExtraLowVoltage.Interfaces;
using Desktop.Axis.UI.Backend.PortfolioControllers.Helpers;
using Desktop.Axis.UI.Backend.PortfolioModels;
using Desktop.Axis.UI.Backend.UpdateArticle;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend;
using Shared.Axis.ApplicationServices.SS_GetPossibleProductSeriesAndCombinations;
using static Shared.Axis.DomainModel.Transformation.Descriptors.PortfolioTransforms;
using Shared.Axis.DomainServices;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.General.SS_UpdateArticles;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.UpdateArticle;
using Shared.Common.DomainServices.Commons.UpdateArticle;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.Infrastructure.Commons.NumericValue;
namespace Desktop.Axis.UI.Backend.PortfolioControllers.ExtraLowVoltage;

public sealed class ExtraLowVoltageAmbientConditionsController : IExtraLowVoltageAmbientConditionsController, IChangeNotifiable
{
    private IAxis _axis;
    private IAxisTransformController? _transformController;
    private IUpdateArticleModal _updateArticleModal;
    private IChangeObserver _changeObserver;

    /// <summary>
    /// Fetched once in the constructor; every HandleChange reads from this same settings object.
    /// </summary>
    private readonly IPortfolioSettings _portfolioSettings;

    private AmbientConditionsInformations? _ambientConditionsInformation;
    public event EventHandler? DataChanged;

    public ExtraLowVoltageAmbientConditionsController(IAxis axis, IAxisTransformController transformController,
        IUpdateArticleModal updateArticleModal, IChangeObserver changeObserver)
    {
        _axis = axis;
        _transformController = transformController;
        _updateArticleModal = updateArticleModal;
        _changeObserver = changeObserver;
        _portfolioSettings = _axis.GetPortfolioSettings();
        // The id set given to the observer on registration; Notify does not look at which id
        // arrived.
        _notifications =
        [
            20101,
        ];
    }

    public AmbientConditionsInformations? AmbientConditionsInformation
    {
        get => _ambientConditionsInformation;
        // Raises DataChanged on every assignment; HandleChange always assigns a new instance, so
        // each rebuild notifies listeners.
        private set
        {
            _ambientConditionsInformation = value;
            DataChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    private readonly HashSet<int> _notifications;

    #region IController

    public void Initialize()
    {
        // Registers for this axis, then builds the snapshot immediately so listeners have data
        // before any notification arrives.
        _changeObserver.Register(this, _axis.Id, _notifications);
        HandleChange();
    }

    public void Deinitialize()
    {
        _changeObserver.UnRegister(this, _axis.Id);
    }

    #endregion

    #region IChangeListener

    /// <summary>
    /// Explicit interface member that returns the controller's runtime type through object.GetType.
    /// </summary>
    Type? IChangeNotifiable.GetType()
    {
        return this.GetType();
    }

    /// <summary>
    /// The contents of the notification set are ignored; any delivery causes a full rebuild from
    /// the settings.
    /// </summary>
    public void Notify(IReadOnlySet<OccurredNotifications> notifications)
    {
        HandleChange();
    }

    #endregion

    #region UpdateArticle

    /// <summary>
    /// Binds the modal to this axis, runs the update and closes the modal again before returning. A
    /// null result makes the setters pass null updated articles on to the transform.
    /// </summary>
    private UpdateArticlesResult? UpdateArticle(IEnumerable<IConfigInputFromController> input)
    {
        _updateArticleModal.Initialize(_axis, null, false, false);

        var result = _updateArticleModal.Update(input);

        _updateArticleModal.Deinitialize();
        return result;
    }

    #endregion

    public void SetInstallationAltitude4Motor(int value)
    {
        // When the altitudes are combined, the frequency-converter altitude follows the motor
        // value. For example, combined false, current converter altitude 1000 and a new motor
        // value of 2000 give the descriptor (false, 2000, 1000). With combined true, it gets
        // (true, 2000, 2000).
        var combined = AmbientConditionsInformation.CombineInstallationAltitudes;
        var valueFreqConv = combined
            ? value
            : AmbientConditionsInformation.InstallationAltitudeFreqConv;
        var updatedArticles =
            this.UpdateArticle(new IConfigInputFromController[]
            {
                new AmbientConditionsFromController(motorAltitude: value)
            })?.UpdatedArticles;
        var transform = new ChangeInstallationAltitude(combined,
            value,
            valueFreqConv);
        // Applies the descriptor to this axis and its scope, then persists. The snapshot is not
        // changed here; it changes only through HandleChange.
        _transformController?
            .TransformAllInScope(_axis?.Id, transform, updatedArticles)
            .Save();
    }



    public void SetAmbientTemperature4Motor(int value)
    {
        // Same rule as for altitude: with combined temperatures the converter temperature takes
        // the motor value, otherwise it keeps its current one.
        var combined = AmbientConditionsInformation.CombineAmbientTemperatures;
        var valueFreqConv = combined
            ? value
            : AmbientConditionsInformation.AmbientTemperatureFreqConv;
        var updatedArticles =
            this.UpdateArticle(new IConfigInputFromController[]
            {
                new AmbientConditionsFromController(motorTemperature: value)
            })?.UpdatedArticles;
        // Extra-low-voltage axes have no coolant temperature to preset.
        var transform = new ChangeAmbientTemperature(combined,
            value,
            valueFreqConv,
            null);
        _transformController
            .TransformAllInScope(_axis?.Id, transform, updatedArticles)
            .Save();
    }

    /// <summary>
    /// The coolant temperature input is built from the same settings, and its fourth argument is
    /// the motor ambient temperature, so it is rebuilt whenever the snapshot is.
    /// </summary>
    public void HandleChange()
    {
        AmbientConditionsInformation = new AmbientConditionsInformations(_portfolioSettings.GetInstallationAltitude4Motor(),
            _portfolioSettings.GetAmbientTemperature4Motor(),
            _portfolioSettings.GetInstallationAltitude4FrequencyConverter(),
            _portfolioSettings.GetAmbientTemperature4FrequencyConverter(),
            _portfolioSettings.GetCoolantTemperatureSelection(),
            NumericInputFactory.CreateCoolantTemperatureNumericInput(_portfolioSettings),
            _portfolioSettings.GetExplosionProtectionGas(),
            _portfolioSettings.GetExplosionProtectionDust(),
            _portfolioSettings.GetInstallationAltitudeIsCombined(),
            _portfolioSettings.GetAmbientTemperatureIsCombined());
    }
}
