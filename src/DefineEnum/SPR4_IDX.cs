/*
 * Four sprite indices from 0 to 3: number, M, CM and period.
 */
namespace DefineEnum
{
	public enum SPR4_IDX
	{
		SPR_IDX_TGTSIZE_NUM = 0,
		SPR_IDX_TGTSIZE_M = 1,
		SPR_IDX_TGTSIZE_CM = 2,
		SPR_IDX_TGTSIZE_PERIOD = 3
	}
}
