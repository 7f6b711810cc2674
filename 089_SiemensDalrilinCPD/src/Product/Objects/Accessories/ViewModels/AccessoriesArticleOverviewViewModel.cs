/*
 * Gathers the article identifiers that seven accessory creators report for one device's group. It
 * exposes them per category, as one combined list, and as per-category presence flags for binding.
 * Initialize stores the device's group and then runs Setup. OnChange, called with each graph
 * change set, reruns Setup without looking at the changes, so Initialize must come first for Setup
 * to have a group to query. Setup assigns every category through its setter, builds Articles from
 * them and raises notifications for the computed flags, which have no setters of their own.
 */
using System.Collections.Generic;
using Siemens.Dalrilin.CPD.Common;
using System.Linq.Expressions;
using Cyravex.Plugin;

namespace Siemens.Dalrilin.CPD.Product.Objects.Accessories.ViewModels;

public class AccessoriesArticleOverviewViewModel : ViewModelBase, IChangeTrackingListener
{
   /// <summary>
   /// Creators are read once from the injected bundle, so replacing a creator on that bundle later
   /// is not seen here.
   /// </summary>
   private readonly IAccessoryCreator m_LinkModuleCreator;
   private readonly IAccessoryCreator m_WiringKitCreator;
   private readonly IAccessoryCreator m_StandaloneSupportCreator;
   private readonly IAccessoryCreator m_MountingKitCreator;
   private readonly IAccessoryCreator m_TerminalBlockCreator;
   private readonly IAccessoryCreator m_BusBarAdapterCreator;
   private readonly IFuseHolderCreator m_FuseHolderCreator;

   /// <summary>
   /// Concatenation of all seven category lists in a fixed order, rebuilt as a new list by each
   /// Setup.
   /// </summary>
   private IEnumerable<string> m_Articles;
   /// <summary>
   /// Stays null until Initialize runs; every creator call in Setup passes it.
   /// </summary>
   private IReadOnlyGroup m_LoadFeederGroup;
   private IEnumerable<string> m_LinkModuleAccessories;
   private IEnumerable<string> m_WiringKitAccessories;
   private IEnumerable<string> m_StandaloneSupportAccessories;
   private IEnumerable<string> m_MountingKitAccessories;
   private IEnumerable<string> m_TerminalBlockAccessories;
   private IEnumerable<string> m_BusBarAdapterAccessories;
   private IEnumerable<string> m_FuseHolderAccessories;

   public AccessoriesArticleOverviewViewModel(IAccessoriesCreators accessoriesCreators)
   {
      // Rejects a null bundle before any creator is read from it.
      ArgumentValidator.AssertNotNull(() => accessoriesCreators);

      m_LinkModuleCreator = accessoriesCreators.LinkModuleCreator;
      m_WiringKitCreator = accessoriesCreators.WiringKitCreator;
      m_StandaloneSupportCreator = accessoriesCreators.StandaloneSupportCreator;
      m_MountingKitCreator = accessoriesCreators.MountingKitCreator;
      m_TerminalBlockCreator = accessoriesCreators.TerminalBlockCreator;
      m_BusBarAdapterCreator = accessoriesCreators.BusBarAdapterCreator;
      m_FuseHolderCreator = accessoriesCreators.FuseHolderCreator;
   }

   public IEnumerable<string> Articles
   {
      get
      {
         return m_Articles;
      }
      set
      {
         SetAndNotify(ref m_Articles, value, nameof(Articles));
      }
   }

   public IEnumerable<string> FuseHolderAccessories
   {
      get
      {
         return m_FuseHolderAccessories;
      }
      set
      {
         SetAndNotify(ref m_FuseHolderAccessories, value, nameof(FuseHolderAccessories));
      }
   }

   public IEnumerable<string> TerminalBlockAccessories
   {
      get
      {
         return m_TerminalBlockAccessories;
      }
      set
      {
         SetAndNotify(ref m_TerminalBlockAccessories, value, nameof(TerminalBlockAccessories));
      }
   }

   public IEnumerable<string> LinkModuleAccessories
   {
      get
      {
         return m_LinkModuleAccessories;
      }
      set
      {
         SetAndNotify(ref m_LinkModuleAccessories, value, nameof(LinkModuleAccessories));
      }
   }

   public IEnumerable<string> WiringKitAccessories
   {
      get
      {
         return m_WiringKitAccessories;
      }
      set
      {
         SetAndNotify(ref m_WiringKitAccessories, value, nameof(WiringKitAccessories));
      }
   }

   public IEnumerable<string> StandaloneSupportAccessories
   {
      get
      {
         return m_StandaloneSupportAccessories;
      }
      set
      {
         SetAndNotify(ref m_StandaloneSupportAccessories, value, nameof(StandaloneSupportAccessories));
      }
   }

