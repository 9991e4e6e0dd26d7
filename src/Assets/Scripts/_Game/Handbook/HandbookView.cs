/*
 * Holds the two row models of the handbook window. One pairs a general's config with the player's
 * own data. The other is a reward-chain stage whose claim state and progress text are fixed in its
 * constructor.
 */
using System;

public class HandbookVo
{
    public LeaderConfigVo configVo;
    /// <summary>
    /// Null when the player has no such general; the mediator shows this as not recruited.
    /// </summary>
    public GeneralMessageVo messageVo;
}

public class HandbookAwardVo
{
    public enum EHandbookAwardState
    {
        Received,
        Completed,
        NotCompolete
    }

    public int id;
    public HandbookConfigVo configVo;
    public TaskMessageVo messageVo;
    public EHandbookAwardState eState;
    public string progress;

    public HandbookAwardVo(int id, HandbookConfigVo configVo, TaskMessageVo messageVo)
    {
        this.id = id;
        this.configVo = configVo;
        this.messageVo = messageVo;

        // Progress is rounded with Math.Round, which rounds halves to even: 4.6 becomes 5 and 2.5
        // becomes 2. With a requirement of 5 and progress 5, the stage is Completed, or Received
        // once receiveProgress is at least 1, and progress reads "5/5".
        int generalAmount = 0;
        if (messageVo != null)
        {
            generalAmount = (int)Math.Round(messageVo.progress);
        }

        if (generalAmount >= configVo.requireGeneralNum)
        {
            if (messageVo.receiveProgress >= 1)
            {
                eState = EHandbookAwardState.Received;
            }
            else
            {
                eState = EHandbookAwardState.Completed;
            }
        }
        else
        {
            eState = EHandbookAwardState.NotCompolete;
        }

        progress = generalAmount + "/" + configVo.requireGeneralNum;
    }

    public bool HasRedPoint()
    {
        // Only a completed stage that has not been claimed asks for a red point.
        if (eState == EHandbookAwardState.Completed)
        {
            return true;
        }
        return false;
    }
}
