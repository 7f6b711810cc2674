using System;
using System.Collections.Generic;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Cyravex.Plugin;
using Shared.Base.GuidPool;
using Shared.Common.Infrastructure.Commons.ProjectNavigation;
using Shared.Common.Infrastructure.Commons.SizerVersionHelper;
using Shared.DCLink.DomainModel;
using Shared.DCLink.DomainModel.Arrangement;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Converter.DomainModel.Common.Enums;

namespace Desktop.DCLink.PlugIn.Types.DcLinkGroup;

/// <summary>
/// Factory that is able to create new instances for a dc link group.
/// </summary>
public class DcLinkGroupFactory : IDcLinkGroupFactory
{
    private readonly INameService _nameService;
    private readonly IWriteVersionInfo _versionWriter;
    private readonly IFeatureToggleState _featureToggleState;

    /// <inheritdoc />
    public DcLinkGroupFactory(INameService nameService, IWriteVersionInfo versionWriter, IFeatureToggleState featureToggleState)
    {
        _nameService = nameService;
        _versionWriter = versionWriter;
        _featureToggleState = featureToggleState;
    }

    /// <inheritdoc />
    public IExtensibleGroup? CreateGroup(IGroup group, string nameId)
    {
        if (group == null)
        {
            // Returns null instead of throwing so callers importing groups can skip a missing
            // parent.
            return null;
        }

        // When a group is created with a unique name a name service won't create a unique name.
        string? groupName = _nameService?.CreateName(group, nameId);

        // Create a group with a "pre-baked" DC link. Everything else can be done with the DC link group handler.
        // This factory is used when importing the group e.g. from the library plugins (like for the common table default groups).
        IExtensibleGroup extensibleGroup = group.CreateGroup(groupName, DcLinkGroupType.GetInstance());
        // The line module type starts as Irrelevant (unset) until a line module is chosen.
        extensibleGroup.StoreEnum("DCLinkLineModuleType", LineModule.Irrelevant);
        SetTotalPowerGroupDefaultValue(extensibleGroup);
        SetAdditionalPowersDefaultValue(extensibleGroup);
        SetShowPowerComponentsDefaultValue(extensibleGroup);
        SetMeanBrakingPowerEnabledDefaultValue(extensibleGroup);
        SetClearanceDefaults(extensibleGroup);
        SetDcLink24VDefaults(extensibleGroup);
        // Stamps the current version on the new group so later loads can tell which version
        // created it.
        _versionWriter.SetCurrentSizerVersion(new SizerGroup(extensibleGroup.Id));
        return extensibleGroup;
    }

    private void SetTotalPowerGroupDefaultValue(IPropertyContainer container)
    {
        // One default power group with index 0, default power factors and the total power rating.
        var defaultGroup = new PowerGroupInfoStorage(0, PowerFactorsStorage.DefaultFactors, PowerCalculationMethod.TotalPowerRating);
        container.StoreListJson("DcLinkPowerGroups", new List<PowerGroupInfoStorage> { defaultGroup });
    }

    private void SetAdditionalPowersDefaultValue(IPropertyContainer container)
    {
        if (container == null)
        {
            return;
        }

        const bool shouldConsiderDefaultValue = true;
        container.StoreBool("DcLinkShouldConsiderAdditionalPowers", shouldConsiderDefaultValue);
        // A single default AdditionalPower entry is stored, so the list is never empty on a fresh
        // group.
        var defaultValue = new List<AdditionalPower>
        {
            new AdditionalPower()
        };
        container.StoreList("DcLinkAdditionalPowers", defaultValue);
    }

    private void SetShowPowerComponentsDefaultValue(IPropertyContainer container)
    {
        if (container == null)
        {
            return;
        }

        const bool defaultValue = true;
        container.StoreBool("DcLinkShowPowerComponents", defaultValue);
    }

    private void SetMeanBrakingPowerEnabledDefaultValue(IPropertyContainer? container)
    {
        if (container == null)
        {
            return;
        }

        const bool meanBrakingPowerDefaultValue = false;
        container.StoreBool("MeanBrakingPowerEnabled", meanBrakingPowerDefaultValue);
    }

    private void SetClearanceDefaults(IPropertyContainer dcLink)
    {
        // Clearances and their order start as empty JSON lists, not missing properties, so readers
        // can deserialize them without a null case.
        dcLink.StoreListJson("DcLinkClearances", Array.Empty<Clearance>());
        dcLink.StoreListJson("DcLinkClearanceOrder", Array.Empty<ArrangementOrderData>());
    }

    private void SetDcLink24VDefaults(IExtensibleGroup dcLink)
    {
        // Creates the empty container that later holds orderable 24V terminal data.
        dcLink.CreateContainer("DcLink24VOrderableTerminalAdapter");
    }
}
