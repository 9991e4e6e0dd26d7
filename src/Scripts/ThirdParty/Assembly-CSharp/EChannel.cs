/// <summary>
/// Several members share values: uc, korea_test and gat_test are all 1, and test and gat_test_ios
/// are both 2.
/// </summary>
public enum EChannel {
	none,
	uc,
	test,
	syg_ios,
	syg_andriod,
	syg_andriod_kcj = 6,
	syg_ios_sgsf = 200,
	korea_test = 1,
	gat_test = 1,
	gat_test_ios = 2
}
