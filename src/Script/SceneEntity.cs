/*
 * Base for objects placed in the scene through one root transform, tf. Position, rotation and
 * visibility read and write that transform, and the getters return defaults when it is null.
 * Release destroys the transform's game object.
 */
using UnityEngine;

public abstract class SceneEntity
{
    public long uId;
    protected bool isRemove;
    protected Transform tf;
    public int mon_type;
    protected SceneEntity()
    {

    }

    public abstract void Update(float deltaTime);

    /// <summary>
    /// 请求被移除
    /// </summary>
    public bool IsRemove
    {
        get { return isRemove; }
    }

    public virtual Vector3 Position
    {
        get
        {
            if (tf == null) return Vector3.zero;

            return tf.position;
        }
        set
        {
            // Requires tf to be set; only the getter tolerates a null transform.
            tf.position = value;
        }
    }

    public Quaternion Rotation
    {
        get
        {
            if (tf == null) return Quaternion.identity;
            return tf.rotation;
  		 } 
		 set
		 {
		           // Rotation writes are ignored when mon_type is 11.
		           if (mon_type != 11)
		              tf.rotation = value;
		 }
    }

    public virtual Transform Transform
    {
        get
        {
            return tf;
        }

    }

    public bool Visible
    {
        set
        {
            if (tf != null)
            {
                GameObject go = tf.gameObject;
                // SetActive is called only when the active state would change.
                if (go.activeInHierarchy != value)
                {
                    go.SetActive(value);
                }
            }
            else
            {
                LogUtil.Log_sl(this + "SceneEntity Transform null");
            }
        }
    }

    public virtual void ForceRemove()
    {
        Release();
    }

    public virtual void Release()
    {
        if (tf != null)
        {
            GameObject.Destroy(tf.gameObject);
        }
    }
}
