using Planet.Torvovel.TimeClock.Common;
using Planet.Torvovel.TimeClock.Data;


namespace Planet.Torvovel.TimeClock.Business
{
	public partial class BudgetMethods
	{
	}
}
