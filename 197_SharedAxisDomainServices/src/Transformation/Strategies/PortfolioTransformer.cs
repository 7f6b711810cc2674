/*
 * Applies one portfolio change, given by the descriptor passed to the constructor, to a source
 * axis and then carries the result over to related axes. Transform stores the source axis in the
 * base-class field and dispatches on the descriptor's runtime type to one Set method. Each Set
 * method builds a new portfolio through CreatePortfolio, with a callback that writes only the
 * fields that change touches. The new portfolio is then put into a copy of the source axis, and
 * each additional axis is offered to PortfolioSynchronizer against that copy. The source result is
 * always first in the returned list, and additional axes without a synchronizer produce no entry.
 */
#nullable enable
using Shared.Axis.DomainModel.Transformation;
using Shared.Axis.DomainModel.Transformation.Descriptors;
using static Shared.Axis.DomainModel.Transformation.Descriptors.PortfolioTransforms;
using Shared.Axis.DomainServices.Interfaces;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Axis;
using Shared.Common.DomainModel.Commons.Enums;

using System;
using System.Collections.Generic;
using System.Threading;

namespace Shared.Axis.DomainServices.Transformation.Strategies;
/// <summary>
/// Per-call state lives in _sourceAxis and _transformedSourceAxis. Every Transform call overwrites
/// both, and the handler methods read them afterwards, so the handlers rely on Transform having set
/// them first.
/// </summary>
public class PortfolioTransformer: AxisTransformerStrategyBase
{
    #region Member
    /// <summary>
    /// Fixed at construction. HandleSourceAxis switches on its runtime type, so one transformer
    /// instance applies one kind of change.
    /// </summary>
    protected readonly PortfolioTransform _descriptor;
    /// <summary>
    /// Null until Transform has handled the source axis. HandleAdditionalAxis dereferences it with
    /// the null-forgiving operator, so it may only run after that point.
    /// </summary>
    private AxisTransformData? _transformedSourceAxis;
    #endregion

    public PortfolioTransformer(IPortfolioProductsProvider productsProvider, PortfolioTransform descriptor)
        :base(productsProvider)
    {
        _descriptor = descriptor;
    }

    public override IReadOnlyList<AxisTransformResult> Transform(AxisTransformData sourceAxis, IEnumerable<AxisTransformData> additionalAxes, CancellationToken cancelToken)
    {
        // Checked before any work, so a null list fails before the source axis is transformed
        // rather than partway through.
        ArgumentNullException.ThrowIfNull(additionalAxes);
        // Assigned to the base field because every Set method reads _sourceAxis instead of taking
        // the axis as a parameter.
        _sourceAxis = sourceAxis ?? throw new ArgumentNullException(nameof(sourceAxis));
        var transformed = new List<AxisTransformResult>();
        var transformedSource = HandleSourceAxis(cancelToken);
        transformed.Add(transformedSource);
        // The record with-expression builds a copy of the source axis that carries the new
        // portfolio. Synchronizers therefore compare each additional axis with the post-change
        // state rather than the original. This must happen before the loop below.
        _transformedSourceAxis = _sourceAxis with { Portfolio = transformedSource.Portfolio };

        foreach (var additional in additionalAxes)
        {
            var transformedAdditional = HandleAdditionalAxis(additional, cancelToken);
            // Null means no synchronizer applies to this pair, and such axes are left out. The
            // list can thus be shorter than one plus the number of additional axes: a source plus
            // three additional axes, one of them without a synchronizer, yields three results.
            if (transformedAdditional is not null)
            {
                transformed.Add(transformedAdditional);
            }
        }
        return transformed;
    }

