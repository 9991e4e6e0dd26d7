/*
 * Stores creature attributes as clamped integers keyed by type. AttributeGroup maps each type to a
 * BoundAttribute, whose setter keeps the value between its min and max.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class AttributeGroup
{
    private Dictionary<ECreatureAttributeType, BoundAttribute> attributes = new Dictionary<ECreatureAttributeType, BoundAttribute>();

    /// <summary>
    /// A new attribute starts at 0 with bounds from 0 to int.MaxValue. Adding the same type twice
    /// throws.
    /// </summary>
    public void AddAttribute(ECreatureAttributeType type)
    {
        attributes.Add(type, new BoundAttribute(int.MaxValue, 0, 0));
    }

    /// <summary>
    /// Returns the clamped value that was stored, or 0 without storing anything when the type is
    /// missing.
    /// </summary>
    public int SetAttribute(ECreatureAttributeType type, int value)
    {
        BoundAttribute ba;
        if (attributes.TryGetValue(type, out ba))
        {
            ba.Attribute = value;
            return ba.Attribute;
        }

        return 0;
    }

    public int GetAttribute(ECreatureAttributeType type)
    {
        BoundAttribute ba = GetBoundAttribute(type);
        if (ba != null) { return ba.Attribute; }

        LogUtil.LogError_sys("错误:非法的属性调用 " + type);
        return 0;
    }

    public BoundAttribute GetBoundAttribute(ECreatureAttributeType type)
    {
        BoundAttribute pBoundAttribute = null;
        attributes.TryGetValue(type, out pBoundAttribute);
        return pBoundAttribute;
    }

}

public class BoundAttribute
{
    private int attribute;
    private int max;
    private int min;

    public BoundAttribute(int max, int min, int cur)
    {
        this.max = max;
        this.min = min;
        attribute = cur;
    }

    public int Max
    {
        get { return max; }
        set { max = value; }
    }

    public int Min
    {
        get { return min; }
        set { min = value; }
    }

    public int Attribute
    {
        get { return attribute; }
        // Clamps the value to the bounds: with min 0 and max 100, 150 stores 100 and -5 stores 0.
        // Changing Max or Min later does not reclamp the current value.
        set { attribute = value > Max ? max : (value < Min ?  min : value); }
    }
}
