/*
 * Holds the options for one close request: whether to start anew and extra start arguments. The
 * arguments are fixed at construction, while NewStart can still be changed.
 */
using System.Collections.Generic;

namespace Cyravex.Windows.ApplicationTermination
{

    public class CloseParameters
    {
        public CloseParameters(bool newStart, IEnumerable<string> additionalStartParameters)
        {
            NewStart = newStart;
            AdditionalStartParameters = additionalStartParameters;
        }


        public IEnumerable<string> AdditionalStartParameters { get; }

        public bool NewStart { get; set; }

    }

}