    /// <summary>
    /// Virtual, so a derived transformer can handle descriptors differently. A descriptor type with
    /// no arm here ends in NotImplementedException, so each new descriptor kind needs a matching
    /// arm and Set method.
    /// </summary>
    protected virtual AxisTransformResult HandleSourceAxis(CancellationToken ct)
    {
        return _descriptor switch
        {
            ChangeAlmRegulationMode change => SetAlmRegulationMode(change, ct),
            ChangeAmbientTemperature change => SetAmbientTemperature(change, ct),
            ChangeCoolantTemperature change => SetCoolantTemperature(change, ct),
            ChangeCoolantTemperatureSelection change => SetCoolantTemperatureSelection(change, ct),
            ChangeCountryPreSelection change => SetCountryPreselection(change, ct),
            ChangeExplosionProtectionDust change => SetExplosionProtectionDust(change, ct),
            ChangeExplosionProtectionGas change => SetExplosionProtectionGas(change, ct),
            ChangeExtraLowVoltageAxisDriveType change => SetExtraLowVoltageAxisDriveType(change, ct),
            ChangeFieldBus change => SetFieldBus(change, ct),
            ChangeGearboxPortfolio change => SetGearboxPortfolio(change, ct),
            ChangeInstallationAltitude change => SetInstallationAltitude(change, ct),
            ChangeInstallationMotorGearbox change => SetInstallationMotorGearbox(change, ct),
            ChangeMotionControl change => SetMotionControl(change, ct),
            ChangeNumericalControlType change => SetNumericalControlType(change, ct),
            ChangePermanentlyDivergentSupplyVoltage change => SetPermanentlyDivergentSupplyVoltage(change, ct),
            ChangeProductCertificates change => SetProductCertificates(change, ct),
            ChangeRegenerativeBrake change => SetRegenerativeBrake(change, ct),
            ChangeSafetyFunctions change => SetSafetyFunctions(change, ct),
            ChangeShortTermFluctuationEnabled change => SetShortTermFluctuationEnabled(change, ct),
            ChangeShortTermFluctuationPercent change => SetShortTermFluctuationPercent(change, ct),
            ChangeSpeedControl change => SetSpeedControl(change, ct),
            ChangeSupplySystem change => SetSupplySystem(change, ct),
            _ => throw new NotImplementedException($"Handling of {_descriptor.GetType().Name} is not implemented")
        };
    }

    private AxisTransformResult? HandleAdditionalAxis(AxisTransformData additionalAxis, CancellationToken ct)
    {
        // The synchronizer is chosen from the transformed source together with the additional
        // axis. A null result leaves this axis unchanged and unreported.
        var synchronize = PortfolioSynchronizer.GetSynchronizerMethod(_transformedSourceAxis!, additionalAxis);
        if (synchronize != null)
        {
            var portfolio = synchronize(_transformedSourceAxis!, additionalAxis);
            // Runs after the synchronizer, so the product series is queried with the synchronized
            // portfolio rather than the axis's previous one.
            QueryAndSetProductSeries(additionalAxis, portfolio, ct);
            return new AxisTransformResult
            {
                AxisId = additionalAxis.Id,
                Portfolio = portfolio
            };
        }
        return null;
    }

    private AxisTransformResult SetAlmRegulationMode(ChangeAlmRegulationMode change, CancellationToken ct)
    {
        // Every Set method follows this pattern. CreatePortfolio receives the source axis, the
        // token and a callback that edits the new portfolio data, and the result is returned
        // tagged with the source axis id.
        var portfolio = CreatePortfolio(_sourceAxis, ct, data =>
        {
            data.AlmRegulationMode = change.RegulationMode;
        });
        return new AxisTransformResult
        {
            AxisId = _sourceAxis.Id,
            Portfolio = portfolio
        };
    }

    private AxisTransformResult SetAmbientTemperature(ChangeAmbientTemperature change, CancellationToken ct)
    {
        var portfolio = CreatePortfolio(_sourceAxis, ct, data =>
        {
            data.IsAmbientTemperatureCombined = change.IsCombined;
            data.Temperature4Motor = change.Temperature4Motor;
            data.Temperature4FrequencyConverter = change.Temperature4FrequencyConverter;
            // Coolant temperature is replaced only when the descriptor carries a default.
            // Otherwise it stays as the data handed to the callback holds it.
            if (change.DefaultCoolantTemperature.HasValue)
            {
                data.CoolantTemperature = change.DefaultCoolantTemperature;
            }
        });
        return new AxisTransformResult
        {
            AxisId = _sourceAxis.Id,
            Portfolio = portfolio
        };
    }

