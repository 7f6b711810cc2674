/*
 * Group types for infeeds that come from cloud projects: one IEC and one UL singleton that differ
 * only by GUID and icon file. Both show the group properties module and the shared static
 * InfeedInfoModule, open that module by default and report an empty project sub-tree. The group
 * itself may be cut, moved before or after, and removed, but its children allow nothing.
 */
using System;
using System.Collections.Generic;
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;

namespace Siemens.Dalrilin.CPD.Product.Project.FromCloud;

public class CpdCloudGroupTypes
{
    /// <summary>
    /// Holds the same objects as the Instance properties, so type lookups with either one match.
    /// </summary>
    public static IReadOnlyList<CpdCloudGroupType> GroupTypes { get; } = new CpdCloudGroupType[]
    {
        IecInfeed.Instance,
        UlInfeed.Instance
    };

    
    /// <summary>
    /// One static value shared by every cloud group type and read on each access to ProgramModules
    /// and SelectionStrategy. It must be set before those are used, or they contain null.
    /// </summary>
    public static PluginModule InfeedInfoModule { get; set; }

    public class IecInfeed : BaseInfeed
    {
        public static IecInfeed Instance { get; } = new();
        
        public IecInfeed() : 
            base("1C6F65DB-B66E-4AC7-8DDE-15AF4A7071B3", "Infeed_Icon.png")
        {
            
        }
    }

    public class UlInfeed : BaseInfeed
    {
        public static UlInfeed Instance { get; } = new();
        
        public UlInfeed() : 
            base("9E7E7F9D-E711-437C-A448-7EDA6185D4D2", "InfeedUl_Icon.png")
        {
            
        }
    }
    
    /// <summary>
    /// Common base of both infeed types; the project listener detects newly created cloud infeeds
    /// by testing for this type.
    /// </summary>
    public class BaseInfeed : CpdCloudGroupType
    {
        public BaseInfeed(string guid, string icon = null) : base(guid, icon)
        {
            
        }
    }

    public class CpdCloudGroupType : ExtensibleGroupType
    {
        private string m_Icon;

        public CpdCloudGroupType(string guid, string icon)
        {
            m_Icon = icon;
            Id = new Guid(guid);
        }

        /// <summary>
        /// Builds a new two-element array on every read, with the properties module first.
        /// </summary>
        public override IEnumerable<ProgramModule> ProgramModules => new ProgramModule[] {
            ProgramModule.GroupProperties,
            InfeedInfoModule
        };

        public override IModuleSelectionStrategy SelectionStrategy => ModuleSelectionStrategies.Constant(InfeedInfoModule);

        protected override Guid Id { get; }

        public override object GetIcon(IReadOnlyExtensibleGroup group)
        {
            // Resolves the file under Images, using CpdCloudGroupTypes as the resource anchor
            // type.
            return ImageHelper.GetGraphic($"Images/{m_Icon}", typeof(CpdCloudGroupTypes));
        }

        public override ProjectTreeInfo GetProjectSubTree(IReadOnlyExtensibleGroup group, IReadOnlyGraph graph)
        {
            // Lists no children under the group, whatever the graph holds.
            return new ProjectTreeInfo(Array.Empty<IProjectTreeItem>());
        }

        public override IProjectTreeExecuteHandler GetChildTreeExecuteHandler(IReadOnlyExtensibleGroup group, IProjectTreeItem child)
        {
            return new CpdCloudGroupTypeChildExecuteHandler();
        }

        public override IProjectTreeExecuteHandler GetTreeExecuteHandler(IReadOnlyExtensibleGroup group)
        {
            return new CpdCloudGroupTypeExecuteHandler();
        }
    }

    /// <summary>
    /// Returns false for every query, so children of a cloud group cannot be cut, moved, pasted or
    /// removed.
    /// </summary>
    private class CpdCloudGroupTypeChildExecuteHandler : IProjectTreeExecuteHandler
    {
        public bool CanCut(IEnumerable<IProjectTreeItem> items)
        {
            return false;
        }

        public bool CanMoveAfter(IEnumerable<IProjectTreeItem> items)
        {
            return false;
        }

        public bool CanMoveBefore(IEnumerable<IProjectTreeItem> items)
        {
            return false;
        }

        public bool CanMoveInside(IEnumerable<IProjectTreeItem> items)
        {
            return false;
        }

        public bool CanPaste(IEnumerable<IProjectTreeItem> items)
        {
            return false;
        }

        public bool CanRemove(IEnumerable<IProjectTreeItem> items)
        {
            return false;
        }
    }

    private class CpdCloudGroupTypeExecuteHandler : IProjectTreeExecuteHandler
    {
        public bool CanCut(IEnumerable<IProjectTreeItem> items)
        {
            return true;
        }

        public bool CanMoveAfter(IEnumerable<IProjectTreeItem> items)
        {
            return true;
        }

        public bool CanMoveBefore(IEnumerable<IProjectTreeItem> items)
        {
            return true;
        }

        /// <summary>
        /// Cut, move before or after, and remove are allowed on the group, but moving items into it
        /// and pasting into it are not.
        /// </summary>
        public bool CanMoveInside(IEnumerable<IProjectTreeItem> items)
        {
            return false;
        }

        public bool CanPaste(IEnumerable<IProjectTreeItem> items)
        {
            return false;
        }

        public bool CanRemove(IEnumerable<IProjectTreeItem> items)
        {
            return true;
        }
    }
}
