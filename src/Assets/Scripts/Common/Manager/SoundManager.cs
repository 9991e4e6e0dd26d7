/// <summary>
/// 声音 背景音乐(bgmPlayer)和音效(sePlayer)
/// 静音和音量的设置保存到LocalDataMgr 启动战斗系统时(LocalDataMgr.InitSave)恢复
/// 引擎替身没有声音输出 播放器只记录当前播放的声音
/// </summary>
public class SoundManager
{
    public static readonly SoundManager Ins = new SoundManager();

    public readonly BgmPlayer bgmPlayer = new BgmPlayer();
    public readonly SePlayer sePlayer = new SePlayer();

    /// <summary>
    /// Holds the state shared by both players; subclasses only decide which LocalDataMgr keys the
    /// values are saved under.
    /// </summary>
    public abstract class SoundPlayer
    {
        private bool isMute;
        /// <summary>
        /// Both fields start unmuted at full volume until LocalDataMgr.InitSave assigns the saved
        /// values.
        /// </summary>
        private float volume = 1f;

        public bool IsMute
        {
            get { return isMute; }
            set
            {
                isMute = value;
                // Every assignment is saved, even when the value is unchanged.
                SaveMute(value);
            }
        }

        /// <summary>
        /// 音量 0-1
        /// </summary>
        public float Volume
        {
            get { return volume; }
            set
            {
                // Clamped to 0..1 before saving, so 1.5 is stored as 1 and -0.2 as 0.
                volume = value < 0f ? 0f : (value > 1f ? 1f : value);
                SaveVolume(volume);
            }
        }

        protected abstract void SaveMute(bool value);
        protected abstract void SaveVolume(float value);
    }

    /// <summary>
    /// 背景音乐 同时只有一首 循环播放
    /// </summary>
    public class BgmPlayer : SoundPlayer
    {
        private string curClip = string.Empty;

        public void Play(string clip)
        {
            // Repeating the current clip is ignored. Mute is not checked, so a muted player still
            // records the new clip and only tags the log line.
            if (clip == curClip)
            {
                return;
            }
            curClip = clip;
            LogUtil.Log_debug("bgm " + clip + (IsMute ? " (mute)" : string.Empty));
        }

        protected override void SaveMute(bool value)
        {
            LocalDataMgr.Ins.SetBgmMute(value);
        }

        protected override void SaveVolume(float value)
        {
            LocalDataMgr.Ins.SetBgmVolume(value);
        }
    }

    /// <summary>
    /// 音效 播放一次
    /// </summary>
    public class SePlayer : SoundPlayer
    {
        private string curClip = string.Empty;

        public void PlaySE(string clip)
        {
            // A muted player or an empty name leaves curClip as it was.
            if (IsMute || string.IsNullOrEmpty(clip))
            {
                return;
            }
            curClip = clip;
        }

        public void StopSe(string clip)
        {
            // Only the clip last recorded by PlaySE is cleared; other names are ignored.
            if (clip == curClip)
            {
                curClip = string.Empty;
            }
        }

        protected override void SaveMute(bool value)
        {
            LocalDataMgr.Ins.SetSeMute(value);
        }

        protected override void SaveVolume(float value)
        {
            LocalDataMgr.Ins.SetSeVolume(value);
        }
    }
}
