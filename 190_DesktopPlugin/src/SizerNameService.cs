/*
 * Forwards name creation to the assignable NameService, which must be set before CreateName is
 * called.
 */
using Desktop.Common.PlugIn.Types;

namespace Desktop.Plugin
{
    public class SizerNameService : INameService, ISizerNameService
    {
        public Cyravex.Plugin.INameService NameService { get; set; }
        public string CreateName(Cyravex.Plugin.IGroup group, string textId)
        {
            return NameService.CreateName(group, textId);
        }
    }
}
