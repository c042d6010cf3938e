/*
 * WCF service that creates a list of appointments with the caller's user name and password, one at
 * a time in list order, via ExchangeServiceMethods. Both operations catch every exception and
 * report it as a return value instead of a fault.
 */
using System.ServiceModel;
using System.Collections.Generic;
using System;
using Planet.Torvovel.TimeClock.Common;
using Planet.Torvovel.TimeClock.Business;
using System.ServiceModel.Activation;
using Planet.Torvovel.TimeClock.Common.Enums;
using Enums = Planet.Torvovel.TimeClock.Common.Enums;

namespace Planet.Torvovel.TimeClock.Web.UI.Services
{
    [ServiceContract(Namespace = "Planet.Torvovel.TimeClock.Common")]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]

    public class ExchangeService
    {
        [OperationContract]
        public Enums.ExchangeServiceResult CreateAppointment_Old(string userName, string password, List<Appointment> appointments)
        {
            // Any exception, including one from a null list, becomes AppointmentRejected.
            // Appointments created before the failure are not undone here.
            try
            {
                appointments.ForEach(appointment => ExchangeServiceMethods.CreateAppointment(userName, password, appointment));
                return ExchangeServiceResult.AppointmentAccepted;
            }
            catch (Exception)
            {
                return Enums.ExchangeServiceResult.AppointmentRejected;
            }
        }

        [OperationContract]
        public string CreateAppointment(string userName, string password, List<Appointment> appointments)
        {
            try
            {
                appointments.ForEach(appointment => ExchangeServiceMethods.CreateAppointment(userName, password, appointment));
                return "Appointment Added.";
            }
            catch (Exception ex)
            {
                // On failure the reply is the exception message itself, so a caller can recognise
                // success only by comparing against the fixed success text.
                return ex.Message;
            }
        }
    }
}
