/*
 * Saves the player's sound and prompt settings as strings in PlayerPrefs and reads them back with
 * defaults. Booleans are stored as "1" or "0" and floats as invariant-culture text. InitSave
 * copies the sound values into SoundManager's players at startup, and the players' setters call
 * the Set methods here whenever a value is assigned.
 */
using System.Globalization;
using UnityEngine;

/// <summary>
/// 本地玩家设置(音乐 音效 消耗提示 广告) 存在PlayerPrefs里
/// </summary>
public class LocalDataMgr
{
    public static readonly LocalDataMgr Ins = new LocalDataMgr();

    private const string KEY_BGM_MUTE = "local_bgm_mute";
    private const string KEY_BGM_VOLUME = "local_bgm_volume";
    private const string KEY_SE_MUTE = "local_se_mute";
    private const string KEY_SE_VOLUME = "local_se_volume";
    private const string KEY_BUILDING_ADD_SPEED_MUTE = "local_building_add_speed_mute";
    private const string KEY_OTHER_CONSUME_MUTE = "local_other_consume_mute";
    private const string KEY_ADVERTISEMENT_MUTE = "local_advertisement_mute";

    private const float DEFAULT_VOLUME = 1f;

    /// <summary>
    /// 把保存的音乐音效设置应用到播放器
    /// </summary>
    public void InitSave()
    {
        // Assigning through the players' setters also writes each value straight back to
        // PlayerPrefs, so InitSave stores what it has just read.
        SoundManager.Ins.bgmPlayer.IsMute = GetBgmMute();
        SoundManager.Ins.bgmPlayer.Volume = GetBgmVolume();
        SoundManager.Ins.sePlayer.IsMute = GetSeMute();
        SoundManager.Ins.sePlayer.Volume = GetSeVolume();
    }

    #region 音乐 音效(播放器设置时保存)
    public bool GetBgmMute()
    {
        return GetBool(KEY_BGM_MUTE);
    }

    public void SetBgmMute(bool isMute)
    {
        SetBool(KEY_BGM_MUTE, isMute);
    }

    public float GetBgmVolume()
    {
        return GetFloat(KEY_BGM_VOLUME, DEFAULT_VOLUME);
    }

    public void SetBgmVolume(float volume)
    {
        SetFloat(KEY_BGM_VOLUME, volume);
    }

    public bool GetSeMute()
    {
        return GetBool(KEY_SE_MUTE);
    }

    public void SetSeMute(bool isMute)
    {
        SetBool(KEY_SE_MUTE, isMute);
    }

    public float GetSeVolume()
    {
        return GetFloat(KEY_SE_VOLUME, DEFAULT_VOLUME);
    }

    public void SetSeVolume(float volume)
    {
        SetFloat(KEY_SE_VOLUME, volume);
    }
    #endregion

    #region 提示开关 true为不再提示
    /// <summary>
    /// 建筑加速消耗金币时不再提示
    /// </summary>
    public bool GetBuildingAddSpeedMute()
    {
        return GetBool(KEY_BUILDING_ADD_SPEED_MUTE);
    }

    public void SetBuildingAddSpeedMute(bool isMute)
    {
        SetBool(KEY_BUILDING_ADD_SPEED_MUTE, isMute);
    }

    /// <summary>
    /// 其他消耗金币时不再提示
    /// </summary>
    public bool GetOtherConsumeMute()
    {
        return GetBool(KEY_OTHER_CONSUME_MUTE);
    }

    public void SetOtherConsumeMute(bool isMute)
    {
        SetBool(KEY_OTHER_CONSUME_MUTE, isMute);
    }

    /// <summary>
    /// 登录时不再弹出广告
    /// </summary>
    public bool GetAdvertisementMute()
    {
        //未保存过时弹出 (广告的勾选框勾上前一直弹出)
        return PlayerPrefs.GetString(KEY_ADVERTISEMENT_MUTE) != "0";
    }

    /// <summary>
    /// Unlike the other switches, GetAdvertisementMute returns true for any stored value other than
    /// "0", a missing key included; only saving false here makes it return false.
    /// </summary>
    public void SetAdvertisementMute(bool isMute)
    {
        SetBool(KEY_ADVERTISEMENT_MUTE, isMute);
    }
    #endregion

    private bool GetBool(string key)
    {
        // Only "1" counts as true, so a key never saved, which PlayerPrefs reads as an empty
        // string, gives false.
        return PlayerPrefs.GetString(key) == "1";
    }

    private void SetBool(string key, bool value)
    {
        PlayerPrefs.SetString(key, value ? "1" : "0");
    }

    private float GetFloat(string key, float defaultValue)
    {
        string str = PlayerPrefs.GetString(key);
        float value;
        // Invariant culture on both read and write keeps "0.5" parsing the same on systems whose
        // decimal separator is a comma. An empty or unreadable value falls back to defaultValue,
        // which is 1 for both volumes.
        if (string.IsNullOrEmpty(str) || !float.TryParse(str, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
        {
            return defaultValue;
        }
        return value;
    }

    private void SetFloat(string key, float value)
    {
        PlayerPrefs.SetString(key, value.ToString(CultureInfo.InvariantCulture));
    }
}
