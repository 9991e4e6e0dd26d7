/*
 * Base for strategics item views, giving each one the StrategicsVo that the subclasses' UpdateData
 * reads.
 */
using UnityEngine;

public class BaseStrategicView : BaseComponentView
{
	public StrategicsVo strategicsVo;
}
