using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Game time: while the loop runs, each ConstantData.A_SEC seconds adds one unit of game time and
/// raises onSecondUpdate. DialogManager pauses it while a pausing dialog is open.
/// </summary>
public class GameTimeLoop : Singleton<GameTimeLoop>
{
    [System.Serializable]
    public class OnSecondUpdate : UnityEvent<FormatTime> { }

    public OnSecondUpdate onSecondUpdate;

    public bool IsLoopStart { get; set; }
    public int CurrentTimeInInt { get; private set; }

    private float mSecondTime;

    public void StartWithTime(int time)
    {
        CurrentTimeInInt = time;
        mSecondTime = 0;
        IsLoopStart = true;
    }

    void Update()
    {
        if (!IsLoopStart)
        {
            return;
        }
        mSecondTime += Time.deltaTime;
        // The small margin keeps summed frame times such as 10 x 0.1 from falling just short.
        while (IsLoopStart && mSecondTime >= ConstantData.A_SEC - 0.0001f)
        {
            mSecondTime -= ConstantData.A_SEC;
            CurrentTimeInInt++;
            onSecondUpdate.Invoke(new FormatTime(CurrentTimeInInt));
        }
    }

    /// <summary>
    /// A week is REAL_TIME_WEEK units, a month 4 weeks, a year 12 months, each counted from 1.
    /// </summary>
    public class FormatTime
    {
        public int mTime;
        public int year;
        public int month;
        public int week;

        public FormatTime(int time)
        {
            mTime = time;
            int weeks = time / ConstantData.REAL_TIME_WEEK;
            week = weeks % 4 + 1;
            month = weeks / 4 % 12 + 1;
            year = weeks / ConstantData.ONE_YEAR_TIME + 1;
        }
    }
}
