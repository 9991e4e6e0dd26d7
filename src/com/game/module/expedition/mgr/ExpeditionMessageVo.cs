/*
 * Defines the message shapes for expedition data. ExpedInfoMessageVo carries the player's own
 * expedition counts, state and timers. ExpedPlayerMessageVo describes one opponent, including its
 * team, online flag and challenge state.
 */
using System;
using System.Collections.Generic;

public class ExpedInfoMessageVo : BaseMessageVo
{
    [MessageMember(1)]
    public int canexpedcount;
    [MessageMember(2)]
    public int progress;
    [MessageMember(3)]
    public int victorycount;
    [MessageMember(4)]
    public int increasespeed;
    [MessageMember(5)]
    public int maxProgress;
    /// <summary>
    /// States used by the views: 0 allows new challenges and closes the accept popup, 2 enables
    /// accept and refuse, 3 combined with an opponent in state 2 shows the accept-challenge
    /// background, and 4 shows the countdown with both buttons disabled.
    /// </summary>
    [MessageMember(6)]
    public int state;
    [MessageMember(7)]
    public DateTime refreshTime;
    /// <summary>
    /// Adding the field config's lasttime seconds to this gives the accept popup's countdown
    /// deadline.
    /// </summary>
    [MessageMember(8)]
    public DateTime stateChangeTime;
    /// <summary>
    /// Values above 1 multiply reward 1 on the opponent card and turn it yellow.
    /// </summary>
    [MessageMember(9)]
    public int technologyRewardMui;
    [MessageMember(10)]
    public int againstCount;
}
public class ExpedPlayerMessageVo : BaseMessageVo
{
    [MessageMember(1)]
    public string name;
    [MessageMember(2)]
    public int level;
    [MessageMember(3)]
    public bool isOnline;
    [MessageMember(4)]
    public int fp;
    [MessageMember(5)]
    public int winCount;
    [MessageMember(6)]
    public long roleid;
    [MessageMember(7)]
    public int serverid;
    [MessageMember(8)]
    public bool isRobot;
    [MessageMember(9)]
    public List<GeneralDetailMessageVo> team = new List<GeneralDetailMessageVo>();
    [MessageMember(10)]
    public int camp;
    [MessageMember(11)]
    public int imageId;
    /// <summary>
    /// On the opponent card, 0 means challengeable, 1 a disabled button, and 2 a countdown measured
    /// from challStartTime.
    /// </summary>
    [MessageMember(12)]
    public int state;
    [MessageMember(13)]
    public DateTime challStartTime;
}
