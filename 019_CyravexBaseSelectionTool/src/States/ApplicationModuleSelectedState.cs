/*
 * Application state that registers three input keys and keeps their values in the inherited
 * key-value store, exposing them as typed properties. Each property reads and writes under its own
 * name through nameof, so the key and the property name cannot drift apart.
 */
using Cyravex.Collections.Generic;

namespace Cyravex.Base.SelectionTool.States
{
    public class ApplicationModuleSelectedState : ApplicationState
    {
        public ApplicationModuleSelectedState()
        {
            InputKeys.Add(nameof(AppModule));
            InputKeys.Add(nameof(AdditionalInformation));
            InputKeys.Add(nameof(SubModule));
        }

        public object AdditionalInformation
        {
            get
            {
                return KeyValues.GetKeyValue<string, object>(nameof(AdditionalInformation));
            }

            set
            {
                KeyValues.SetKeyValue(nameof(AdditionalInformation), value);
            }
        }

        public string AppModule
        {
            get
            {
                // The as cast turns a stored value that is not a string into null instead of
                // throwing.
                return KeyValues.GetKeyValue<string, object>(nameof(AppModule)) as string;
            }

            set
            {
                KeyValues.SetKeyValue<string, object>(nameof(AppModule), value);
            }
        }

        public string SubModule
        {
            get
            {
                return KeyValues.GetKeyValue<string, object>(nameof(SubModule)) as string;
            }

            set
            {
                KeyValues.SetKeyValue<string, object>(nameof(SubModule), value);
            }
        }
    }
}
