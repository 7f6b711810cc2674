/*
 * Supplies the 24 V DC link sidebar with terminal-adapter article information, suitability details
 * for group currents and terminal adapters, and details for a selected consumer. Initialize
 * registers for two notification ids on the DC link and then calls Notify directly with both ids,
 * so the first values are computed straight away. Notify reads the DC link's 24 V group validation
 * result, and each id drives its own update: one rebuilds the articles and raises ArticlesChanged,
 * and the other rebuilds the suitabilities and raises SuitabilityDetailsChanged.
 * GetDeviceDetailsModel works independently of these events; it collects consumer data from the DC
 * link and its control supply modules and queries the device-details service synchronously.
 * Deinitialize removes the registrations.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.UI.Backend.Interfaces;
using Desktop.DCLink.Infrastructure.Factories;
using Desktop.DCLink.UI.Backend.Models;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Common.Infrastructure.Globalization;
using Shared.Common.UI.Backend.Suitability;
using Shared.DCLink.ApplicationServices.DcLink24V.SS_GetDeviceDetails;
using Shared.DCLink.ApplicationServices.DcLink24V.VS_ValidateDcLink24VGroups;
using Shared.DCLink.DomainModel.DcLink24V;
using Shared.DCLink.DomainServices.DcLink24V;
using Shared.DCLink.Infrastructure.Adapter.Interfaces;

namespace Desktop.DCLink.UI.Backend.DcLink24V;

public sealed class SidebarController : ISidebarController, IChangeNotifiable
{
    private readonly IDCLink                                                         _dcLink;
    private readonly ISuitabilityDetailFactory                                       _detailFactory;
    private readonly IChangeObserver                                                 _changeObserver;
    private readonly ISizerGlobalization                                             _globalization;
    private readonly IServiceBase<GetDeviceDetailsInput, GetDeviceDetailsResult>     _getDeviceDetails;
    private readonly IDcLink24VConsumerGroupDataCollector                            _dcLinkConsumerGroupsCollector;
    private readonly ICsm24VConsumerGroupDataCollector                               _csmConsumerGroupCollector;
    /// <summary>
    /// Backing field for ArticlesInfo; the constructor starts it as empty information.
    /// </summary>
    private ProductArticlesInformation                                               _articles;

    /// <summary>
    /// Holds two value-less placeholder details until the first suitability update replaces them.
    /// </summary>
    public IEnumerable<SuitabilityDetail> TerminalAdapterSuitabilities { get; private set; }

    public ProductArticlesInformation ArticlesInfo
    {
        get => _articles;
        private set
        {
            _articles = value;
            ArticlesChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    public bool HasItems => _dcLink.GetAssignedAxes().Any();

    /// <summary>
    /// Unknown constructions are filtered out first; if none remain, All returns true, so an empty
    /// DC link counts as chassis.
    /// </summary>
    public bool IsChassis => _dcLink.GetAssignedAxesConstructions()
                                    .Concat(_dcLink.GetAssignedLineModuleConstructions())
                                    .Where(x => x != TypeOfConstruction.Unknown)
                                    .All(x => x.IsChassis());

    public event EventHandler? SuitabilityDetailsChanged;
    public event EventHandler? ArticlesChanged;

    /// <summary>
    /// Always replaced as a whole list rather than changed in place.
    /// </summary>
    public IList<SuitabilityDetail> GroupCurrents { get; private set; } = new List<SuitabilityDetail>();

    public IList<string> DevicesWithoutConnector { get; private set; } = new List<string>();

    public SidebarController(IDCLink dcLink,
                             ISuitabilityDetailFactory detailFactory,
                             IChangeObserver changeObserver,
                             ISizerGlobalization globalization,
                             IServiceBase<GetDeviceDetailsInput, GetDeviceDetailsResult> getDeviceDetails,
                             IDcLink24VConsumerGroupDataCollector dcLinkConsumerGroupsCollector,
                             ICsm24VConsumerGroupDataCollector csmConsumerGroupCollector)
    {
        _dcLink = dcLink;
        _detailFactory = detailFactory;
        _changeObserver = changeObserver;
        _globalization = globalization;
        _getDeviceDetails = getDeviceDetails;
        _dcLinkConsumerGroupsCollector = dcLinkConsumerGroupsCollector;
        _csmConsumerGroupCollector = csmConsumerGroupCollector;
        _articles = new ProductArticlesInformation(string.Empty, string.Empty, Array.Empty<ArticleInformation>());
        // These use the same text keys as GetTerminalAdapterSuitabilities, so the sidebar shows
        // the same two rows before and after the first validation.
        TerminalAdapterSuitabilities =
        [
            _detailFactory.CreateDetail("Sizer_ID_DcLink24VTerminalAdapters_Adapter"),
            _detailFactory.CreateDetail("Sizer_ID_DcLink_DcLink24V_TerminalAdapterCountInConsumerGroups", DetailStatus.None)
        ];
    }

    public void Initialize()
    {
        var notificationIds = new HashSet<int> { 80034, 80035 };
        _changeObserver.Register(this, _dcLink.Id, notificationIds);
        // Simulates both ids occurring at once, so the articles and suitabilities are built
        // without waiting for a real change.
        Notify(new HashSet<OccurredNotifications> { new OccurredNotifications(_dcLink.Id, notificationIds) });
    }

    public void Deinitialize()
    {
        _changeObserver.UnRegisterAll(this);
    }

    public void Notify(IReadOnlySet<OccurredNotifications> notifications)
    {
        // When there is no validation result, only GroupCurrents is cleared.
        // DevicesWithoutConnector, the articles and the terminal-adapter details keep their old
        // values, and no event is raised.
        var result = _dcLink.Validate24VGroups.GetResult();
        if (result is null)
        {
            GroupCurrents = new List<SuitabilityDetail>();
            return;
        }

        DevicesWithoutConnector = result.DevicesWithoutConnector;

        // Each occurred notification is checked for the two ids that were registered: 80035
        // rebuilds the articles, with the setter raising ArticlesChanged, and 80034 rebuilds the
        // suitability details.
        foreach (var notification in notifications)
        {
            notification.GetNotifications()
                        .InvokeWhen(80035, () => ArticlesInfo = BuildArticlesInfo(_dcLink.GetTerminalAdapterArticles()))
                        .InvokeWhen(80034, () => UpdateSuitabilities(result));
        }
    }

    /// <summary>
    /// Returns empty information for an empty article sequence without calling
    /// GetArticlesInformation. Both name strings are always empty.
    /// </summary>
    private static ProductArticlesInformation BuildArticlesInfo(IEnumerable<ArticleWithQuantity> articles)
    {
        if (!articles.Any())
        {
            return new ProductArticlesInformation(string.Empty, string.Empty, Array.Empty<ArticleInformation>());
        }

        return new ProductArticlesInformation(string.Empty, string.Empty, articles.GetArticlesInformation());
    }

    private void UpdateSuitabilities(ValidateDcLink24VGroupsResult result)
    {
        // Null entries are removed before Select, so the index counts only non-null groups; for
        // example, [null, A, B] names A as group 1 and B as group 2. Irrelevant results get a
        // name-only detail, Ok and Warning results show the current consumption against 20 with
        // the current unit key, and any other result throws InvalidOperationException.
        GroupCurrents = result.GroupCurrents
                              .Where(x => x is not null)
                              .Select((suit, index) => suit.ValidationResult switch
                              {
                                  ValidationResult.Irrelevant => _detailFactory.CreateDetail(GetGroupName(index, suit.CsmDeviceName),
                                                                                               DetailStatusConverter.ToDetailStatus(suit.ValidationResult)),
                                  ValidationResult.Ok or ValidationResult.Warning => _detailFactory.CreateDetail(GetGroupName(index, suit.CsmDeviceName),
                                                                                                                     suit.CurrentConsumption,
                                                                                                                     20,
                                                                                                                     "ID_Current_A",
                                                                                                                     DetailStatusConverter.ToDetailStatus(suit.ValidationResult)),
                                  _ => throw new InvalidOperationException()
                              })
                              .ToArray();

        // The terminal-adapter details are replaced before the single SuitabilityDetailsChanged
        // event, so listeners see both lists already updated.
        TerminalAdapterSuitabilities = GetTerminalAdapterSuitabilities(result);
        SuitabilityDetailsChanged?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// An index of -1 gives "-". Otherwise the zero-based index is shown one-based, and the
    /// supplier name fills {1} when one is given; for example, index 2 with name "X" puts "3" in
    /// {0} and "X" in {1}.
    /// </summary>
    private string GetGroupName(int index, string csmDeviceName)
    {
        if (index == -1)
        {
            return "-";
        }

        if (!string.IsNullOrEmpty(csmDeviceName))
        {
            return _globalization.GetTranslatedText("Sizer_ID_DcLink_DcLink24V_GroupName_WithSupplierName", true)
                                 .Replace("{0}", (index + 1).ToString())
                                 .Replace("{1}", csmDeviceName);
        }

        return _globalization.GetTranslatedText("Sizer_ID_DcLink_DcLink24V_GroupName", true).Replace("{0}", (index + 1).ToString());
    }

    private IEnumerable<SuitabilityDetail> GetTerminalAdapterSuitabilities(ValidateDcLink24VGroupsResult result)
    {
        // The first detail compares the current adapter count with the required minimum in pieces;
        // the second carries only the status of the count check across consumer groups.
        return
        [
            _detailFactory.CreateDetail("Sizer_ID_DcLink24VTerminalAdapters_Adapter",
                                        (double)result.TerminalAdapterSuitability.Current,
                                        result.TerminalAdapterSuitability.Minimum,
                                        "Sizer_ID_Piece",
                                        DetailStatusConverter.ToDetailStatus(result.TerminalAdapterSuitability.Result)),
            _detailFactory.CreateDetail("Sizer_ID_DcLink_DcLink24V_TerminalAdapterCountInConsumerGroups",
                                        DetailStatusConverter.ToDetailStatus(result.TerminalAdaptersCountResult))
        ];
    }

    /// <summary>
    /// A null selection returns null without collecting any data.
    /// </summary>
    public DeviceDetailsModelFor24V? GetDeviceDetailsModel(DcLink24VConsumer? selectedItem)
    {
        if (selectedItem is null)
        {
            return null;
        }

        // Collects the DC link's consumer data for the selected item's arrangement item and
        // consumer group.
        var dcLinkData = _dcLinkConsumerGroupsCollector.Create(_dcLink.Id, selectedItem.ArrangementItem, selectedItem.ConsumerGroupId);
        var csmGroup = _dcLink.GetControlSupplyModuleGroup();
        ImmutableArray<ConsumersData> csmsData = csmGroup is null
                                                     ? ImmutableArray<ConsumersData>.Empty
                                                     : csmGroup.GetControlSupplyModules().Select(x => _csmConsumerGroupCollector.Create(x.Id)).ToImmutableArray();

        // When the selected consumer's Id also appears among any control supply module's
        // consumers, it is removed from the DC link data, so it is not counted on both sides. Smes
        // and MotorData are carried over unchanged.
        if (csmsData.Any(x => x.Consumers.Any(a => a.Id == selectedItem.Id)))
        {
            dcLinkData = new ConsumersData
            {
                Smes = dcLinkData.Smes,
                MotorData = dcLinkData.MotorData,
                Consumers = [.. dcLinkData.Consumers.Where(x => x.Id != selectedItem.Id)]
            };
        }

        // Runs the device-details service synchronously, so this call blocks until the details are
        // ready.
        var detailsResult = _getDeviceDetails.RequestSync(new GetDeviceDetailsInput
        {
            SelectedItem = selectedItem.ArrangementItem,
            CsmsData = csmsData,
            DcLinkData = dcLinkData
        });

        var deviceDetails = detailsResult.DeviceDetails;
        // The service may return no details, and in that case no model is built.
        if (deviceDetails is null)
        {
            return null;
        }

        // The label joins the translated group-name caption, a colon and the group name that
        // GetGroupName builds from the returned group index and supplier name.
        string groupName = _globalization.GetTranslatedText("Sizer_ID_Group_Name", true) + ": " + GetGroupName(deviceDetails.GroupIndex, detailsResult.CsmDeviceName);
        return deviceDetails.ToDeviceDetailsModel(groupName);
    }
}
