/*
 * Extends the module-selected state with three more keys, BackgroundAppModule, Identifiable and
 * View, each read and written under its own name.
 */
using Cyravex.Collections.Generic;

namespace Cyravex.Base.SelectionTool.States
{
    public class ModuleInDialogSelectedState : ApplicationModuleSelectedState
    {
        public ModuleInDialogSelectedState()
        {
            // This runs after the base constructor, so these keys are added after the base's
            // three.
            InputKeys.Add(nameof(BackgroundAppModule));
            InputKeys.Add(nameof(Identifiable));
            InputKeys.Add(nameof(View));
        }

        public string BackgroundAppModule
        {
            get
            {
                return KeyValues.GetKeyValue<string, object>(nameof(BackgroundAppModule)) as string;
            }

            set
            {
                KeyValues.SetKeyValue<string, object>(nameof(BackgroundAppModule), value);
            }
        }

        public IIdentifiable<string> Identifiable
        {
            get
            {
                // A stored value that does not implement IIdentifiable<string> reads back as null.
                return KeyValues.GetKeyValue<string, object>(nameof(Identifiable)) as IIdentifiable<string>;
            }

            set
            {
                KeyValues.SetKeyValue<string, object>(nameof(Identifiable), value);
            }
        }

        public string View
        {
            get
            {
                return KeyValues.GetKeyValue<string, object>(nameof(View)) as string;
            }

            set
            {
                KeyValues.SetKeyValue<string, object>(nameof(View), value);
            }
        }
    }
}
