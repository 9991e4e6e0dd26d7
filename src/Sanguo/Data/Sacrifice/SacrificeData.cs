/*
 * Keeps the client copy of sacrifice entries, keyed by type id, each pairing the server message
 * with the TreasureConfigVo for that type. Incoming messages merge through UpdateSacrifice, which
 * notifies UpdateSacrificeDelegate with the type. The send methods issue the fetch and start
 * requests, and ShowTip shows the reward and crit tips after a start. Reset drops the delegate and
 * all entries.
 */
using System.Collections.Generic;
using UnityEngine;
using Config;

public class SacrificeVo
{
    public int typeId;
    public SacrificMessageVo messageVo;

    public TreasureConfigVo configVo;

    public SacrificeVo(int id, SacrificMessageVo sacrificMessageVo)
    {
        this.typeId = id;
        this.messageVo = sacrificMessageVo;
        Init();
    }

    public void Init()
    {
        // Config is read by typeId here and read again on every UpdateInfo.
        this.configVo = ConfigManager.Ins.Get<TreasureConfigVo>(typeId);
    }

    //在产生过一次祭祀以后
    public void UpdateInfo()
    {
        Init();
    }
}

public class SacrificeData : BaseData
{
    public System.Action<int> UpdateSacrificeDelegate;


    public Dictionary<int, SacrificeVo> dicSacrifice_Vo = new Dictionary<int, SacrificeVo>();

	public SacrificeData():base()
    {

    }

    /// <summary>
    /// Resolves the instance from DataManager on each access.
    /// </summary>
    new public static SacrificeData Ins
    {
        get
        {
            return DataManager.Ins.GetBaseData<SacrificeData>();
        }
    }

    public override void Reset()
    {
        // This also drops every subscriber, so views must register again afterwards.
        this.UpdateSacrificeDelegate = null;
        dicSacrifice_Vo.Clear();
    }

    //for sacrifice socket
    public void SendGetSacrifices()
    {
        GetSacrificesSendVo sendVo = new GetSacrificesSendVo();
        NetManager.Ins.SendSocket(sendVo);
    }

    public void SendStartSacrifice(int type)
    {
        StartSacrificeSendVo sendVo = new StartSacrificeSendVo();
        sendVo.type = type;
        NetManager.Ins.SendSocket(sendVo);
    }

    public void UpdateSacrifice(List<SacrificMessageVo> sacrificMessageVoList)
    {
        // Each entry goes through the single-entry overload, so the delegate fires once per entry.
        foreach (SacrificMessageVo messageVo in sacrificMessageVoList)
        {
            UpdateSacrifice(messageVo);
        }
    }

    public SacrificeVo UpdateSacrifice(SacrificMessageVo sacrificMessageVo)
    {
        // A null message returns null and triggers no notification.
        if (sacrificMessageVo == null)
        {
            return null;
        }

        int id = sacrificMessageVo.type;
        if (dicSacrifice_Vo.ContainsKey(id))
        {
            // An existing message object is updated in place through UpdateData, so the entry
            // keeps the same instance.
            if (dicSacrifice_Vo[id].messageVo != null)
            {
                dicSacrifice_Vo[id].messageVo.UpdateData(sacrificMessageVo);
            }
            else
            {
                dicSacrifice_Vo[id].messageVo = sacrificMessageVo;
            }
        }
        else
        {
            // The constructor already loads config, and UpdateInfo below loads it again for new
            // and existing entries alike.
            SacrificeVo vo = new SacrificeVo(id,sacrificMessageVo);
            dicSacrifice_Vo.Add(id, vo);
        }
        dicSacrifice_Vo[id].UpdateInfo();
        if (UpdateSacrificeDelegate != null)
        {
            UpdateSacrificeDelegate(sacrificMessageVo.type);
        }

        return dicSacrifice_Vo[id];
    }

    public void ShowTip(int type,int crit, int num)
    {
        // The crit int is cast to CritMultiple; any value without a case in GetTipSpriteName
        // produces no crit sprite.
        CritMultiple multiple = (CritMultiple)crit;

        string critNumSpriteName = string.Empty;
        // Type 1 shows item 1000002 at x -52 and type 2 shows item 1000003 at x 248, each with its
        // crit sprite 30 units below. Any other type shows nothing.
        if (type == 1)
        {
            MediatorManager.Ins.OpenTipItemMediator(1000002,num,new Vector2(-52f,0f),1.5f,0.0f); 
            if (GetTipSpriteName(multiple,out critNumSpriteName))
            {
                MediatorManager.Ins.OpenTipSpriteMediator(critNumSpriteName,new Vector2(-52f, -30f),1f);
            }
        }
        else if (type == 2)
        {
            MediatorManager.Ins.OpenTipItemMediator(1000003, num, new Vector2(248f, 0f), 1.5f, 0.0f);
            if (GetTipSpriteName(multiple,out critNumSpriteName))
            {
                MediatorManager.Ins.OpenTipSpriteMediator(critNumSpriteName, new Vector2(248f, -30f), 1f);
            }
        }
    }
    private bool GetTipSpriteName(CritMultiple critType, out string spriteName)
    {
        // Only Two, Five and Ten map to a sprite; every other value returns false with an empty
        // name.
        bool exist = true;
        switch (critType)
        {
            case CritMultiple.Two:
                spriteName = "word_cs_0003_01";
                break;
            case CritMultiple.Five:
                spriteName = "word_cs_0003_02";
                break;
            case CritMultiple.Ten:
                spriteName = "word_cs_0003_03";
                break;
            default:
                spriteName = "";
                exist = false;
                break;
        }
        return exist;
    }
}
