/*
 * Declares the creation methods for every level of the structure the add actions build: container,
 * structured context, group, category and element.
 */
namespace Cyravex.Structures
{
    public abstract class AbstractStructuredContextFactory
    {
        public abstract Category CreateCategory(string name);

        public abstract Element CreateElement(string id = null, string name = null, string type = null);

        public abstract Group CreateGroup(string name);

        public abstract StructuredContext CreateStructuredContext(string name);

        public abstract StructuredContextContainer CreateStructuredContextContainer();
    }
}
