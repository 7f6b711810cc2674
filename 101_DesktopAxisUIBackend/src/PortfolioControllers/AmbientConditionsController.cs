/*
 * Keeps a snapshot of one axis's ambient conditions and turns user edits into saved portfolio
 * transforms. The conditions are installation altitude and ambient temperature for motor and
 * frequency converter, coolant temperature and explosion protection. Initialize registers for
 * change notifications on the axis and builds the first snapshot, and each later notification
 * rebuilds it from the portfolio settings and raises DataChanged. Most setters first pass the new
 * values through the update-article modal, then apply a transform to all in scope for the axis
 * with any updated articles, and save. The setters read the current snapshot, so Initialize must
 * have run before any of them is called.
 */
using Desktop.Common.UI.Backend.Controller.UpdateArticles;
using Desktop.Axis.UI.Backend.PortfolioControllers.Helpers;
using Desktop.Axis.UI.Backend.PortfolioControllers.Interfaces;
using Desktop.Axis.UI.Backend.UpdateArticle;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend;
using Desktop.Common.UI.Backend.Controller;
using Shared.Axis.DomainModel;
using Shared.Axis.DomainModel.Transformation;
using static Shared.Axis.DomainModel.Transformation.Descriptors.PortfolioTransforms;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.Infrastructure.Commons.NumericValue;
using System;
using System.Collections.Generic;

namespace Desktop.Axis.UI.Backend.PortfolioControllers;

public sealed class AmbientConditionsController : IAmbientConditionsController, IController, IChangeNotifiable
{
    private readonly IAxis _axis;
    private readonly IPortfolioSettings _portfolioSettings;
    private readonly IAxisTransformController _transformController;
    /// <summary>
    /// Notification ids this controller registers for on its axis; Notify does not check which of
    /// them arrived.
    /// </summary>
    private readonly HashSet<int> _notifications = new HashSet<int> { 20106, 20101 };
    private readonly IUpdateArticleModal _updateArticleModal;
    private readonly IChangeObserver _changeObserver;
    /// <summary>
    /// Null until HandleChangeOrCreated first runs; every setter below dereferences it without a
    /// null check.
    /// </summary>
    private Desktop.Axis.UI.Backend.PortfolioModels.AmbientConditionsInformations? _ambientConditionsInformations;

    public AmbientConditionsController(IAxis axis, IAxisTransformController transformController, IUpdateArticleModal updateArticleModal, IChangeObserver changeObserver)
    {
        _axis = axis;
        // Fetched once and reused by every later read; a null axis leaves this null, and the first
        // settings read then throws.
        _portfolioSettings = axis?.GetPortfolioSettings();
        _transformController = transformController;
        _updateArticleModal = updateArticleModal;
        _changeObserver = changeObserver;
    }

    public event EventHandler? DataChanged;

    public Desktop.Axis.UI.Backend.PortfolioModels.AmbientConditionsInformations? AmbientConditionsInformation { 
        get=>_ambientConditionsInformations;
        // Private so that only HandleChangeOrCreated replaces the snapshot; every assignment
        // raises DataChanged, even when the new snapshot equals the old one.
        private set
        {
            _ambientConditionsInformations = value;
            DataChanged?.Invoke(this, EventArgs.Empty);
        }
    }


    public bool IsUnderMultiAxis() => _axis.GetAxisKind().IsCoupledSingleOrMulti();
    public bool IsGantryAxis() => _axis.GetAxisKind().IsGantry;
    public bool IsMainSubAxis() => _axis.GetAxisKind().IsMainSub;

    public void Initialize()
    {
        // Registers for the ids in _notifications on this axis, then builds the snapshot at once,
        // so listeners have data without waiting for a first notification.
        _changeObserver.Register(this, _axis.Id, _notifications);
        HandleChangeOrCreated();
    }

    public void Deinitialize()
    {
        // Counterpart of Initialize; the last snapshot is left in place.
        _changeObserver.UnRegister(this, _axis.Id);
    }

    public void Notify(IReadOnlySet<OccurredNotifications> notifications)
    {
        // The set of occurred notifications is ignored; any of them triggers a full rebuild of the
        // snapshot.
        HandleChangeOrCreated();
    }

