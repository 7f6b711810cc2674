using System.Collections.Generic;

namespace Desktop.Common.Infrastructure.Commons.Printing
{
    /// <summary>
    /// Container for all data to be printed as part of the details and options section
    /// in the dossier.
    /// </summary>
    public class DetailsAndOptionsData : GeneralData
    {
        /// <summary>
        /// List of options with their respective Mlfb as a string and 
        /// the information about the TypeFrags of the Mlfb.
        /// </summary>
        public List<Option> OptionWMlfbs { get; set; }
    }
}
