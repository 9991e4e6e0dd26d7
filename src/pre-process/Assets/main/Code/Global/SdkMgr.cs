/*
 * Routes game-side SDK calls to native code by platform. Android calls invoke static methods on a
 * Java class, with the enum value's name as the method name. iPhone calls go through the imported
 * U2I function with the enum's integer. Other platforms pass login, pay and exit to SdkStandIn.
 * Replies from native code arrive through SdkMono at the On methods, which store the logged-in
 * user, quit, restart or forward custom events.
 */
using System;
using System.Runtime.InteropServices;

using UnityEngine;

public class SdkMgr {
    public static readonly SdkMgr Ins = new SdkMgr();

    const string zero = "0";    
    /// <summary>
    /// Java class whose static methods are called by name from U2A_void and U2A_string.
    /// </summary>
    const string SDK_JAVA_CLASS = "com.xlib.landetor.sys.N2AHelp";
    /// <summary>
    /// Separator for OnCustom messages; only its first character is used for splitting.
    /// </summary>
    public const string GAP = "$";

    /// <summary>
    /// Names are sent as Java method names and positions as U2I integers, so renaming or reordering
    /// members changes what native code receives.
    /// </summary>
    public enum ESdkSendType {
        Init,
        Login,
        Pay,
        Exit,
        Get,
        EnterServer,
        CreateRole,
        LevelUp,
        GetChannelId,
        GetSub,
        Custom,
    }

    /// <summary>
    /// "__Internal" binds to a function linked into the iOS player itself, not to a separate
    /// library.
    /// </summary>
    [DllImport("__Internal", EntryPoint = "U2I")]
    extern static void U2I(int type, string str);

    void U2I_void(ESdkSendType type, string str) {
        U2I((int)type, str);
    }

    public void Init(string customParams) {
        if (Application.platform == RuntimePlatform.IPhonePlayer) {
            U2I_void(ESdkSendType.Init, customParams);
        }
    }

    public void Login(string customParams) {
        if (Application.platform == RuntimePlatform.Android) {
            U2A_void(ESdkSendType.Login, customParams);
        } else if (Application.platform == RuntimePlatform.IPhonePlayer) {
            U2I_void(ESdkSendType.Login, customParams);
        } else SdkStandIn.Ins.Login(customParams);//没有原生SDK的平台：替身
    }

    public void Pay(string customParams) {
        if (Application.platform == RuntimePlatform.Android) {
            U2A_void(ESdkSendType.Pay, customParams);
        } else if (Application.platform == RuntimePlatform.IPhonePlayer) {
            U2I_void(ESdkSendType.Get, customParams);
        } else SdkStandIn.Ins.Pay(customParams);//没有原生SDK的平台：替身
    }

    public void Exit() {
        if (Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.IPhonePlayer) { SdkStandIn.Ins.Exit(); return; }//没有原生SDK的平台：替身
        U2A_void(ESdkSendType.Exit);
    }
    
    /// <summary>
    /// These Android-only calls travel as one string through Custom, made of a lowercase keyword,
    /// "~" and then the parameters. Other platforms do nothing.
    /// </summary>
    public void RestartApplication() {
        if (Application.platform == RuntimePlatform.Android) {
            U2A_Custom("restartApplication~");
        }
    }

    public void EnterServer(string customParams) {
        if (Application.platform == RuntimePlatform.Android) {
            U2A_Custom("enterserver~" + customParams);
        }
    }

    public void CreateRole(string customParams) {
        if (Application.platform == RuntimePlatform.Android) {
            U2A_Custom("createrole~" + customParams);
        }
    }

    public void LevelUp(string customParams) {
        if (Application.platform == RuntimePlatform.Android) {
            U2A_Custom("levelup~" + customParams);
        }
    }
    
    /// <summary>
    /// A new AndroidJavaClass is made for each call and released by the using block.
    /// </summary>
    void U2A_void(ESdkSendType eSDKMessageType, params object[] args) {
        string type = eSDKMessageType.ToString();

        using (AndroidJavaClass javaClass = new AndroidJavaClass(SDK_JAVA_CLASS)) {
            javaClass.CallStatic(type, args);
        }
    }

    /// <summary>
    /// A null Java return becomes an empty string, so callers never see null.
    /// </summary>
    string U2A_string(ESdkSendType eSDKMessageType, params object[] args) {
        string type = eSDKMessageType.ToString();

        using (AndroidJavaClass javaClass = new AndroidJavaClass(SDK_JAVA_CLASS)) {
            string ret = javaClass.CallStatic<string>(type, args);
            if (ret == null) {
                ret = string.Empty;
            }
            return ret;
        }
    }

    public string GetChannelId() {
        return U2A_string(ESdkSendType.GetChannelId);
    }

    public string GetSub() {
        return U2A_string(ESdkSendType.GetSub);
    }

    public string U2A_Custom(string strGap) {
        return U2A_string(ESdkSendType.Custom, strGap);
    }
    
    public void OnInit(string str) {
    }
    //登录成功
    public void OnLoginSuccess(User user,string customParams) {

        ChannelMgr.Ins.user = user;
        
        StartData.Ins.LoginPlatform();
    }
    //支付成功
    public void OnPaySuccess(string orderid) {

    }

    //游戏退出成功
    public void OnGameExit() {
        Application.Quit();
    }

    //登出成功
    public void OnLogout(string customParams) {

        ResInitMgr.Ins.RestartToStart();
    }

    /// <summary>
    /// Splits on "$". For example, "WifiChanged$1" gives type "WifiChanged" and value "1". A
    /// WifiChanged message must carry that second field.
    /// </summary>
    public void OnCustom(string str) {
        string[] arrStr = str.Split(GAP[0]);
        string type = arrStr[0];
        if (type == "WifiChanged") {
            ChannelMgr.Ins.WifiChanged(arrStr[1]);
        }
    }

}