    private AxisTransformResult SetCoolantTemperature(ChangeCoolantTemperature change, CancellationToken ct)
    {
        var portfolio = CreatePortfolio(_sourceAxis, ct, data =>
        {
            data.CoolantTemperature = change.CoolantTemperature;
        });
        return new AxisTransformResult
        {
            AxisId = _sourceAxis.Id,
            Portfolio = portfolio
        };
    }

    private AxisTransformResult SetCoolantTemperatureSelection(ChangeCoolantTemperatureSelection change, CancellationToken ct)
    {
        var portfolio = CreatePortfolio(_sourceAxis, ct, data =>
        {
            data.CoolantTemperatureSelection = change.CoolantTemperatureSelection;
            // Unlike SetAmbientTemperature, the default is assigned without a HasValue check, so
            // changing the selection always overwrites the coolant temperature.
            data.CoolantTemperature = change.DefaultCoolantTemperature;
        });
        return new AxisTransformResult
        {
            AxisId = _sourceAxis.Id,
            Portfolio = portfolio
        };
    }

    private AxisTransformResult SetCountryPreselection(ChangeCountryPreSelection change, CancellationToken ct)
    {
        var portfolio = CreatePortfolio(_sourceAxis, ct, data =>
        {
            // A null country id is stored as an empty string rather than null. Supply voltage,
            // phases and frequency are set together with the country in one step.
            data.CountryId = change.CountryId ?? string.Empty;
            data.StandardVoltageOfSupplySystem = change.StandardVoltageOfSupplySystem;
            data.PermanentlyDivergentSupplyVoltage = change.PermanentlyDivergentSupplyVoltage;
            data.Phases = change.Phases;
            data.Frequency = change.Frequency;
        });
        return new AxisTransformResult
        {
            AxisId = _sourceAxis.Id,
            Portfolio = portfolio
        };
    }

    private AxisTransformResult SetExplosionProtectionDust(ChangeExplosionProtectionDust change, CancellationToken ct)
    {
        var portfolio = CreatePortfolio(_sourceAxis, ct, data =>
        {
            data.ExplosionProtectionDust = change.Protection;
        });
        return new AxisTransformResult
        {
            AxisId = _sourceAxis.Id,
            Portfolio = portfolio
        };
    }

    private AxisTransformResult SetExplosionProtectionGas(ChangeExplosionProtectionGas change, CancellationToken ct)
    {
        var portfolio = CreatePortfolio(_sourceAxis, ct, data =>
        {
            data.ExplosionProtectionGas = change.Protection;
        });
        return new AxisTransformResult
        {
            AxisId = _sourceAxis.Id,
            Portfolio = portfolio
        };
    }

    private AxisTransformResult SetExtraLowVoltageAxisDriveType(ChangeExtraLowVoltageAxisDriveType change, CancellationToken ct)
    {
        // Both switches map the same two extra-low-voltage drive types, and any other type throws
        // InvalidOperationException before a portfolio is created. For example,
        // ExtraLowVoltageIntegratedAxis gives DecentralDistributedSingleAxis installation and
        // MotorMountedSystem mounting, while ExtraLowVoltageExternalAxis gives
        // CentralCabinetMounted and DINrail.
        var installation = change.DriveType switch
        {
            AxisDriveType.ExtraLowVoltageExternalAxis => PortfolioInstallation.CentralCabinetMounted,
            AxisDriveType.ExtraLowVoltageIntegratedAxis => PortfolioInstallation.DecentralDistributedSingleAxis,
            _ => throw new InvalidOperationException("AxisDriveType must be ExtraLowVoltage")
        };
        var fcMounting = change.DriveType switch
        {
            AxisDriveType.ExtraLowVoltageExternalAxis => PortfolioFcMounting.DINrail,
            AxisDriveType.ExtraLowVoltageIntegratedAxis => PortfolioFcMounting.MotorMountedSystem,
            _ => throw new InvalidOperationException("AxisDriveType must be ExtraLowVoltage")
        };

        var portfolio = CreatePortfolio(_sourceAxis, ct, data =>
        {
            data.AxisDriveType = change.DriveType;
            data.Installation = installation;
            data.Mounting = fcMounting;
        });
        return new AxisTransformResult
        {
            AxisId = _sourceAxis.Id,
            Portfolio = portfolio
        };
    }

