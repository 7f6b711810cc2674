using System.Collections.Generic;
using System.Collections.ObjectModel;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.SLD.Common;
using Siemens.Dalrilin.CPD.SLD.Reporting.Model;
using Siemens.Dalrilin.CPD.SLD.ViewModels;

namespace Siemens.Dalrilin.CPD.SLD.Reporting.ViewModels.UL;

/// <summary>
/// ViewModel Class to prepare Infeed Table Ul Model
/// </summary>
internal class InfeedTableUlViewModel : SldViewModelBase
{
	/// <summary>
	/// Table properties
	/// </summary>
	public ObservableCollection<InfeedTableBaseModel> InfeedTableData { get; } = [];

	/// <summary>
	/// Infeed Table Ul ViewModel Constructor
	/// </summary>
	/// <param name="loadFeederModels"></param>
	/// <param name="cpdService"></param>
	public InfeedTableUlViewModel(IList<IFeederGroup>? loadFeederModels, ICpdService? cpdService)
	{
		// The height is set even for a null list, so an empty table still reserves its space.
		Height = SldConstants.TableHeight;
		if (loadFeederModels == null)
		{
			return;
		}

		// The header entry is added first so it stays the first item, with one further entry per
		// feeder group in input order.
		var infeedTableModel = new InfeedTableBaseModel(cpdService);
		infeedTableModel.AddRowHeaders();
		InfeedTableData.Add(infeedTableModel);

		foreach (var loadFeederModel in loadFeederModels)
		{
			InfeedTableData.Add(new InfeedTableUlModel(loadFeederModel, cpdService));
		}
	}
}
