/*
 * Client-side holder for one attack-town reward: its id, the server award record, a rankIndex that
 * starts at −1, and two int lists. lightIdList starts empty and grayIdList holds seven ids.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using Object = UnityEngine.Object;

public class AtkTownRewardVo
{
    public long rewardId;
    public AtkCityAwardInfoMessageVo messageVo;
    public int rankIndex;//-1为未领取奖励 >0 为领取过
    public List<int> lightIdList;
    public List<int> grayIdList;

    public AtkTownRewardVo(long id, AtkCityAwardInfoMessageVo atkCityAwardInfoMessageVo)
    {
        rewardId = id;
        messageVo = atkCityAwardInfoMessageVo;
        rankIndex = -1;
        lightIdList = new List<int>();
        grayIdList = new List<int>();
        // 1 + i * 100 for i = 1..7 gives 101, 201, … 701.
        for (int i = 1; i <= 7; i++)
        {
            grayIdList.Add(1 + i * 100);
        }
    }
    public void UpdateInfo()
    {
        // Clearing first keeps exactly seven entries on repeated calls; lightIdList and rankIndex
        // are not touched.
        grayIdList.Clear();
        for (int i = 1; i <= 7; i++)
        {
            grayIdList.Add(1 + i * 100);
        }
    }
}