    private AxisTransformResult SetFieldBus(ChangeFieldBus change, CancellationToken ct)
    {
        var portfolio = CreatePortfolio(_sourceAxis, ct, data =>
        {
            data.FieldBus = change.TechnologyFieldBus;
        });
        return new AxisTransformResult
        {
            AxisId = _sourceAxis.Id,
            Portfolio = portfolio
        };
    }

    private AxisTransformResult SetGearboxPortfolio(ChangeGearboxPortfolio change, CancellationToken ct)
    {
        var portfolio = CreatePortfolio(_sourceAxis, ct, data =>
        {
            // Taken through CloneSafe, as in SetInstallationMotorGearbox, rather than assigned
            // straight from the descriptor.
            data.Gearbox = change.Gearbox.CloneSafe();
        });
        return new AxisTransformResult
        {
            AxisId = _sourceAxis.Id,
            Portfolio = portfolio
        };
    }

    private AxisTransformResult SetInstallationAltitude(ChangeInstallationAltitude change, CancellationToken ct)
    {
        var portfolio = CreatePortfolio(_sourceAxis, ct, data =>
        {
            data.IsInstallationAltitudeCombined = change.IsCombined;
            data.Altitude4Motor = change.Altitude4Motor;
            data.Altitude4FrequencyConverter = change.Altitude4FrequencyConverter;
        });
        return new AxisTransformResult
        {
            AxisId = _sourceAxis.Id,
            Portfolio = portfolio
        };
    }

    private AxisTransformResult SetInstallationMotorGearbox(ChangeInstallationMotorGearbox change, CancellationToken ct)
    {
        var portfolio = CreatePortfolio(_sourceAxis, ct, data =>
        {
            data.AxisDriveType = change.AxisDriveType;
            data.LineModule = change.LineModule;
            data.Installation = change.Installation;
            data.Mounting = change.Mounting;
            data.MotorSolution = change.MotorSolution;
            
            // Control mode is derived from the new motor solution. Any control mode the data held
            // before is therefore replaced on every change of this kind.
            data.ControlMode = change.MotorSolution.GetDefaultControlMode();
            data.Gearbox = change.Gearbox.CloneSafe();
        });
        return new AxisTransformResult
        {
            AxisId = _sourceAxis.Id,
            Portfolio = portfolio
        };
    }

    private AxisTransformResult SetMotionControl(ChangeMotionControl change, CancellationToken ct)
    {
        var portfolio = CreatePortfolio(_sourceAxis, ct, data =>
        {
            // When the motion control is DriveControllerEpos, the numerical control type keeps
            // whatever value the data already had.
            data.MotionControl = change.TechnologyMotionControl;
            if (data.MotionControl != TechnologyMotionControl.DriveControllerEpos)
            {
                // Just to prevent that we set invalid Open Loop NCT type and then speed control mode recovers it to NumericalControlType.Simple.
                // When speed control mode is changed, it will adjust the NCT type to the valid values anyway.
                data.NumericalControlType = TechnologyNumericalControlType.CNCSolution;
            }
        });
        return new AxisTransformResult
        {
            AxisId = _sourceAxis.Id,
            Portfolio = portfolio
        };
    }

    private AxisTransformResult SetNumericalControlType(ChangeNumericalControlType change, CancellationToken ct)
    {
        var portfolio = CreatePortfolio(_sourceAxis, ct, data =>
        {
            // Sets only this field. Unlike SetMotionControl, no other technology setting is
            // adjusted.
            data.NumericalControlType = change.TechnologyNumericalControlType;
        });
        return new AxisTransformResult
        {
            AxisId = _sourceAxis.Id,
            Portfolio = portfolio
        };
    }

