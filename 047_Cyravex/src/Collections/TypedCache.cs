/*
 * Keeps objects in buckets keyed by exact runtime type and returns every object assignable to a
 * requested type. Lookup caches, for each requested type, the matching buckets themselves. Add
 * appends each newly created bucket to every cached type it fits, so later adds and removes show
 * up in lookups without rebuilding.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.Collections
{
	public class TypedCache
	{
		private readonly Dictionary<Type, List<object>> _objectsByType;

		// this one caches the resolve between input type and List of valid types
		private readonly Dictionary<Type, List<List<object>>> _typeMappingCache = new Dictionary<Type, List<List<object>>>();

		public TypedCache(Dictionary<Type, List<object>> initialData)
		{
			_objectsByType = initialData;
		}

		public TypedCache()
			: this(new Dictionary<Type, List<object>>())
		{
		}

		public void Add(object item)
		{
			// A null item throws NullReferenceException here.
			var type = item.GetType();
			List<object> objectList;
			if (!_objectsByType.TryGetValue(type, out objectList))
			{
				objectList = new List<object>();
				_objectsByType.Add(type, objectList);

				foreach (var type2LsitInList in _typeMappingCache)
				{
					if (type2LsitInList.Key.IsAssignableFrom(type))
						type2LsitInList.Value.Add(objectList);
				}
			}

			objectList.Add(item);
		}

		public void Clear()
		{
			_objectsByType.Clear();
			_typeMappingCache.Clear();
		}
		public IEnumerable<T> Lookup<T>()
		{
			var targetType = typeof(T);
			List<List<object>> assignableObjectsList;
			if (!_typeMappingCache.TryGetValue(targetType, out assignableObjectsList))
			{
				assignableObjectsList = new List<List<object>>();
				foreach (var entry in _objectsByType)
				{
					if (targetType.IsAssignableFrom(entry.Key))
					{
						assignableObjectsList.Add(entry.Value);
					}
				}

				_typeMappingCache.Add(targetType, assignableObjectsList);
			}

			// Distinct collapses an object added twice into one result; the returned list is a
			// fresh copy.
			return
				assignableObjectsList.SelectMany(l => l)
					.Distinct()
					.ToList()
					.Cast<T>()
					.ToList();
		}

		public void Remove(object item)
		{
			this.Remove(new[] { item });
		}

		public void Remove(params object[] items)
		{
			foreach (var item in items)
			{
				var type = item.GetType();
				List<object> objectList;
				if (_objectsByType.TryGetValue(type, out objectList))
				{
					// Removes one occurrence; an emptied bucket stays, so cached lookups keep
					// referencing it.
					objectList.Remove(item);
				}
			}
		}
	}
}
