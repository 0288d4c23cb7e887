/*
 * Holds every displayed text as a static array per phrase, indexed by the language value from
 * GameConfig, as Goal does with GOAL_JUMP[language]. Every array has three entries, and index 0
 * holds the English text. Any index outside 0 to 2 throws IndexOutOfRangeException. Placeholders
 * such as {0} are filled by string.Format, which also throws if a placeholder has no matching
 * argument.
 */
using UnityEngine;

public class MultiLanguage {
    //Tricks name list
    public static string[] FRONTFLIP_NAME = new string[]{"Frontflip","",""};
    /// <summary>
    /// Each trick's plain, pike, reserve and other variants are separate fields, so each variant's
    /// name is held in full and is not built from a base name.
    /// </summary>
    public static string[] FRONTFLIP_PIKE_NAME = new string[]{"Frontflip Pike","",""};
    public static string[] RESERVE_FRONTFLIP_NAME = new string[]{"Reserve Frontflip","",""};
    public static string[] RESERVE_FRONTFLIP_PIKE_NAME = new string[]{"Reserve Frontflip Pike","",""};
    public static string[] BACKFLIP_NAME = new string[]{"Backflip","",""};
    public static string[] BACKFLIP_PIKE_NAME = new string[]{"Backflip Pike","",""};
    public static string[] LAYOUT_BACKFLIP_NAME = new string[]{"Layout Backflip","",""};
    public static string[] RESERVE_BACKFLIP_NAME = new string[]{"Reserve Backflip","",""};
    public static string[] RESERVE_BACKFLIP_PIKE_NAME = new string[]{"Reserve Backflip Pike","",""};
    public static string[] BACKFLIP_XOUT_NAME = new string[]{"Backflip XOut","",""};
    public static string[] BACKFLIP_GRAB_NAME = new string[]{"Backflip Grab","",""};
    public static string[] CANDLE_NAME = new string[]{"Candle","",""};
    public static string[] STRAIGHT_DIVE_NAME = new string[]{"Straight Dive","",""};
    public static string[] BOMB_NAME = new string[]{"Bomb","",""};
    public static string[] GAINER_BACKFLIP_NAME = new string[]{"Gainer Backflip","",""};
    /// <summary>
    /// Gainer and Russian tricks each come as a plain and pike pair, with reserve forms of both.
    /// </summary>
    public static string[] GAINER_BACKFLIP_PIKE_NAME = new string[]{"Gainer Backflip Pike","",""};
    public static string[] RESERVE_GAINER_NAME = new string[]{"Reserve Gainer","",""};
    public static string[] RESERVE_GAINER_PIKE_NAME = new string[]{"Reserve Gainer Pike","",""};
    public static string[] RUSSIAN_FRONTFLIP_NAME = new string[]{"Russian Frontflip","",""};
    public static string[] RUSSIAN_FRONTFLIP_PIKE_NAME = new string[]{"Russian Frontflip Pike","",""};
    public static string[] RESERVE_RUSSIAN_NAME = new string[]{"Reserve Russian","",""};
    public static string[] RESERVE_RUSSIAN_PIKE_NAME = new string[]{"Reserve Russian Pike","",""};

