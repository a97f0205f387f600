/// <summary>
/// Holds game-wide constants and a few mutable settings as static fields, so nothing needs an
/// instance. Most fields are static readonly and fixed when the type initializes. A_SEC,
/// IS_DEBUG_MODE, PURCHASE_ITEM_INDEX, the HACK_ values and IPHONE_X_NOTCH are plain statics that
/// any code can overwrite at run time.
/// </summary>
public class ConstantData
{

    public static readonly string JSON_CONFIG_PATH = "Config";
    public static readonly string JSON_INDEX_PATH = "Index";
    public static readonly string JSON_PLAYER_PATH = "Player";
    public static readonly string JSON_RANDOM_PATH = "StuffRandom";

    public static readonly int REAL_TIME_WEEK = 4;

    public static readonly string SCENE_TITLE = "Game/Title/TitleScene";
    public static readonly string SCENE_MAIN = "Game/Main/MainScene";

    public static readonly int DEFAULT_MONEY = 50000;
    public static readonly int DEFAULT_SC = 10;
    public static readonly int DEFAULT_WP = 1;
    public static readonly int DEFAULT_TIME = 0;
    public static readonly int DEFAULT_FAN = 0;

    public static readonly int BASE_OUTCOME = 5000;

    public static readonly int MAX_FREE_DRAW_STUFF_TIME = 3;

    public static readonly int HEAD_HUNTER_BASE_PRICE = 10000;
    public static readonly int HEAD_HUNTER_RAISE_PRICE = 2000;

    public static readonly int BANKRUPT_MONEY_LINE = -20000;

    public static readonly int DEV_GAME_BASE_TIME = 16;
    public static readonly int DEV_GAME_MIN_TIME = 16;
    public static readonly int DEV_GAME_BOOST_MIN = 32;
    public static readonly int DEV_GAME_BOOST_TIME = 16;
    public static readonly int GAME_REVIEW_COUNT = 5;

    public static readonly int MAX_FANS_NUMBER = 1000000;

    public static readonly int MIN_REVIEW_POINT = 5;

    public static readonly int LOAN_REWARED_TIME = 6;

    public static readonly int GOOD_GAME_RANK = 45;

    public static readonly int ONE_YEAR_TIME = 48;

    public static readonly int MAX_BET_HISTORY = 10;

    public static readonly int DEFAULT_BET_POSITION = 1;

    public static readonly int MAX_UNLOCK_BET_POSITION = 2;

    public static readonly int BET_WAIT_TIME = 600;
    /// <summary>
    /// DialogBet shows its stop panel once the bet countdown is at or below this value: 30 shows
    /// it, 31 does not.
    /// </summary>
    public static readonly int BET_BLOCK_TIME = 30;

    public static readonly int RANK_MAX_COM = 10;

    public static readonly int LOTTERY_FREE_TIME = 5;
    public static readonly int LOTTERY_VIDEO_TIME = 3;
    public static readonly int LOTTERY_COUNTDOWN = 600;

    public static readonly int EMPLOYEE_RAISE_PERCENT = 10;

    public static readonly float FinacialShowTime = 3f;

    public static readonly int FREE_SKILL_LINE = 3;

    public static float A_SEC = 1f;

    //Debug
    public static bool IS_DEBUG_MODE;
    /// <summary>
    /// It is readonly with no initializer and the class has no static constructor, so it keeps the
    /// default false.
    /// </summary>
    public static readonly bool IS_ALLOW_PURCHASE;
    public static int PURCHASE_ITEM_INDEX = 3;

    public static int HACK_DEFAULT_POINT = 5;
    public static int HACK_DEFAULT_COMMENT = 12450;

    public static float IPHONE_X_NOTCH = -90f;

    public static readonly string TAG_STREAMING_DIALOG = "streamingDialog";
}
