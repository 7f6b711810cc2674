/*
 * Change-tracking listener that marks cloud infeeds with a "not supported in desktop" warning.
 * When a file opens, it reads the project's cloud marker. If the marker reads as true, it collects
 * all IEC and UL cloud infeeds, records their counts in statistics and warns on each. After a user
 * action, it warns on any cloud infeed groups that the change created. Both paths end in
 * SetStatusToCloudInfeeds, which posts one warning per infeed.
 */
using System;
using System.Linq;
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Logger;
using Siemens.Dalrilin.CPD.Product.Common;

namespace Siemens.Dalrilin.CPD.Product.Project.FromCloud;

public class CpdCloudProjectListener : IChangeTrackingListener
{
    /// <summary>
    /// Fixed status id sent with every warning, so the status service files them all under one
    /// kind.
    /// </summary>
    public static Guid NotSupportedStatusGuid { get; } = new("D4C1C88C-B9D3-4104-B64F-90BBE0ABDBB6");

    private readonly IReadOnlyGraph m_Graph;
    private readonly IStatusCalculationService m_StatusCalculationService;
    private readonly ICpdStatistics m_CpdStatistics;

    public CpdCloudProjectListener(IReadOnlyGraph graph, IStatusCalculationService statusCalculationService, ICpdStatistics cpdStatistics)
    {
        m_Graph = graph;
        m_StatusCalculationService = statusCalculationService;
        m_CpdStatistics = cpdStatistics;
    }

    public void OnChange(GraphChangeSet changes)
    {
        // Only file-open and user-action change sets are handled; any other reason leaves statuses
        // untouched.
        ArgumentValidator.AssertNotNull(changes, nameof(changes));
        
        // If the project is opened and the project was created in the cloud, handle the cloud infeeds
        if (changes.ChangeReason is GraphChangeReason.FileOpen)
        {
            HandleCloudInfeedsInOpenedProject();
        }
        else if(changes.ChangeReason is GraphChangeReason.UserAction)
        {
            // If Infeeds from cloud project are pasted into this project, they should display a warning
            HandleCloudInfeedsCreatedThroughPaste(changes);
        }
    }

    private void HandleCloudInfeedsCreatedThroughPaste(GraphChangeSet changes)
    {
        // Matches IEC and UL infeeds through their shared base type; a change set that created
        // none yields an empty array and no warnings.
        var createdCloudInfeeds = changes.CreatedGroups.OfType<IReadOnlyExtensibleGroup>()
            .Where(group => group.Type is CpdCloudGroupTypes.BaseInfeed)
            .ToArray();
        
        SetStatusToCloudInfeeds(createdCloudInfeeds);
    }

    private void HandleCloudInfeedsInOpenedProject()
    {
        string cpdIsCloudProjectMarker = m_Graph.GetProject().GetProperty(Constants.CpdIsCloudProjectMarker);
        // With no marker set, the method returns before logging anything.
        if (string.IsNullOrEmpty(cpdIsCloudProjectMarker))
        {
            return;
        }

        CPDLogger.Info($"Project has 'CPD_IsCloudProject' marker set to {cpdIsCloudProjectMarker}");

        if (!Utility.IsTrueString(cpdIsCloudProjectMarker))
        {
            // Is no cloud project
            return;
        }

        // The two types are queried separately so their counts can be logged and recorded apart.
        IReadOnlyExtensibleGroup[] iecCloudInfeeds = m_Graph.GetExtensibleGroups(CpdCloudGroupTypes.IecInfeed.Instance).ToArray();
        IReadOnlyExtensibleGroup[] ulCloudInfeeds = m_Graph.GetExtensibleGroups(CpdCloudGroupTypes.UlInfeed.Instance).ToArray();

        IReadOnlyExtensibleGroup[] cloudInfeeds = [..iecCloudInfeeds, ..ulCloudInfeeds];
        // Statistics are recorded only when at least one cloud infeed exists.
        if (cloudInfeeds.Length == 0)
        {
            return;
        }
        
        CPDLogger.Info($"{cloudInfeeds.Length} number of cloud Infeeds found in project (IEC: {iecCloudInfeeds.Length}/UL: {ulCloudInfeeds.Length}");
        m_CpdStatistics.RecordCloudProjectOpenedInDesktop(iecCloudInfeeds.Length, ulCloudInfeeds.Length);

        SetStatusToCloudInfeeds(cloudInfeeds);
    }

    private void SetStatusToCloudInfeeds(IReadOnlyExtensibleGroup[] cloudInfeeds)
    {
        foreach (var cloudInfeed in cloudInfeeds)
        {
            // Texts are resource keys. The callback captures this iteration's infeed, so
            // navigating from the warning goes to that group.
            DeviceStatusResult statusResult = new DeviceStatusResult(
                name: "Cpd_CloudInfeedNotSupportedInDesktopWarningTitle",
                message: "Cpd_CloudInfeedNotSupportedInDesktopWarningMessage",
                suggestion: "Cpd_CloudInfeedNotSupportedInDesktopWarningSuggestion",
                result: CalculationResultType.Warning)
            {
                NavigationCallback = (navigationService) => navigationService.Navigate(cloudInfeed)
            };
            // The description and suggestion both receive the cloud URL constant as their format
            // parameter.
            statusResult.SetDescriptionFormatStringParameters(Constants.TstCloudUrl);
            statusResult.SetSuggestionFormatStringParameters(Constants.TstCloudUrl);
            m_StatusCalculationService.UpdateResult(cloudInfeed, NotSupportedStatusGuid, statusResult);
        }
    }
}
