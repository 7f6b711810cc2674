/*
 * Holds the display data for one slot: its position and size, the line geometry string, the Mlfb
 * placed in it, and the edit and select commands. One constructor takes the geometry as a
 * rectangle; the other copies it from a SlotInformation, which only that constructor keeps. Only
 * IsEnabled and IsSelected can change afterwards, and they notify only on an actual change.
 */
using System.Drawing;
using System.Windows.Input;
using Cyravex.Product.Dalrilin.Configurator;
using Cyravex.Windows.Prism;

namespace Cyravex.Talnedor.Product.DalrilinConfigurator.Configurator2.ViewModels
{
	internal class SlotViewModel : ViewModelBase
	{
		private bool _isEnabled;

		private bool _isSelected;

		public string AddTextId
		{
			get
			{
				// Only the slot named exactly "Main" has an add text; every other slot returns
				// null.
				if (!(SlotName == "Main"))
				{
					return null;
				}
				return "Dalrilin_Slot_AddMainModule";
			}
		}

		public ICommand EditCommand { get; }

		public bool HasMlfb => !string.IsNullOrEmpty(Mlfb);

		public int Height { get; }

		public bool IsEnabled
		{
			get
			{
				return _isEnabled;
			}
			set
			{
				if (_isEnabled != value)
				{
					_isEnabled = value;
					OnPropertyChanged("IsEnabled");
				}
			}
		}

		public bool IsSelected
		{
			get
			{
				return _isSelected;
			}
			set
			{
				if (_isSelected != value)
				{
					_isSelected = value;
					OnPropertyChanged("IsSelected");
				}
			}
		}

		/// <summary>
		/// Get-only and set by neither constructor, so it is always true.
		/// </summary>
		public bool IsSiblingOfSlotWithModule { get; } = true;

		public string LineGeometry { get; }

		public string Mlfb { get; }

		public ICommand SelectCommand { get; }

		public SlotInformation SlotInformation { get; }

		public string SlotName { get; }

		public int Width { get; }

		public int X { get; }

		public int Y { get; }

		public SlotViewModel(string slotName, string mlfb, ICommand editCommand, ICommand selectCommand, Rectangle slotGeometry, string lineGeometry, bool slotEnabled)
		{
			SlotName = slotName;
			Mlfb = mlfb;
			EditCommand = editCommand;
			SelectCommand = selectCommand;
			X = slotGeometry.X;
			Y = slotGeometry.Y;
			Width = slotGeometry.Width;
			Height = slotGeometry.Height;
			LineGeometry = lineGeometry;
			// Assigned through the property, so a change notification fires during construction
			// when the value is true.
			IsEnabled = slotEnabled;
		}

		public SlotViewModel(SlotInformation slotInformation, string mlfb, ICommand editCommand, ICommand selectCommand)
		{
			SlotName = slotInformation.Name;
			SlotInformation = slotInformation;
			Mlfb = mlfb;
			EditCommand = editCommand;
			SelectCommand = selectCommand;
			X = slotInformation.X;
			Y = slotInformation.Y;
			Width = slotInformation.Width;
			Height = slotInformation.Height;
			LineGeometry = slotInformation.LineGeometry;
			IsEnabled = slotInformation.Enabled;
		}
	}
}
