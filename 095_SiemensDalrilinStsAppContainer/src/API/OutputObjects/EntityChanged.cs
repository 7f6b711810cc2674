/*
 * Event arguments that name a changed element and the property on it. The element is typed as
 * object, so handlers must cast it.
 */
using Sts.Engine;
using System;

namespace Siemens.Dalrilin.Sts.AppContainer.API.OutputObjects
{
    public class EntityChanged : EventArgs
    {
        public object InputElement { get; }

        public string PropertyName { get; }

        public EntityChanged(object inputElement, string propertyName)
        {
            InputElement = inputElement;
            PropertyName = propertyName;
        }
    }
}