    //Tricks description list
    public static string[] FRONTFLIP_DESC = new string[]{"Dive and flip head first and press to Tuck for faster flipping.","",""};
    /// <summary>
    /// Each description field shares its prefix with a trick name field above, for example
    /// FRONTFLIP_PIKE_DESC with FRONTFLIP_PIKE_NAME.
    /// </summary>
    public static string[] FRONTFLIP_PIKE_DESC = new string[]{"Dive and flip Frontflip with Pike Tuck.","",""};
    public static string[] RESERVE_FRONTFLIP_DESC = new string[]{"Dive and flip head first, but facing backwards.","",""};
    public static string[] RESERVE_FRONTFLIP_PIKE_DESC = new string[]{"Dive and flip head first, but facing backwards with Pike Tuck.","",""};
    public static string[] BACKFLIP_DESC = new string[]{"Dive and flip backwards and press to Tuck for faster flipping.","",""};
    public static string[] BACKFLIP_PIKE_DESC = new string[]{"Dive and flip backwards with Pike Tuck.","",""};
    public static string[] LAYOUT_BACKFLIP_DESC = new string[]{"Dive and flip backwards with Layout Tuck.","",""};
    public static string[] RESERVE_BACKFLIP_DESC = new string[]{"Dive and flip backwards facing right.","",""};
    public static string[] RESERVE_BACKFLIP_PIKE_DESC = new string[]{"Dive and flip backwards with Pike Tuck, facing right.","",""};
    public static string[] BACKFLIP_XOUT_DESC = new string[]{"Dive and flip backwards with XOut Tuck.","",""};
    public static string[] BACKFLIP_GRAB_DESC = new string[]{"Dive and flip backwards and grab your feet behind the back.","",""};
    public static string[] CANDLE_DESC = new string[]{"Dive straight feet first with no rotation.","",""};
    public static string[] STRAIGHT_DIVE_DESC = new string[]{"Dive straight head first with slow rotation.","",""};
    public static string[] BOMB_DESC = new string[]{"Dive straight feet first with Bomb Tuck with no rotation.","",""};
    public static string[] GAINER_BACKFLIP_DESC = new string[]{"One foot backflip dive.","",""};
    public static string[] GAINER_BACKFLIP_PIKE_DESC = new string[]{"One foot backflip dive with Pike Tuck.","",""};
    /// <summary>
    /// Only the two reserve gainer descriptions add a tip about long jumps.
    /// </summary>
    public static string[] RESERVE_GAINER_DESC = new string[]{"One foot backflip facing right. Use for long jumps.","",""};
    public static string[] RESERVE_GAINER_PIKE_DESC = new string[]{"One foot backflip facing right with Pike Tuck. Use for long jumps.","",""};
    public static string[] RUSSIAN_FRONTFLIP_DESC = new string[]{"Dive head first with Russian takeoff.","",""};
    public static string[] RUSSIAN_FRONTFLIP_PIKE_DESC = new string[]{"Dive head first with Russian takeoff with Pike Tuck.","",""};
    public static string[] RESERVE_RUSSIAN_DESC = new string[]{"Dive and flip head first with Russian takeoff. Facing left.","",""};
    public static string[] RESERVE_RUSSIAN_PIKE_DESC = new string[]{"Dive and flip head first with Russian takeoff. Facing left with Pike Tuck.","",""};

    //InGameUI
    public static string[] FLIP_COIN_BONUS = new string[]{"Flip coin bonus","",""};
    /// <summary>
    /// SELECT_TRICK holds the mixed-case label, while INGAME_SELECT_TRICK further down holds the
    /// uppercase form.
    /// </summary>
    public static string[] BACK = new string[]{"Back","",""};
    public static string[] SELECT_TRICK = new string[]{"Select Trick","",""};

    //Stickman Name
    public static string[] SIMPLE_STICKMAN_NAME = new string[]{"Simple Stickman","",""};
    /// <summary>
    /// There are twelve character name fields, but only the first three have description fields
    /// below.
    /// </summary>
    public static string[] FAT_STICKMAN_NAME = new string[]{"Fat Stickman","",""};
    public static string[] ZOMBIE_STICKMAN_NAME = new string[]{"Zombie Stickman","",""};
    public static string[] FEMALE_STICKMAN_NAME = new string[]{"Female Stickman","",""};
    public static string[] BODYBUILDER_STICKMAN_NAME = new string[]{"Bodybuilder Stickman","",""};
    public static string[] BUSSINESS_STICKMAN_NAME = new string[]{"Bussiness Stickman","",""};
    public static string[] WORKER_STICKMAN_NAME = new string[]{"Worker Stickman","",""};
    public static string[] FIREFIGHTER_STICKMAN_NAME = new string[]{"Fire Fighter Stickman","",""};
    public static string[] MUMMY_STICKMAN_NAME = new string[]{"Mummy Stickman","",""};
    public static string[] SANTA_STICKMAN_NAME = new string[]{"Santa Stickman","",""};
    public static string[] FARMER_STICKMAN_NAME = new string[]{"Farmer Stickman","",""};
    public static string[] STUDENT_STICKMAN_NAME = new string[]{"Student Stickman","",""};

