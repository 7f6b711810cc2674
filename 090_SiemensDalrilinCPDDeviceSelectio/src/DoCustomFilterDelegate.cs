using System.Collections.Generic;
using Siemens.Dalrilin.PmdDataLib.Common;

namespace Siemens.Dalrilin.CPD.DeviceSelection
{
    /// <summary>
    /// Generic delegate used for custom filtering.
    /// 
    /// <note type="note">Example: For each MCB there are numerous PmdValues which describes all available characteristics</note>
    /// <note type="note">inPostFilter is used to realize a filer configuration with two stages. Each DB log quantities for the first stage and the post stage</note>
    /// 
    /// </summary>
    public delegate bool DoCustomFilterDelegate(string mlfb, PmdDescr pmdDescr, IList<object> customValues, PmdValue pmdValue, bool inPostFilter);
}
