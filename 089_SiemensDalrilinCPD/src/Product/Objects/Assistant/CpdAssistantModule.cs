/*
 * Hosts the assistant view. OnShow builds a CpdAssistantViewModel over the graph with IEC
 * preselected and records the opening in statistics. OnHide disposes that view model when it
 * implements IDisposable, and OnChange keeps its infeed in step with the graph. On each change the
 * infeed is kept only while its group is still among its parent's ordered groups, in which case
 * the load feeder status is refreshed. Otherwise the infeed is cleared and the electrical
 * standards toggles are enabled again.
 */
using System;
using System.Globalization;
using Siemens.Dalrilin.CPD.Common;
using System.ComponentModel;
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.CpdAssistant.ViewModel;

namespace Siemens.Dalrilin.CPD.Product.Objects.Assistant;

public class CpdAssistantModule : CpdAssistantModuleBase
{
   private readonly ICpdAssistant m_CpdAssistant;
   private readonly ICpdStatistics m_CpdStatistics;

   public CpdAssistantModule(ICpdAssistant cpdAssistant, ICpdStatistics cpdStatistics)
   {
      m_CpdAssistant = cpdAssistant;
      m_CpdStatistics = cpdStatistics;
   }

   public override void OnChange(INotifyPropertyChanged viewModel, GraphChangeSet changes)
   {
      var cpdAssistantViewModel = viewModel as CpdAssistantViewModel;
      var cpdAssistant = cpdAssistantViewModel?.CpdAssistant;
      // There is nothing to check when the view model is of another type or no infeed is set.
      if (cpdAssistant?.Infeed == null)
      {
         return;
      }

      var infeedGroup = cpdAssistant.Infeed.Group;
      var parentGroup = infeedGroup.GetParent();
      var shouldBeUpdated = false;
      // A group with no parent is treated as removed, so the infeed is cleared below.
      if (parentGroup != null)
      {
         foreach (var group in parentGroup.GetOrderedGroups())
         {
            if (group.Id == infeedGroup.Id) shouldBeUpdated = true;
         }
      }

      if (shouldBeUpdated == true)
      {
         cpdAssistant.UpdateLoadFeederStatus();
      }
      else
      {
         cpdAssistantViewModel.AreElectricalStandardsTogglesEnabled = true;
         cpdAssistant.Infeed = null;
      }
   }

   public override void OnHide(INotifyPropertyChanged viewModel)
   {
      var disposableViewModel = viewModel as IDisposable;
      disposableViewModel?.Dispose();
   }

   public override INotifyPropertyChanged OnShow(IReadOnlyGraph graph)
   {
      var viewModel = new CpdAssistantViewModel(m_CpdAssistant, graph);
      // IEC toggle is enabled by default
      viewModel.IsIecSelected = true;

      m_CpdStatistics.RecordCpdAssistantOpened();

      return viewModel;
   }

   public override string GetTitle(CultureInfo culture)
   {
      return TextProvider.GetText("CpdAssistantName", culture);
   }

   public void EnableCpdAssistant(bool enable)
   {
      m_CpdAssistant.EnableCpdAssistant(enable);
   }
}
