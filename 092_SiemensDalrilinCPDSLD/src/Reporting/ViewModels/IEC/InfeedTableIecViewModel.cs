/*
 * Builds the rows of the infeed table for a report page. When feeder groups are given, a header
 * row comes first in InfeedTableData and one InfeedTableIecModel row follows for each group, in
 * the order given; with null input the table height is still set but the collection stays empty.
 */
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.SLD.Common;
using Siemens.Dalrilin.CPD.SLD.Reporting.Model;
using Siemens.Dalrilin.CPD.SLD.ViewModels;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using Cyravex.Shared.Units;

namespace Siemens.Dalrilin.CPD.SLD.Reporting.ViewModels.IEC
{
    internal class InfeedTableIecViewModel : SldViewModelBase
    {
        #region   Constructor

        public InfeedTableIecViewModel(IEnumerable<IFeederGroup> loadFeederModels, ICpdService cpdService)
        {
            Height = SldConstants.TableHeight;
            if (loadFeederModels != null)
            {
                // The header row uses the base model type and is added before any group row, so it
                // always sits at index 0.
                var infeedTableSchemaRowModel = new InfeedTableBaseModel(cpdService);
                infeedTableSchemaRowModel.AddRowHeaders();
                InfeedTableData.Add(infeedTableSchemaRowModel);

                foreach (var loadFeederGroup in loadFeederModels)
                {
                    //Add load feeder row information to list.
                    InfeedTableData.Add(new InfeedTableIecModel(loadFeederGroup, cpdService) );
                   
                }
            }
        }
        #endregion

        /// <summary>
        /// Created once and exposed without a setter, so callers can change its items but cannot
        /// replace the collection.
        /// </summary>
        public ObservableCollection<InfeedTableBaseModel> InfeedTableData { get; } =
            new ObservableCollection<InfeedTableBaseModel>();
    }
}
