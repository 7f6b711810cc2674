/*
 * Keeps one factory per element type name and creates each one on first request. It does this by
 * searching a fixed list of concrete IGraphElement types and passing them, with their
 * Persistent-marked properties, to a caller-supplied creator. Lookups and additions both happen
 * under a lock on the factory dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Cyravex.Graph;

namespace Cyravex.XGraph
{
    public class GraphElementFactoryCache<T> where T : GraphElementFactoryBase
    {
        private readonly Dictionary<string, T> _graphElementFactories = new Dictionary<string, T>();
        private readonly IEnumerable<Type> _graphElementTypes;
        private readonly Func<Type, IEnumerable<PropertyInfo>, T> _factoryCreator;

        public GraphElementFactoryCache(IEnumerable<Type> typesInAssembly, Func<Type, IEnumerable<PropertyInfo>, T> factoryCreator)
        {
            var graphElementInterface = typeof(IGraphElement);
            // The filtered type list is built once here, so later lookups do not enumerate the
            // assembly types again.
            _graphElementTypes = typesInAssembly
                .Where((graphElementInterface.IsAssignableFrom)).Where(type => !type.IsInterface).ToList();
            _factoryCreator = factoryCreator;
        }

        private T AddNewGraphElementFactory(string elementTypeName)
        {
            // Matching uses the simple type Name, so if two types share that name, the first one
            // in the list wins.
            var type = _graphElementTypes.FirstOrDefault(t => t.Name == elementTypeName);
            if (null == type)
            {
                // An unknown element type name fails here instead of returning null.
                throw new XGraphException(elementTypeName);
            }

            var setableProperties = GetPersistentProperties(type);
            var factory = _factoryCreator(type, setableProperties);
            _graphElementFactories.Add(elementTypeName.InternOrNull(), factory);


            return factory;
        }

        public T GetGraphElementFactory(string elementTypeName)
        {
            // The lock makes the check and the add a single step, so two callers asking for a new
            // name cannot both run Add, which would throw on the duplicate key.
            lock (_graphElementFactories)
            {
                if (!_graphElementFactories.TryGetValue(elementTypeName, out var factory))
                {
                    factory = AddNewGraphElementFactory(elementTypeName);
                }

                return factory;
            }
        }

        private static IEnumerable<PropertyInfo> GetPersistentProperties(Type type)
        {
            // Only public properties carrying PersistentAttribute, including inherited attributes,
            // are settable. The query is lazy and is evaluated when the factory enumerates it.
            return from p in type.GetProperties()
                   let customAttributes = p.GetCustomAttributes(true)
                   where customAttributes.OfType<PersistentAttribute>().Any()
                   select p;
        }
    }
}
