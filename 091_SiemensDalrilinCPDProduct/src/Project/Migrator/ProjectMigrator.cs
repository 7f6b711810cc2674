/*
 * Migration manager that works in steps sharing one list. NeedsMigration asks every registered
 * migrator, keeps those that need work and returns their results. AskUserToConfirmMigration shows
 * their messages and decides whether to go on. Migrate runs the kept migrators not flagged for
 * load time, and OnGraphChange runs the flagged ones when the file-open change arrives. After each
 * run, every property container the migrators reported is stamped with the current plugin version
 * name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;

namespace Siemens.Dalrilin.CPD.Product.Project.Migrator;

public class ProjectMigrator : IProjectMigrationManager
{
    private readonly IEnumerable<IProjectMigrator> m_AvailableVersionMigrators;
    /// <summary>
    /// Filled by NeedsMigration and read by Migrate and OnGraphChange, so NeedsMigration must run
    /// first for the same graph.
    /// </summary>
    private readonly List<IProjectMigrator> m_VersionMigratorsThatNeedMigration = new();
    private readonly IPluginPopupService m_PopupService;

    public ProjectMigrator(IPluginPopupService popupService, IEnumerable<IProjectMigrator> migrators)
    {
        ArgumentValidator.AssertNotNull(() => popupService);
        ArgumentValidator.AssertNotNull(() => migrators);

        m_PopupService = popupService;
        m_AvailableVersionMigrators = migrators;
    }

    public OverallMigrationNeededResult NeedsMigration(IReadOnlyGraph graph, Version sourceVersion)
    {
        ArgumentValidator.AssertNotNull(() => graph);

        // Cleared first so that a repeated check does not keep migrators from an earlier call.
        m_VersionMigratorsThatNeedMigration.Clear();
        List<VersionMigrationNeededResult> migrationNeededResults = new();
        
        foreach (IProjectMigrator migrator in m_AvailableVersionMigrators)
        {
            VersionMigrationNeededResult migrationNeededResult = migrator.NeedsMigration(graph, sourceVersion);
            if (migrationNeededResult.NeedsMigration)
            {
                m_VersionMigratorsThatNeedMigration.Add(migrator);
                migrationNeededResults.Add(migrationNeededResult);
            }
        }

        return new OverallMigrationNeededResult
        {
            VersionMigrationNeededResults = migrationNeededResults
        };
    }
    
    public void Migrate(IGraph graph)
    {
        ArgumentValidator.AssertNotNull(() => graph);

        List<IPropertyContainer> additionalPropertyContainersToConsideredWhenUpdatingTheVersionNumber = new();
        // Load-time migrators are skipped here and run in OnGraphChange instead, so no kept
        // migrator runs in both.
        foreach (IProjectMigrator migrator in m_VersionMigratorsThatNeedMigration.Where(m => !m.NeedsMigrationDuringProjectLoad))
        {
            migrator.Migrate(graph, additionalPropertyContainersToConsideredWhenUpdatingTheVersionNumber);
        }

        // Migrators append the containers they touched to the shared list; Distinct stamps each
        // one once, even if several migrators added it.
        foreach (IPropertyContainer container in additionalPropertyContainersToConsideredWhenUpdatingTheVersionNumber.Distinct())
        {
            container.SetProperty(Constants.CpdPluginVersionNameKey, CpdPluginBase.VersionName);
        }
    }

    public void OnGraphChange(IGraph graph, GraphChangeSet changes)
    {
        ArgumentValidator.AssertNotNull(graph, nameof(graph));
        ArgumentValidator.AssertNotNull(changes, nameof(changes));
        
        List<IPropertyContainer> additionalPropertyContainersToConsideredWhenUpdatingTheVersionNumber = new();
        // Only a file-open change set triggers load-time migrators; later changes do nothing here.
        if (changes.ChangeReason is GraphChangeReason.FileOpen)
        {
            foreach (IProjectMigrator migrator in m_VersionMigratorsThatNeedMigration.Where(m => m.NeedsMigrationDuringProjectLoad))
            {
                migrator.Migrate(graph, additionalPropertyContainersToConsideredWhenUpdatingTheVersionNumber);
            }

            foreach (IPropertyContainer container in additionalPropertyContainersToConsideredWhenUpdatingTheVersionNumber.Distinct())
            {
                container.SetProperty(Constants.CpdPluginVersionNameKey, CpdPluginBase.VersionName);
            }
        }
    }

    public bool AskUserToConfirmMigration(OverallMigrationNeededResult result)
    {
        ArgumentValidator.AssertNotNull(() => result);

        // With no migration needed, it proceeds without showing a dialog.
        if (!result.MigrationNeeded)
        {
            return true;
        }
        
        bool continueMigration = true;
        MessageBoxFooterButtons footerButtons = MessageBoxFooterButtons.Ok;

        StringBuilder sb = new();
        foreach (VersionMigrationNeededResult migrationResult in result.VersionMigrationNeededResults.Where(r => r.HasMigrationMessage))
        {
            sb.AppendLine(migrationResult.MigrationMessage);
        }

        // Example: one result has message A and another requires confirmation but has no message,
        // so the box shows A with OK and Cancel.
        if (result.VersionMigrationNeededResults.Any(r => r.RequiresConfirmation))
        {
            footerButtons = MessageBoxFooterButtons.OkCancel;
        }
        
        // With no messages at all, no box is shown and true is returned, even if a result requires
        // confirmation.
        if (sb.Length > 0)
        {
            string messageForUser = sb.ToString().Trim();

            MessageBoxDefinition messageBoxDefinition = new()
            {
                Icon = MessageBoxIcons.Warning,
                Title = "Attention",
                Message = messageForUser,
                FooterButtons = footerButtons
            };
            
            MessageBoxSelection selection = m_PopupService.ShowMessageBox(messageBoxDefinition);
            // Yes, Ok and Close continue; any other choice, such as Cancel, stops the migration.
            continueMigration = selection is MessageBoxSelection.Yes or MessageBoxSelection.Ok or MessageBoxSelection.Close;
        }
        
        return continueMigration;
    }
}
