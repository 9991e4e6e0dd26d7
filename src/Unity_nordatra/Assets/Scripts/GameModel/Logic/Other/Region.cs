/*
 * Wraps a GameObject that marks a skill area and picks a name string from the area type and
 * radius. Init maps ESkillAreaType to an internal shape, chooses a name for rectangles and
 * circles, and logs an error for any other shape. Visible toggles the object's active state and
 * Release destroys it.
 */
using UnityEngine;
public class Region
{
    private enum RegionType
    {
        None,
        Circle,
        Fan,
        Rectangle
    }
    private const string Rectangle = "square";
    private const string Circle8 = "square_circle";
    private const string Circle6 = "square_circle_3";
    protected GameObject go;
    private bool visible;
    public Region()
    {


    }
    public bool Visible
    {
        get
        {
            return this.visible;
        }
        set
        {
            this.visible = value;
            // Requires go to be non-null when Visible is assigned.
            this.go.SetActive(this.visible);
        }
    }
    public void Init(float r, ESkillAreaType areaType, Vector3 pos)
    {
        RegionType regionType = this.ConvertToRegionType(areaType);
        string str = string.Empty;
        if (regionType == RegionType.Rectangle)
        {
            str = Rectangle;
        }
        else if (regionType == RegionType.Circle)
        {
            // Example: r = 8 picks Circle8, while r = 6 picks Circle6 because the test is strictly
            // greater than 6.
            if (r > 6f)
            {
                str = Circle8;
            }
            else
            {
                str = Circle6;
            }
        }
        else
        {
            // Fan and None both end here, leaving go untouched.
            LogUtil.LogError_sys("regionType error" + regionType, false);
            return;
        }
        if (null != this.go)
        {
            this.go.transform.localPosition = pos;
            // The object is positioned but left hidden, and callers show it through Visible.
            this.go.SetActive(false);
        }
    }

    private RegionType ConvertToRegionType(ESkillAreaType target)
    {
        // Area types not listed in the switch stay None, which Init rejects.
        RegionType result = RegionType.None;
        ESkillAreaType skillAreaType = target;
        switch (skillAreaType)
        {
            case ESkillAreaType.SelfCircle:
            case ESkillAreaType.PositionCircle:
            case ESkillAreaType.SurroundPositionCircle:
                result = RegionType.Circle;
                break;
            case ESkillAreaType.SelfFaceFan:
                result = RegionType.Fan;
                break;
            case ESkillAreaType.SelfRectangle:
                result = RegionType.Rectangle;
                break;
        }
        return result;
    }
    public void Release()
    {
        if (this.go != null)
        {
            UnityEngine.Object.Destroy(this.go);
        }
    }
}
