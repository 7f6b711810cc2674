/*
 * Writes an option group tree to the info log, one line per node with its id and runtime type.
 * Each level is indented by three more spaces. Groups recurse into their children, and other items
 * become leaf lines.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Model;
using Cyravex.Logging;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Helper;

public class OptionGroupDebugHelper
{
    public static void DumpOptionGroup(OptionGroup optionGroup)
    {
        GLog.Info(optionGroup, "Dumping OptionGroup " + optionGroup.Id.ToString());

        DumpOptionGroup(optionGroup, 1);
    }

    private static void DumpOptionGroup(OptionGroup optionGroup, int level)
    {
        // Example: at level 2 the line starts with one space plus six spaces, then "+ " and the
        // id.
        GLog.Info(optionGroup, " " + new string(' ', level * 3) + "+ " + optionGroup.Id + "  (" + optionGroup.GetType() + ")");

        foreach (var identifiable in optionGroup.Identifiables)
        {
            if (identifiable is OptionGroup group)
            {
                DumpOptionGroup(group, level + 1);
            }
            else
            {
                DumpOption(identifiable, level + 1);
            }
        }
    }

    private static void DumpOption(TextIdentifiable option, int level)
    {
        GLog.Info(option, " " + new string(' ', level * 3) + "+ " + option.Id + "  (" + option.GetType() + ")");
    }
}
