/*
 * Exposes one WCF operation that forwards a site, an event date and an employee to
 * SMSMethods.SendRoomAttendantsSMS and returns its string result unchanged. The contract shares
 * its namespace with the other services.
 */
namespace Planet.Torvovel.TimeClock.Web.UI.Services
{
	using System;
	using System.Web;
	using System.ServiceModel;
	using Planet.Torvovel.TimeClock.Business;
	using Planet.Torvovel.TimeClock.Common;
	using System.ServiceModel.Activation;

	[ServiceContract(Namespace = "Planet.Torvovel.TimeClock.Common"), AspNetCompatibilityRequirements(RequirementsMode=AspNetCompatibilityRequirementsMode.Allowed)]
	public class SMSService
	{
		[OperationContract]
		public string SendRoomAttendantsSMS(int siteId, DateTime eventDate, int employeeId)
		{
			return SMSMethods.SendRoomAttendantsSMS(siteId, eventDate, employeeId);
		}
	}
}
