using Siemens.Dalrilin.CPD.Product.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.Product.Reporting.ObjectCreator.Interfaces;
using Siemens.Dalrilin.CPD.Product.Reporting.ResourcesHelper;
using Siemens.Dalrilin.CPD.SLD.Reporting.ViewModels.IEC;
using Siemens.Dalrilin.CPD.SLD.Reporting.ViewModels.UL;
using Siemens.Dalrilin.CPD.SLD.Reporting.Views;

namespace Siemens.Dalrilin.CPD.Product.Reporting.ObjectCreator
{
    /// <summary>
    /// This class handles the creation of all infeed objects for all schematic diagrams.
    /// </summary>
    internal class InfeedCreator : ObjectCreatorBase, IInfeedCreator
    {
        // The page count. Will be increased later!
        private int m_PageCount;

        // The total pages of the infeed pages
        private int m_TotalPages;

        // The helper to work with the iec infeed model
        private readonly IInfeedIecHelper m_InfeedIecHelper;

        /// <summary>
        /// Initializes a new instance of the <see cref="InfeedCreator"/> class.
        /// </summary>
        /// <param name="service">The cpd service container.</param>
        /// <param name="cpdService">The CPD service.</param>
        public InfeedCreator(ICpdServiceContainer service, ICpdService cpdService)
            : base(service, cpdService)
        {
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="InfeedCreator"/> class.
        /// </summary>
        /// <param name="service">The cpd service container.</param>
        /// <param name="cpdService">The CPD service.</param>
        /// <param name="infeedIecHelper">The helper to work with the iec infeed model.</param>
        public InfeedCreator(ICpdServiceContainer service, ICpdService cpdService, IInfeedIecHelper infeedIecHelper) 
            : base(service, cpdService)
        {
            // Only this overload sets m_InfeedIecHelper.
            m_InfeedIecHelper = infeedIecHelper;
        }

        /// <summary>
        /// Cretates a list of funcs, each containing a view for an infeed page.
        /// </summary>
        /// <param name="infeedGroup">The overview group.</param>
        /// <returns>A list of funcs, each containing a view for an infeed page.</returns>
        public IEnumerable<Func<object>> CreateInfeed(IReadOnlyExtensibleGroup infeedGroup)
        {
            // An empty list is returned rather than null, so callers can always enumerate the
            // result.
            if (infeedGroup == null)
            {
                return new List<Func<object>>();
            }

            // Both counters are reset here but read only when the returned funcs run. Each func
            // must therefore be invoked once, in list order, before the next CreateInfeed or
            // CreateLoadGroups call resets them. Otherwise the header and footer flags land on the
            // wrong pages.
            m_PageCount = 1;
            m_TotalPages = 1;
            var infeed = GetInfeed(infeedGroup);
            if (infeed is InfeedIecModel infeedIecModel)
            {
                return CreateInfeedIec(infeedIecModel);
            }

            if (infeed is InfeedUlModel infeedUlModel)
            {
                return CreateInfeedUl(infeedUlModel);
            }

            // A model that is neither IEC nor UL gives no pages.
            return new List<Func<object>>();
        }

        /// <summary>
        /// Cretates a list of funcs, each containing a view for an loadgroup page.
        /// </summary>
        /// <param name="infeedGroup">The overview group.</param>
        /// <param name="loadGroup">The chosen loadgroup.</param>
        /// <returns>A list of funcs, each containing a view for an loadgroup page.</returns>
        public IEnumerable<Func<object>> CreateLoadGroups(IReadOnlyExtensibleGroup infeedGroup, IReadOnlyGroup loadGroup)
        {
            if (infeedGroup == null)
            {
                return new List<Func<object>>();
            }

            // This is the same counter reset as in CreateInfeed, and the returned page funcs
            // depend on it in the same way.
            m_PageCount = 1;
            m_TotalPages = 1;
            var infeed = GetInfeed(infeedGroup);
            if (infeed is InfeedIecModel infeedIecModel)
            {
                // FirstOrDefault yields null when no feeder group matches the load group's Id.
                // CreateLoadGroupIec then returns an empty list, because null fails its type
                // check.
                var loadgroups = infeedIecModel.LoadFeederGroups.FirstOrDefault(x => x.Group.Id == loadGroup.Id);

                return CreateLoadGroupIec(infeedIecModel, loadgroups);
            }

            // Only IEC infeeds produce load group pages; a UL infeed gives an empty list.
            return new List<Func<object>>();
        }

        /// <summary>
        /// Returns the view of an IEC infeed page.
        /// </summary>
        /// <param name="infeedModel">The infeed iec model.</param>
        /// <param name="cpdService">The cpd service.</param>
        /// <returns>The view of an IEC infeed page.</returns>
        public Control CreateInfeedView(InfeedIecModel infeedModel, ICpdService cpdService)
        {
            // Under unit tests a bare Control is returned before the null checks and without
            // advancing m_PageCount.
            if (TestDetector.IsUnitTest)
            {
                return new Control();
            }

            if (infeedModel == null)
            {
                return null;
            }

            if (cpdService == null)
            {
                return null;
            }

            // The header goes only on the first page and the footer only when this page number
            // equals m_TotalPages, so a single page gets both. Invoking a func a second time
            // pushes m_PageCount past m_TotalPages, and that page then gets neither.
            var addHeader = m_PageCount == 1;
            var addFooter = m_PageCount == m_TotalPages;

            // With the two-argument constructor, m_InfeedIecHelper is null here.
            var viewModel = new CompactInfeedIecViewModel(0, 0, infeedModel, cpdService, true, addHeader, addFooter, m_InfeedIecHelper);
            viewModel.InitView();

            var view = new CompactInfeedView
            {
                DataContext = viewModel,
            };

            // The counter advances only when a view is actually built. The early null returns
            // leave it unchanged, so the next page takes this page number.
            m_PageCount++;
            return view;
        }

        /// <summary>
        /// Returns the view of an UL infeed page.
        /// </summary>
        /// <param name="infeedModel">The infeed ul model.</param>
        /// <param name="cpdService">The cpd service.</param>
        /// <returns>The view of an UL infeed page.</returns>
        public Control CreateInfeedView(InfeedUlModel infeedModel, ICpdService cpdService)
        {
            if (TestDetector.IsUnitTest)
            {
                return new Control();
            }

            if (infeedModel == null || cpdService == null)
            {
                return null;
            }

            // This is the same header and footer rule as on the IEC page.
            var addHeader = m_PageCount == 1;

            var viewModel = new CompactInfeedUlViewModel(0, 0, infeedModel, cpdService.CpdDataProvider.MainCircuitEnvironmentUl, cpdService, false, addHeader, m_PageCount == m_TotalPages);
            viewModel.InitView();

            var view = new CompactInfeedView
            {
                DataContext = viewModel,
            };

            m_PageCount++;
            return view;
        }

        /// <summary>
        /// Returns the loadgroup view.
        /// </summary>
        /// <param name="infeedModel">The infeed iec model.</param>
        /// <param name="loadGroupIecModel">The loadgroup iec model.</param>
        /// <param name="cpdService">The cpd service.</param>
        /// <returns>The loadgroup view.</returns>
        public Control CreateLoadgroupView(InfeedIecModel infeedModel, LoadGroupIecModel loadGroupIecModel, ICpdService cpdService)
        {
            if (TestDetector.IsUnitTest)
            {
                return new Control();
            }

            if (infeedModel == null || cpdService == null)
            {
                return null;
            }

            var addHeader = m_PageCount == 1;
            var addFooter = m_PageCount == m_TotalPages;
            var viewModel = new CompactLoadGroupViewModel(infeedModel, loadGroupIecModel, cpdService, addHeader, addFooter);
            viewModel.InitView();

            // The width is only ever raised to at least 700; a view model that is already wider
            // keeps its width.
            var defaultLoadGroupWith = 700;
            viewModel.Width = Math.Max(viewModel.Width, defaultLoadGroupWith);

            var view = new CompactInfeedView
            {
                DataContext = viewModel,
            };

            m_PageCount++;
            return view;
        }

        /// <summary>
        /// Creates reportingObject for the infeed settingstable.
        /// </summary>
        /// <param name="infeedGroup">The infeedgroup.</param>
        /// <returns>TableReportingObject for the infeed settingtable.</returns>
        public TableReportingObject CreateInfeedSettingsTable(IReadOnlyExtensibleGroup infeedGroup)
        {
            // Unlike the page methods, this returns null for a null group or an unknown model
            // type.
            if (infeedGroup == null)
            {
                return null;
            }

            var infeed = GetInfeed(infeedGroup);
            if (infeed is InfeedIecModel infeedIecModel)
            {
                return CreateInfeedIecSettingsTable(infeedIecModel);
            }

            if (infeed is InfeedUlModel infeedUlModel)
            {
                return CreateInfeedUlSettingsTable(infeedUlModel);
            }

            return null;
        }

        /// <summary>
        /// Creates reportingObject for the iec infeed settingstable.
        /// </summary>
        /// <param name="infeed">The infeedmodel.</param>
        /// <returns>TableReportingObject for the iec infeed settingtable.</returns>
        private TableReportingObject CreateInfeedIecSettingsTable(InfeedIecModel infeed)
        {
            var infeedSettingsResources = new InfeedSettingsResources(Service, infeed.InfeedSettings);
            var tableRows = new List<TableRowReportingObject>();

            tableRows.Add(new TableRowReportingObject(infeedSettingsResources.Text_CPD_Standard, infeedSettingsResources.Value_CPD_Standard));
            tableRows.Add(new TableRowReportingObject(infeedSettingsResources.Text_CPD_NominalVoltage, infeedSettingsResources.Value_CPD_NominalVoltage));
            tableRows.Add(new TableRowReportingObject(infeedSettingsResources.Text_CPD_Frequency, infeedSettingsResources.Value_CPD_Frequency));
            tableRows.Add(new TableRowReportingObject(infeedSettingsResources.Text_CPD_SystemConfiguration, infeedSettingsResources.Value_CPD_SystemConfiguration));
            tableRows.Add(new TableRowReportingObject(infeedSettingsResources.Text_CPD_MaxShortCircuitCurrentRating, infeedSettingsResources.Value_CPD_MaxShortCircuitCurrentRating));
            tableRows.Add(new TableRowReportingObject(infeedSettingsResources.Text_MaximumInstallationAltitudeDescription, infeedSettingsResources.Value_MaximumInstallationAltitudeDescription));

            var tableHeader = string.Empty;
            var tableSubHeader = string.Empty;

            // Both header strings stay empty. CreateTable takes the sub-header first, then the
            // header, then the title.
            return TableReportingObjectCreator.CreateTable(tableSubHeader, tableHeader, infeedSettingsResources.Text_CPD_InfeedSettings, tableRows);
        }

        /// <summary>
        /// Creates reportingObject for the ul infeed settingstable.
        /// </summary>
        /// <param name="infeed">The infeed model.</param>
        /// <returns>TableReportingObject for the ul infeed settingtable.</returns>
        private TableReportingObject CreateInfeedUlSettingsTable(InfeedUlModel infeed)
        {
            var infeedSettingsResources = new InfeedUlSettingsResources(Service, infeed.InfeedSettings);
            var tableRows = new List<TableRowReportingObject>();

            tableRows.Add(new TableRowReportingObject(infeedSettingsResources.Text_InsideCabinet_Standard, infeedSettingsResources.Value_InsideCabinet_Standard));
            tableRows.Add(new TableRowReportingObject(infeedSettingsResources.Text_OutsideCabinet_Standard, infeedSettingsResources.Value_OutsideCabinet_Standard));
            tableRows.Add(new TableRowReportingObject(infeedSettingsResources.Text_CPD_SystemConfiguration, infeedSettingsResources.Value_CPD_SystemConfiguration));
            tableRows.Add(new TableRowReportingObject(infeedSettingsResources.Text_CPD_NominalVoltage, infeedSettingsResources.Value_CPD_NominalVoltage));
            tableRows.Add(new TableRowReportingObject(infeedSettingsResources.Text_CPD_Frequency, infeedSettingsResources.Value_CPD_Frequency));
            tableRows.Add(new TableRowReportingObject(infeedSettingsResources.Text_CPD_MaxShortCircuitCurrentRating, infeedSettingsResources.Value_CPD_MaxShortCircuitCurrentRating));

            var tableHeader = string.Empty;
            var tableSubHeader = string.Empty;

            return TableReportingObjectCreator.CreateTable(tableSubHeader, tableHeader, infeedSettingsResources.Text_CPD_InfeedSettings, tableRows);
        }

        /// <summary>
        /// Creates the funcs for the iec infeedpage(s).
        /// </summary>
        /// <param name="infeedModel">The iec infeed model.</param>
        /// <returns>The list with funcs for the iec infeedpages.</returns>
        private IEnumerable<Func<object>> CreateInfeedIec(InfeedIecModel infeedModel)
        {
            if (infeedModel == null)
            {
                return new List<Func<object>>();
            }

            var maxNoLoadFeedersPerInfeed = Constants.MaximumLoadfeedersInPage;

            var funcList = new List<Func<object>>();

            CreateInfeedPages(maxNoLoadFeedersPerInfeed, infeedModel, funcList);

            return funcList;
        }

        /// <summary>
        /// Creates the pages for the infeed and add them to the func list.
        /// </summary>
        /// <param name="maxNoFeedersPerInfeed">The max amount of feeders per infeed page.</param>
        /// <param name="infeedModel">The infeed model.</param>
        /// <param name="funcList">The list of the page funcs.</param>
        private void CreateInfeedPages(int maxNoFeedersPerInfeed, InfeedIecModel infeedModel, List<Func<object>> funcList)
        {
            // Exactly maxNoFeedersPerInfeed feeders still fit on one page; only a larger count is
            // split.
            var feederscnt = infeedModel.LoadFeederGroups.Count;

            if (feederscnt > maxNoFeedersPerInfeed)
            {
                    // need to separate into multiple infeed pages
                    int? pageCount = feederscnt / maxNoFeedersPerInfeed;
                    // This is ceiling division. With a maximum of 10 and 25 feeders, 25 / 10 = 2
                    // with remainder 5, so there are 3 pages.
                    pageCount = feederscnt % maxNoFeedersPerInfeed != 0 ? pageCount + 1 : pageCount;
                    var cnt = 0;

                    for (var i = 1; i <= pageCount; i++)
                    {
                        // This is the exclusive end index of this page's slice, capped at the
                        // feeder count. With 10 per page and 25 feeders, the pages take indexes
                        // 0–9, 10–19 and 20–24.
                        var maxValue = (((i * maxNoFeedersPerInfeed) < infeedModel.LoadFeederGroups.Count) ? (i * maxNoFeedersPerInfeed) : infeedModel.LoadFeederGroups.Count);

                        // A fresh model is built for each page. It carries the shared Group,
                        // InfeedSettings and MainSwitch, and only this page's feeders. It is
                        // declared inside the loop so each closure captures its own slice. A
                        // single shared instance would make every page show the same feeders.
                        var tempInfeedModel = new InfeedIecModel()
                        {
                            Group = infeedModel.Group,
                            InfeedSettings = infeedModel.InfeedSettings,
                            MainSwitch = infeedModel.MainSwitch,
                        };

                        for (int j = cnt; j < maxValue; j++)
                        {
                            tempInfeedModel.LoadFeederGroups.Add(infeedModel.LoadFeederGroups[j]);
                            cnt = j;
                        }

                        // The ceiling page count means the inner loop ran at least once. So cnt
                        // held the last index taken, and after this step it points at the first
                        // index of the next page.
                        cnt = cnt + 1;

                        funcList.Add(() => CreateInfeedView(tempInfeedModel, this.CpdService));
                        // This ends at pageCount after the last iteration, so the footer test sees
                        // the real total by the time the funcs run. The single-page branch leaves
                        // it at 1.
                        m_TotalPages = i;
                    }
            }
            else
            {
                // With no split, the original model is passed as is.
                funcList.Add(() => CreateInfeedView(infeedModel, this.CpdService));
            }
        }

        /// <summary>
        /// Creates the funcs for the iec loadgroup page(s).
        /// </summary>
        /// <param name="infeedModel">The infeed iec model.</param>
        /// <param name="loadGroups">The Feeder Group.</param>
        /// <returns>The list with funcs for the iec infeedpage(s).</returns>
        private IEnumerable<Func<object>> CreateLoadGroupIec(InfeedIecModel infeedModel, IFeederGroup loadGroups)
        {
            if (infeedModel == null)
            {
                return new List<Func<object>>();
            }

            var maxNoLoadFeedersPerInfeed = Constants.MaximumLoadfeedersInPage;

            var funcList = new List<Func<object>>();

            if (loadGroups is LoadGroupIecModel loadGroupIecModel)
            {
                CreateLoadGroupPages(maxNoLoadFeedersPerInfeed, infeedModel, loadGroupIecModel, funcList);
            }

            return funcList;
        }

        /// <summary>
        /// Creates the pages for the loadroup and add them to the func list.
        /// </summary>
        /// <param name="maxNoFeedersPerInfeed">The max amount of feeders per infeed page.</param>
        /// <param name="infeedModel">The infeed model.</param>
        /// <param name="loadGroupIecModel">The loadgroup iec model.</param>
        /// <param name="funcList">The list of the page funcs.</param>
        private void CreateLoadGroupPages(int maxNoFeedersPerInfeed, InfeedIecModel infeedModel, LoadGroupIecModel loadGroupIecModel, ICollection<Func<object>> funcList)
        {
            var feederscnt = loadGroupIecModel.LoadFeeders.Count;

            if (feederscnt > maxNoFeedersPerInfeed)
            {
                // need to separate into multiple infeed pages
                int? pageCount = feederscnt / maxNoFeedersPerInfeed;
                pageCount = feederscnt % maxNoFeedersPerInfeed != 0 ? pageCount + 1 : pageCount;
                var cnt = 0;

                for (var i = 1; i <= pageCount; i++)
                {
                    // This uses the same slicing as the infeed pages, but over the group's
                    // LoadFeeders.
                    var maxValue = ((i * maxNoFeedersPerInfeed) < feederscnt) ? (i * maxNoFeedersPerInfeed) : feederscnt;

                    var tempInfeedModel = new InfeedIecModel()
                    {
                        Group = infeedModel.Group,
                        InfeedSettings = infeedModel.InfeedSettings,
                        MainSwitch = infeedModel.MainSwitch,
                    };

                    for (int j = cnt; j < maxValue; j++)
                    {
                        // The load group's feeders go into LoadFeederGroups of the page model. The
                        // whole loadGroupIecModel is passed to the view alongside it.
                        tempInfeedModel.LoadFeederGroups.Add(loadGroupIecModel.LoadFeeders[j]);
                        cnt = j;
                    }

                    cnt = cnt + 1;

                    funcList.Add(() => CreateLoadgroupView(tempInfeedModel, loadGroupIecModel, this.CpdService));
                    m_TotalPages = i;
                }
            }
            else
            {
                // Unlike the single infeed page, a page model is built even when everything fits
                // on one page. The view therefore gets only this group's feeders, not the whole
                // infeed.
                var tempInfeedModel = new InfeedIecModel()
                {
                    Group = infeedModel.Group,
                    InfeedSettings = infeedModel.InfeedSettings,
                    MainSwitch = infeedModel.MainSwitch,
                };

                // ToList takes a snapshot of the feeders before they are added.
                loadGroupIecModel.LoadFeeders.ToList().ForEach(tempInfeedModel.LoadFeederGroups.Add);

                funcList.Add(() => CreateLoadgroupView(tempInfeedModel, loadGroupIecModel, this.CpdService));
            }
        }

        /// <summary>
        /// Creates the funcs for the ul infeedpage(s).
        /// </summary>
        /// <param name="infeedModel">The ul infeed model.</param>
        /// <returns>The list with funcs for the ul infeedpage(s).</returns>
        private IEnumerable<Func<object>> CreateInfeedUl(InfeedUlModel infeedModel)
        {
            var maxNoLoadFeedersPerInfeed = Constants.MaximumLoadfeedersInPage;

            var funcList = new List<Func<object>>();

            // The lifted comparison is false when the model or its list is null, so such input
            // takes the single-page branch.
            if (infeedModel?.LoadFeederGroups?.Count > maxNoLoadFeedersPerInfeed)
            {
                // need to separate into multiple infeed pages
                int? pageCount = infeedModel.LoadFeederGroups.Count / maxNoLoadFeedersPerInfeed;
                pageCount = infeedModel.LoadFeederGroups.Count % maxNoLoadFeedersPerInfeed != 0 ? pageCount + 1 : pageCount;
                var cnt = 0;

                for (var i = 1; i <= pageCount; i++)
                {
                    var maxValue = (((i * maxNoLoadFeedersPerInfeed) < infeedModel.LoadFeederGroups.Count) ? (i * maxNoLoadFeedersPerInfeed) : infeedModel.LoadFeederGroups.Count);

                    // The UL page model carries only Group and InfeedSettings; there is no
                    // MainSwitch to copy.
                    var tempInfeedModel = new InfeedUlModel()
                    {
                        Group = infeedModel.Group,
                        InfeedSettings = infeedModel.InfeedSettings,
                    };

                    for (int j = cnt; j < maxValue; j++)
                    {
                        tempInfeedModel.LoadFeederGroups.Add(infeedModel.LoadFeederGroups[j]);
                        cnt = j;
                    }

                    cnt = cnt + 1;

                    funcList.Add(() => CreateInfeedView(tempInfeedModel, this.CpdService));
                    m_TotalPages = i;
                }
            }
            else
            {
                funcList.Add(() => CreateInfeedView(infeedModel, this.CpdService));
            }

            return funcList;
        }
    }
}
