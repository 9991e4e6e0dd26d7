/*
 * Holds one row of battle-stage configuration: localized texts in four language variants, plus raw
 * delimited strings for monsters, rewards, coordinates and dialogue. The localized properties pick
 * one variant through GetStrByType. Init turns the raw strings into typed lists and a Point. The
 * list fields stay null until Init runs, so any reader of brushIdList, the reward lists,
 * dialogueList, roleList or placeList needs Init to have been called on this row first.
 */
using System.Collections.Generic;

public class InstanceWarConfigVo : BaseConfigVo {
    /// <summary>
    /// 单位名称（中）
    /// </summary>
    public string nameChinese;
    /// <summary>
    /// 单位名称（英）
    /// </summary>
    public string nameEnglish;
    /// <summary>
    /// 单位名称（韩）
    /// </summary>
    public string nameKorean;
    /// <summary>
    /// 单位名称（繁体）
    /// </summary>
    public string nameTw;
    /// <summary>
    /// 关卡名（中）
    /// </summary>
    public string chapterChinese;
    /// <summary>
    /// 关卡名（英）
    /// </summary>
    public string chapterEnglish;
    /// <summary>
    /// 关卡名（韩）
    /// </summary>
    public string chapterKorean;
    /// <summary>
    /// 关卡名（繁体）
    /// </summary>
    public string chapterTw;
    /// <summary>
    /// 战役ID
    /// </summary>
    public int warid;
    /// <summary>
    /// 关卡说明（中）
    /// </summary>
    public string informationChinese;
    /// <summary>
    /// 关卡说明（英）
    /// </summary>
    public string informationEnglish;
    /// <summary>
    /// 关卡说明（韩）
    /// </summary>
    public string informationKorean;
    /// <summary>
    /// 关卡说明（繁体）
    /// </summary>
    public string informationTw;
    /// <summary>
    /// 地图
    /// </summary>
    public int chapter_map;
    /// <summary>
    /// 关卡角色（中）
    /// </summary>
    public string roleChinese;
    /// <summary>
    /// 关卡角色（英）
    /// </summary>
    public string roleEnglish;
    /// <summary>
    /// 关卡角色（韩）
    /// </summary>
    public string roleKorean;
    /// <summary>
    /// 关卡角色（繁体）
    /// </summary>
    public string roleTw;
    /// <summary>
    /// 关卡对话（中）
    /// </summary>
    public string dialogueChinese;
    /// <summary>
    /// 关卡对话（英）
    /// </summary>
    public string dialogueEnglish;
    /// <summary>
    /// 关卡对话（韩）
    /// </summary>
    public string dialogueKorean;
    /// <summary>
    /// 关卡对话（繁体）
    /// </summary>
    public string dialogueTw;
    /// <summary>
    /// 关卡角色立场
    /// </summary>
    public string place;
    /// <summary>
    /// 战场ID
    /// </summary>
    public int battleFieldId;
    /// <summary>
    /// 战斗方
    /// </summary>
    public int attordef;
    /// <summary>
    /// 类型
    /// </summary>
    public int type;
    /// <summary>
    /// 开放条件
    /// </summary>
    public int openlevel;
    /// <summary>
    /// 限时
    /// </summary>
    public int timeLimit;
    /// <summary>
    /// 限兵
    /// </summary>
    public int armylimit;
    /// <summary>
    /// 主武将坐标
    /// </summary>
    public string point;
    /// <summary>
    /// 怪物
    /// </summary>
    public string brush_id;
    /// <summary>
    /// 战场能量槽
    /// </summary>
    public int energy;
    /// <summary>
    /// 能量升级时间
    /// </summary>
    public string skilltime;
    /// <summary>
    /// 城墙
    /// </summary>
    public int wall;
    /// <summary>
    /// 必得物品ID
    /// </summary>
    public string freward;
    /// <summary>
    /// 必得物品数量
    /// </summary>
    public string fnumber;
    /// <summary>
    /// 普通通关奖励
    /// </summary>
    public string reward;
    /// <summary>
    /// 通关奖励数量
    /// </summary>
    public string number;
    /// <summary>
    /// 关卡概率性物品
    /// </summary>
    public string probareward;
    /// <summary>
    /// 开启下一关(关卡的战役ID)
    /// </summary>
    public int nextid;
    /// <summary>
    /// 战力
    /// </summary>
    public int fight;

    /// <summary>
    /// Filled by Init from brush_id split on ';', one int per token in source order. It is null
    /// before Init and an empty list when brush_id is null or empty.
    /// </summary>
    public List<int> brushIdList = null;
    /// <summary>
    /// 必得物品Id列表
    /// </summary>
    public List<int> frewardList = null;
    /// <summary>
    /// 必得物品数量列表
    /// </summary>
    public List<int> fnumberList = null;
    /// <summary>
    /// 通关奖励Id列表
    /// </summary>
    public List<int> rewardList = null;
    /// <summary>
    /// 通过奖励数量列表
    /// </summary>
    public List<int> numberList = null;
    /// <summary>
    /// 关卡概率物品Id列表
    /// </summary>
    public List<int> probarewardList = null;
    /// <summary>
    /// 关卡概率物品数量列表
    /// </summary>
    public List<int> probarewardNumberList = null;
    /// <summary>
    /// 武将坐标
    /// </summary>
    public Point playerPoint = Point.Zero;
    /// <summary>
    /// 关卡对话（位置维度）
    /// </summary>
    public List<string> dialogueList = null;
    /// <summary>
    /// 关卡角色（武将）
    /// </summary>
    public List<string> roleList = null;
    /// <summary>
    /// 关卡角色（立场）
    /// </summary>
    public List<string> placeList = null;

