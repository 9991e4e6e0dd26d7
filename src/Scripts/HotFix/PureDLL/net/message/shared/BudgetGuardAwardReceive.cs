
/// <summary>
/// No ProcessDataSuccess override here, so only base handling applies.
/// </summary>
public class BudgetGuardAwardReceive : BaseReceive
{
    // Use this for initialization
    public BudgetGuardAwardReceive()
    {

    }

}
