/*
 * Drives the animation and effects of a scene object that is built from named parts.
 * AnimationEntity keeps one SubAnimationModel per part and one EffectGroup. InitAnim must run
 * first, because it sets the root transform, creates the effect group and registers the root as
 * the Body part. Play requests go to every part, and each part only records the clip name, fade
 * and speed. The Animator cross-fade itself happens on the part's next Update. Bind-point lookups
 * search the parts for a matching child transform and fall back to the root.
 */
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;
using System.Collections.Generic;
using System.Resources;

public class AnimationEntity : SceneEntity
{
    /// <summary>
    /// Key under which InitAnim registers the root transform as a part.
    /// </summary>
    public const string Body = "Body";
    protected EffectGroup effectGroup;
    /// <summary>
    /// Maps part name to part model. Dictionary.Add throws on a repeated name, so each name can be
    /// registered once per InitAnim, which clears the table first.
    /// </summary>
    protected readonly Dictionary<string, SubAnimationModel> dicName_SubModel = new Dictionary<string, SubAnimationModel>();

    /// <summary>
    /// Update dereferences effectGroup, so Update must not run before this has been called.
    /// </summary>
    protected virtual void InitAnim(GameObject go)
    {
        tf = go.transform;
        dicName_SubModel.Clear();
        effectGroup = new EffectGroup();
        effectGroup.Init(this);

        AddSubModelOld(Body, tf);
    }

    protected void AddSubModelOld(string name, Transform transform)
    {
        SubAnimationModel model = new SubAnimationModel();
        model.Init(transform);
        dicName_SubModel.Add(name, model);
    }

    protected void AddSubModel(string name, GameObject goSub)
    {
    }

    public override void Update(float deltaTime)
    {
        effectGroup.Update(deltaTime);

        foreach (KeyValuePair<string, SubAnimationModel> kvp in dicName_SubModel)
        {
            kvp.Value.Update(deltaTime);
        }
    }

    /// <summary>
    /// The center point always resolves to the root. Any other point takes the first part whose
    /// match is active in the hierarchy. If no part has an active match, the loop keeps the result
    /// from the last part checked, and only a null result falls back to the root.
    /// </summary>
    public Transform GetBindPointTransform(EBindPoint bp)
    {
        Transform transform = null;

        if (bp == EBindPoint.center)
        {
            transform = tf;
        }
        else
        {
            foreach (KeyValuePair<string, SubAnimationModel> kvp in dicName_SubModel)
            {
                transform = kvp.Value.GetBindPointTransform(bp);
                if (transform != null && transform.gameObject.activeInHierarchy)
                    break;
            }
        }

        if (transform == null)
            transform = tf;

        return transform;
    }

    public void PlayAnimatorFade(EAnimationName aniName, float speed)
    {
        PlayAnimator(aniName.ToString(), 0.2f, speed);
    }

    public void PlayAnimatorFade(EAnimationName aniName)
    {
        PlayAnimator(aniName.ToString(), 0.2f);
    }

    /// <summary>
    /// Empty names are ignored. Every part receives the same clip, fade and speed. The default
    /// speed of 0.375 equals the speed a part gives its Animator in Init. Nothing plays until each
    /// part's Update runs.
    /// </summary>
    public void PlayAnimator(string animation, float fadeTime, float speed = 0.375f)
    {
        if (animation != string.Empty)
        {
            foreach (KeyValuePair<string, SubAnimationModel> kvp in dicName_SubModel)
            {
                kvp.Value.PlayAnimator(animation, fadeTime, speed);
            }
        }
    }

    //在各个部件节点绑定特效位置
    public void PlayEffect(string path, EBindPoint bindPoint)
    {
        if (path != string.Empty)
        {
            effectGroup.AddEffect(path, bindPoint);
        }
    }

    public void StopEffect(string path, EBindPoint bindPoint)
    {
        if (path != string.Empty)
        {
            effectGroup.RemoveEffect(path, bindPoint);
        }
    }
}

/// <summary>
/// 人物关节节点
/// </summary>
public class SubAnimationModel
{
    private Animator animator;
    private string lastAnimation;
    private string nextAnimation;
    private float fadeTime;
    private Transform tf;
    private Dictionary<EBindPoint, Transform> dicEBindPoint_Transform = new Dictionary<EBindPoint, Transform>();

    /// <summary>
    /// Reads the Animator from the given transform itself and starts it at speed 0.375. Bind points
    /// come from the config map of point to child name. Names the child search does not find are
    /// left out, so lookups for those points return null.
    /// </summary>
    public void Init(Transform t)
    {
        tf = t;

        animator = tf.GetComponent<Animator>();
        if (animator != null)
        {
            animator.speed = 0.375f;
        }
        lastAnimation = string.Empty;

        dicEBindPoint_Transform.Clear();

        Dictionary<EBindPoint, string> dicBindPoint = ConfigManager.Ins.GetBindPointMap();
        foreach (var kvp in dicBindPoint)
        {
            Transform t1 = UITool.FindInChildByName(tf, kvp.Value);
            if (t1 != null)
            {
                dicEBindPoint_Transform.Add(kvp.Key, t1);
            }
        }
    }

    /// <summary>
    /// 查找指定绑定点的位置
    /// </summary>
    /// <param name="eBindPoint"></param>
    /// <returns></returns>
    public Transform GetBindPointTransform(EBindPoint eBindPoint)
    {
        Transform t = null;
        dicEBindPoint_Transform.TryGetValue(eBindPoint, out t);
        return t;
    }

    /// <summary>
    /// A pending request is applied only when it differs from the last one applied. Asking again
    /// for the clip already playing therefore does not restart it.
    /// </summary>
    public void Update(float deltaTime)
    {
        if (animator != null && lastAnimation != nextAnimation)
        {
            // While the object is inactive, the request stays pending and is retried on later
            // frames.
            if (!animator.gameObject.activeInHierarchy) return;
            if (animator.IsInTransition(0))
            { 
                // During a transition on layer 0, the clip is cross-faded with a normalized time
                // offset of 0, so it starts from its beginning.
                animator.CrossFade(nextAnimation, fadeTime, 0, 0);
            }
            else
            {
                animator.CrossFade(nextAnimation, fadeTime);
            }
            lastAnimation = nextAnimation;
        }
    }

    /// <summary>
    /// Sets the speed at once but only records the clip and fade; the cross-fade happens in Update.
    /// A part without an Animator logs an error instead.
    /// </summary>
    public void PlayAnimator(string name, float fadeTime, float speed)
    {
        if (animator != null)
        {
            animator.speed = speed;
            nextAnimation = name;
            this.fadeTime = fadeTime;
        }
        else
        {
            LogUtil.LogError_sys("PlayAnimator No animator component in model " + tf.name);
        }
    }

}
