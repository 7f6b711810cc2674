/*
 * Keeps a concatenated string of article numbers for a DC link's braking modules and raises
 * ProductArticlesChanged whenever it is set. Initialize registers with the change observer for the
 * DC link and for each braking module, then builds the string. Each Notify first adjusts the
 * per-module registrations from the link's notifications and re-reads the module list, then
 * rebuilds the string. Deinitialize drops all registrations at once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Controller;
using Shared.Common.DomainModel.Commons;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.Infrastructure.Commons.NotificationHandling;
using Shared.DCLink.Infrastructure.Adapter.Interfaces;

namespace Desktop.DCLink.UI.Backend;

public class ProductArticlesController : IController, IChangeNotifiable
{
   private readonly IChangeObserver _changeObserver;
   private readonly IReadOnlyDCLink _dcLink;

   /// <summary>
   /// Read in the constructor and again only when a DC link notification carries existence-change
   /// info; Initialize registers for this initial list.
   /// </summary>
   private IList<IBrakingModule> _brakingModules;

   private string _productNumbers;

   public ProductArticlesController(IChangeObserver changeObserver, IReadOnlyDCLink dcLink)
   {
      _changeObserver = changeObserver;
      _dcLink = dcLink;
      _brakingModules = _dcLink.GetBrakingModules();
   }

   public event EventHandler ProductArticlesChanged;

   public string ProductNumbers
   {
      get => _productNumbers;
      protected set
      {
         _productNumbers = value;
         ProductArticlesChanged?.Invoke(this, EventArgs.Empty);
      }
   }

   public void Initialize()
   {
      _changeObserver.Register(this, _dcLink.Id, [80021]);

      foreach (var brakingModule in _brakingModules)
      {
         RegisterBrakingModule(brakingModule.Id);
      }

      UpdateProductArticles();
   }

   public void Deinitialize()
   {
      _changeObserver.UnRegisterAll(this);
   }

   /// <summary>
   /// A null or empty module list yields an empty string and still raises ProductArticlesChanged.
   /// Otherwise articles are appended in list order with no separator, and the property is set
   /// after each module, so the event fires once per module and the last value holds the full
   /// string.
   /// </summary>
   private void UpdateProductArticles()
   {
      if (_brakingModules == null || _brakingModules.Count == 0)
      {
         ProductNumbers = string.Empty;
         return;
      }

      var articlesStringBuilder = new StringBuilder();

      foreach (var brakingModule in _brakingModules)
      {
         var articles = brakingModule.GetArticles();

         articlesStringBuilder.Append(articles.GetArticlesAsString());

         ProductNumbers = articlesStringBuilder.ToString();
      }
   }

   private void RegisterBrakingModule(string brakingModuleId)
   {
      _changeObserver.Register(this, brakingModuleId, [81000]);
   }

   /// <summary>
   /// Collects the non-null extra info from notifications carrying the id registered for the DC
   /// link; when there is none, registrations and the module list stay unchanged. Otherwise it
   /// unregisters first, then registers, and then re-reads the modules so the next rebuild sees the
   /// current set.
   /// </summary>
   private void DcLinkOnBrakingModuleCreatedOrRemoved(IReadOnlySet<OccurredNotifications> notifications)
   {
      var objectExistenceInfos = notifications.SelectMany(x => x.GetNotifications())
         .Where(x => x.NotificationId == 80021)
         .Select(x => x.AdditionalInfo).Where(x => x is not null).ToArray();

      if (!objectExistenceInfos.Any())
      {
         return;
      }

      foreach (var objectRemovedInfo in objectExistenceInfos
         .Where(x => x.ObjectExistenceChanges.Any(y => y.ChangeType == ObjectChangeType.Deleted))
         .SelectMany(x => x.ObjectExistenceChanges))
      {
         UnregisterBrakingModule(objectRemovedInfo.ChangedObjectId);
      }

      foreach (var objectAddedInfo in objectExistenceInfos
         .Where(x => x.ObjectExistenceChanges.Any(y => y.ChangeType == ObjectChangeType.Created))
         .SelectMany(x => x.ObjectExistenceChanges))
      {
         RegisterBrakingModule(objectAddedInfo.ChangedObjectId);
      }

      _brakingModules = _dcLink.GetBrakingModules();
   }

   private void UnregisterBrakingModule(string brakingModuleId)
   {
      _changeObserver.UnRegister(this, brakingModuleId);
   }

   /// <summary>
   /// Registrations and the module list are updated before the articles string is rebuilt, because
   /// the rebuild reads that list.
   /// </summary>
   public void Notify(IReadOnlySet<OccurredNotifications> notifications)
   {
      DcLinkOnBrakingModuleCreatedOrRemoved(notifications);
      UpdateProductArticles();
   }

   Type IChangeNotifiable.GetType()
   {
      return GetType();
   }
}
