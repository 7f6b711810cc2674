/*
 * SimuationOutput pairs a sequence of soft starters with a sequence of Error entries, each of
 * which exposes only an Id. Both classes are internal to this assembly.
 */
using System.Collections.Generic;

namespace Siemens.Dalrilin.Sts.AppContainer.API.OutputObjects
{
    internal class SimuationOutput
    {
        public IEnumerable<SoftStarter> FilteredList { get; }

        public IEnumerable<Error> Errors { get; }

        public SimuationOutput(IEnumerable<SoftStarter> filteredList, IEnumerable<Error> errors)
        {
            FilteredList = filteredList;
            Errors = errors;
        }
    }

    internal class Error
    {
        public string Id { get; }
    }
}