    /// <summary>
    /// Returns one of the four name variants via GetStrByType, passed in the order Chinese,
    /// English, Korean, Traditional. The chapter, information, role and dialogue properties below
    /// use the same argument order.
    /// </summary>
    public string name {
        get {
            return GetStrByType(nameChinese, nameEnglish, nameKorean, nameTw);
        }
    }

    public string chapter {
        get {
            return GetStrByType(chapterChinese, chapterEnglish, chapterKorean, chapterTw);
        }
    }

    public string information {
        get {
            return GetStrByType(informationChinese, informationEnglish, informationKorean, informationTw);
        }
    }

    public string role {
        get {
            return GetStrByType(roleChinese, roleEnglish, roleKorean, roleTw);
        }
    }

    public string dialogue {
        get {
            return GetStrByType(dialogueChinese, dialogueEnglish, dialogueKorean, dialogueTw);
        }
    }

    /// <summary>
    /// Rebuilds every parsed field from the raw strings. Each list is replaced by a new instance,
    /// so calling Init again discards earlier contents rather than appending to them.
    /// </summary>
    public override void Init()
    {
        brushIdList = new List<int>();
        // A null or empty source leaves the list empty rather than null, so callers can read Count
        // without a null check.
        if (!string.IsNullOrEmpty(brush_id))
        {
            // Every ';'-separated token is handed to GameUtil.IntParse, including an empty token
            // from a doubled or trailing ';'. For example, "101;102;103" gives [101, 102, 103].
            string[] idList = brush_id.Split(';');
            for (int i = 0; i < idList.Length;i++)
            {
                brushIdList.Add(GameUtil.IntParse(idList[i]));
            }
        }

        // frewardList and fnumberList are parsed independently. Entry i of one pairs with entry i
        // of the other only if both config strings list the same number of tokens.
        frewardList = new List<int>();
        if (!string.IsNullOrEmpty(freward))
        {
            string[] idList = freward.Split(';');
            for (int i = 0; i < idList.Length; i++)
            {
                frewardList.Add(GameUtil.IntParse(idList[i]));
            }
        }

        fnumberList = new List<int>();
        if (!string.IsNullOrEmpty(fnumber))
        {
            string[] idList = fnumber.Split(';');
            for (int i = 0; i < idList.Length; i++)
            {
                fnumberList.Add(GameUtil.IntParse(idList[i]));
            }
        }

        // The same pairing applies to rewardList with numberList, parsed from reward and number.
        rewardList = new List<int>();
        if (!string.IsNullOrEmpty(reward))
        {
            string[] idList = reward.Split(';');
            for (int i = 0; i < idList.Length; i++)
            {
                rewardList.Add(GameUtil.IntParse(idList[i]));
            }
        }

        numberList = new List<int>();
        if (!string.IsNullOrEmpty(number))
        {
            string[] idList = number.Split(';');
            for (int i = 0; i < idList.Length; i++)
            {
                numberList.Add(GameUtil.IntParse(idList[i]));
            }
        }

        probarewardList = new List<int>();
        if (!string.IsNullOrEmpty(probareward))
        {
            // Each ';' entry of probareward is read as three '|' fields. Field 1 is the item id
            // here and field 2 is the amount in the next block; field 0 is not read.
            string[] idList = probareward.Split(';');
            for (int i = 0; i < idList.Length; i++)
            {
                string[] parms = idList[i].Split('|');
                // Entries without exactly three fields are skipped in both passes, which keeps
                // probarewardList and probarewardNumberList the same length and index-aligned. For
                // "1|2001|5;bad;1|2002|3" the lists become [2001, 2002] and [5, 3].
                if(parms.Length==3) {
                    probarewardList.Add(GameUtil.IntParse(parms[1]));
                }
            }
        }

        probarewardNumberList = new List<int>();
        // probareward is split a second time instead of reusing the first pass. Both passes apply
        // the same three-field filter, so they keep the same entries.
        if (!string.IsNullOrEmpty(probareward)) {
            string[] idList = probareward.Split(';');
            for (int i = 0; i < idList.Length; i++) {
                string[] parms = idList[i].Split('|');
                if (parms.Length == 3) {
                    probarewardNumberList.Add(GameUtil.IntParse(parms[2]));
                }
            }
        }

        // point is read as "x_y": "12_30" sets playerPoint to (12, 30). An empty string leaves the
        // Point.Zero default.
        if (point != string.Empty) {
            string[] str = point.Split('_');
            int posx = GameUtil.IntParse(str[0]);
            int posy = GameUtil.IntParse(str[1]);
            playerPoint = new Point(posx, posy);
        }

        dialogueList = new List<string>();
        // dialogue and role go through the localized properties, so these lists hold whichever
        // variant GetStrByType returns at the moment Init runs. They are not rebuilt unless Init
        // runs again.
        if(!string.IsNullOrEmpty(dialogue)) {
            string[] idList = dialogue.Split(';');
            for(int i=0;i<idList.Length;i++) {
                dialogueList.Add(idList[i]);
            }
        }

        // roleList entries are kept as raw strings; ComponentThreeKindomsWarStartTipItem splits
        // each one on '|' into a role name and an image id.
        roleList = new List<string>();
        if (!string.IsNullOrEmpty(role)) {
            string[] idList = role.Split(';');
            for (int i = 0; i < idList.Length; i++) {
                roleList.Add(idList[i]);
            }
        }

        // place has no language variants, so placeList comes from the single raw column.
        // ComponentThreeKindomsWarStartTipItem reads index i of placeList, roleList and
        // dialogueList together, and only proceeds when placeList and roleList have equal counts.
        placeList = new List<string>();
        if(!string.IsNullOrEmpty(place)) {
            string[] idList = place.Split(';');
            for (int i = 0; i < idList.Length; i++) {
                placeList.Add(idList[i]);
            }
        }
    }
}
