/*
 * Keeps the client-side store of emails keyed by id and tells listeners about each change through
 * three delegates. Every reply or push handler passes EmailMessageVo records to UpdateEmail. Based
 * on the operate field, UpdateEmail either removes an entry or merges or inserts it, and then
 * fires the delete, update or add delegate. The Send methods only build request objects for
 * NetManager, and their results come back later through those handlers. Reset empties the store
 * and drops all subscribers.
 */
using System.Collections.Generic;
using System;

public class EmailData : BaseData
{
    /// <summary>
    /// Subscribers receive the affected email id after the store has already changed.
    /// </summary>
    public Action<long> addEmailDelegate;
    public Action<long> updateEmailDelegate;
    public Action<long> deleteEmailDelegate;

    private Dictionary<long, EmailVo> dicEmailId_Vo = new Dictionary<long, EmailVo>();

    public static EmailData Ins
    {
        get
        {
            return DataManager.Ins.GetBaseData<EmailData>();
        }
    }

    public override void Reset()
    {
        dicEmailId_Vo.Clear();

        addEmailDelegate = null;
        updateEmailDelegate = null;
        deleteEmailDelegate = null;
    }
    
    /// <summary>
    /// Applies records in list order with callbacks on, so each record fires its own delegate; an
    /// empty list changes nothing.
    /// </summary>
    public void UpdateEmail(List<EmailMessageVo> emailList)
    {
        foreach (EmailMessageVo emailMessageVo in emailList)
        {
            UpdateEmail(emailMessageVo);
        }
    }

    public void UpdateEmail(EmailMessageVo emailMessageVo, bool callback = true)
    {
        if (emailMessageVo == null)
        {
            return;
        }

        long emailId = emailMessageVo.id;

        // Operate 1 removes the entry; a removal for an unknown id only logs an error and fires no
        // delegate.
        if (emailMessageVo.operate == 1)
        {
            if (dicEmailId_Vo.ContainsKey(emailId))
            {
                dicEmailId_Vo.Remove(emailId);
                if (callback && (deleteEmailDelegate != null))
                {
                    deleteEmailDelegate(emailId);
                }
            }
            else
            {
                LogUtil.LogError_sys("Del Email Error : " + emailId);
            }
        }
        else
        {
            if (dicEmailId_Vo.ContainsKey(emailId))
            {
                // An existing entry passes the incoming record to its current messageVo's
                // UpdateData, so the same EmailVo instance stays in the dictionary and in any row
                // holding it.
                if (dicEmailId_Vo[emailId].messageVo != null)
                {
                    dicEmailId_Vo[emailId].messageVo.UpdateData(emailMessageVo);
                }
                else
                {
                    dicEmailId_Vo[emailId].messageVo = emailMessageVo;
                }

                if (callback && (updateEmailDelegate != null))
                {
                    updateEmailDelegate(emailId);
                }
            }
            else
            {
                EmailVo emailVo = new EmailVo(emailId, emailMessageVo);
                dicEmailId_Vo.Add(emailId, emailVo);

                if (callback && (addEmailDelegate != null))
                {
                    addEmailDelegate(emailId);
                }
            }

            dicEmailId_Vo[emailId].UpdateInfo();
        }
    }


    /// <summary>
    /// Returns null and logs when the id is unknown, so callers must check, as ShowEmailInfo does.
    /// </summary>
    public EmailVo GetEmail(long id)
    {
        if (dicEmailId_Vo.ContainsKey(id))
        {
            return dicEmailId_Vo[id];
        }

        LogUtil.Log_sl("GetEmail Error : " + id);

        return null;
    }

    public List<EmailVo> GetEmailList()
    {
        List<EmailVo> emailList = new List<EmailVo>();

        foreach (var item in dicEmailId_Vo.Values)
        {
            emailList.Add(item);
        }

        return emailList;
    }

    public void SendEmailsGet()
    {
        EmailsGetSendVo vo = new EmailsGetSendVo();
        NetManager.Ins.SendSocket(vo);
    }

    /// <summary>
    /// type and emailId are sent as given; EmailMediator uses type 1 with the selected id, and type
    /// 2 with the default id 0 from its delete-all confirmation.
    /// </summary>
    public void SendDelEmails(int type, long emailId = 0)
    {
        DelEmailsSendVo vo = new DelEmailsSendVo();
        vo.type = type;
        vo.emailId = emailId;

        NetManager.Ins.SendSocket(vo);
    }

    public void SendReceiveEmails(int type, long emailId = 0)
    {
        ReceiveEmailsSendVo vo = new ReceiveEmailsSendVo();
        vo.type = type;
        vo.emailId = emailId;

        NetManager.Ins.SendSocket(vo);
    }

    public void SendEmailChangeStat(long emailId)
    {
        EmailChangeStatSendVo vo = new EmailChangeStatSendVo();
        vo.emailId = emailId;

        NetManager.Ins.SendSocket(vo);
    }

    /// <summary>
    /// Returns true as soon as any email has state 2, or has attachment text with a state other
    /// than 3; an empty store gives false.
    /// </summary>
    public bool HasRedPoint()
    {
        foreach (var item in dicEmailId_Vo.Values)
        {
            if (item.messageVo.emailState == 2)
            {
                return true;
            }

            if (!string.IsNullOrEmpty(item.messageVo.adjunctContent) && item.messageVo.emailState != 3)
            {
                return true;
            }
        }

        return false;
    }
}
