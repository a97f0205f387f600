/*
 * Holds the three offices, ids 1 to 3, in a fixed table built with the manager, and returns the
 * one for a given id; an id not in the table throws KeyNotFoundException.
 */
using System.Collections.Generic;

/// <summary>
/// The offices; ConstantData.DEFAULT_WP is the starting one.
/// </summary>
public class WorkPlaceManager : Singleton<WorkPlaceManager>
{
    private readonly Dictionary<int, WorkPlace> workPlaceDict = new Dictionary<int, WorkPlace>()
    {
        { 1, new WorkPlace() { id = 1, maxStuff = 2 } },
        { 2, new WorkPlace() { id = 2, maxStuff = 4, unlockMoney = 100000, unlockSC = 20 } },
        { 3, new WorkPlace() { id = 3, maxStuff = 8, unlockMoney = 1000000, unlockSC = 200, purchaseID = 30001 } },
    };

    public WorkPlace GetInfoWithID(int id)
    {
        return workPlaceDict[id];
    }
}
