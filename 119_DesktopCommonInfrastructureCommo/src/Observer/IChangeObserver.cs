/*
 * Registers an IChangeNotifiable for a set of integer notification codes, either on one object id
 * or on all objects. Registrations are removed by object, by object and codes, or entirely.
 */
#region

using System.Collections.Generic;

using Shared.Common.Infrastructure.Commons.ChangeListener;

#endregion

namespace Desktop.Common.Infrastructure.Commons.Observer;

public interface IChangeObserver
{
    void Register(IChangeNotifiable changeNotifiable,
                 string            objectId,
                 HashSet<int>      notifications);

    void RegisterAll(IChangeNotifiable changeNotifiable,
                     HashSet<int>      notifications);

    void UnRegister(IChangeNotifiable changeNotifiable,
                    string            objectId);

    void UnRegister(IChangeNotifiable changeNotifiable,
                    string            objectId,
                    HashSet<int>      notifications);

    void UnRegisterAll(IChangeNotifiable changeNotifiable);
}
