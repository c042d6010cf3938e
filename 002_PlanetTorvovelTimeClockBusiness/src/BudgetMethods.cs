using Planet.Torvovel.TimeClock.Common;
using Planet.Torvovel.TimeClock.Data;


namespace Planet.Torvovel.TimeClock.Business
{
	[System.ComponentModel.DataObject]
	public partial class BudgetMethods
	{
	}
}
