using UnityEngine;

/// <summary>
/// One staff member of the save.
/// </summary>
[System.Serializable]
public class Stuff
{
    /// <summary>
    /// The one maximum every ability is capped at.
    /// </summary>
    public static readonly int MAX_ABILITY = 100;

    public int id;
    public int iconID;
    public int Salary;
    public int workMonth;
    public int codeAbility;
    public int designAbility;
    public int artAbility;

    [SerializeField]
    private int[] train = new int[System.Enum.GetValues(typeof(TrainType)).Length];

    /// <summary>
    /// The level reached in each TrainType. A copy: assign it back to keep a change.
    /// </summary>
    public int[] Train
    {
        get { return (int[])train.Clone(); }
        set { train = (int[])value.Clone(); }
    }

    public void RaiseSalary()
    {
        Salary += Salary * ConstantData.EMPLOYEE_RAISE_PERCENT / 100;
    }

    public void CheckMax()
    {
        codeAbility = codeAbility > MAX_ABILITY ? MAX_ABILITY : codeAbility;
        designAbility = designAbility > MAX_ABILITY ? MAX_ABILITY : designAbility;
        artAbility = artAbility > MAX_ABILITY ? MAX_ABILITY : artAbility;
    }
}
