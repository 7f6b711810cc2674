using System;
using System.Runtime.Serialization;

namespace Shared.Common.DomainModel.Commons.Enums
{
    /// <summary>
    /// Represents a validation result state serializer
    /// </summary>
    public static class StateSerializer
    {
        /// <summary>
        /// Gets a enum value of type <see cref="ValidationResult"/>
        /// <see cref="ValidationResult"/> from serializered info
        /// </summary>
        /// <param name="info">Serializer info ant the key <paramref name="name"/></param>
        /// <param name="context">Streaming context</param>
        /// <param name="name">Name key of the state</param>
        public static ValidationResult Deserialize(SerializationInfo info, StreamingContext context, string name)
        {
            // Only info is checked; a null name matches no entry and leaves the default.
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }

            // Irrelevant is returned when the key is absent, so older data without this entry
            // still deserializes.
            var state = ValidationResult.Irrelevant;
            var infoEnumerator = info.GetEnumerator();
            // The entries are scanned first because SerializationInfo.GetValue throws
            // SerializationException for a missing name.
            while (infoEnumerator.MoveNext())
            {
                if (infoEnumerator.Current.Name == name)
                {
                    state = (ValidationResult)info.GetValue(name, state.GetType());

                    break;
                }
            }

            return state;
        }
    }
}
