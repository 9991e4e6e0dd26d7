/*
 * Holds one guide-step config row whose fields pack several sub-steps as '|'-separated lists. Init
 * splits each list into its own array: UI types, arrow directions, localized text, follow-up step
 * ids and finger directions. Entries at the same index describe the same sub-step, but nothing
 * makes the arrays the same length.
 */
using UnityEngine;

public class GuideStepConfigVo : BaseConfigVo
{
    public string uitype;//引导类型
    public string arrowdirection;//引导方向
    public string txtChinese;
    public string txtEnglish;
    public string txtKorean;
    public string txtTw;
    public string id2;
    public string fingerdirection;//手指朝向


    public int[] guideTypes;
    public int[] guideDirections;
    public string[] guideContents;
    public int[] guideSteps;
    public int[] fingerDirections;

    public string txt { get { return GetStrByType(txtChinese, txtEnglish, txtKorean, txtTw); } }

    public override void Init()
    {
        // Unlike SystemOpenConfigVo.Init, there is no null or empty check here, so uitype,
        // arrowdirection, id2 and fingerdirection must be set before Init runs.
        string[] temp_guidetype = uitype.Split('|');
        guideTypes = new int[temp_guidetype.Length];
        for (int i = 0; i < temp_guidetype.Length; ++i)
        {
            // An empty segment leaves its slot at the default 0 rather than being parsed; "1||3"
            // becomes [1, 0, 3].
            if (temp_guidetype[i] != string.Empty)
            {
                guideTypes[i] = GameUtil.IntParse(temp_guidetype[i]);
            }
        }
        string[] temp_guideDire = arrowdirection.Split('|');
        guideDirections = new int[temp_guideDire.Length];
        for (int i = 0; i < temp_guideDire.Length; ++i)
        {
            if (temp_guideDire[i] != string.Empty)
            {
                guideDirections[i] = GameUtil.IntParse(temp_guideDire[i]);
            }
        }
        // Text is taken from the localized txt property and kept as strings, so empty segments
        // stay as empty strings.
        guideContents = txt.Split('|');
        string[] temp_guideSteps = id2.Split('|');
        guideSteps = new int[temp_guideSteps.Length];
        for (int i = 0; i < temp_guideSteps.Length; ++i)
        {
            if (temp_guideSteps[i] != string.Empty)
            {
                guideSteps[i] = GameUtil.IntParse(temp_guideSteps[i]);
            }
        }
        string[] temp_fingerDir = fingerdirection.Split('|');
        fingerDirections = new int[temp_fingerDir.Length];
        for (int i = 0; i < temp_fingerDir.Length; ++i)
        {
            if (temp_fingerDir[i] != string.Empty)
            {
                fingerDirections[i] = GameUtil.IntParse(temp_fingerDir[i]);
            }
        }
    }
}
