/*
 * Central lookup over loaded plugins: it exposes the loaded plugin lists, catalog items, texts,
 * maker info, device types, program modules, menu items, export data providers and commands, and
 * passes on project lifecycle calls such as loading, closing and repairing a solution graph.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using Cyravex.Base.Prism.SelectionTool.BaseModules.AboutLicense.ValueObjects;
using Cyravex.Base.Prism.SelectionTool.Plugin.Bootstrapping;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Plugin;
using Cyravex.Plugin.Cloud;
using Cyravex.Business.SelectionTool.ProjectTree;
using Cyravex.Plugin.TstEcad;

namespace Cyravex.Base.Prism.SelectionTool.Plugin
{
    public interface IPluginRepository
    {
        bool HasPluginsLoaded { get; }

        IEnumerable<TstPlugin> LoadedPlugins { get; }

        IEnumerable<TstPluginCloud> LoadedPluginsCloud { get; }

        void ClearInjectedPlugins();

        IEnumerable<PluginModule> GetAllModules();
        IEnumerable<ICatalogItem> GetCatalogItems(ICatalogItem parent);
        IEnumerable<ThirdPartyInfo> GetDisclaimers(CultureInfo culture, DisclaimerInfoType disclaimerInfoType);
        IEnumerable<Cyravex.Plugin.MenuItem> GetImportMenuItems();
        IEnumerable<Cyravex.Plugin.MenuItem> GetExportMenuItems();
        IEnumerable<ProductStatus> GetInvalidMlfbs(ISolutionGraph solutionGraph, IEnumerable<Article> articles);
        MakerInfo GetMakerInfo(Article article);
        /// <summary>
        /// The overloads accept either an Article or a bare MLFB string.
        /// </summary>
        MakerInfo GetMakerInfo(string mlfb);
        string GetName(Article article);
        BasePluginDeviceType GetPluginDeviceType(string id);
        ProgramModule GetProgramModule(string id);
        ProjectTreeInfo GetSubTree(ISolutionGraph graph, IProjectNavigationObject navigationObject);
        IReadOnlyAccessor GetParentAccessor(ISolutionGraph graph, Identifiable identifiable);
        IList<IQuadatoExportDataProvider> GetQuadatoExportDataProviders();
        string GetText(string textId, CultureInfo culture);
        IEnumerable<string> GetWatermarks();
        void InjectPluginInstance(TstPlugin instance);
        /// <summary>
        /// The overloads take either a container object or just its type string.
        /// </summary>
        bool IsPluginArticleContainer(ArticleContainer articleContainer);
        bool IsPluginArticleContainer(string containerType);
        bool IsPluginModule(string moduleName);
        /// <summary>
        /// Takes the file and app versions as strings, while RepairSolutionGraph takes them as
        /// Version objects.
        /// </summary>
        bool PluginDeniesLoading(ISolutionGraph graph, string fileVersion, string appVersion);
        IProfinetDataProvider ProfinetDataProvider(Device device);
        /// <summary>
        /// ProjectClosing and ProjectLoaded take no arguments, so neither call carries a graph.
        /// </summary>
        void ProjectClosing();
        void ProjectLoaded();
        void RepairSolutionGraph(ISolutionGraph graph, Version fileVersion, Version appVersion);
        IEnumerable<PluginModuleInfo> GetProgramModules();
        IEnumerable<PluginCommandPlacement> GetCommandsFor(Guid location);
    }
}
