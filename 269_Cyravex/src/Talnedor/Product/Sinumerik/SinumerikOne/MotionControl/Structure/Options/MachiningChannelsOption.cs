/*
 * Integer option that reads and writes MachiningChannels directly on AxesModelOne. The maximum for
 * the selected PPU is looked up once in the constructor and used only as a header text argument.
 * Max stays int.MaxValue, so values are not capped by it. The value is never marked as provided
 * externally.
 */
using Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.MotionControl.Model;
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.MotionControl.Data;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.BasicDevice;
using Cyravex.Talnedor.Product.Sinumerik.Core.Structure;
using Cyravex.Talnedor.Product.Sinumerik.Core.Persistence;

namespace Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.MotionControl.Structure.Options
{
	internal class MachiningChannelsOption : IntegerOption
	{
		private readonly AxesModelOne _model;
		private readonly ISinumerikOneDataProvider _dataProvider;
		private readonly IPersistenceOne _persistence;


		protected override object[] HeaderTextArgs { get; }

		public MachiningChannelsOption(
			ILocalizationService localizationService,
			AxesModelOne model,
			ISinumerikOneDataProvider dataProvider,
			IPersistenceOne persistence) : base(localizationService)
		{
			_model = model;
			_dataProvider = dataProvider;
			_persistence = persistence;
			// Must run after the fields are assigned, because GetMax reads _persistence and
			// _dataProvider.
			HeaderTextArgs = [GetMax()];
		}

		public override bool Enabled => true;
		protected override string HeaderId => "Sinumerik.MotionControl.MachiningChannels.Header";
		public override int Max => int.MaxValue;
		public override int Min => 0;
		public override int Step => 1;

		public override int Value
		{
			get => _model.MachiningChannels;
			set => _model.MachiningChannels = value;
		}

		public override bool ValueProvidedExternally => false;
		public override bool Visible => true;

		private int GetMax()
		{
			var ppuType = _persistence.LoadFilterSoftwareModel().SelectedPpu;
			// A null PPU selection is replaced with an empty string before the lookup.
			return _dataProvider.MaxMachiningChannels(ppuType ?? "");
		}
	}
}
