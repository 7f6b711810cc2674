/*
 * Holds the rows and two load-level values shown by a read-only load-cycle table.
 * LoadCycleDataChange ignores null, rebuilds the rows from the cycle's segments through
 * LoadSections, then copies the two values. The bound list always keeps at least one row, and it
 * is only rewritten when the new rows differ from the current ones.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Microsoft.Practices.Prism.Mvvm;
using Shared.Load.DomainModel.LoadCycle.DomainObjects;

namespace Desktop.Load.UI.Frontend.LoadCycle.ViewModels
{
	public class ReadonlyTableEditorViewModel : BindableBase
	{
		private double _additionalInertiaMotorSide;
		private bool _frictionInBreak;

		public ReadonlyTableEditorViewModel()
		{
			LoadCycLoadData = new BindingList<SectionViewModel>();
			LoadCycLoadData.Add(new SectionViewModel());
		}

		public BindingList<SectionViewModel> LoadCycLoadData { get; internal set; }
		public double AdditionalInertiaMotorSide
		{
			get { return _additionalInertiaMotorSide; }
			set { SetProperty(ref _additionalInertiaMotorSide, value); }
		}

		public bool FrictionInBreak
		{
			get { return _frictionInBreak; }
			set { SetProperty(ref _frictionInBreak, value); }
		}

		internal void LoadCycleDataChange(LoadCycleData loadCycle)
		{
			if (loadCycle == null)
			{
				return;
			}

			LoadSections(loadCycle);

			// The fields are written directly, bypassing SetProperty, so both change notifications
			// are raised explicitly below.
			_frictionInBreak = System.Convert.ToBoolean(loadCycle.Load.FrictionInBreak);
			_additionalInertiaMotorSide = loadCycle.Load.AdditionalInertiaMotorSide;
			OnPropertyChanged(() => FrictionInBreak);
			OnPropertyChanged(() => AdditionalInertiaMotorSide);
		}

		internal void LoadSections(LoadCycleData loadCycle)
		{
			var newList = new List<SectionViewModel>(loadCycle.Load.LoadSegments.Count);
			var counter = 1;
			foreach (var segment in loadCycle.Load.LoadSegments)
			{
				newList.Add(new SectionViewModel(segment, counter, false));
				++counter;
			}

			// A cycle with no segments gets the same single blank row the constructor creates.
			if (newList.Count == 0)
			{
				LoadCycLoadData.Clear();
				LoadCycLoadData.Add(new SectionViewModel());
				return;
			}

			// When Helpers.AreEqual reports a match, the bound list is left as is and fires no
			// Clear or Add change events.
			if (Helpers.AreEqual(LoadCycLoadData, newList))
			{
				return;
			}

			LoadCycLoadData.Clear();
			foreach (var newItem in newList)
			{
				LoadCycLoadData.Add(newItem);
			}
		}
	}
}