    //Stickman Description
    public static string[] SIMPLE_STICKMAN_DESC = new string[]{"Simple boy. Easy to handle.","",""};
    /// <summary>
    /// Character blurbs are present for the simple, fat and zombie characters only.
    /// </summary>
    public static string[] FAT_STICKMAN_DESC = new string[]{"Fat dude. Jump and boom!","",""};
    public static string[] ZOMBIE_STICKMAN_DESC = new string[]{"No brain zombie. Jump!","",""};

    //Stickman Difficulty
    public static string[] DIFFICULTY_EASY = new string[]{"Easy","",""};
    /// <summary>
    /// These are difficulty ratings for a character; jump style and rotation speed labels follow in
    /// the same three-word pattern.
    /// </summary>
    public static string[] DIFFICULTY_MEDIUM = new string[]{"Medium","",""};
    public static string[] DIFFICULTY_HARD = new string[]{"Hard","",""};

    //Stickman Jump
    public static string[] JUMP_ATHLETIC = new string[]{"Athletic","",""};
    public static string[] JUMP_UNSTABLE = new string[]{"Unstatble","",""};
    public static string[] JUMP_LEAPING = new string[]{"Leaping","",""};

    //Stickman Rotation
    public static string[] ROTATE_NORMAL = new string[]{"Normal","",""};
    public static string[] ROTATE_SLUGGISH = new string[]{"Sluggish","",""};
    public static string[] ROTATE_BLOODYFAST = new string[]{"Bloody Fast","",""};

    //Notification UI
    public static string[] NOTI_MISSEDLANDING = new string[]{"MISSED LANDING!", "", ""};
    /// <summary>
    /// A field with the _DESC suffix gives the detail line for the headline field with the same
    /// prefix.
    /// </summary>
    public static string[] NOTI_MISSEDLANDING_DESC = new string[]{"Out of landing zone!", "", ""};
    public static string[] NOTI_GOTHIT = new string[]{"GOT HIT!", "", ""};
    public static string[] NOTI_GOTHIT_DESC = new string[]{"You got hit!", "", ""};
    public static string[] NOTI_NOTTUCK = new string[]{"YOU DID NOT TUCK!", "", ""};
    public static string[] NOTI_NOTTUCK_DESC = new string[]{"Touch and release at once!", "", ""};
    /// <summary>
    /// BACKFLOP and BELLYFLOP have no _DESC field, so they stand as headlines only.
    /// </summary>
    public static string[] NOTI_BACKFLOP = new string[]{"BACKFLOP!", "" ,""};
    public static string[] NOTI_BELLYFLOP = new string[]{"BELLYFLOP!", "", ""};
    public static string[] NOTI_STILLTUCK = new string[]{"STILL TUCKING!", "", ""};
    public static string[] NOTI_STILLTUCK_DESC = new string[]{"Release your finger!", "", ""};
    /// <summary>
    /// Landing praise words, from OK through UNBELIEVABLE.
    /// </summary>
    public static string[] NOTI_OK = new string[]{"OK!", "", ""};
    public static string[] NOTI_RIGHTON = new string[]{"RIGHT ON!", "", ""};
    public static string[] NOTI_GOOD = new string[]{"GOOD!", "", ""};
    public static string[] NOTI_COOL = new string[]{"COOL!", "", ""};
    public static string[] NOTI_AWESOME = new string[]{"AWESOME!", "", ""};
    public static string[] NOTI_AMAZING = new string[]{"AMAZING!", "", ""};
    public static string[] NOTI_PERFECT = new string[]{"PERFECT!", "", ""};
    public static string[] NOTI_UNBELIEVABLE = new string[]{"UNBELIEVABLE!", "", ""};

