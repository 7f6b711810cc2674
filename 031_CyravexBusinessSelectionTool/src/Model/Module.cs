using System;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace Cyravex.Business.SelectionTool.Model
{
    /// <summary>
    /// Represents an article that is a module
    /// </summary>
    [Serializable]
    [DebuggerDisplay("Id={Id}, Name={Name}, Mlfb={Mlfb}, Type={Type}")]
    public class Module : Article
    {
        /// <summary>
		/// Creates a new module
		/// </summary>
		/// <param name="mlfb">the MLFB for the module</param>
        public Module(string mlfb)
            : base(mlfb)
        {
			// Set after the base constructor runs, so each new module carries the type tag Module.
			Type = "Module";
        }

        /// <summary>
		/// The constructor is used for deserialization
		/// </summary>
		protected Module(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }

		///	<seealso cref="ICloneable.Clone()"/>
        public override object Clone()
        {
            // Only the MLFB passes through the constructor; CopyPropertiesTo copies the rest.
            var clone = new Module(Mlfb);
            CopyPropertiesTo(clone);
            return clone;
        }

		/// <see cref="IGraphElement.Update(object)"/>
        public void Update(object obj)
        {
            var module = obj as Module;
            // A null argument also fails the cast, so it raises this ArgumentException too, before
            // base.Update is reached.
            if (null == module)
            {
                throw new ArgumentException("obj is not of type Module");
            }
            base.Update(obj);
        }

    }
}