    /// <summary>
    /// Runs one update pass: the modal is initialized for this axis, asked to update with the given
    /// inputs, then deinitialized, so it holds no axis between calls. The result may be null, and
    /// callers then hand null updated articles on to the transform.
    /// </summary>
    private Shared.Common.ApplicationServices.General.SS_UpdateArticles.UpdateArticlesResult? UpdateArticle(IEnumerable<Shared.Common.DomainServices.Commons.UpdateArticle.IConfigInputFromController> input)
    {
        _updateArticleModal.Initialize(_axis, null, false, false);
        var sut =  _updateArticleModal.Update(input);
        _updateArticleModal.Deinitialize();
        return sut;
    }

    public void SetInstallationAltitude4Motor(int value)
    {
        var combineInstallationAltitudes = AmbientConditionsInformation.CombineInstallationAltitudes;
        // When altitudes are combined the converter follows the motor value; otherwise the
        // converter keeps its current value. Example: combined with value 1500 gives 1500 for
        // both, while uncombined with the converter at 1000 gives motor 1500 and converter 1000.
        var valueSouveredInFreqConv = (combineInstallationAltitudes) ? value : AmbientConditionsInformation.InstallationAltitudeFreqConv;
        var updatedDeviceArticles = UpdateArticle([
            new AmbientConditionsFromController(motorAltitude: value, converterAlitude: valueSouveredInFreqConv)
        ])?.UpdatedArticles;
        // The same pair of values and the combine flag go to both the article update and the
        // transform, so both see matching altitudes.
        var changeInstallationAltitude = new ChangeInstallationAltitude(combineInstallationAltitudes, value, valueSouveredInFreqConv);
        // Save is called on what the transform returns, so each setter persists its change right
        // away.
        _transformController.TransformAllInScope(_axis.Id, changeInstallationAltitude, updatedDeviceArticles).Save();
    }
    public void SetAmbientTemperature4Motor(int value)
    {
        // The coolant default is recomputed from the coolant selection in the settings. For a
        // manual selection it follows the new motor temperature (40 gives 35); otherwise it is
        // null and the transform receives a null coolant value.
        var numericValue = GetDefaultValue4CoolingTemperature(_portfolioSettings.GetCoolantTemperatureSelection(), value);
        var combineAmbientTemperatures = AmbientConditionsInformation.CombineAmbientTemperatures;
        // Same rule as for altitudes: when combined, the converter temperature follows the motor
        // value, otherwise it keeps its current value.
        var valueSouveredInFreqConv = (combineAmbientTemperatures) ? value : AmbientConditionsInformation.AmbientTemperatureFreqConv;
        var updatedDeviceArticles = UpdateArticle([
            new AmbientConditionsFromController(motorTemperature: value, converterTemperature: valueSouveredInFreqConv)
        ])?.UpdatedArticles;
        var changeAmbientTemperature = new ChangeAmbientTemperature(combineAmbientTemperatures, value, valueSouveredInFreqConv, numericValue?.DomainValue);
        _transformController.TransformAllInScope(_axis.Id, changeAmbientTemperature, updatedDeviceArticles).Save();
    }
    public void SetInstallationAltitude4FreqConv(int value)
    {
        var combineInstallationAltitudes = AmbientConditionsInformation.CombineInstallationAltitudes;
        // Mirror of the motor setter: here the motor follows the converter value when the
        // altitudes are combined.
        var valueSouveredMotor = (combineInstallationAltitudes) ? value : AmbientConditionsInformation.InstallationAltitudeMotor;
        var updatedDeviceArticles = UpdateArticle([
            new AmbientConditionsFromController(motorAltitude: valueSouveredMotor, converterAlitude: value)
        ])?.UpdatedArticles;
        var changeInstallationAltitude = new ChangeInstallationAltitude(combineInstallationAltitudes, valueSouveredMotor, value);
        _transformController.TransformAllInScope(_axis.Id, changeInstallationAltitude, updatedDeviceArticles).Save();
    }

