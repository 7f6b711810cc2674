// The designer's feature switches: each is a host feature (Cyravex.Shared.FeatureFlag) that is off by default and on in its enabled mode.
using System;
using Cyravex.Shared.FeatureFlag;

namespace Siemens.Dalrilin.CPD.Common.FeatureFlags;

/// <summary>Cable dimensioning of power-socket feeders. On when the host's feature service reports the enabled mode.</summary>
public sealed class EnablePowerSocketCableDimensioningFeatureFlag : ICpdFeatureFlag
{
    public bool IsEnabled(IFeatureService featureService) => featureService?.GetMode(SwitchFeature.Instance) == SwitchFeature.EnabledMode;

    private sealed class SwitchFeature : Feature
    {
        public static FeatureMode DefaultMode { get; } = Create(new Guid("5b7c0f52-93a4-4c3e-9d0e-6a2f1f0c8a12"));

        public static FeatureMode EnabledMode { get; } = Create(new Guid("5b7c0f52-93a4-4c3e-9d0e-6a2f1f0c8a13"));

        public static SwitchFeature Instance { get; } = new();

        public override Guid Id { get; } = new Guid("5b7c0f52-93a4-4c3e-9d0e-6a2f1f0c8a11");
    }
}

/// <summary>Power supply (SITOP) loads. On when the host's feature service reports the enabled mode.</summary>
public sealed class EnablePowerSupplyFeatureFlag : ICpdFeatureFlag
{
    public bool IsEnabled(IFeatureService featureService) => featureService?.GetMode(SwitchFeature.Instance) == SwitchFeature.EnabledMode;

    private sealed class SwitchFeature : Feature
    {
        public static FeatureMode DefaultMode { get; } = Create(new Guid("8e1d2a40-7c55-4b8e-a0f3-3d9b2c6e4f22"));

        public static FeatureMode EnabledMode { get; } = Create(new Guid("8e1d2a40-7c55-4b8e-a0f3-3d9b2c6e4f23"));

        public static SwitchFeature Instance { get; } = new();

        public override Guid Id { get; } = new Guid("8e1d2a40-7c55-4b8e-a0f3-3d9b2c6e4f21");
    }
}

/// <summary>Frequency converters of the drive-sizing plug-in as line-side devices. On when the host's feature service reports the enabled mode.</summary>
public sealed class EnableSizerIntegrationFeatureFlag : ICpdFeatureFlag
{
    public bool IsEnabled(IFeatureService featureService) => featureService?.GetMode(SwitchFeature.Instance) == SwitchFeature.EnabledMode;

    private sealed class SwitchFeature : Feature
    {
        public static FeatureMode DefaultMode { get; } = Create(new Guid("c3a9e6b7-1f24-4d6a-8b5e-0e7d4f9a2b32"));

        public static FeatureMode EnabledMode { get; } = Create(new Guid("c3a9e6b7-1f24-4d6a-8b5e-0e7d4f9a2b33"));

        public static SwitchFeature Instance { get; } = new();

        public override Guid Id { get; } = new Guid("c3a9e6b7-1f24-4d6a-8b5e-0e7d4f9a2b31");
    }
}

/// <summary>Power-socket loads (h089, for 089's load type options). On when the host's feature service reports the enabled mode.</summary>
public sealed class PowerSocketFeatureFlag : ICpdFeatureFlag
{
    public bool IsEnabled(IFeatureService featureService) => featureService?.GetMode(SwitchFeature.Instance) == SwitchFeature.EnabledMode;

    private sealed class SwitchFeature : Feature
    {
        public static FeatureMode DefaultMode { get; } = Create(new Guid("2c6a9e14-5f3b-4d7a-8e21-9b0d4c7f1a32"));

        public static FeatureMode EnabledMode { get; } = Create(new Guid("2c6a9e14-5f3b-4d7a-8e21-9b0d4c7f1a33"));

        public static SwitchFeature Instance { get; } = new();

        public override Guid Id { get; } = new Guid("2c6a9e14-5f3b-4d7a-8e21-9b0d4c7f1a31");
    }
}

/// <summary>Soft-started motor loads under UL (h089, for 089's load type options). On when the host's feature service reports the enabled mode.</summary>
public sealed class SoftStarterUlFeatureFlag : ICpdFeatureFlag
{
    public bool IsEnabled(IFeatureService featureService) => featureService?.GetMode(SwitchFeature.Instance) == SwitchFeature.EnabledMode;

    private sealed class SwitchFeature : Feature
    {
        public static FeatureMode DefaultMode { get; } = Create(new Guid("7d1f3b58-2a6e-4c90-b4d5-e83a1f6c2b42"));

        public static FeatureMode EnabledMode { get; } = Create(new Guid("7d1f3b58-2a6e-4c90-b4d5-e83a1f6c2b43"));

        public static SwitchFeature Instance { get; } = new();

        public override Guid Id { get; } = new Guid("7d1f3b58-2a6e-4c90-b4d5-e83a1f6c2b41");
    }
}
