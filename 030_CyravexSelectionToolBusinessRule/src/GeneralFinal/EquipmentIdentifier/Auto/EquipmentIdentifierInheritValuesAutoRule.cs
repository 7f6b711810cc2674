/*
 * Pushes a device's equipment unit and location down to its modules and racks, based on changes
 * recorded in the active change-tracking transaction. OnDeviceSelected takes the transaction's
 * recorded objects and passes them to InheritValues. FilterRecords turns each raw record into a
 * pair of an element and a property name. A change to the device's own properties triggers a bulk
 * overwrite of all its modules and racks. Entries for newly added modules only fill gaps using the
 * device's values. When runs the base device iteration only after ResetEquipmentIdentifierAutoRule
 * is done.
 */
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ComponentModel;
using Cyravex.Graph;
using Cyravex.Business.SelectionTool.Model;
using System.Collections.Specialized;
using Cyravex.Business.SelectionTool.Facts;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.SelectionTool.Business.Rules.GeneralFinal.EquipmentIdentifier.Extensions;
using Cyravex.SelectionTool.Business.Rules.GeneralInitial;

namespace Cyravex.SelectionTool.Business.Rules.GeneralFinal.EquipmentIdentifier.Auto;

public class EquipmentIdentifierInheritValuesAutoRule : BaseDeviceAutoRule
{
    /// <summary>
    /// The service is resolved again on every access rather than cached.
    /// </summary>
    private IChangeTrackingService ChangeTrackingService => FactLocator.ResolveGlobal<IChangeTrackingService>();
    
    /// <summary>
    /// Each record is a list of objects whose shape shows the kind of change. Three items ending in
    /// Replace describe a property change, and two items ending in Add describe an added element.
    /// Records that match neither shape contribute nothing.
    /// </summary>
    private IEnumerable<KeyValuePair<Identifiable, string>> FilterRecords(
        IEnumerable<IEnumerable<object>> recordedObjects,
        Device device)
    {
        var filteredList = new List<KeyValuePair<Identifiable, string>>();
        foreach (var enumerable in recordedObjects.ToList())
        {
            var objects = enumerable.ToList();

            UpdateExisting(device, objects, filteredList);
            UpdateAdded(objects, filteredList);
        }

        return filteredList;
    }

    /// <summary>
    /// Overwrites the location on every module and rack of the device and clears each one's
    /// auto-corrected flag. A null or "EquipmentLocation.None" value removes the property instead
    /// of storing the marker.
    /// </summary>
    private void InheritSelectedLocationValue(Device device, string? propertyValue)
    {
        foreach (var item in device.GetArticlesAll<Module>(SolutionGraph)
                     .Concat<Article>(device.GetArticlesAll<Rack>(SolutionGraph)))
        {
            RemoveHasModifiedEquipmentIdentifierProperty(item);
            
            if (propertyValue != null && propertyValue != "EquipmentLocation.None")
            {
                item.SetProperty("EquipmentLocation", propertyValue, true);
            }
            else
            {
                item.RemoveProperty("EquipmentLocation");
            }
        }
    }

    /// <summary>
    /// Same as the location case, but for the unit. For example, a device unit of null removes
    /// "EquipmentUnit" from all of the device's modules and racks.
    /// </summary>
    private void InheritSelectedUnitValue(Device device, string? propertyValue)
    {
        foreach (var item in device.GetArticlesAll<Module>(SolutionGraph)
                     .Concat<Article>(device.GetArticlesAll<Rack>(SolutionGraph)))
        {
            RemoveHasModifiedEquipmentIdentifierProperty(item);
            
            if (propertyValue != null && propertyValue != "EquipmentUnit.None")
            {
                item.SetProperty("EquipmentUnit", propertyValue, true);
            }
            else
            {
                item.RemoveProperty("EquipmentUnit");
            }
        }
    }
    
    private static void RemoveHasModifiedEquipmentIdentifierProperty(IGraphElement graphElement)
    {
        graphElement.RemoveProperty("HasAutoCorrectedEquipmentIdentifier");
    }

