public class BuffConfigVo : BaseConfigVo
{
	/// <summary>
	/// listCount follows the last entry, so it equals the entry count, 11.
	/// </summary>
	private enum eConfig
	{
		/// <summary>
		/// 名
		/// </summary>
		name,
		/// <summary>
		/// 类型
		/// </summary>
		type,
		/// <summary>
		/// 概率
		/// </summary>
		rate,
		/// <summary>
		/// 概率增加
		/// </summary>
		rateGrow,
		/// <summary>
		/// 生命类型
		/// </summary>
		lifeType,
		/// <summary>
		/// 生命
		/// </summary>
		lifeTime,
		/// <summary>
		/// 生命增加
		/// </summary>
		lifeTimeGrow,
		/// <summary>
		/// 特效名
		/// </summary>
		effectName,
		/// <summary>
		/// 特效绑定点
		/// </summary>
		effectBindPoint,
		/// <summary>
		/// 效果发生频次
		/// </summary>
		frequency,
		/// <summary>
		/// 生效条件
		/// </summary>
		condition,

		listCount
	}

	public string namec;
	public int type;

	/// <summary>
	/// 概率
	/// </summary>
	public float rate;
	/// <summary>
	/// 概率增加
	/// </summary>
	public float rateGrow;
	/// <summary>
	/// 生命类型
	/// </summary>
	public int lifeType;
	/// <summary>
	/// 生命
	/// </summary>
	public float lifeTime;
	/// <summary>
	/// 生命增加
	/// </summary>
	public float lifeTimeGrow;
	/// <summary>
	/// 特效名
	/// </summary>
	public string effectPath;
	/// <summary>
	/// 特效绑定点
	/// </summary>
	public int effectBindPoint;
	/// <summary>
	/// 效果发生频次
	/// </summary>
	public float frequency;
	/// <summary>
	/// 生效条件
	/// </summary>
	public int condition;




	/// <summary>
	/// Filled by Init from type, lifeType and effectBindPoint.
	/// </summary>
	public EBuffType eBuffType;
	public EBuffLifeType eBuffLifeType;
	public EBindPoint eBindPoint;

	/// <summary>
	/// Raw ints are cast to enums with no range check. Out-of-range values pass through as they
	/// are.
	/// </summary>
	public override void Init()
	{
		eBuffType = (EBuffType)type;
		eBuffLifeType = (EBuffLifeType)lifeType;
		eBindPoint = (EBindPoint)effectBindPoint;
	}
}
