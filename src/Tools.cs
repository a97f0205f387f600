/*
 * Static helpers used across the UI: length counting, stat and money checks, rich-text colouring,
 * and number, money and game-time formatting. They also give screen scale factors, int list
 * serialisation, local calendar dates from seconds since 1970, and plain file access. Many read
 * the language flag from the ConfigSaveFile singleton or the current data from PlayerData, so
 * those singletons must have woken before the helpers run.
 */
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class Tools
{
    public static int GetLength(string content)
    {
        int length = 0;
        for (int i = 0; i < content.Length; ++i)
        {
            // Each character is encoded alone with Encoding.Default; any character needing more
            // than one byte counts as 2 and others as 1, so "ab" plus one such character gives 4.
            byte[] bytes = System.Text.Encoding.Default.GetBytes(content.Substring(i, 1));
            if (bytes.Length > 1)
            {
                length += 2;
            }
            else
            {
                length++;
            }
        }
        return length;
    }

    public static int CheckFansReasonable(int fans)
    {
        if (fans >= 0)
        {
            return fans;
        }
        int result = 0;
        int currentFan = Singleton<PlayerData>.Instance.CurrentData.currentFan;
        // Non-negative values pass; a loss is capped at the current fans, e.g. with 50 fans -30
        // stays -30 and -80 becomes -50.
        if (Mathf.Abs(fans) <= currentFan)
        {
            result = fans;
        }
        else
        {
            result = -currentFan;
        }
        return result;
    }

    public static string Colored(string color, string str)
    {
        // E.g. Colored("AABBCC", "x") gives "<color=#AABBCC>x</color>", which is Unity rich-text
        // markup.
        string formatString = "<color=#{0}>{1}</color>";
        return string.Format(formatString, color, str);
    }

    public static string Colored(ColorType type, string str)
    {
        string formatString = "<color=#{0}>{1}</color>";
        string color = string.Empty;
        // A type with no case leaves the code empty, giving "<color=#>".
        switch (type)
        {
            case ColorType.GameName:
                color = "AF4A00";
                break;
            case ColorType.CompName:
                color = "0958A2";
                break;
            case ColorType.Money:
                color = "AF4A00";
                break;
            case ColorType.FlashMoney:
                color = "FFF586";
                break;
            case ColorType.SaleCount:
                color = "1E7635";
                break;
            case ColorType.Platform:
                color = "0958A2";
                break;
            case ColorType.Fobbiden:
                color = "DF3131";
                break;
            case ColorType.Black:
                color = "000000";
                break;
        }
        return string.Format(formatString, color, str);
    }

    public static bool CheckIsMoneyEnought(long costMoney, bool withLine = true)
    {
        long money = Singleton<PlayerData>.Instance.CurrentData.currentMoney;
        // With the line, the cost must leave money at or above BANKRUPT_MONEY_LINE; an exact match
        // counts as enough.
        if(withLine)
        {
            money -= ConstantData.BANKRUPT_MONEY_LINE;
        }
        if (money >= costMoney)
        {
            return true;
        }
        return false;
    }

    public static string FormatMinuteTime(int time)
    {
        // Converts seconds to mm:ss with zero padding; e.g. 605 gives "10:05", and minutes past 99
        // keep all digits.
        int minute = time / 60;
        int second = time % 60;
        return (minute >= 10 ? minute.ToString() : "0" + minute)
            + ":" + (second >= 10 ? second.ToString() : "0" + second);
    }

    public static string GetFormatTime(GameTimeLoop.FormatTime time)
    {
        string str = string.Empty;
        if (Singleton<ConfigSaveFile>.Instance.IsChinese)
        {
            str = string.Format("第{0}年{1}月第{2}周", time.year, time.month, time.week);
        }
        else
        {
            string format = "{0} Year {1}.\n{2} Week";
            string year = string.Empty;
            // The suffix follows the last digit, except 11 to 13 (and 111...), which take "th".
            int y = time.year % 10;
            if (y <= 3 && y != 0 && time.year % 100 / 10 != 1)
            {
                switch (y)
                {
                    case 1:
                        year = string.Format("{0}st", time.year);
                        break;
                    case 2:
                        year = string.Format("{0}nd", time.year);
                        break;
                    case 3:
                        year = string.Format("{0}rd", time.year);
                        break;
                }
            }
            else
            {
                year = string.Format("{0}th", time.year);
            }
            
            string[] months = new string[] { "Jan", "Feb", "Mar", "Apr", "May", "June", "July", "Aug", "Sept", "Oct", "Nov", "Dec" };
            string[] weeks = new string[] { "1st", "2nd", "3rd", "4th" };
            // The month must be 1 to 12 and the week 1 to 4, as they index the arrays; e.g. year
            // 22, month 3, week 2 gives "22nd Year Mar.\n2nd Week", and year 12 gives "12th".
            str = string.Format(format, year, months[time.month - 1], weeks[time.week - 1]);
        }
        return str;
    }
    public static float GetScreenScaleTo1080()
    {
        // The ratio of screen width to a 1080 reference.
        float standardWidth = 1080f;
        float screenWidth = Screen.width;
        return screenWidth / standardWidth;
    }
    public static float GetScreenScaleTo1920()
    {
        // E.g. a 960-pixel-high screen gives 0.5.
        float standardHeight = 1920f;
        float screenHeight = Screen.height;
        return screenHeight / standardHeight;
    }
    public static List<int> StringToList(string content, char ch)
    {
        List<int> vs = new List<int>();
        // Null or empty gives an empty list; otherwise each piece goes through int.Parse, so an
        // empty piece such as in "1,,2" throws FormatException.
        if (!string.IsNullOrEmpty(content))
        {
            string[] strs = content.Split(ch);
            foreach (string str in strs)
            {
                vs.Add(int.Parse(str));
            }
        }
        return vs;
    }
    public static string ListToString(List<int> vs, char ch)
    {
        string str = string.Empty;
        // The inverse of StringToList; e.g. [1, 2, 3] with ',' gives "1,2,3", and an empty list
        // gives an empty string.
        for (int i = 0; i < vs.Count; ++i)
        {
            if (i != 0)
            {
                str += ch;
            }
            str += vs[i];
        }
        return str;
    }

    public static string GetDefaultGameName()
    {
        string str = string.Empty;
        // The name is numbered one past the history count and padded to three digits; with 4
        // entries the English name is "#Game005".
        int index = Singleton<HistoryManager>.Instance.historyDict.Count + 1;
        string format = Singleton<ConfigSaveFile>.Instance.IsChinese ? "#游戏{0}" : "#Game{0}";
        str = string.Format(format, FormatNumberWithFrontZero(index));
        return str;
    }

    public static string FormatNumberWithFrontZero(int number, int zeroCount = 3)
    {
        string str = string.Empty;
        int count = 0;
        // Counts decimal digits, then pads with zeros up to zeroCount; e.g. 7 gives "007" and 1234
        // stays "1234".
        for (int temp = number; temp > 0; temp /= 10)
        {
            count++;
        }
        if (zeroCount > count)
        {
            for (int i = 0; i < zeroCount - count; ++i)
            {
                str += "0";
            }
        }
        str += number.ToString();
        return str;
    }

    public static string FormatTimeWithInt(int time)
    {
        string content = string.Empty;
        // Splits a time value with GameTimeLoop.FormatTime and fills a plain year, month and week
        // pattern in the current language.
        GameTimeLoop.FormatTime f = new GameTimeLoop.FormatTime(time);
        bool isChinese = Singleton<ConfigSaveFile>.Instance.IsChinese;
        string format = isChinese ? "第{0}年{1}月第{2}周" : "{0} year {1} month {2} week";
        content = string.Format(format, f.year, f.month, f.week);
        return content;
    }

    public static string FormatDevelopTime(int time)
    {
        string str = string.Empty;
        // Takes 192 units to a year and 16 to a month; e.g. 400 gives 2 years and 25 % 12 = 1
        // month, shown as "2 Years 1 Months". The month part is always shown, even as 0.
        int y = time / 192;
        int m = (time / 16) % 12;
        bool isChinese = Singleton<ConfigSaveFile>.Instance.IsChinese;
        if (y > 0)
        {
            string format = isChinese ? "{0}年" : "{0} Years ";
            str += string.Format(format, y);
        }
        string format2 = isChinese ? "{0}个月" : "{0} Months";
        str += string.Format(format2, m);
        return str;
    }

    public static void FormatMoneyUI(Text txtPrice, Text txtMark, float price)
    {
        txtPrice.text = price.ToString();
        // The price is shown with plain ToString, and the currency mark is chosen by the language
        // flag alone, with no conversion.
        txtMark.text = Singleton<ConfigSaveFile>.Instance.IsChinese ? "￥" : "$";
    }

    /// <summary>
    /// Same as the Text overload, for SpecialText pairs.
    /// </summary>
    public static void FormatMoneyUI(SpecialText txtPrice, SpecialText txtMark, float price)
    {
        txtPrice.text = price.ToString();
        txtMark.text = Singleton<ConfigSaveFile>.Instance.IsChinese ? "￥" : "$";
    }
    
    //千分化
    public static string FormatComma(int amount, int digit = 3)
    {
        string str = string.Empty;
        string amountStr = amount.ToString().TrimStart('-');
        // Splits the digits from the right into groups of digit characters; 1234567 gives
        // "1,234,567". A minus sign is put back in front.
        int groupCount = (amountStr.Length + digit - 1) / digit;
        for (int i = 0; i < groupCount; ++i)
        {
            // Each pass takes the last digit characters, so the final group may be shorter.
            int startIndex = amountStr.Length - digit;
            startIndex = startIndex >= 0 ? startIndex : 0;
            string group = amountStr.Substring(startIndex);
            amountStr = amountStr.Substring(0, startIndex);
            if (string.IsNullOrEmpty(str))
            {
                str = group;
            }
            else
            {
                str = group + "," + str;
            }
        }
        return amount < 0 ? "-" + str : str;
    }

    public static string FormatMoney(long money, int digit = 0, bool isUpper = false)
    {
        // Delegates to FormatMoneyNew with only the amount.
        return FormatMoneyNew(money);
    }
    public static string GetFormatInt(int amount)
    {
        string str = string.Empty;
        // Treats the input as thousands and shows up to two decimals without rounding. For
        // example, 1250 gives "1.25", and 1205 gives "1.2" because d3 is zero.
        int d1 = amount / 1000;
        int left = amount % 1000;
        int d2 = left / 100;
        left = left % 100;
        int d3 = left / 10;
        // Each digit is appended unpadded, so 1050 gives "1.05".
        if (d3 != 0)
        {
            str = d1 + "." + d2 +d3;
        }else if (d2 != 0)
        {
            str = d1 + "." + d2;
        }
        else
        {
            str = d1.ToString();
        }
        return str;
    }

    public static string FormatMoneyNew(long money)
    {
        string str = string.Empty;
        bool isLessThan0 = money < 0;
        if(isLessThan0)
        {
            // The amount is formatted from its absolute value, and "-" is added back at the end.
            money = Mathf.Abs((int)money);
        }
        if(money >= 1000000)
        {
            // E.g. 2,345,678 goes to GetFormatInt as 2345 and shows "2.34M", truncated, not
            // rounded.
            str = GetFormatInt((int)(money/1000)) + "M";
        }
        else if(money >= 1000)
        {
            // Shows whole thousands only; e.g. 12,999 shows "12K".
            int thousand = (int)money / 1000;
            str = thousand + "K";
        }
        else
        {
            str = money.ToString();
        }

        if(isLessThan0)
        {
            str = "-" + str;
        }
        return str;
    }

    public static bool isAnotherDay(int timeStamp)
    {
        Date date1 = TimeStampToTime(timeStamp);
        Date date2 = TimeStampToTime(GetCurrentTimeStamp());
        // Compares local calendar dates, so any other day, earlier or later, gives true, even
        // across a single midnight.
        if (date1.year == date2.year && date1.month == date2.month && date1.day == date2.day)
        {
            return false;
        }
        return true;
    }
    public static Date TimeStampToTime(int timeStamp)
    {
        System.DateTime startTime = System.TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
        // Appending seven zeros turns seconds into 100-nanosecond ticks; e.g. 86400 becomes
        // 864000000000 ticks, one day after the epoch.
        long lTime = long.Parse(timeStamp + "0000000");
        System.TimeSpan toNow = new System.TimeSpan(lTime);
        System.DateTime targetDt = startTime.Add(toNow);
        return new Date(targetDt.Year, targetDt.Month, targetDt.Day);
    }
    public static int GetCurrentTimeStamp()
    {
        // Measured from the same ToLocalTime epoch as TimeStampToTime, so a stamp taken here maps
        // back to the current local date there; fractional seconds are truncated.
        return (int)(System.DateTime.Now - System.TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1))).TotalSeconds;
    }

    public static void SaveFile(string path, string content)
    {
        // Creates or overwrites the whole file.
        File.WriteAllText(path, content);
    }

    public static void DeleteFile(string path)
    {
        // File.Delete does not throw when the file is missing.
        File.Delete(path);
    }

    public static bool IsFileExist(string path)
    {
        FileInfo fi = new FileInfo(path);
        // Returns false for directories as well as for missing paths.
        return fi.Exists;
    }

    public static string ReadFile(string path, bool isPersistent = false)
    {
        if (isPersistent)
        {
            path = "file://" + path;
        }
        // Waits for the read, then returns the text, or the error if it failed.
        using (WWW w = new WWW(path))
        {
            while (!w.isDone)
            {
            }
            if (string.IsNullOrEmpty(w.error))
            {
                return w.text;
            }
            else
            {
                return w.error;
            }
        }
    }
}
