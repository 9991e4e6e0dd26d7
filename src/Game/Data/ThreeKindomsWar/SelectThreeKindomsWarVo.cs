/// <summary>
/// Tracks the selected war line and resolves the stage the player faces next on it. UpdateInfo
/// takes that line's id from ThreeKindomsWarData.Ins.curLastUnlockDupWarInfoVo and passes it, with
/// the line's fixed start id, to RefreshData. RefreshData finds the chapter and looks the stage up
/// in the shared dictionary keyed by war, chapter and stage id. The progress delegate is then
/// raised, whatever the lookup found.
/// </summary>
public class SelectThreeKindomsWarVo
{
    /// <summary>
    /// Holds the WarLevelType value as an int. RefreshData uses it as the war key, so UpdateInfo
    /// must set it before calling RefreshData.
    /// </summary>
    public int curSelectWarId;

    public int curChapterId;

    /// <summary>
    /// Left as it is when a lookup misses, so it can still point to a stage from an earlier
    /// selection.
    /// </summary>
    public ThreeKindomsWarVo curThreeKindomsWarVo;

    public SelectThreeKindomsWarVo()
	{
	}

    public void UpdateInfo(WarLevelType type)
    {
        curSelectWarId = (int)type;
        if(type == WarLevelType.WarLine1)
        {
            int lastUnlockId = ThreeKindomsWarData.Ins.curLastUnlockDupWarInfoVo.lastUnlockMainTaskId1;
            RefreshData(lastUnlockId, 701101);
        }
        else if(type == WarLevelType.WarLine2)
        {
            int lastUnlockId = ThreeKindomsWarData.Ins.curLastUnlockDupWarInfoVo.lastUnlockMainTaskId2;
            RefreshData(lastUnlockId, 702101);
        }
        else if (type == WarLevelType.WarLine3)
        {
            int lastUnlockId = ThreeKindomsWarData.Ins.curLastUnlockDupWarInfoVo.lastUnlockMainTaskId3;
            RefreshData(lastUnlockId, 703101);
        }
        else
        {
            // An unknown type still stores curSelectWarId and still raises the delegate, but
            // chapter and stage stay untouched.
            LogUtil.Log_debug("没有该战线类型");
        }
        if(ThreeKindomsWarData.Ins.UpdateThreeKindomsWarProgressDelegate != null)
        {
            ThreeKindomsWarData.Ins.UpdateThreeKindomsWarProgressDelegate(curSelectWarId);
        }
    }

    /// <summary>
    /// With lastUnlockId 0 the start id is used. Otherwise the config's nextid is used, or
    /// lastUnlockId itself when nextid is 0; for example, unlocked 5 with nextid 6 selects 6. If
    /// lastUnlockId has no config, nothing changes.
    /// </summary>
    private void RefreshData(int lastUnlockId,int initId)
    {
        if (lastUnlockId == 0)
        {
            curChapterId = ThreeKindomsWarData.Ins.GetChapterTypeBySceneID(initId);
            if (ThreeKindomsWarData.Ins.dicThreekindomsWarVo.ContainsKey(curSelectWarId)
                && ThreeKindomsWarData.Ins.dicThreekindomsWarVo[curSelectWarId].ContainsKey(curChapterId) && ThreeKindomsWarData.Ins.dicThreekindomsWarVo[curSelectWarId][curChapterId].ContainsKey(initId))
            {
                curThreeKindomsWarVo = ThreeKindomsWarData.Ins.dicThreekindomsWarVo[curSelectWarId][curChapterId][initId];
            }
        }
        else
        {
            InstanceWarConfigVo instanceConfig = ConfigManager.Ins.Get<InstanceWarConfigVo>(lastUnlockId);
            if (instanceConfig != null)
            {
                int targetId = instanceConfig.nextid != 0 ? instanceConfig.nextid : lastUnlockId;
                curChapterId = ThreeKindomsWarData.Ins.GetChapterTypeBySceneID(targetId);
                // GetChapterTypeBySceneID returns 0 when the target has no config, so the unlocked
                // stage's own chapter_map is used instead.
                if (curChapterId == 0)
                {
                    curChapterId = instanceConfig.chapter_map;
                }
                if (ThreeKindomsWarData.Ins.dicThreekindomsWarVo.ContainsKey(curSelectWarId)
                && ThreeKindomsWarData.Ins.dicThreekindomsWarVo[curSelectWarId].ContainsKey(curChapterId) && ThreeKindomsWarData.Ins.dicThreekindomsWarVo[curSelectWarId][curChapterId].ContainsKey(targetId))
                {
                    curThreeKindomsWarVo = ThreeKindomsWarData.Ins.dicThreekindomsWarVo[curSelectWarId][curChapterId][targetId];
                }
            }
        }
    }

}
