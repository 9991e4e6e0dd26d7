/*
 * Carries JSON over HTTP. JsonNetPack serializes its JsonData as UTF-8 JSON and parses response
 * bytes back, while the request's query string comes from the attached send vo. JsonNetPackManager
 * reads ret and cmd from each response and stores the session id carried by cmd 100001. When ret
 * is 0 it walks the add, update, delete and other sections, giving each registered data object the
 * sub-object keyed by its type name.
 */
using System;
using System.Text;
using System.Collections.Generic;

using LitJson;

using UnityEngine;

public sealed class JsonNetPack:BaseNetPack
{
    private BaseSendVo vo;
    /// <summary>
    /// UnSerialize replaces this with the parsed response.
    /// </summary>
    public  JsonData jsonData = new JsonData();

    public JsonNetPack()
    {
    }
    public override byte[] Serialize()
    {
        string str = jsonData.ToJson();
        return Encoding.UTF8.GetBytes(str);
    }
    public override void UnSerialize(byte[] buff)
    {
        byte[] data= buff;
        String str = System.Text.Encoding.UTF8.GetString(data);
        jsonData = JsonMapper.ToObject(str);
    }
    /// <summary>
    /// Needs Vo to be assigned first, as NetManager.SendJson does before sending.
    /// </summary>
    public String ToUrl()
    {
        return vo.ToUrl();
    }
    public BaseSendVo Vo{
        set{
            vo = value;
        }
    }
}

namespace LANDETOR.Net
{
    public class JsonNetPackManager
    {

		const String RECEIVE_ADD="add";
		const String RECEIVE_UPDATE="update";
		const String RECEIVE_DELETE="delete";
        const String RECEIVE_OTHER = "other";

		public static readonly JsonNetPackManager Ins=new JsonNetPackManager();
		public JsonNetPackManager()
        {
        }
        public void ReceiveNetPack(JsonNetPack pack)
        {
            JsonData receive = pack.jsonData;
            int ret = GameUtil.IntParse(receive["ret"].ToString());
            // cmd from the response body overwrites the pack's protocol number.
            pack.protocol = GameUtil.IntParse(receive["cmd"].ToString());
            // Only the session command updates sessionId. Later requests send it as the sessionid
            // query parameter.
            if (pack.protocol == 100001) {
                //会话
                JsonData data = receive["sessionid"];
                if (data != null) {
                    HttpManager.Ins.sessionId = data.ToString();
                }
            }
            // A non-zero ret skips all data processing, and only the matching error description is
            // looked up.
            if (ret == 0) {
                ProcessData(receive);
            }
            else {
                String debugStr =ConfigManager.Ins.GetErrorCodeDesc(ret);
            }
        }
        /// <summary>
        /// Sections run in a fixed order of add, update, delete, other. Within one response,
        /// deletions are therefore applied after additions and updates.
        /// </summary>
        private void ProcessData(JsonData json)
        {
            JsonData tmp = json[RECEIVE_ADD];
            if (tmp != null)
            {
                this.ProcessOper(tmp,RECEIVE_ADD);
            }
            tmp = json[RECEIVE_UPDATE];
            if (tmp != null)
            {
                this.ProcessOper(tmp,RECEIVE_UPDATE);
            }
			tmp = json[RECEIVE_DELETE];
            if (tmp != null)
            {
                this.ProcessOper(tmp,RECEIVE_DELETE);
            }
            tmp = json[RECEIVE_OTHER];
            if (tmp != null)
            {
                this.ProcessOper(tmp, RECEIVE_OTHER);
            }
        }
		
        /// <summary>
        /// Maps the section name to the matching BaseData call. An oper outside the four names does
        /// nothing.
        /// </summary>
        private void ProcessData(JsonData jsonAtt, BaseData baseData, string oper)
        {
		    if (oper == RECEIVE_ADD){
                baseData.Add(jsonAtt);
		    }
			else if (oper == RECEIVE_UPDATE) {
                baseData.Update(jsonAtt);
		    }
			else if (oper == RECEIVE_DELETE) {
                baseData.Delete(jsonAtt);
		    }
            else if (oper == RECEIVE_OTHER) {
                baseData.Other(jsonAtt);
            }
        }

        /// <summary>
        /// Each registered data object picks its payload by its type's short name; a type named X
        /// reads json["X"]. Types absent from the section are skipped.
        /// </summary>
        private void ProcessOper(JsonData json, string oper)
        {

            Dictionary<Type, BaseData> dicData = DataManager.Ins.GetBaseDataList();
            foreach(KeyValuePair<Type,BaseData> kvp in dicData){
                JsonData jObj = json[kvp.Key.Name];
                if (jObj != null){
                    ProcessData(jObj,kvp.Value,oper);
                }
            }
        }

        /// <summary>
        /// Parsing happens here, so malformed JSON throws inside HttpManager.Read.
        /// </summary>
        public JsonNetPack CreateNetPack(byte[] data)
        {
            JsonNetPack pack=new JsonNetPack();
            pack.UnSerialize(data);
            return pack;
        }
    }
}
