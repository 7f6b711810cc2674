/*
 * Builds a patch chain from recorded change entries. A root patch is made from a starting value,
 * then the factory turns each entry into a child patch of the one before it and appends it. Each
 * entry is a list of two or three objects whose last item decides whether the factory is asked to
 * add, remove or replace.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.Specialized;
using Cyravex.ComponentModel;

namespace Cyravex.Undo
{
  public class RecordedObjectsPatchGroup<TPatchValue, TState> : StatePatchGroup<TPatchValue, TState>
  {
    private readonly AbstractPatchFactory<TPatchValue> _factory;

    public RecordedObjectsPatchGroup(AbstractPatchFactory<TPatchValue> factory)
    {
      if (factory == null)
        throw new ArgumentNullException("factory");

      _factory = factory;
    }

    public void AddFromPatchValue(TPatchValue value)
    {
      // Existing patches are dropped without being disposed, and the chain restarts from this
      // value.
      _patches.Clear();

      var patch = _factory.CreatePatch(value);
      if (patch == null)
        throw new PatchGroupException("patch could not be created");

      _patches.Add(patch);
    }

    public void AddFromRecordedObjects(IEnumerable<IEnumerable<object>> recordedObjects)
    {
      if (recordedObjects == null)
        throw new ArgumentNullException("recordedObjects");

      var objectList = recordedObjects.ToList();
      // An empty outer sequence changes nothing and does not even create a root.
      if (!objectList.Any())
        return;

      // The first patch is the chain root that the new entries hang from.
      var lastPatch = _patches.FirstOrDefault();
      if (lastPatch == null)
      {
        // With no root yet, the first item of the first entry must be a TPatchValue and seeds the
        // root; an empty first entry throws here.
        var obj = objectList.First().ToList()[0];
        if (!(obj is TPatchValue))
        {
          var type = typeof(TPatchValue);
          throw new PatchGroupException("recorded object is not of type " + type.FullName);
        }

        AddFromPatchValue((TPatchValue) obj);

        lastPatch = _patches.FirstOrDefault();
      }

      // The entry that seeded the root is also turned into a patch here; entries are appended with
      // Add rather than AddPatch, so no placement check runs.
      AddFromRecordedObjects(lastPatch, objectList);      
    }

    /// <remarks> 
    /// We must be extremly careful here!
    /// Make shure that the first element is the older recorded object
    /// and each item of the list has a relationship to its predecessor
    /// and each item greater 0 has a relationship to its successor
    /// </remarks>
    public void AddFromRecordedObjects(AbstractPatch<TPatchValue> parent, IEnumerable<IEnumerable<object>> recordedObjects)
    {
      // Each entry reassigns parent, so the next patch is created as a child of the one just made.
      foreach (var objectList in recordedObjects)
      {
        var actionValue = NotifyCollectionChangedAction.Add;
        bool callAction = false;

				var objectsList = objectList.ToList();
				// With two items, the second must be a collection action or an
				// ObjectChangedEventArgs; with three, the third must be a collection action; any
				// other count or type throws.
				switch (objectsList.Count)
        {
          // a removed or replaced collection or a changed periodic
          case 2:
          {
            var type = objectsList[1];
            if (type is NotifyCollectionChangedAction)
            {
              actionValue = (NotifyCollectionChangedAction) type;
              callAction = true;
              break;
            }
            if (type is ObjectChangedEventArgs)
            {
              // An object change becomes a Replace patch without looking at any collection action.
              callAction = false;
              break;
            }
            throw new PatchGroupException("invalid recorded object");
          }

          // an a changed collection
          case 3:
          {
            var collectionChangedAction = objectsList[2];
            if (!(collectionChangedAction is NotifyCollectionChangedAction))
              throw new PatchGroupException("invalid recorded object");

            actionValue = (NotifyCollectionChangedAction) collectionChangedAction;
            callAction = true;

            break;
          }
          default:
            throw new PatchGroupException("invalid recorded object");
        }

        if (!callAction)
        {
          // The whole entry list is passed as the action value with a null location, leaving its
          // interpretation to the factory.
          parent = _factory.CreatePatch<object, object>(parent, null, PatchFactoryAction.Replace, objectsList);
          _patches.Add(parent);
          continue;
        }

        // Add, Remove and Replace collection actions map to the factory actions of the same name.
        switch (actionValue)
        {
          case NotifyCollectionChangedAction.Add:
            parent = _factory.CreatePatch<object, object>(parent, null, PatchFactoryAction.Add, objectsList);
            break;

          case NotifyCollectionChangedAction.Remove:
            parent = _factory.CreatePatch<object, object>(parent, null, PatchFactoryAction.Remove, objectsList);
            break;

          case NotifyCollectionChangedAction.Replace:
            parent = _factory.CreatePatch<object, object>(parent, null, PatchFactoryAction.Replace, objectsList);
            break;
        }

        _patches.Add(parent);
			}
    }
  }
}
