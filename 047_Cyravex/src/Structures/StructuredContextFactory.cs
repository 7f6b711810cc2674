/*
 * Concrete factory that builds each level of the structure. It checks names up front, so empty
 * names fail here with ArgumentNullException, the same as in the constructors.
 */
using System;

namespace Cyravex.Structures
{
    public class StructuredContextFactory : AbstractStructuredContextFactory
    {
        public override Category CreateCategory(string name)
        {
            if (string.IsNullOrEmpty(name))
                throw new ArgumentNullException("name");

            return new Category(name);
        }

        /// <summary>
        /// At least one of id, name or type must be non-empty, and only the non-empty arguments are
        /// assigned. CreateElement(type: "x") therefore yields an element with just Type set, which
        /// passes IsValid.
        /// </summary>
        public override Element CreateElement(string id = null, string name = null, string type = null)
        {
            if (string.IsNullOrEmpty(id)
                && string.IsNullOrEmpty(name)
                && string.IsNullOrEmpty(type))
            {
                throw new ArgumentException("one of the arguments id, name or type must be set");
            }

            var element = new Element();

            if (!string.IsNullOrEmpty(id))
            {
                element.Id = id;
            }

            if (!string.IsNullOrEmpty(name))
            {
                element.Name = name;
            }

            if (!string.IsNullOrEmpty(type))
            {
                element.Type = type;
            }

            return element;
        }

        public override Group CreateGroup(string name)
        {
            if (string.IsNullOrEmpty(name))
                throw new ArgumentNullException("name");

            return new Group(name);
        }

        public override StructuredContext CreateStructuredContext(string name)
        {
            if (string.IsNullOrEmpty(name))
                throw new ArgumentNullException("name");

            return new StructuredContext(name);
        }

        /// <summary>
        /// The container takes no name and starts with no contexts.
        /// </summary>
        public override StructuredContextContainer CreateStructuredContextContainer()
        {
            return new StructuredContextContainer();
        }
    }
}
