/*
 * Reference-counted attachment of effect prefabs to a model's bind points. EffectGroup keys each
 * Effect by path and bind point through EffectKey: adding the same pair again only raises the
 * count, and removing lowers it and destroys the instance once it reaches zero. Effect loads its
 * instance through EffectManager and can expire after lifeMax seconds, which EffectGroup.Update
 * checks.
 */
using System.Collections.Generic;
using UnityEngine;

public class Effect
{
    /// <summary>
    /// Starts at 1 for the first add; EffectGroup raises and lowers it.
    /// </summary>
    public int refCount = 1;

    protected string strPath;
    protected EBindPoint eBindpoint;
    protected float lifeMax;
    protected float life;
    protected GameObject go;

    public Effect()
    {
    }

    public string Path
    {
        get
        {
            return strPath;
        }
    }

    public EBindPoint BindPoint
    {
        get
        {
            return eBindpoint;
        }
    }

    /// <summary>
    /// Returns false when the prefab cannot be loaded, and the caller then does not store the
    /// effect. A lifeMax of 0 means no expiry.
    /// </summary>
    public bool Init(AnimationEntity model, string path, EBindPoint bindpoint, float lifeMax)
    {
        strPath = path;
        eBindpoint = bindpoint;
        this.lifeMax = lifeMax;
        go = Singleton<EffectManager>.Ins.LoadResourcesEffect(path);
        if (go != null)
        {
            UITool.AddChild(go.transform, model.GetBindPointTransform(bindpoint));
            UITool.ShowEffect(go);
            return true;
        }
        return false;
    }

    public void Update(float deltaTime)
    {
        // Life only accumulates for timed effects, so IsStop stays false when lifeMax is 0.
        if (lifeMax > 0)
        {
            life += deltaTime;
        }
    }

    public void Release()
    {
        if (go != null)
        {
            // 雷电残留特效延迟销毁
            if (Path == "shandiancanliu")
            {
                // Copied into a local so the delayed destroy still holds the object after go is
                // cleared below; this one path is destroyed 1.5 seconds later instead of at once.
                GameObject goDel = go;
                TimerMgr.Ins.AddTimer((arg) => { GameObject.Destroy(goDel); },1.5f, TimerMgr.eTaskType.OneTime, 0, 0);
            }
            else
            {
                GameObject.Destroy(go);
            }
            go = null;
        }  
    }

    public bool IsStop()
    {
        if (lifeMax > 0 && life >= lifeMax)
        {
            return true;
        }
        return false;
    }
}

/// <summary>
/// Dictionary key; as a struct with default equality, two keys match when both path and bind point
/// are equal.
/// </summary>
public struct EffectKey
{
    public string Path;
    public EBindPoint BindPoint;

    public EffectKey(string Path, EBindPoint BindPoint)
    {
        this.Path = Path;
        this.BindPoint = BindPoint;
    }
}

public class EffectGroup
{
    protected AnimationEntity sceneModel;
    protected Dictionary<EffectKey, Effect> dicEffect = new Dictionary<EffectKey, Effect>();

    public EffectGroup()
    {
    }

    public void Init(AnimationEntity model)
    {
        sceneModel = model;
    }

    public void AddEffect(string path, EBindPoint bindpoint)
    {
        EffectKey key = new EffectKey(path, bindpoint);
        Effect effect;
        if (dicEffect.ContainsKey(key))
        {
            effect = dicEffect[key];
            ++effect.refCount;
        }
        else
        {
            effect = new Effect();
            // Effects added here get lifeMax 0 and never expire on their own; if loading fails
            // nothing is stored, so a matching RemoveEffect later logs an error.
            if (effect.Init(sceneModel, path, bindpoint, 0))
            {
                dicEffect.Add(key, effect);
            }
        }
    }

    public void RemoveEffect(string path, EBindPoint bindpoint)
    {
        EffectKey key = new EffectKey(path, bindpoint);
        Effect effect = null;
        if (dicEffect.ContainsKey(key))
        {
            effect = dicEffect[key];
            // Pre-decrement: a count of 1 becomes 0, and the effect is then removed and destroyed.
            if (--effect.refCount < 1)
            {
                dicEffect.Remove(key);
                effect.Release();
            }
        }
        else
        {
            LogUtil.LogError_sys("Effect not existed! path:" + path + " bindpoint:" + bindpoint);
        }
    }

    public void Update(float deltaTime)
    {
        // Expiry is processed only when Game.Ins.isSim is true.
        if (!Game.Ins.isSim)
        {
            return;
        }

        // Stopped effects are collected first because RemoveEffect changes the dictionary, which
        // cannot be done while enumerating it.
        List<Effect> listDel = new List<Effect>();
        Effect effect;
        foreach(KeyValuePair<EffectKey, Effect> kv in dicEffect)
        {
            effect = kv.Value;
            effect.Update(deltaTime);
            if (effect.IsStop())
            {
                listDel.Add(effect);
            }
        }

        for (int i = 0; i < listDel.Count; ++i)
        {
            effect = listDel[i];
            RemoveEffect(effect.Path, effect.BindPoint);
        }
    }

    /// <summary>
    /// Destroys the instance of every stored effect regardless of its refCount.
    /// </summary>
    public void Release()
    {
        foreach (KeyValuePair<EffectKey, Effect> kv in dicEffect)
        {
            kv.Value.Release();
        }
    }
}