    internal void InheritValues(
        Device device,
        IEnumerable<IEnumerable<object>> recordingStrategyRecordedObjects)
    {
        // Loading a solution, or the presence of the no-inherit fact, skips all propagation for
        // this device.
        if (ShouldNotInherit()) return;
        
        var filteredList = FilterRecords(
            recordingStrategyRecordedObjects,
            device)
            .ToList();

        if (!filteredList.Any())
        {
            return;
        }
        
        // Only entries keyed by a Device trigger the bulk push. Module entries created by
        // UpdateAdded are handled in the loop below.
        if (filteredList.Any(x => x.Value.Equals("EquipmentUnit") && x.Key is Device))
        {
            // The "as string" cast turns a non-string value into null, which then removes the unit
            // from every article.
            var property = device.GetProperty("EquipmentUnit") as string;

            InheritSelectedUnitValue(device, property);
        }
        
        if (filteredList.Any(x => x.Value.Equals("EquipmentLocation") && x.Key is Device))
        {
            var property = device.GetProperty("EquipmentLocation") as string;

            InheritSelectedLocationValue(device, property);
        }
        
        // Module membership is collected once, after the bulk push. Entries for non-module
        // articles pass the filter without this membership test.
        var deviceModules = device.GetArticlesAll<Module>(SolutionGraph).ToList();
        foreach (var kvU in filteredList.Where(x => x.Key is Article
                     && (x.Key is not Module m || deviceModules.Contains(m))))
        {
            var item = kvU.Key;

            // The device's value is copied only when the item has no location, an empty one, or
            // the None marker, so an explicit choice on the item is kept. An added module gets two
            // entries and passes through this loop twice. The second pass finds the values already
            // set.
            if (!item.HasEquipmentIdentifier(EquipmentTypeEnum.Location)
                || item.GetEquipmentIdentifier(EquipmentTypeEnum.Location) == "EquipmentLocation.None")
            {
                var guidLocation = device.GetProperty("EquipmentLocation") as string;

                if (guidLocation != null)
                {
                    item.SetProperty("EquipmentLocation", guidLocation, true);
                }
            }
            
            if (!item.HasEquipmentIdentifier(EquipmentTypeEnum.Unit)
                || item.GetEquipmentIdentifier(EquipmentTypeEnum.Unit) == "EquipmentUnit.None")
            {
                var guidUnit = device.GetProperty("EquipmentUnit") as string;

                if (guidUnit != null)
                {
                    item.SetProperty("EquipmentUnit", guidUnit, true);
                }
            }
        }
    }

    protected override void OnDeviceSelected(Device device)
    {
        // The null-forgiving operators assume that a transaction and a recording strategy exist.
        // If either is null, a NullReferenceException is thrown here.
        var recordedObjects = ChangeTrackingService.Manager.Transaction!.RecordingStrategy!.RecordedObjects;
        
        InheritValues(device, recordedObjects);
    }

    private bool ShouldNotInherit()
    {
        // Vergesse alles und fange beim Laden von SolFiles von vorne an.
        if (FactLocator.Resolve<SolutionLoadingFact>(this).Any())
        {
            return true;
        }

        // ICNummern werden in diesem Szenario nicht an die Artikel weitergegeben.
        if (FactLocator.Resolve<NotInheritEquipmentIdentifierFact>(this).Any())
        {
            return true;
        }

        return false;
    }
    
    /// <summary>
    /// Handles records shaped as [element, Add]. Only an added Module yields entries, and it yields
    /// both a unit entry and a location entry so that either can be filled in.
    /// </summary>
    private static void UpdateAdded(
        IReadOnlyList<object> objects,
        ICollection<KeyValuePair<Identifiable, string>> filteredList)
    {
        if (objects.Count != 2 || !objects[1].Equals(NotifyCollectionChangedAction.Add))
        {
            return;
        }
        
        if (objects[0] is not Module module)
        {
            return;
        }
        
        filteredList.Add(new KeyValuePair<Identifiable, string>(module, "EquipmentUnit"));
        filteredList.Add(new KeyValuePair<Identifiable, string>(module, "EquipmentLocation"));
    }
    
    /// <summary>
    /// Handles records shaped as [element, event args, Replace], and only for the device being
    /// processed. The NewItems entries are cast to string/object pairs, and an item of another type
    /// throws InvalidCastException. For example, a new item "EquipmentUnit" adds the pair (device,
    /// "EquipmentUnit").
    /// </summary>
    private static void UpdateExisting(
        Device device,
        IReadOnlyList<object> objects,
        ICollection<KeyValuePair<Identifiable, string>> filteredList)
    {
        if (objects.Count != 3 || !objects[2].Equals(NotifyCollectionChangedAction.Replace))
        {
            return;
        }
        
        if (objects[0] is not Identifiable identifiable)
        {
            return;
        }

        if (!identifiable.Equals(device)) 
        {
            return;
        }
        
        var collection = (objects[1] as NotifyCollectionChangedEventArgs)?.NewItems;
        
        if (collection == null)
        {
            return;
        }

        var newProperties = collection
            .Cast<KeyValuePair<string, object>>()
            .ToList();
        
        if (newProperties.Any(property => property.Key.Equals("EquipmentUnit")))
        {
            filteredList.Add(new KeyValuePair<Identifiable, string>(identifiable, "EquipmentUnit"));
        }

        if (newProperties.Any(property => property.Key.Equals("EquipmentLocation")))
        {
            filteredList.Add(new KeyValuePair<Identifiable, string>(identifiable, "EquipmentLocation"));
        }
    }

    /// <summary>
    /// Once the reset rule is done, the rule is marked done and When returns true, whatever the
    /// iteration found.
    /// </summary>
    public override bool When()
    {
        if (!base.When())
        {
            return false;
        }
        
        if (!IsDone<ResetEquipmentIdentifierAutoRule>())
        {
            return false;
        }
        
        IterateDevices(_ => true);

        MarkAsDone<EquipmentIdentifierInheritValuesAutoRule>();
        return true;
    }
}
