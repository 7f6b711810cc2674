/*
 * Application state with two string input keys, BackgroundAppModule and View, stored in the
 * inherited key-value store under their property names.
 */
using Cyravex.Collections.Generic;

namespace Cyravex.Base.SelectionTool.States
{
    public class ApplicationWaitingForInputState : ApplicationState
    {
        public ApplicationWaitingForInputState()
        {
            // The keys are added in the constructor, so every instance declares them before any
            // value is set.
            InputKeys.Add(nameof(BackgroundAppModule));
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