    public void SetAmbientTemperature4FreqConv(int value)
    {
        var combineAmbientTemperatures = AmbientConditionsInformation.CombineAmbientTemperatures;
        var valueSouveredMotor = (combineAmbientTemperatures) ? value : AmbientConditionsInformation.AmbientTemperatureMotor;
        var updatedDeviceArticles = UpdateArticle([
            new AmbientConditionsFromController(motorTemperature: valueSouveredMotor, converterTemperature: value)
        ])?.UpdatedArticles;
        // Unlike the motor setter, this one does not recompute the coolant temperature; the
        // current snapshot value is passed through.
        var changeAmbientTemperature = new ChangeAmbientTemperature(combineAmbientTemperatures, valueSouveredMotor, value, AmbientConditionsInformation.CoolantTemperature?.DomainValue);
        _transformController.TransformAllInScope(_axis.Id, changeAmbientTemperature, updatedDeviceArticles).Save();
    }

    public void SetCombineInstallationAltitudes(bool value)
    {
        var combineInstallationAltitudes = value;
        // Turning combine on copies the converter altitude to the motor (converter 2000 and motor
        // 1000 give 2000 for both); turning it off keeps the motor's own value. The converter
        // value never changes here.
        var valueSouveredMotor = (value) ? AmbientConditionsInformation.InstallationAltitudeFreqConv : AmbientConditionsInformation.InstallationAltitudeMotor;
        var updatedDeviceArticles = UpdateArticle([
            new AmbientConditionsFromController(motorAltitude: valueSouveredMotor, converterAlitude: AmbientConditionsInformation.InstallationAltitudeFreqConv)
        ])?.UpdatedArticles;
        var changeInstallationAltitude =
            new ChangeInstallationAltitude(combineInstallationAltitudes, valueSouveredMotor, AmbientConditionsInformation.InstallationAltitudeFreqConv);
        _transformController.TransformAllInScope(_axis.Id, changeInstallationAltitude, updatedDeviceArticles).Save();
    }

    public void SetCombineAmbientTemperatures(bool value)
    {
        var combineAmbientTemperatures = value;
        // Same rule as for altitudes: when combining, the motor takes the converter temperature;
        // the coolant temperature is passed through unchanged.
        var valueSouveredMotor = (value) ? AmbientConditionsInformation.AmbientTemperatureFreqConv : AmbientConditionsInformation.AmbientTemperatureMotor;
        var updatedDeviceArticles = UpdateArticle([
            new AmbientConditionsFromController(motorTemperature: valueSouveredMotor, converterTemperature: AmbientConditionsInformation.AmbientTemperatureFreqConv)
        ])?.UpdatedArticles;
        var changeAmbientTemperature =
            new ChangeAmbientTemperature(combineAmbientTemperatures, valueSouveredMotor, AmbientConditionsInformation.AmbientTemperatureFreqConv, AmbientConditionsInformation.CoolantTemperature?.DomainValue);
        _transformController.TransformAllInScope(_axis.Id, changeAmbientTemperature, updatedDeviceArticles).Save();
    }

    public void SetCoolantTemperatureSelection(Shared.Common.DomainModel.Commons.Enums.CoolantTemperatureSelection coolantTemperatureSelection)
    {
        // The default coolant value is derived from the current motor ambient temperature, not the
        // converter's. No article update runs here, so the transform gets no updated articles.
        var numericValue = GetDefaultValue4CoolingTemperature(coolantTemperatureSelection, AmbientConditionsInformation.AmbientTemperatureMotor);
        var changeCoolantTemperatureSelection = new ChangeCoolantTemperatureSelection(coolantTemperatureSelection, numericValue?.DomainValue);
        _transformController.TransformAllInScope(_axis.Id, changeCoolantTemperatureSelection).Save();
    }

    public void SetCoolantTemperature(NumericInputValue coolantTemperature)
    {
        // A null input gives a null domain value in the transform.
        var changedCoolantTemperature = new ChangeCoolantTemperature(coolantTemperature?.DomainValue);
        _transformController.TransformAllInScope(_axis.Id, changedCoolantTemperature).Save();
    }

    public void SetExplosionProtectionDust(Shared.Common.DomainModel.Commons.Enums.ExplosionProtectionDustPortfolio protection)
    {
        // Only the dust protection level is handed to the article update, and the transform then
        // receives the same level.
        var updatedDeviceArticles = UpdateArticle([
            new AmbientConditionsFromController(exDust: protection)
        ])?.UpdatedArticles;
        var explosionProtection_Dust = new ChangeExplosionProtectionDust(protection);
        _transformController.TransformAllInScope(_axis.Id, explosionProtection_Dust, updatedDeviceArticles).Save();
    }