   public IEnumerable<string> MountingKitAccessories
   {
      get
      {
         return m_MountingKitAccessories;
      }
      set
      {
         SetAndNotify(ref m_MountingKitAccessories, value, nameof(MountingKitAccessories));
      }
   }

   public IEnumerable<string> BusBarAdapterAccessories
   {
      get
      {
         return m_BusBarAdapterAccessories;
      }
      set
      {
         SetAndNotify(ref m_BusBarAdapterAccessories, value, nameof(BusBarAdapterAccessories));
      }
   }

   /// <summary>
   /// Computed from FuseHolderAccessories with no backing field, so it changes for listeners only
   /// because Setup raises its notification by name; the other Has flags work the same way.
   /// </summary>
   public bool HasFuseHolderAccessories
   {
      get
      {
         return FuseHolderAccessories.IsNullOrEmpty() == false;
      }
   }

   public bool HasTerminalBlockAccessories
   {
      get
      {
         return TerminalBlockAccessories.IsNullOrEmpty() == false;
      }
   }

   public bool HasLinkModuleAccessories
   {
      get
      {
         return LinkModuleAccessories.IsNullOrEmpty() == false;
      }
   }

   public bool HasWiringKitAccessories
   {
      get
      {
         return WiringKitAccessories.IsNullOrEmpty() == false;
      }
   }

   public bool HasMountingKitAccessories
   {
      get
      {
         return MountingKitAccessories.IsNullOrEmpty() == false;
      }
   }

   public bool HasStandaloneSupportAccessories
   {
      get
      {
         return StandaloneSupportAccessories.IsNullOrEmpty() == false;
      }
   }

   public bool HasBusBarAdapterAccessories
   {
      get
      {
         return BusBarAdapterAccessories.IsNullOrEmpty() == false;
      }
   }

   public void Initialize(IReadOnlyDevice device)
   {
      ArgumentValidator.AssertNotNull(() => device);
      // The group is fetched once here; later OnChange calls reuse it rather than asking the
      // device again.
      m_LoadFeederGroup = device.GetGroup();
      Setup();
   }

   public void OnChange(GraphChangeSet changes)
   {
      // The change set is ignored: any change refetches every category, so the lists follow the
      // group's current state whatever part of the graph changed.
      Setup();
   }

   private void Setup()
   {
      var articles = new List<string>();
      TerminalBlockAccessories = m_TerminalBlockCreator.GetArticleMlfbs(m_LoadFeederGroup);
      LinkModuleAccessories = m_LinkModuleCreator.GetArticleMlfbs(m_LoadFeederGroup);
      WiringKitAccessories = m_WiringKitCreator.GetArticleMlfbs(m_LoadFeederGroup);
      StandaloneSupportAccessories = m_StandaloneSupportCreator.GetArticleMlfbs(m_LoadFeederGroup);
      MountingKitAccessories = m_MountingKitCreator.GetArticleMlfbs(m_LoadFeederGroup);
      BusBarAdapterAccessories = m_BusBarAdapterCreator.GetArticleMlfbs(m_LoadFeederGroup);
      // The fuse holder creator is used through IAccessoryCreator by an explicit cast, so its
      // object must implement that interface as well, otherwise the cast throws
      // InvalidCastException.
      FuseHolderAccessories = ((IAccessoryCreator)m_FuseHolderCreator).GetArticleMlfbs(m_LoadFeederGroup);

      // Each category must be a non-null sequence here, since List.AddRange throws
      // ArgumentNullException on null even though the Has flags accept null. Duplicates are kept.
      // For example, if the terminal block creator returns two articles, the fuse holder creator
      // returns one identical to one of them and the rest return none, Articles holds three
      // entries, with the terminal block ones first.
      articles.AddRange(TerminalBlockAccessories);
      articles.AddRange(LinkModuleAccessories);
      articles.AddRange(WiringKitAccessories);
      articles.AddRange(StandaloneSupportAccessories);
      articles.AddRange(MountingKitAccessories);
      articles.AddRange(BusBarAdapterAccessories);
      articles.AddRange(FuseHolderAccessories);
      Articles = articles;

      // Raised only after all lists are assigned, so each flag is read against the new values;
      // without these calls listeners would keep the flags' old state.
      OnPropertyChanged(nameof(HasTerminalBlockAccessories));
      OnPropertyChanged(nameof(HasLinkModuleAccessories));
      OnPropertyChanged(nameof(HasWiringKitAccessories));
      OnPropertyChanged(nameof(HasMountingKitAccessories));
      OnPropertyChanged(nameof(HasStandaloneSupportAccessories));
      OnPropertyChanged(nameof(HasBusBarAdapterAccessories));
      OnPropertyChanged(nameof(HasFuseHolderAccessories));
   }
}
