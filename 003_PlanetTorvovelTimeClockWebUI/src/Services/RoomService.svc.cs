/*
 * Exposes room, room-type, cleaning-status and employee room-service operations as a WCF service
 * contract for web clients. The class holds no state. Each operation hands its arguments to the
 * matching static RoomMethods call in the business layer and returns that call's result as is. The
 * one exception is ListEmployeeService, which replaces a missing includeLegacy flag before the
 * call is made.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Web;
using Planet.Torvovel.TimeClock.Common;
using Planet.Torvovel.TimeClock.Business;


namespace Planet.Torvovel.TimeClock.Web.UI.Services
{
    /// <summary>
    /// Allowed, rather than Required, lets the service be hosted whether or not ASP.NET
    /// compatibility mode is switched on. The contract namespace becomes part of the names clients
    /// use when they call these operations.
    /// </summary>
    [ServiceContract(Namespace = "Planet.Torvovel.TimeClock.Common")]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    public class RoomService
    {

        [OperationContract]
        public List<Room> ListRoom(int siteId, bool includeContracted)
        {
            return RoomMethods.ListRoom(siteId, includeContracted);
        }

        [OperationContract]
        public List<Room> ListAvailableRoom(int siteId, bool showVacant, DateTime date)
        {
            return RoomMethods.ListAvailableRoom(siteId, showVacant, date);
        }

        [OperationContract]
        public List<Room> ListAvailableRoomForEmployee(int siteId, int centreId, DateTime date, int employeeId, int sortType)
        {
            return RoomMethods.ListAvailableRoomForEmployee(siteId, centreId, date, employeeId, sortType);
        }

        /// <summary>
        /// The success flag comes from RoomMethods.SaveEmployeeService and is returned without
        /// being checked or changed here.
        /// </summary>
        [OperationContract]
        public bool SaveEmployeeService(int employeeId, int serviceId, int siteId, string roomNumber, int centreId, string currentUser)
        {
            return RoomMethods.SaveEmployeeService(employeeId, serviceId, siteId, roomNumber, centreId, currentUser);
        }

        [OperationContract]
        public List<Service> ListEmployeeService(int employeeId, int siteId, string roomNumber, int? organisationId, int? centreId, bool? includeLegacy)
        {
            // A client that sends no includeLegacy value gets the same result as one that sends
            // false, because null is turned into false before the business call. For example,
            // passing null means legacy services are not included.
            return RoomMethods.ListEmployeeService(employeeId, siteId, roomNumber, organisationId, centreId, includeLegacy ?? false);
        }

        /// <summary>
        /// Nothing is returned, so a client cannot tell from the reply whether anything was
        /// deleted.
        /// </summary>
        [OperationContract]
        public void DeleteEmployeeService(int employeeId, int siteId, string roomNumber, int centreId, string currentUser)
        {
            RoomMethods.DeleteEmployeeService(employeeId, siteId, roomNumber, centreId, currentUser);
        }

        [OperationContract]
        public int GetServiceTotalMinutes(int employeeId, int siteId)
        {
            return RoomMethods.GetServiceTotalMinutes(employeeId, siteId);
        }

        [OperationContract]
        public List<RoomStatus> ListRoomStatus(int siteId, bool includeRoomTypeServiceDefault)
        {
            return RoomMethods.ListRoomStatus(siteId, includeRoomTypeServiceDefault);
        }

        [OperationContract]
        public void SaveRoomServiceDefault(int roomStatusId, int serviceId, int siteId, int? roomTypeId, string currentUser)
        {
            RoomMethods.SaveRoomServiceDefault(roomStatusId, serviceId, siteId, roomTypeId, currentUser);
        }

        /// <summary>
        /// The whole list, together with the site and the user name, goes to the business layer in
        /// a single call.
        /// </summary>
        [OperationContract]
        public void SaveRoomServiceDefaultList(List<RoomStatus> rooms, int siteId, string currentUser)
        {
            RoomMethods.SaveRoomServiceDefaultList(rooms, siteId, currentUser);
        }

        [OperationContract]
        public List<CleanStatus> ListCleanStatus()
        {
            return RoomMethods.ListCleanStatus();
        }

        [OperationContract]
        public void SaveRoomCleanStatus(int roomId, int siteId, int serviceId, string currentUser)
        {
            RoomMethods.SaveRoomCleanStatus(roomId, siteId, serviceId, currentUser);
        }

        [OperationContract]
        public void SaveRooms(List<Room> saveList)
        {
            RoomMethods.SaveRooms(saveList);
        }

        [OperationContract]
        public void ImportRoomBySite(int organisationId, int siteId, DateTime date)
        {
            RoomMethods.ImportRoomBySite(organisationId, siteId, date);
        }

        [OperationContract]
        public List<RoomType> ListRoomTypeServiceDefault(int siteId, int roomStatusId)
        {
            return RoomMethods.ListRoomTypeServiceDefault(siteId, roomStatusId);
        }

        /// <summary>
        /// Unlike includeLegacy above, the nullable siteId and roomTypeId are passed on as they
        /// are, so any null handling for them happens in RoomMethods.ListRoomType.
        /// </summary>
        [OperationContract]
        public List<RoomType> ListRoomType(int orgId, int? siteId, int? roomTypeId, bool loadLegacy)
        {
            return RoomMethods.ListRoomType(orgId, siteId, roomTypeId, loadLegacy);
        }

        [OperationContract]
        public void SaveRoomTypes(List<RoomType> saveList)
        {
            RoomMethods.SaveRoomTypes(saveList);
        }

        /// <summary>
        /// Takes a list of EmployeeServices rather than rooms, and hands the whole list to
        /// RoomMethods.SaveRoomAttendantPriority.
        /// </summary>
        [OperationContract]
        public void SaveRoomAttendantPriority(List<EmployeeServices> saveList)
        {
            RoomMethods.SaveRoomAttendantPriority(saveList);
        }
    }
}
