/*
 * Holds one accumulated-sign reward row and, in Init, turns its semicolon-separated text columns
 * into integer lists that the month-login window reads. The lists are parallel by index:
 * rewardIDList pairs with rewardNumsList, and viprequeirementList pairs with extrarewardList and
 * extranumbersList as one VIP tier each.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class SignAccumulateConfigVo : BaseConfigVo
{
    public int signdayaccumulate;
    public string signrewardaccumulate;
    public string numbersaccumulate;
    public string viprequeirement;
    public string vippic;
    public string extrareward;
    public string extranumbers;
    public List<int> viprequeirementList;
    public List<int> extrarewardList;
    public List<int> extranumbersList;
    public List<int> rewardIDList;
    public List<int> rewardNumsList;

    /// <summary>
    /// Each column is split on ';' and every piece goes through GameUtil.IntParse, so "101;102"
    /// gives [101, 102], and a column without ';' gives a one-entry list. The lists stay null until
    /// Init has run.
    /// </summary>
    public override void Init()
    {
        string[] viprequeirements = viprequeirement.Split(';');
        viprequeirementList = new List<int>();
        for (int i = 0; i < viprequeirements.Length; i++)
        {
            viprequeirementList.Add(GameUtil.IntParse(viprequeirements[i]));
        }

        string[] extrareward_temp = extrareward.Split(';');
        extrarewardList = new List<int>();
        for (int i = 0; i < extrareward_temp.Length; i++)
        {
            extrarewardList.Add(GameUtil.IntParse(extrareward_temp[i]));
        }
        string[] extranumbers_temp = extranumbers.Split(';');
        extranumbersList = new List<int>();
        for (int i = 0; i < extranumbers_temp.Length; i++)
        {
            extranumbersList.Add(GameUtil.IntParse(extranumbers_temp[i]));
        }
        string[] rewards = signrewardaccumulate.Split(';');
        rewardIDList = new List<int>();
        for (int i = 0; i < rewards.Length; i++)
        {
            rewardIDList.Add(GameUtil.IntParse(rewards[i]));
        }
        string[] numbers = numbersaccumulate.Split(';');
        rewardNumsList = new List<int>();
        for (int i = 0; i < numbers.Length; i++)
        {
            rewardNumsList.Add(GameUtil.IntParse(numbers[i]));
        }       
    }
}