    private AxisTransformResult SetPermanentlyDivergentSupplyVoltage(ChangePermanentlyDivergentSupplyVoltage change, CancellationToken ct)
    {
        var portfolio = CreatePortfolio(_sourceAxis, ct, data =>
        {
            // Changes the divergent supply voltage alone. SetSupplySystem and
            // SetCountryPreselection also write it, alongside the other supply fields.
            data.PermanentlyDivergentSupplyVoltage = change.PermanentlyDivergentSupplyVoltage;
        });
        return new AxisTransformResult
        {
            AxisId = _sourceAxis.Id,
            Portfolio = portfolio
        };
    }

    private AxisTransformResult SetProductCertificates(ChangeProductCertificates change, CancellationToken ct)
    {
        var portfolio = CreatePortfolio(_sourceAxis, ct, data =>
        {
            data.ProductCertificates = change.ProductCertificates;
        });
        return new AxisTransformResult
        {
            AxisId = _sourceAxis.Id,
            Portfolio = portfolio
        };
    }

    private AxisTransformResult SetRegenerativeBrake(ChangeRegenerativeBrake change, CancellationToken ct)
    {
        var portfolio = CreatePortfolio(_sourceAxis, ct, data =>
        {
            data.RegenerativeBrake = change.TechnologyRegenerativeBrake;
        });
        return new AxisTransformResult
        {
            AxisId = _sourceAxis.Id,
            Portfolio = portfolio
        };
    }

    private AxisTransformResult SetSafetyFunctions(ChangeSafetyFunctions change, CancellationToken ct)
    {
        var portfolio = CreatePortfolio(_sourceAxis, ct, data =>
        {
            data.SafetyFunctions = change.SafetyFunctions;
            data.SelectedSafetyActualValueSensing = change.SelectedSafetyActualValueSensing;
            // The descriptor's SafetyIntegrityLevel is stored in the data's
            // SelectedSafetyIntegrityLevel. All three safety fields are replaced together.
            data.SelectedSafetyIntegrityLevel = change.SafetyIntegrityLevel;
        });
        return new AxisTransformResult
        {
            AxisId = _sourceAxis.Id,
            Portfolio = portfolio
        };
    }

    private AxisTransformResult SetShortTermFluctuationEnabled(ChangeShortTermFluctuationEnabled change, CancellationToken ct)
    {
        var portfolio = CreatePortfolio(_sourceAxis, ct, data =>
        {
            // The enabled flag and the percentage come from separate descriptors, so each change
            // leaves the other value as it was.
            data.ShortTermFluctoationEnabled = change.IsEnabled;
        });
        return new AxisTransformResult
        {
            AxisId = _sourceAxis.Id,
            Portfolio = portfolio
        };
    }

    private AxisTransformResult SetShortTermFluctuationPercent(ChangeShortTermFluctuationPercent change, CancellationToken ct)
    {
        var portfolio = CreatePortfolio(_sourceAxis, ct, data =>
        {
            data.FluctoationPercent = change.Percent;
        });
        return new AxisTransformResult
        {
            AxisId = _sourceAxis.Id,
            Portfolio = portfolio
        };
    }

    private AxisTransformResult SetSpeedControl(ChangeSpeedControl change, CancellationToken ct)
    {
        var portfolio = CreatePortfolio(_sourceAxis, ct, data =>
        {
            // Only the speed control mode is written in this method.
            data.SpeedControlMode = change.TechnologySpeedControlMode;
        });
        return new AxisTransformResult
        {
            AxisId = _sourceAxis.Id,
            Portfolio = portfolio
        };
    }

    private AxisTransformResult SetSupplySystem(ChangeSupplySystem change, CancellationToken ct)
    {
        var portfolio = CreatePortfolio(_sourceAxis, ct, data =>
        {
            // Writes the same four supply fields as SetCountryPreselection but leaves the country
            // id unchanged.
            data.StandardVoltageOfSupplySystem = change.StandardVoltageOfSupplySystem;
            data.PermanentlyDivergentSupplyVoltage = change.PermanentlyDivergentSupplyVoltage;
            data.Frequency = change.Frequency;
            data.Phases = change.Phases;
        });
        return new AxisTransformResult
        {
            AxisId = _sourceAxis.Id,
            Portfolio = portfolio
        };
    }
    
}
