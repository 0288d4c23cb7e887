/*
 * Builds a player goal from a type, a character id, a trick id and a level. It records these
 * parameters in GameData, then derives a coin reward and a target amount. It assembles a localized
 * description by appending character, trick and one-jump phrases in that order. Progress checks
 * compare a value supplied by the caller against the target.
 */
using UnityEngine;

public enum GoalType
{
    JumpCount,
    FlipCount
}

public class Goal : MonoBehaviour 
{
    private const int BASE_JUMP = 5;
    private const int LEVEL_JUMP = 1;

    private const int BASE_FLIP = 4;
    private const int LEVEL_FLIP = 4;

    private const int MAX_FLIP = 10;

    private const int BASE_CHARACTER = 0;

    private const int BASE_TRICK = 0;

    public int Reward
    {
        get;
        set;
    }

    public GoalType Type
    {
        get;
        private set;
    }

    public int charid
    {
        get;
        private set;
    }

    public int tuckid
    {
        get;
        private set;
    }

    public float Amount
    {
        get;
        private set;
    }

    public bool InOneJump
    {
        get;
        private set;
    }

    public string Description
    {
        get;
        private set;
    }

    public Goal(GoalType type, int charid, int tuckid, int level, bool inOneJump)
    {
        GameData.instance.PlayerGoalLevel = level;
        GameData.instance.PlayerGoalCharacter = charid;
        GameData.instance.PlayerGoalTrick = tuckid;
        GameData.instance.PlayerGoalIsOneJump = inOneJump;
        int language = GameConfig.instance.Language;
        // The reward adds the level, the enum ordinal, charid and tuckid, then multiplies the sum
        // by 10. For example, level 2, FlipCount (1), charid 3 and tuckid -1 give (2+1+3-1)*10 =
        // 50.
        Reward = (level + (int)type + charid + tuckid) * MAX_FLIP;
        Type = type;
        this.charid = charid;
        this.tuckid = tuckid;
        InOneJump = inOneJump;
        switch(Type)
        {
            case GoalType.JumpCount:
                // For example, level 2 needs 7 jumps. The one-jump flag is cleared here, but
                // GameData still holds the value that was passed in.
                Amount = BASE_JUMP + level;
                InOneJump = false;
                Description = string.Format(MultiLanguage.GOAL_JUMP[language], Amount);
                break;
            case GoalType.FlipCount:
                if(InOneJump)
                {
                    Amount = MAX_FLIP;
                }
                else
                {
                    // For example, level 2 needs 4 + 4*2 = 12 flips, while a one-jump goal always
                    // targets 10 flips whatever the level.
                    Amount = BASE_FLIP + LEVEL_FLIP * level;
                }
                Description = string.Format(MultiLanguage.GOAL_FLIP[language], Amount);
                break;
        }

        if(this.charid >= 0)
        {
            Description += " " + string.Format(MultiLanguage.GOAL_CHARACTER[language], GameData.instance.GetStickmanName(this.charid));
        }
        // Negative ids mean no character or no trick. The trick phrase uses the "and" wording when
        // a character phrase comes before it, and the "with" wording otherwise.
        if(this.tuckid >= 0 && this.charid >= 0)
        {
            Description += " " + string.Format(MultiLanguage.GOAL_TRICKA[language], GameData.instance.GetTuckName(this.tuckid));
        }
        else if(this.tuckid >= 0 && this.charid < 0)
        {
            Description += " " + string.Format(MultiLanguage.GOAL_TRICKW[language], GameData.instance.GetTuckName(this.tuckid));
        }
        if(InOneJump)
        {
            Description += " " + MultiLanguage.GOAL_INONEJUMP[language];
        }
    }

    public bool CheckForComplete(float amount)
    {
        return amount >= Amount;
    }

    /// <summary>
    /// Both values are truncated to whole numbers, so progress 3.7 against a target of 12 reads
    /// "(3/12)".
    /// </summary>
    public string GetAmountDescription(float amount)
    {
        return string.Format("({0}/{1})", (long)amount, (long)Amount);
    }
}
