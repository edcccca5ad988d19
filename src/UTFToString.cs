/*
 * Holds the fixed English labels that pages read by name when they build text, grouped by page.
 * The fields are static but neither const nor readonly, so code can assign a new string at
 * runtime. Every reader that looks up the field after that assignment gets the new text, since no
 * copy is kept here.
 */
using UnityEngine;


/// <summary>
/// Holds the display texts used by the game's pages.
/// </summary>

public class UTFToString : MonoBehaviour {

    #region Game

    public static string TEXT_SKIP = "Skip";
    public static string TEXT_NEXT = "Next";
    public static string TEXT_STORE = "Store";
    public static string TEXT_EARNCANDIES = "Earn Candy";
    public static string TEXT_FREE = "Free";
    public static string TEXT_STATS = "Stats";
    public static string TEXT_UPGRADES = "Upgrades";
    public static string TEXT_OPTION = "Options";
    public static string TEXT_MOREGAMES = "More Games";
    public static string TEXT_CREDITS = "Credits";
    public static string TEXT_BACK = "Back";
    public static string TEXT_HELP = "Help";
    public static string TEXT_SELECT = "Select";
    public static string TEXT_SETTINGS = "Settings";
    /// <summary>
    /// The embedded newline splits the label into two lines, with the candy count on the second.
    /// The count is plain text and is not read from any reward value.
    /// </summary>
    public static string TEXT_VIDEOADS = "Watch Ad\n50 Candies";
    public static string TEXT_FB = "Like us on Facebook\n50 Candies";
    public static string TEXT_TWITTER = "Follow us on Twitter\n50 Candies";
    

    //Stats Page
    public static string TEXT_BESTSCORE = "Best Score";
    public static string TEXT_MOSTCANDIES = "Most Candies";
    public static string TEXT_TOTALCANDIES = "Total Candies";

    //Upgrades Page
    public static string TEXT_CANDYSLUPR = "Candy Slurp";
    public static string TEXT_MAGICELICXER = "Magic Elicxer";    
    public static string TEXT_ZOOMER = "Candy Zoomer";
    public static string TEXT_2X = "2X Multiplier";
    public static string TEXT_UPGRADE = "Upgrade";

    //Options Page
    public static string TEXT_MUSIC = "Music";
    public static string TEXT_SFX = "Sound";
    public static string TEXT_ON = "On";
    public static string TEXT_OFF = "Off";

    //Option Page
    public static string TEXT_SARAH = "Sarah";
    public static string TEXT_SEAN = "Sean";
    public static string TEXT_SWAR = "Swar";

    //configure_Win.cs goes here...
	public static string TEXT_RESPAWN_PART1 = "Use ";
    public static string TEXT_RESPAWN_PART2 = " Candies to respawn";
    public static string TEXT_YES = "Yes";
    public static string TEXT_NO = "No";
    /// <summary>
    /// The trailing space separates the label from a value appended directly after it, as in "Score
    /// 120".
    /// </summary>
    public static string TEXT_SCORE = "Score ";
    public static string TEXT_CANDIES = "Candies ";

    //iOS Billing (Add On Page) goes here...
    public static string TEXT_UNLOCK_SEAN = "Unlock Sean & Desert";
    public static string TEXT_UNLOCK_SARAH = "Unlock Sarah & Snow";
    
    //For Pause Menu
    public static string TEXT_RESTART = "Restart";
    public static string TEXT_RESUME = "Resume";
    public static string TEXT_MENU = "Menu";

    //For Store Page
    public static string TEXT_NOINTERNETCONNECTION = "No Internet Connection";
    public static string TEXT_MAX = "Max!";
    /// <summary>
    /// The newline breaks the question over two lines.
    /// </summary>
    public static string TEXT_AREYOUSUREYOUWANTTOQUIT = "Are you sure you\nwant to quit?";
    public static string TEXT_PAYMENTSUCCESSFUL = "Payment Successful";
    public static string TEXT_OK = "OK";

    #endregion
}
