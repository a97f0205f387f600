/// <summary>
/// Holds a calendar year, month and day as plain public integers.
/// </summary>
public class Date
{
    public int year;
    public int month;
    public int day;
    public Date(int y, int m, int d)
    {
        year = y;
        month = m;
        day = d;
    }
}
