/*
 * Receives string messages from native SDK code by method name and forwards each one to SdkMgr.
 * Only the login callback does work of its own, parsing a JSON object into a User.
 */
using UnityEngine;
using LitJson;

public class SdkMono : MonoBehaviour {

    public enum ESdkRecvType {
        OnPaySuccess,
        OnPayFailed,
        OnGameExit,
        OnLoginSuccess,
        OnLogout,
    }

    public void OnInit(string str) {
        SdkMgr.Ins.OnInit(str);
    }

    public void OnPaySuccess(string orderid) {
        SdkMgr.Ins.OnPaySuccess(orderid);
    }

    public void OnGameExit(string successInfo) {
        SdkMgr.Ins.OnGameExit();
    }

    /// <summary>
    /// Each key whose value is not null is copied as text. time and sessid are appended to
    /// extraMessage joined by "#", so time 100 and sessid ab append "100#ab". Custom parameters are
    /// passed on as an empty string.
    /// </summary>
    public void OnLoginSuccess(string jsonstr) {
        //userid = xxx & token = xx & channelid = xx & imei & imsi & ua & mac & extramessage

        JsonData json = JsonMapper.ToObject(jsonstr);

        User user = new User();
        JsonData data = json["userid"];
        if (data != null) {
            user.userid = data.ToString();
        }
        // 获取token
        data = json["token"];
        if (data != null) {
            user.token = data.ToString();
        }
        // 获取channelid
        data = json["channelid"]; 
        if (data != null) {
            user.channelid = data.ToString(); 
        }
        // 获取imei
        data = json["imei"];
        if (data != null) {
            user.imei = data.ToString();
        }
        // 获取imsi 
        data = json["imsi"];
        if (data != null) {
            user.imsi = data.ToString();
        }
        // 获取ua 
        data = json["ua"];
        if (data != null) {
            user.ua = data.ToString();  
        }
        // 获取mac
        data = json["mac"];
        if (data != null) {
            user.mac = data.ToString();
        }
        //other
        data = json["time"];
        if (data != null) {
            user.extraMessage += data.ToString();
        }
        data = json["sessid"];
        if (data != null) {
            user.extraMessage += "#" + data;
        }

        SdkMgr.Ins.OnLoginSuccess(user, string.Empty);
    }

    public void OnLoginFailed(string jsonstr) {
    }

    public void OnLogout(string customParams) {
        SdkMgr.Ins.OnLogout(customParams);
    }
    
    /// <summary>
    /// The whole string, separators included, goes to SdkMgr.OnCustom for splitting.
    /// </summary>
    public void OnCustom(string customParams) {
        SdkMgr.Ins.OnCustom(customParams);
    }
}
