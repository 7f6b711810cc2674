/*
 * Converts objects to and from byte arrays with BinaryFormatter, and builds deep clones by a round
 * trip through those bytes. Every object in the graph must be serializable, otherwise Serialize
 * throws a SerializationException.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace Cyravex.Runtime.Serialization
{
    public static class SerializationHelper
    {
		/// <summary>
		///     Performs a deep clone of a given serializable object.
		///     Usage: TypedObj deepClone = DeepClone(origObject) as TypedObj;
		/// </summary>
		/// <param name="obj">The object to be deep cloned.</param>
		/// <returns>A deep clone of the given object.</returns>
		public static object DeepClone(object obj)
        {
            // The clone shares no references with obj, because it is rebuilt from bytes. The cost
            // grows with the size of the whole graph.
            return Deserialize(Serialize(obj));
        }


		/// <summary>
		///     Performs a deep clone of a given serializable object.
		///     Usage: TypedObj deepClone = DeepClone(origObject) as TypedObj;
		/// </summary>
		/// <param name="obj">The object to be deep cloned.</param>
		/// <returns>A deep clone of the given object.</returns>
		public static T DeepClone<T>(object obj)
        {
            // Casts the clone to T. A type mismatch throws InvalidCastException rather than
            // returning null.
            return Deserialize<T>(Serialize(obj));
        }


        /// <summary>
        ///     Serializes an object into a binary array.
        ///     Notice: the object must support being serializable.
        /// </summary>
        /// <param name="obj">The object to serialize. </param>
        /// <returns>A byte array representing the serialized object. </returns>
        public static byte[] Serialize(this object obj)
        {
            using (var ms = new MemoryStream())
            {
                var bfm = new BinaryFormatter();
                bfm.Serialize(ms, obj);
                ms.Position = 0;

                // Returns a copy of everything written, and the stream is disposed on return.
                return ms.ToArray();
            }
        }


        /// <summary>
        ///     De-serializes an object stored in a binary array.
        /// </summary>
        /// <param name="bytes">The binary data from where to load and de-serialize the object. </param>
        /// <returns>The de-serialized object. </returns>
        public static object Deserialize(byte[] bytes)
        {
            using (var ms = new MemoryStream(bytes))
            {
                var bfm = new BinaryFormatter();
                // Reads one object graph from the start of the array. Bytes not produced by
                // Serialize throw a SerializationException.
                object obj = bfm.Deserialize(ms);
                return obj;
            }
        }


        /// <summary>
        ///     De-serializes an object stored in a binary array.
        /// </summary>
        /// <param name="bytes">The binary data from where to load and de-serialize the object. </param>
        /// <returns>The de-serialized object. </returns>
        public static T Deserialize<T>(this byte[] bytes)
        {
            // Extension on byte[] and the counterpart of Serialize, so bytes.Deserialize<T>()
            // reverses obj.Serialize().
            return (T) Deserialize(bytes);
        }
    }
}