    //Menu
    public static string[] MENU_1PLAYER = new string[]{"1 PLAYER", "", ""};
    /// <summary>
    /// MENU_1PLAY and MENU_2PLAY are short forms of the 1 PLAYER and 2 PLAYERS captions.
    /// </summary>
    public static string[] MENU_2PLAYERS = new string[]{"2 PLAYERS", "", ""};
    public static string[] MENU_2PLAY = new string[]{"2P", "", ""};
    public static string[] MENU_REPLAY = new string[]{"REPLAY", "", ""};
    public static string[] MENU_1PLAY = new string[]{"1P", "", ""};
    public static string[] MENU_SELECT_MAP = new string[]{"SELECT MAP", "", ""};
    public static string[] MENU_SHOP_COIN = new string[]{"SHOP COIN", "", ""};
    public static string[] MENU_REWARD = new string[]{"REWARD", "", ""};
    public static string[] MENU_OK = new string[]{"OK", "", ""};
    public static string[] MENU_PAUSETITLE = new string[]{"GAME PAUSED", "", ""};
    public static string[] MENU_RESUME = new string[]{"RESUME", "", ""};
    public static string[] MENU_TOMENU = new string[]{"TO MENU", "", ""};
    public static string[] CRATE_TITLE = new string[]{"Picked up a crate!", "", ""};
    /// <summary>
    /// These are the title and bonus caption of the crate pop-up.
    /// </summary>
    public static string[] CRATE_DOUBLEUP = new string[]{"DOUBLE UP!", "", ""};
    /// <summary>
    /// Two-step touch hints: the first touch and release makes the jump, and a second touch tucks.
    /// </summary>
    public static string[] MENU_HELPJUMP = new string[]{"Touch here and release to jump", "", ""};
    public static string[] MENU_HELPTUCK = new string[]{"Touch again to tuck", "", ""};
    /// <summary>
    /// Keeps a trailing space, so a number appended directly reads as a separate word: "Day " + 3
    /// gives "Day 3".
    /// </summary>
    public static string[] MENU_DAY = new string[]{"Day ","", ""};
    public static string[] MENU_TODAY = new string[]{"Today", "", ""};

    //InGameUI
    public static string[] INGAME_ROUND = new string[]{"ROUND", "", ""};
    public static string[] INGAME_BEST = new string[]{"Best", "", ""};
    public static string[] INGAME_COLLECTED = new string[]{"Collected", "", ""};
    public static string[] INGAME_FROMFLIPS = new string[]{"From flips", "", ""};
    public static string[] INGAME_VIEW_VIDEO = new string[]{"VIEW VIDEO", "", ""};
    public static string[] INGAME_JUMPS = new string[]{"Jumps", "", ""};
    public static string[] INGAME_TOTALFLIPS = new string[]{"Total Flips", "", ""};
    public static string[] INGAME_FLIPS = new string[]{"Flips", "", ""};
    public static string[] INGAME_SELECT_TRICK = new string[]{"SELECT TRICK", "", ""};
    public static string[] INGAME_SELECT_STICKMAN = new string[]{"SELECT STICKMAN", "", ""};
    public static string[] INGAME_DIFFICULTY = new string[]{"Difficulty", "", ""};
    public static string[] INGAME_JUMPTYPE = new string[]{"Jump", "", ""};
    public static string[] INGAME_ROTATE = new string[]{"Rotate", "", ""};
    /// <summary>
    /// Contains a newline, so this label renders on two lines.
    /// </summary>
    public static string[] INGAME_NEWRECORD = new string[]{"New\nRecord!", "", ""};
    public static string[] INGAME_TITLE_EXIT = new string[]{"EXIT GAME", "", ""};
    /// <summary>
    /// The exit confirmation dialog takes its title, its body and its two button captions from
    /// these neighbouring fields.
    /// </summary>
    public static string[] INGAME_CONTENT_EXIT = new string[]{"Are you sure want to exit game?", "", ""};
    public static string[] INGAME_EXIT = new string[]{"EXIT", "", ""};
    public static string[] INGAME_CONTINUE = new string[]{"CONTINUE", "", ""};
    /// <summary>
    /// {0} receives the coin count when the text is passed to string.Format.
    /// </summary>
    public static string[] INGAME_CONTENT_CRATE = new string[]{"You have revieved {0} coins!","",""};
    public static string[] INGAME_SAVEME = new string[]{"SAVE ME!","",""};

