/*
 * Converts the XML import objects into domain objects through extension methods, working from the
 * root down. The root becomes a LoadCycleData, its load becomes a Load, and each segment and
 * significance entry is converted one by one into new lists. Each method throws
 * ArgumentNullException on a null source, so a null Load or a null list entry also throws during
 * conversion. Inertia and friction are taken out of their single-Value wrappers.
 */
using Shared.Common.DomainModel.Commons.Load;

namespace Shared.Load.DomainModel.LoadCycle.DomainObjects.LoadCycleImport;

public static class LoadCycleImportMapper
{
    public static LoadCycleData ToDomain(this LoadCycleImportData source)
    {
        ArgumentNullException.ThrowIfNull(source);
        return new LoadCycleData
        {
            Load = ToDomain(source.Load),
        };
    }

    public static Load ToDomain(this LoadCycleImportLoad source)
    {
        ArgumentNullException.ThrowIfNull(source);
        // The wrappers are dereferenced without a null check, so a null wrapper throws
        // NullReferenceException instead. ConvertAll keeps list order, and an empty import list
        // gives an empty domain list.
        return new Load
        {
            AdditionalInertiaMotorSide = source.AdditionalInertiaMotorSide.Value,
            FrictionInBreak = source.FrictionInBreak.Value,
            HasBrakeOn = source.HasBrakeOn,
            LoadName = source.LoadName,
            LoadSegments = source.LoadSegments.ConvertAll<LoadSegment>(x => ToDomain(x)),
            Significances = source.Significances.ConvertAll<Significances>(x => ToDomain(x)),
        };
    }

    public static LoadSegment ToDomain(this LoadCycleImportLoadSegment source)
    {
        ArgumentNullException.ThrowIfNull(source);
        // Copies each segment field one to one under the same property names.
        return new LoadSegment
        {
            AccelRun = source.AccelRun,
            Brake = source.Brake,
            Duration = source.Duration,
            EndAcceleration = source.EndAcceleration,
            EndEffectStatic = source.EndEffectStatic,
            EndEffect = source.EndEffect,
            EndSpeed = source.EndSpeed,
            MaxInertia = source.MaxInertia,
            PauseType = source.PauseType,
            StartAcceleration = source.StartAcceleration,
            StartEffect = source.StartEffect,
            StartEffectStatic = source.StartEffectStatic,
            StartSpeed = source.StartSpeed
        };
    }

    public static Significances ToDomain(this LoadCycleImportSignificances source)
    {
        ArgumentNullException.ThrowIfNull(source);
        return new Significances
        {
            DurationSignificance = source.DurationSignificance,
            EndAccelerationSignificance = source.EndAccelerationSignificance,
            EndSpeedSignificance = source.EndSpeedSignificance,
            EndTorqueSignificance = source.EndTorqueSignificance,
            MassInertiaSignificance = source.MassInertiaSignificance,
            StartAccelerationSignificance = source.StartAccelerationSignificance,
            StartTorqueSignificance = source.StartTorqueSignificance
        };
    }
}
