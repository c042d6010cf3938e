using System;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.Security.Permissions;
using Planet.Torvovel.TimeClock.Common;
using Planet.Torvovel.TimeClock.Business;



namespace Planet.Torvovel.TimeClock.Web.UI.Services
{
    /// <summary>
    /// The contract namespace is part of the wire contract that clients bind to, so changing it
    /// breaks existing clients. Compatibility is only Allowed, so the service runs whether or not
    /// the host turns on ASP.NET compatibility mode.
    /// </summary>
    [ServiceContract(Namespace = "Planet.Torvovel.TimeClock.Common")]

    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    public class TimeCardService
    {
        /// <summary>
        /// Gets the time card.
        /// </summary>
        /// <param name="employeeId">The employee id.</param>
        /// <param name="createdDate">The created date.</param>
        /// <returns></returns>

        [OperationContract]
        public TimeCard GetTimeCard(Int32 employeeId, DateTime createdDate)
        {
            // Each operation passes straight through to TimeCardMethods, so validation and data
            // access happen only there.
            return TimeCardMethods.GetTimeCard(employeeId, createdDate);
        }

        /// <summary>
        /// Saves the time card.
        /// </summary>
        /// <param name="timeCard">The time card.</param>

        [OperationContract]
        public void SaveTimeCard(TimeCard timeCard)
        {
            TimeCardMethods.SaveRecord(timeCard);
        }

        /// <summary>
        /// Lists the time card shift.
        /// </summary>
        /// <param name="timeCardId">The time card id.</param>
        /// <param name="ended">if set to <c>true</c> [ended].</param>
        /// <returns></returns>

        [OperationContract]
        public List<TimeCardShift> ListTimeCardShift(Int64 timeCardId, Boolean ended)
        {
            return TimeCardMethods.ListTimeCardShift(timeCardId, ended);
        }

        /// <summary>
        /// Lists the time card shift service entity.
        /// </summary>
        /// <param name="timeCardId">The time card id.</param>
        /// <param name="ended">if set to <c>true</c> [ended].</param>
        /// <returns></returns>

        [OperationContract]
        public List<TimeCardShiftServiceEntity> ListTimeCardShiftServiceEntity(Int64 timeCardId, Boolean ended)
        {
            // This runs the same query as ListTimeCardShift, so both operations return the same
            // shifts for the same timeCardId and ended flag.
            List<TimeCardShift> shifts = TimeCardMethods.ListTimeCardShift(timeCardId, ended);
            // A time card with no matching shifts gives an empty list, not null.
            List<TimeCardShiftServiceEntity> entities = new List<TimeCardShiftServiceEntity>();
            // The entities keep the order in which TimeCardMethods returned the shifts.
            foreach (TimeCardShift shift in shifts)
            {
                // Each shift must have a RecordId and a SubCentreId, because both are read through
                // .Value. One shift missing either value fails the whole call instead of being
                // skipped. DateShiftEnds maps to DateShiftEnded because the two types name this
                // field differently.
                entities.Add(new TimeCardShiftServiceEntity()
                {
                    TimeCardId  = shift.TimeCardId,
                    TimeCardShiftId= shift.RecordId.Value,
                    SubCentreId = shift.SubCentreId.Value,
                    DateShiftStarted=shift.DateShiftStarted,
                    DateShiftEnded=shift.DateShiftEnds,
                    HourlyRate =shift.HourlyRate,
                    EmployeeTypeId=shift.EmployeeTypeId,
                    Loading = shift.Loading,
                    OvertimeLoading = shift.OvertimeLoading,
                    CreatedBy=shift.CreatedBy,
                    UpdatedBy=shift.UpdatedBy,
                    Concurrency=shift.Concurrency
                });
            }
            // Any field added to TimeCardShiftServiceEntity stays at its default here unless it is
            // also set in the initializer above.
            return entities;
        }

        /// <summary>
        /// Checks the time card shift.
        /// </summary>
        /// <param name="employeeId">The employee id.</param>
        /// <param name="shiftDate">The shift date.</param>
        /// <returns></returns>

        [OperationContract]
        public TimeCardStatus CheckTimeCardShift(Int32 employeeId, DateTime shiftDate)
        {
            return TimeCardMethods.CheckTimeCardShift(employeeId, shiftDate);
        }

        /// <summary>
        /// Starts the shift.
        /// </summary>
        /// <param name="employeeId">The employee id.</param>
        /// <param name="shiftDate">The shift date.</param>
        /// <param name="siteOffset">The site offset.</param>
        /// <param name="createdBy">The created by.</param>
        /// <param name="subCentreId">The sub centre id.</param>
        /// <param name="userOrganisationId">The user organisation id.</param>
        /// <returns></returns>

        [OperationContract]
        public TimeCartActionStatus StartShift(Int32 employeeId, DateTime shiftDate, Double siteOffset, String createdBy, Int32 subCentreId, Int32 userOrganisationId)
        {
            return TimeCardMethods.StartShift(employeeId, shiftDate, siteOffset, createdBy, subCentreId, userOrganisationId);
        }

        /// <summary>
        /// Ends the shift.
        /// </summary>
        /// <param name="employeeId">The employee id.</param>
        /// <param name="shiftDate">The shift date.</param>
        /// <param name="siteOffset">The site offset.</param>
        /// <param name="updatedBy">The updated by.</param>
        /// <param name="userOrganisationId">The user organisation id.</param>
        /// <param name="siteId">The site id.</param>

        [OperationContract]
        public void EndShift(Int32 employeeId, DateTime shiftDate, Double siteOffset, String updatedBy, Int32 userOrganisationId, Int32 siteId)
        {
            TimeCardMethods.EndShift(employeeId, shiftDate, siteOffset, updatedBy, userOrganisationId, siteId);
        }

        /// <summary>
        /// Saves the time card shift list.
        /// </summary>
        /// <param name="employeeId">The employee id.</param>
        /// <param name="shiftDate">The shift date.</param>
        /// <param name="updatedBy">The updated by.</param>
        /// <param name="siteId">The site id.</param>
        /// <param name="updatedShifts">The updated shifts.</param>

        [OperationContract]
        public void SaveTimeCardShiftList(Int32 employeeId, DateTime shiftDate, String updatedBy, Int32 siteId, List<TimeCardShift> updatedShifts)
        {
            // This mirrors SaveTimeCardShiftServiceEntityList, but for the full TimeCardShift
            // type.
            TimeCardMethods.SaveTimeCardShiftList(employeeId, shiftDate, updatedBy, siteId, updatedShifts);
        }

        /// <summary>
        /// Saves the time card shift service entity list.
        /// </summary>
        /// <param name="employeeId">The employee id.</param>
        /// <param name="shiftDate">The shift date.</param>
        /// <param name="updatedBy">The updated by.</param>
        /// <param name="siteId">The site id.</param>
        /// <param name="updatedShifts">The updated shifts.</param>

        [OperationContract]
        public void SaveTimeCardShiftServiceEntityList(Int32 employeeId, DateTime shiftDate, String updatedBy, Int32 siteId, List<TimeCardShiftServiceEntity> updatedShifts)
        {
            // This takes the flattened entity type that ListTimeCardShiftServiceEntity returns, so
            // clients can send back what they received.
            TimeCardMethods.SaveTimeCardShiftServiceEntityList(employeeId, shiftDate, updatedBy, siteId, updatedShifts);
        }

        /// <summary>
        /// Deletes the time card shift.
        /// </summary>
        /// <param name="shift">The shift.</param>

        [OperationContract]
        public void DeleteTimeCardShift(TimeCardShift shift)
        {
            TimeCardMethods.DeleteRecord(shift);
        }

        /// <summary>
        /// Deletes the time card shift service entity.
        /// </summary>
        /// <param name="shift">The shift.</param>

        [OperationContract]
        public void DeleteTimeCardShiftServiceEntity(TimeCardShiftServiceEntity shift)
        {
            // This calls the DeleteRecord overload for TimeCardShiftServiceEntity, not the one
            // DeleteTimeCardShift uses.
            TimeCardMethods.DeleteRecord(shift);
        }
    }

}
