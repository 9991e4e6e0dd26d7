/*
 * Holds one error-code config row with two text families, desc and client, each stored in four
 * language variants, and exposes each family through a single getter.
 */
using UnityEngine;
using DG.Tweening;

public class ErrorCodeConfigVo:BaseConfigVo
{
    public string descChinese;
    public string descEnglish;
    public string descKorean;
    public string descTw;
    public string clientChinese;
    public string clientEnglish;
    public string clientKorean;
    public string clientTw;
    public ErrorCodeConfigVo () {

    }

    /// <summary>
    /// Both getters pass their four variants in the same order (Chinese, English, Korean, Tw) to
    /// the inherited GetStrByType and return its result as is.
    /// </summary>
    public string desc {
        get {
            return GetStrByType(descChinese, descEnglish, descKorean, descTw);
        }
    }
    public string client {
        get {
            return GetStrByType(clientChinese, clientEnglish, clientKorean, clientTw);
        }
    }
}