    //Maps
    public static string[] MAP_01 = new string[]{"POOL SEA", "", ""};
    /// <summary>
    /// Map titles, one field per map, numbered 01 to 10.
    /// </summary>
    public static string[] MAP_02 = new string[]{"LIGHT HOUSE", "", ""};
    public static string[] MAP_03 = new string[]{"HOT AIR BALLOON", "", ""};
    public static string[] MAP_04 = new string[]{"THE GIANT TREE", "", ""};
    public static string[] MAP_05 = new string[]{"THE CASTLE", "", ""};
    public static string[] MAP_06 = new string[]{"ROPE SWING", "", ""};
    public static string[] MAP_07 = new string[]{"ROUGH CLIFF", "", ""};
    public static string[] MAP_08 = new string[]{"MARITIME PORT", "", ""};
    public static string[] MAP_09 = new string[]{"THE CASTLE 2", "", ""};
    public static string[] MAP_10 = new string[]{"THE LAKESHORE", "", ""};

    //Multiplayer UI
    public static string[] UI2P_TIMELEFT = new string[]{"Time left", "", ""};
    /// <summary>
    /// Labels for the two-player mode, such as the countdown with its unit and the points total.
    /// </summary>
    public static string[] UI2P_SEC = new string[]{"sec", "", ""};
    public static string[] UI2P_ENTRY = new string[]{"Entry", "", ""};
    public static string[] UI2P_TOTALPOINTS = new string[]{"Total points", "", ""};
    public static string[] UI2P_UI2PTITLE = new string[]{"TWO PLAYER DIVING", "", ""};
    /// <summary>
    /// This is the touch prompt for one side of the screen.
    /// </summary>
    public static string[] UI2P_TOUCH = new string[]{"Touch on this side of the screen", "", ""};

    //Goal
    public static string[] GOAL_JUMP = new string[]{"Make {0} successful jumps", "", ""};
    /// <summary>
    /// Goal's constructor joins the goal fields with single spaces. GOAL_JUMP or GOAL_FLIP takes
    /// the target amount in {0}, the character and trick phrases each take a name in {0}, and
    /// GOAL_INONEJUMP comes last. For example, a level 2 flip goal with the character name "Fat
    /// Stickman" reads "Make 12 flips with Fat Stickman".
    /// </summary>
    public static string[] GOAL_FLIP = new string[]{"Make {0} flips", "", ""};
    public static string[] GOAL_CHARACTER = new string[]{"with {0}", "", ""};
    /// <summary>
    /// GOAL_TRICKA is used when a character phrase comes before the trick, and GOAL_TRICKW when the
    /// trick directly follows the count phrase.
    /// </summary>
    public static string[] GOAL_TRICKA = new string[] { "and {0}", "", "" };
    public static string[] GOAL_TRICKW = new string[] { "with {0}", "", "" };
    public static string[] GOAL_INONEJUMP = new string[] { "in one jump", "", "" };
    /// <summary>
    /// GOAL_WITH holds the bare word, with no placeholder.
    /// </summary>
    public static string[] GOAL_WITH = new string[] { "with", "", "" };
}