    public void SetExplosionProtectionGas(Shared.Common.DomainModel.Commons.Enums.ExplosionProtectionGasPortfolio protection)
    {
        // Same flow as for dust: only the gas protection level goes to the article update, then
        // the transform and save.
        var updatedDeviceArticles = UpdateArticle([
            new AmbientConditionsFromController(exGas: protection)
        ])?.UpdatedArticles;
        var explosionProtection_Gas = new ChangeExplosionProtectionGas(protection);
        _transformController.TransformAllInScope(_axis.Id, explosionProtection_Gas, updatedDeviceArticles).Save();
    }

    /// <summary>
    /// Rebuilds the whole snapshot from the portfolio settings; assigning the property raises
    /// DataChanged once per call.
    /// </summary>
    public void HandleChangeOrCreated()
    {
        var installationAltitudeMotor = _portfolioSettings.GetInstallationAltitude4Motor();
        var ambientTemperatureMotor = _portfolioSettings.GetAmbientTemperature4Motor();
        var installationAltitudeFreqConv = _portfolioSettings.GetInstallationAltitude4FrequencyConverter();
        var ambientTemperatureFreqConv = _portfolioSettings.GetAmbientTemperature4FrequencyConverter();
        var coolantTemperaturSelection = _portfolioSettings.GetCoolantTemperatureSelection();
        // The coolant temperature comes as a numeric input built by a factory from the settings,
        // not as a plain value read here.
        var numericInputValueCoolantTemperature = NumericInputFactory.CreateCoolantTemperatureNumericInput(_portfolioSettings);
        var explosionProtectionGas = _portfolioSettings.GetExplosionProtectionGas();
        var explosionProtectionDust = _portfolioSettings.GetExplosionProtectionDust();
        var installationAltitudeIsCombined = _portfolioSettings.GetInstallationAltitudeIsCombined();
        var ambientTemperatureIsCombined = _portfolioSettings.GetAmbientTemperatureIsCombined();
        AmbientConditionsInformation = new Desktop.Axis.UI.Backend.PortfolioModels.AmbientConditionsInformations(
            installationAltitudeMotor, 
            ambientTemperatureMotor,
            installationAltitudeFreqConv, 
            ambientTemperatureFreqConv, 
            coolantTemperaturSelection, 
            numericInputValueCoolantTemperature, 
            explosionProtectionGas, 
            explosionProtectionDust, 
            installationAltitudeIsCombined, 
            ambientTemperatureIsCombined
            );
    }

    /// <summary>
    /// Only manually entered selections get a default value; every other selection yields null, which
    /// callers pass on as a null domain value.
    /// </summary>
    private static NumericInputValue? GetDefaultValue4CoolingTemperature(Shared.Common.DomainModel.Commons.Enums.CoolantTemperatureSelection coolantTemperatureSelection, int motorAmbientTemperature)
    {
        NumericInputValue? numericValue = null;

        if(coolantTemperatureSelection == Shared.Common.DomainModel.Commons.Enums.CoolantTemperatureSelection.Manually)
        {
            // The initial value is the motor ambient temperature minus 5 degrees Celsius, so 40
            // gives 35 and 0 gives -5.
            numericValue = new NumericInputValue(
                new Siemens.Sizer.Significance.SZDouble(motorAmbientTemperature - 5), 
                Siemens.Sizer.UnitHandling.Ids.UnitId.DegreeCelsius, 
                Siemens.Sizer.UnitHandling.Ids.UnitGroupId.Temperature, 
                20, 
                motorAmbientTemperature, 
                false, 
                Shared.Common.Infrastructure.Commons.NumberType.Double);
        }
        return numericValue;    
    }
	
    /// <summary>
    /// Explicit interface member: the GetType call inside binds to object.GetType rather than to
    /// this member, so it returns the runtime type without recursing.
    /// </summary>
    Type IChangeNotifiable.GetType()
    {
        return GetType();
    }
}
