/*
 * Builds the list of report sections that a CPD project prints. CanPrint and IsDefaultSelected
 * decide whether the provider applies, and GetPrintData runs CreateResults on a worker thread.
 * CreateResults appends results in a fixed order: a disclaimer first, then for each infeed its
 * settings section, its infeed sections, its main switch, its load feeders (with load group
 * sections placed in between) and finally its load group protectors. Every result pairs one
 * LoadFeederPropertiesObject with the same content name, one source group and a template path, and
 * the template alone selects the layout.
 */
using Cyravex.Plugin;

using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.CalculationReport;
using Siemens.Dalrilin.CPD.Product.Reporting.ObjectCreator.Interfaces;
using Siemens.Dalrilin.CPD.Product.Reporting.Objects.Devices;
using Siemens.Dalrilin.CPD.Product.Reporting.Objects.Disclaimer;
using Siemens.Dalrilin.CPD.Product.Reporting.Objects.ElectricalLoadProperties;
using Siemens.Dalrilin.CPD.Product.Reporting.Objects.FeederProperties;
using Siemens.Dalrilin.CPD.Product.Reporting.Objects.Infeed;
using Siemens.Dalrilin.CPD.Product.Reporting.Objects.Infobox;
using Siemens.Dalrilin.CPD.Product.Reporting.Objects.LoadFeederProperties;
using Siemens.Dalrilin.CPD.Product.Reporting.Objects.LoadgroupProtector;
using Siemens.Dalrilin.CPD.Product.Reporting.Objects.MainSwitch;

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Siemens.Dalrilin.CPD.Product.Reporting
{
    internal class CpdReportProvider : ReportProvider
    {
        #region Constants

        /// <summary>
        /// Every result uses this one content name, including disclaimer, infeed, main switch and
        /// protector sections; the kind of section is told apart only by the template path passed
        /// alongside it.
        /// </summary>
        private const string m_ContentNameLoadFeeder = "LoadFeederProperties";
        /// <summary>
        /// CreateResultReportObjects picks between this template and the soft starter variant
        /// below, depending on reportObject.IsSoftStarter.
        /// </summary>
        private const string m_TemplatePathLoad = @"Reporting\Templates\CPDReportTemplate_LoadSettings.dll";
        private const string m_TemplatePathLoad_SoftStarter = @"Reporting\Templates\CPDReportTemplate_LoadSettings_SoftStarter.dll";
        private const string m_TemplatePathFeeder = @"Reporting\Templates\CPDReportTemplate_FeederSettings.dll";
        /// <summary>
        /// Used only for a user-defined load whose feeder properties are hidden (see
        /// AddLoadFeederSettings); such a load gets this single section instead of the load,
        /// feeder, SLD and infobox set.
        /// </summary>
        private const string m_TemplatePathLoadFeederUserDefinedLoad = @"Reporting\Templates\CPDReportTemplate_UDL.dll";
        private const string m_TemplatePathDisclaimer = @"Reporting\Templates\CPDReportTemplate_Disclaimer.dll";
        private const string m_TemplatePathInfobox = @"Reporting\Templates\CPDReportTemplate_Infobox.dll";
        private const string m_TemplatePathSLD = @"Reporting\Templates\CPDReportTemplate_SLD.dll";
        private const string m_TemplatePathInfeed = @"Reporting\Templates\CPDReportTemplate_Infeed.dll";
        private const string m_TemplatePathInfeedSettings = @"Reporting\Templates\CPDReportTemplate_InfeedSettings.dll";
        private const string m_TemplatePathMainSwitch = @"Reporting\Templates\CPDReportTemplate_MainSwitch.dll";
        private const string m_TemplatePathLoadgroupProtector = @"Reporting\Templates\CPDReportTemplate_LoadgroupProtector.dll";

        #endregion

        #region Properties

        /// <summary>
        /// Taken from the report object creator in the constructor rather than passed in
        /// separately, so the creator's Service must already be set when this provider is built.
        /// </summary>
        private readonly ICpdServiceContainer m_Service;
        private readonly IReportObjectCreator m_ReportObjectCreator;
        private readonly ICpdStatistics m_Statistics;
        private readonly IDisclaimerService m_DisclaimerService;
        private readonly ITextProvider m_TextProvider;

        #endregion

        #region Constructors
        /// <summary>
        /// The creator, its Service and that service's Backend must all be non-null here, because
        /// the next lines dereference them immediately.
        /// </summary>
        public CpdReportProvider(IReportObjectCreator creator, ICpdStatistics statistics, IDisclaimerService disclaimerService)
        {
            m_ReportObjectCreator = creator;
            m_Service = m_ReportObjectCreator.Service;
            // Shared text provider for headlines and names; the disclaimer and load objects build
            // their own separate TextProvider for LegalCalculationIecReport.
            m_TextProvider = new TextProvider(m_Service.Backend.CultureProvider, m_Service.Backend.TranslatorFactory);
            m_Statistics = statistics;
            m_DisclaimerService = disclaimerService;
        }
        #endregion

        #region OverridedProperties
        public override string TextId
        {
            get
            {
                return "CpdReportProviderName";
            }
        }
        public override int Sorting { get; } = 1;
        #endregion

        #region ReportProvider
        /// <summary>
        /// Null or empty sources return false without calling the helper; otherwise the helper
        /// alone decides. The sequence may be enumerated twice, once by Any and once by the helper.
        /// </summary>
        public override bool CanPrint(IEnumerable<IReadOnlyAccessor> sources)
        {
            if (sources == null)
            {
                return false;
            }
            if (!sources.Any())
            {
                return false;
            }
            return CpdReportProviderHelper.DoObjectsForReportingExistsInProject(sources);
        }

        /// <summary>
        /// The token can stop the work only before Task.Run starts the delegate, because
        /// CreateResults never checks it. ConfigureAwait(false) lets the continuation resume
        /// without the captured context.
        /// </summary>
        public override async Task<IEnumerable<IReportResult>> GetPrintData(IEnumerable<IReadOnlyAccessor> sources, CultureInfo culture, CancellationToken token)
        {
            return await Task.Run(() => CreateResults(sources, culture), token).ConfigureAwait(false);
        }

        /// <summary>
        /// A report that can be printed is always preselected; the two answers never differ.
        /// </summary>
        public override bool IsDefaultSelected(IEnumerable<IReadOnlyAccessor> sources)
        {
            return CanPrint(sources);
        }

        #endregion

        #region Internal Methods

        /// <summary>
        /// Null sources yield an empty list and record no statistic. Any non-null sources, even
        /// when no result is produced, still count as one created report.
        /// </summary>
        internal IEnumerable<IReportResult> CreateResults(IEnumerable<IReadOnlyAccessor> sources, CultureInfo culture)
        {
            List<IReportResult> results = new();

            if (sources != null)
            {
                // Results are appended in call order, so the disclaimer entry precedes every
                // infeed entry in the returned list.
                CreateResult_Disclaimer(sources, culture, results);
                CreateResult_Infeeds(sources, culture, results);
                m_Statistics.RecordCreatedCpdReport();
            }
            return results;
        }

        /// <summary>
        /// A disclaimer is added only when the sources contain at least one IReadOnlyGroup. The
        /// first such group becomes its source so the result has a group to attach to; otherwise
        /// nothing is added.
        /// </summary>
        private void CreateResult_Disclaimer(IEnumerable<IReadOnlyAccessor> sources, CultureInfo culture, ICollection<IReportResult> results)
        {
            IEnumerable<IReadOnlyGroup> groups = sources?.OfType<IReadOnlyGroup>();
            IReadOnlyGroup group = null;
            if (groups != null && groups.Any())
            {
                group = groups.First();//use any group to pass formatting etc.
            }
            if (group != null)
            {
                // The object's Name and Bookmark both become the translated "Disclaimer_Headline"
                // text.
                LoadFeederPropertiesObject infeedSettingsReportObject = CreateDeviceReportingObjectDisclaimer(culture);
                infeedSettingsReportObject.Bookmark = m_TextProvider.GetText("Disclaimer_Headline");
                infeedSettingsReportObject.Name = infeedSettingsReportObject.Bookmark;
                results.Add(new CpdReportResult(infeedSettingsReportObject, m_ContentNameLoadFeeder, [group], m_TemplatePathDisclaimer));
            }
        }

        /// <summary>
        /// Each infeed contributes five kinds of sections in this fixed order, and all sections of
        /// one infeed come before any section of the next.
        /// </summary>
        private void CreateResult_Infeeds(IEnumerable<IReadOnlyAccessor> sources, CultureInfo culture, ICollection<IReportResult> results)
        {
            IEnumerable<IReadOnlyExtensibleGroup> infeeds = CpdReportProviderHelper.GetInfeeds(sources);
            foreach (IReadOnlyExtensibleGroup infeedGroup in infeeds)
            {
                AddInfeedSettings(infeedGroup, culture, results);
                AddInfeed(infeedGroup, culture, results);
                AddMainSwitch(infeedGroup, culture, results);
                AddLoadFeedersSettings(infeedGroup, culture, results);
                AddLoadgroupProtectors(infeedGroup, culture, results);

            }
        }

        /// <summary>
        /// Builds the same infeed objects as AddInfeed, in a separate call that renders every
        /// control again, but keeps only the first one, labels it with its
        /// InfeedSettingsSectionName and prints it with the settings template. For example, three
        /// controls from the creator give one settings result here and three infeed results in
        /// AddInfeed.
        /// </summary>
        private void AddInfeedSettings(IReadOnlyExtensibleGroup infeed, CultureInfo culture, ICollection<IReportResult> results)
        {
            IEnumerable<LoadFeederPropertiesObject> loadInfeedSettingsReportObjects = CreateInfeedReportingObject(infeed, culture);
            if (loadInfeedSettingsReportObjects != null && !loadInfeedSettingsReportObjects.IsEmpty())
            {
                // The Bookmark set through First() persists because CreateReportingObject returns
                // a materialized list, so every First() call returns the same instance.
                loadInfeedSettingsReportObjects.First().Bookmark = loadInfeedSettingsReportObjects.First().Infeed.InfeedSettingsSectionName;
                loadInfeedSettingsReportObjects.First().Name = loadInfeedSettingsReportObjects.First().Bookmark;
                results.Add(new CpdReportResult(loadInfeedSettingsReportObjects.First(), m_ContentNameLoadFeeder, [infeed], m_TemplatePathInfeedSettings));
            }
        }

        /// <summary>
        /// Adds one result per rendered infeed control, all sourced from the infeed group, each
        /// bookmarked with its own InfeedSectionName.
        /// </summary>
        private void AddInfeed(IReadOnlyExtensibleGroup infeed, CultureInfo culture, ICollection<IReportResult> results)
        {
            IEnumerable<LoadFeederPropertiesObject> loadInfeedReportObjects = CreateInfeedReportingObject(infeed, culture);
            if (loadInfeedReportObjects != null && !loadInfeedReportObjects.IsEmpty())
            {
                foreach (LoadFeederPropertiesObject infeedReportObject in loadInfeedReportObjects)
                {
                    infeedReportObject.Bookmark = infeedReportObject.Infeed.InfeedSectionName;
                    infeedReportObject.Name = infeedReportObject.Bookmark;
                    results.Add(new CpdReportResult(infeedReportObject, m_ContentNameLoadFeeder, [infeed], m_TemplatePathInfeed));
                }
            }
        }

        /// <summary>
        /// Reuses the infeed template for the load group sections, but the source is the load group
        /// itself, the section name passed down is the load group's name, and every resulting
        /// object gets the same fixed headline as its bookmark.
        /// </summary>
        private void AddLoadGroups(IReadOnlyExtensibleGroup infeed, CultureInfo culture, ICollection<IReportResult> results, IReadOnlyGroup loadGroup)
        {
            IEnumerable<LoadFeederPropertiesObject> loadGroupsReportObjects = CreateLoadGroupReportingObjects(infeed, loadGroup, culture);
            if (loadGroupsReportObjects != null && !loadGroupsReportObjects.IsEmpty())
            {
                foreach (LoadFeederPropertiesObject loadGroupsReportObject in loadGroupsReportObjects)
                {
                    loadGroupsReportObject.Bookmark = m_TextProvider.GetText("Report_Section_Headline_LoadGroupSimplifiedView");
                    loadGroupsReportObject.Name = loadGroupsReportObject.Bookmark;
                    results.Add(new CpdReportResult(loadGroupsReportObject, m_ContentNameLoadFeeder, [loadGroup], m_TemplatePathInfeed));
                }
            }
        }

        /// <summary>
        /// CreateMainSwitchReportingObject always returns an object, so each infeed always gets one
        /// main switch result. Its source is the group exposed by the MainSwitch object, not the
        /// infeed argument.
        /// </summary>
        private void AddMainSwitch(IReadOnlyExtensibleGroup infeed, CultureInfo culture, ICollection<IReportResult> results)
        {
            LoadFeederPropertiesObject infeedBoardReportObject = CreateMainSwitchReportingObject(infeed, culture);
            if (infeedBoardReportObject != null)
            {
                infeedBoardReportObject.Bookmark = infeedBoardReportObject.MainSwitch.MainSwitchSectionName;
                infeedBoardReportObject.Name = infeedBoardReportObject.Bookmark;
                results.Add(new CpdReportResult(infeedBoardReportObject, m_ContentNameLoadFeeder, [infeedBoardReportObject.MainSwitch.Group], m_TemplatePathMainSwitch));
            }
        }
        
        /// <summary>
        /// Walks only the infeed's direct child groups. A load feeder group yields its first
        /// electrical load device. An extensible load group first gets its own load group sections,
        /// then each nested load feeder in turn. For example, children F1 and G(F2, F3) produce the
        /// F1 sections, then the G sections, then F2 and F3. A group without a load device gives
        /// null, which AddLoadFeederSettings ignores.
        /// </summary>
        private void AddLoadFeedersSettings(IReadOnlyExtensibleGroup infeedGroup, CultureInfo culture, ICollection<IReportResult> results)
        {
            AllStandards allStandadards = new();
            foreach (IReadOnlyGroup group in infeedGroup.GetGroups())
            {
                if (allStandadards.IsLoadFeederGroup(group))
                {
                    IReadOnlyDevice load = group.GetDevices().FirstOrDefault(allStandadards.IsElectricalLoadDevice);
                    AddLoadFeederSettings(infeedGroup, culture, results, load);
                }
                else if (allStandadards.IsLoadGroupGroup(group) && group is IReadOnlyExtensibleGroup ext)
                {
                    // The query is lazy, so the nested groups are read only when the foreach below
                    // runs, which is after AddLoadGroups has added its results.
                    IEnumerable<IReadOnlyGroup> loadgroups = ext.GetGroups().Where(allStandadards.IsLoadFeederGroup);
                    AddLoadGroups(infeedGroup, culture, results, ext);

                    foreach (IReadOnlyGroup loadGroup in loadgroups)
                    {
                        IReadOnlyDevice load = loadGroup.GetDevices().FirstOrDefault(allStandadards.IsElectricalLoadDevice);
                        AddLoadFeederSettings(infeedGroup, culture, results, load);
                    }
                }
            }
        }

        /// <summary>
        /// Adds one protector section per extensible load group among the infeed's direct children,
        /// after all load feeder sections of that infeed. Load groups nested deeper are not
        /// visited.
        /// </summary>
        private void AddLoadgroupProtectors(IReadOnlyGroup infeedGroup, CultureInfo culture, ICollection<IReportResult> results)
        {
            AllStandards allStandadards = new();
            foreach (IReadOnlyExtensibleGroup loadgroupGroup in infeedGroup.GetGroups().OfType<IReadOnlyExtensibleGroup>().Where(allStandadards.IsLoadGroupGroup))
            {
                AddLoadGroupProtector(loadgroupGroup, culture, results);
            }
        }
        
        /// <summary>
        /// The Name and Bookmark values in the initializer are only placeholders. The section name
        /// can be read only after the LoadgroupProtector object exists, so both are overwritten
        /// right after construction.
        /// </summary>
        private void AddLoadGroupProtector(IReadOnlyExtensibleGroup loadgroupGroup, CultureInfo culture, ICollection<IReportResult> results)
        {
            byte[] loadgroupProtectorSymbol = RenderToByteArray(() => m_ReportObjectCreator.LoadgroupProtector.CreateLoadgroupSymbol(loadgroupGroup));
            LoadFeederPropertiesObject reportRootObject = new()
            {
                LoadgroupProtector = new(m_ReportObjectCreator.LoadgroupProtector, loadgroupGroup, loadgroupProtectorSymbol, culture),
                Name = string.Empty,
                Bookmark = string.Empty
            };
            reportRootObject.Bookmark = reportRootObject.LoadgroupProtector.LoadgroupProtectorSectionName;
            reportRootObject.Name = reportRootObject.Bookmark;

            results.Add(new CpdReportResult(reportRootObject, m_ContentNameLoadFeeder, [reportRootObject.LoadgroupProtector.Group], m_TemplatePathLoadgroupProtector));
        }

        /// <summary>
        /// A null device adds nothing. The user-defined template is used only when the load is
        /// user-defined and ShowFeederProperties is false; every other load gets the full set of
        /// sections.
        /// </summary>
        private void AddLoadFeederSettings(IReadOnlyGroup infeedGroup, CultureInfo culture, ICollection<IReportResult> results, IReadOnlyDevice loadDevice)
        {
            if (loadDevice == null)
            {
                return;
            }
            LoadFeederPropertiesObject reportObject = CreateDeviceReportingObject(infeedGroup, loadDevice, culture);
            if (reportObject.IsUserDefinedLoad && !ShowFeederProperties(loadDevice))
            {
                CreateResultReportObjectsForUserdefinedLoad(results, loadDevice, reportObject);
            }
            else
            {
                CreateResultReportObjects(results, loadDevice, reportObject);
            }
        }


        /// <summary>
        /// Adds a single section for the load, sourced from the load device's own group.
        /// </summary>
        private static void CreateResultReportObjectsForUserdefinedLoad(ICollection<IReportResult> results, IReadOnlyDevice loadDevice, LoadFeederPropertiesObject reportObject)
        {
            results.Add(new CpdReportResult(reportObject, m_ContentNameLoadFeeder, [loadDevice.GetGroup()], m_TemplatePathLoadFeederUserDefinedLoad));
        }

        /// <summary>
        /// Adds three or four results that share the same report object: the load page (soft
        /// starter or standard), the feeder page, the SLD and, when the RTF text is non-empty, the
        /// infobox. Infobox is non-null on this path because ShowFeederProperties is true for every
        /// load routed here.
        /// </summary>
        private static void CreateResultReportObjects(ICollection<IReportResult> results, IReadOnlyDevice loadDevice, LoadFeederPropertiesObject reportObject)
        {
            if (reportObject.IsSoftStarter)
            {
                results.Add(new CpdReportResult(reportObject, m_ContentNameLoadFeeder, [loadDevice.GetGroup()], m_TemplatePathLoad_SoftStarter));
            }
            else
            {
                results.Add(new CpdReportResult(reportObject, m_ContentNameLoadFeeder, [loadDevice.GetGroup()], m_TemplatePathLoad));
            }
            results.Add(new CpdReportResult(reportObject, m_ContentNameLoadFeeder, [loadDevice.GetGroup()], m_TemplatePathFeeder));
            results.Add(new CpdReportResult(reportObject, m_ContentNameLoadFeeder, [loadDevice.GetGroup()], m_TemplatePathSLD));
            if (!string.IsNullOrEmpty(reportObject.Infobox.RtfText))
            {
                results.Add(new CpdReportResult(reportObject, m_ContentNameLoadFeeder, [loadDevice.GetGroup()], m_TemplatePathInfobox));
            }
        }

        /// <summary>
        /// Builds the full object for one load. The feeder group is the first child of the load's
        /// group and is cast without a check, so a child of another type throws
        /// InvalidCastException. The symbols are rendered for every load, but the feeder, device
        /// and infobox parts are created only when ShowFeederProperties is true. For example, a
        /// group named "M1" gives the name "&lt;translated Settings&gt; [M1]".
        /// </summary>
        private LoadFeederPropertiesObject CreateDeviceReportingObject(IReadOnlyGroup infeedGroup, IReadOnlyDevice load, CultureInfo culture)
        {
            IReadOnlyGroup loadGroup = load.GetGroup();

            byte[] loadSymbol = RenderToByteArray(() => m_ReportObjectCreator.ElectricalLoad.CreateElectricLoadSymbol(load));
            byte[] loadPreview = RenderToByteArray(() => m_ReportObjectCreator.ElectricalLoad.CreateTechPreviewSymbol(load));

            IReadOnlyGroup feederGroup = loadGroup.GetGroups().FirstOrDefault();

            byte[] feederSymbol = RenderToByteArray(() => m_ReportObjectCreator.Feeder.CreateSld((IReadOnlyExtensibleGroup)feederGroup));
            // This cast runs immediately, unlike the one inside the lambda above, which runs only
            // when RenderToByteArray invokes the delegate.
            string feederInfobox = m_ReportObjectCreator.Feeder.CreateInfoboxRtf((IReadOnlyExtensibleGroup)feederGroup);

            // The disclaimer RTF comes from a freshly built LegalCalculationIecReport, so each
            // load builds its own report instance.
            LegalCalculationIecReport report = new(null, null, new TextProvider(m_Service.Backend.CultureProvider, m_Service.Backend.TranslatorFactory), m_DisclaimerService);
            string disclaimerText = report.FlowDocumentRtfStr;

            string name = m_TextProvider.GetText("Settings") + " [" + load.GetGroup().GetName() + "]";

            FeederPropertiesObject feederProperties = null;
            DevicesObject devices = null;
            InfoboxObject infobox = null;
            if (ShowFeederProperties(load))
            {
                feederProperties = new(m_ReportObjectCreator.Feeder, feederGroup, culture, feederSymbol);
                devices = new(m_ReportObjectCreator.Devices, m_Service, feederGroup, culture);
                infobox = new(culture, feederInfobox);
            }

            // Infeed is always non-null here, but it is built without a creator, group or image
            // data. IsUserDefinedLoad and IsSoftStarter are captured now so that callers can
            // choose templates without asking the creator again.
            LoadFeederPropertiesObject reportObject = new()
            {
                Infeed = new(null, null, null, culture),
                ElectricalLoadProperties = new(m_ReportObjectCreator.ElectricalLoad, infeedGroup, load, loadSymbol, loadPreview, culture),
                FeederProperties = feederProperties,
                Infobox = infobox,
                Devices = devices,
                Disclaimer = new DisclaimerObject(culture, disclaimerText),
                Name = name,
                Bookmark = "",
                IsUserDefinedLoad = IsUserDefinedLoad(load),
                IsSoftStarter = IsSoftStarter(load)
            };
            return reportObject;
        }

        /// <summary>
        /// Only Infeed and Disclaimer are set. IsSoftStarter keeps its default of false, so this
        /// object always takes the non-soft-starter paths.
        /// </summary>
        private LoadFeederPropertiesObject CreateDeviceReportingObjectDisclaimer(CultureInfo culture)
        {
            LegalCalculationIecReport report = new(null, null, new TextProvider(m_Service.Backend.CultureProvider, m_Service.Backend.TranslatorFactory), m_DisclaimerService);
            string disclaimerText = report.FlowDocumentRtfStr;

            return new LoadFeederPropertiesObject()
            {
                Infeed = new(null, null, null, culture),
                ElectricalLoadProperties = null,
                FeederProperties = null,
                Infobox = null,
                Devices = null,
                Disclaimer = new DisclaimerObject(culture, disclaimerText),
                Name = "",
                Bookmark = "",
                IsUserDefinedLoad = false
            };
        }

        private bool IsUserDefinedLoad(IReadOnlyDevice load)
        {
            return m_ReportObjectCreator.ElectricalLoad.IsUserDefinedLoad(load);
        }

        private bool IsSoftStarter(IReadOnlyDevice load)
        {
            return m_ReportObjectCreator.ElectricalLoad.IsSoftstarterLoad(load);
        }

        /// <summary>
        /// True for every load that is not user-defined. A user-defined load qualifies only when
        /// its type check passes and it is not a UL load. For example, a user-defined AC1 non-UL
        /// load gets the full template set, while the same load marked UL gets the user-defined
        /// template.
        /// </summary>
        private bool ShowFeederProperties(IReadOnlyDevice load)
        {
            return !m_ReportObjectCreator.ElectricalLoad.IsUserDefinedLoad(load) || ShowFeederPropertiesCheckUserDefinedUtilCategories(load);
        }

        private bool ShowFeederPropertiesCheckUserDefinedUtilCategories(IReadOnlyDevice load)
        {
            return CheckUserDefinedKindOfLoadType(load) && !m_ReportObjectCreator.ElectricalLoad.IsUlLoad(load);
        }

        /// <summary>
        /// True only when the user-defined load type is AC3_Motors or AC1.
        /// </summary>
        private bool CheckUserDefinedKindOfLoadType(IReadOnlyDevice load)
        {
            return m_ReportObjectCreator.ElectricalLoad.UserDefinedLoadType(load) == KindOfLoad.AC3_Motors
                || m_ReportObjectCreator.ElectricalLoad.UserDefinedLoadType(load) == KindOfLoad.AC3_Motors
                || m_ReportObjectCreator.ElectricalLoad.UserDefinedLoadType(load) == KindOfLoad.AC1;
        }


        /// <summary>
        /// The creator supplies one delegate per infeed section, and each delegate is rendered into
        /// the data of one report object.
        /// </summary>
        private IEnumerable<LoadFeederPropertiesObject> CreateInfeedReportingObject(IReadOnlyExtensibleGroup infeed, CultureInfo culture)
        {
            IEnumerable<Func<object>> infeedControls = m_ReportObjectCreator.Infeed.CreateInfeed(infeed);
            return CreateReportingObject(infeed, infeedControls, culture);
        }

        /// <summary>
        /// When loadGroup is null, the section name stays null.
        /// </summary>
        private IEnumerable<LoadFeederPropertiesObject> CreateLoadGroupReportingObjects(IReadOnlyExtensibleGroup infeed, IReadOnlyGroup loadGroup, CultureInfo culture)
        {
            IEnumerable<Func<object>> infeedControls = m_ReportObjectCreator.Infeed.CreateLoadGroups(infeed, loadGroup);
            return CreateReportingObject(infeed, infeedControls, culture, loadGroup?.GetName());
        }

        /// <summary>
        /// Materializing the Select runs each delegate exactly once per call and returns stable
        /// instances, so the Bookmark and Name edits that callers make on the returned objects are
        /// kept. Only the Infeed part is filled, carrying the rendered bytes and the optional
        /// section name.
        /// </summary>
        private IEnumerable<LoadFeederPropertiesObject> CreateReportingObject(IReadOnlyExtensibleGroup infeed, IEnumerable<Func<object>> controls, CultureInfo culture, string sectionName = null)
        {
            List<LoadFeederPropertiesObject> reportingObjects = [.. controls.Select(control =>
            {
                byte[] controlData = RenderToByteArray(control);
                LoadFeederPropertiesObject reportObject = new()
                {
                    Infeed = new(m_ReportObjectCreator.Infeed, infeed, controlData, culture, sectionName),
                    ElectricalLoadProperties = null,
                    FeederProperties = null,
                    Infobox = null,
                    Devices = null,
                    Disclaimer = null,
                    Name = string.Empty,
                    Bookmark = ""
                };

                return reportObject;
            })];

            return reportingObjects;
        }

        /// <summary>
        /// Always returns a new object in which only MainSwitch is populated, built from the
        /// rendered main switch symbol of the infeed.
        /// </summary>
        private LoadFeederPropertiesObject CreateMainSwitchReportingObject(IReadOnlyExtensibleGroup infeed, CultureInfo culture)
        {
            byte[] mainSwitch = RenderToByteArray(() => m_ReportObjectCreator.MainSwitch.CreateMainSwitchSymbol(infeed));
            LoadFeederPropertiesObject reportObject = new()
            {
                MainSwitch = new(m_ReportObjectCreator.MainSwitch, infeed, mainSwitch, culture),
                Infeed = null,
                ElectricalLoadProperties = null,
                FeederProperties = null,
                Infobox = null,
                Devices = null,
                Disclaimer = null,
                Name = string.Empty,
                Bookmark = ""
            };
            return reportObject;
        }

        #endregion
    }
}
