/*
 * Abstract base for activities: an id, a type, Init, and comparison for sorting.
 */
using System;


/// <summary>
/// 活动基础Vo
/// </summary>
public abstract class BaseActVo : IComparable
{
	public int actId;
	public ActivityType type;

	protected BaseActVo() {
	}

	public abstract void Init();

	public abstract int CompareTo(object obj);

}
