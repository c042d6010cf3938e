/*
 * Exposes room, room-type, room-status, clean-status and employee-service operations as a static
 * [DataObject] class for data-bound pages. Most methods create a fresh DataLayer and forward their
 * arguments unchanged. ListRoomStatus can attach room-type defaults to each status, and
 * SaveRoomServiceDefaultList writes them back. SaveRooms, SaveRoomTypes and
 * SaveRoomAttendantPriority walk a list and save it item by item through General or the data
 * layer.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.ComponentModel;
using Planet.Torvovel.TimeClock.Common;
using Planet.Torvovel.TimeClock.Data;

namespace Planet.Torvovel.TimeClock.Business
{
    [DataObject]
    public static class RoomMethods
    {
        #region Room

        public static List<Room> ListRoom(int siteId, bool includeContracted)
        {
            DataLayer dl = new DataLayer();
            return dl.ListRoom(siteId, includeContracted);
        }
        public static List<Room> ListAvailableRoom(int siteId, bool showVacant, DateTime date)
        {
            DataLayer dl = new DataLayer();
            return dl.ListAvailableRoom(siteId, showVacant, date);
        }

        public static List<Room> ListAvailableRoomForEmployee(int siteId, int centreId, DateTime date, int employeeId, int sortType)
        {
            DataLayer dl = new DataLayer();
            return dl.ListAvailableRoomForEmployee(siteId, centreId, date, employeeId, sortType);
        }
        #endregion

        #region EmployeeService
        
        public static bool SaveEmployeeService(int employeeId, int serviceId, int siteId, string roomNumber, int centreId, string currentUser)
        {
            DataLayer dl = new DataLayer();
            return dl.SaveEmployeeService(employeeId, serviceId, siteId, roomNumber, centreId, currentUser);
        }

        /// <summary>
        /// A null includeLegacy is treated as false.
        /// </summary>
        public static List<Service> ListEmployeeService(int employeeId, int siteId, string roomNumber, int? organisationId, int? centreId, bool? includeLegacy)
        {
            DataLayer dl = new DataLayer();
            return dl.ListEmployeeService(employeeId, siteId, roomNumber, organisationId, centreId, includeLegacy ?? false);
        }

        public static void DeleteEmployeeService(int employeeId, int siteId, string roomNumber, int centreId, string currentUser)
        {
            DataLayer dl = new DataLayer();
            dl.DeleteEmployeeService(employeeId, siteId, roomNumber, centreId, currentUser);
        }

        public static int GetServiceTotalMinutes(int employeeId, int siteId)
        {
            DataLayer dl = new DataLayer();
            return dl.GetServiceTotalMinutes(employeeId, siteId);
        }
        #endregion

        #region RoomTypeServicedefault

        /// <summary>
        /// With the flag set, one extra query runs per status to fill RoomTypes. Without it,
        /// RoomTypes is left as the data layer returned it.
        /// </summary>
        public static List<RoomStatus> ListRoomStatus(int siteId, bool includeRoomTypeServiceDefault)
        {
            DataLayer dl = new DataLayer();
            List<RoomStatus> list = dl.ListRoomStatus(siteId);

            if (includeRoomTypeServiceDefault)
            {
                foreach (var room in list)
                {
                    room.RoomTypes = dl.ListRoomTypeServiceDefault(siteId, room.RoomStatusId);
                }
            }

            return list;
        }

        public static List<RoomType> ListRoomTypeServiceDefault(int siteId, int roomStatusId)
        {
            DataLayer dl = new DataLayer();
            return dl.ListRoomTypeServiceDefault(siteId, roomStatusId);
        }

        public static void SaveRoomServiceDefault(int roomStatusId, int serviceId, int siteId, int? roomTypeId, string currentUser)
        {
            DataLayer dl = new DataLayer();
            dl.SaveRoomServiceDefault(roomStatusId, serviceId, siteId, roomTypeId, currentUser);
        }

        /// <summary>
        /// The status-level default is saved with a null room type id, and each room-type default
        /// with its own id. Both can be written for one status in the same pass. Only items flagged
        /// IsChanged are written. rooms and every RoomTypes list must be non-null, or the foreach
        /// throws NullReferenceException.
        /// </summary>
        public static void SaveRoomServiceDefaultList(List<RoomStatus> rooms, int siteId, string currentUser)
        {
            foreach (RoomStatus room in rooms)
            {
                if (room.IsChanged)
                {
                    SaveRoomServiceDefault(room.RoomStatusId, room.ServiceId, siteId, null, currentUser);
                }
                foreach (RoomType rty in room.RoomTypes)
                {
                    if (rty.IsChanged)
                    {
                        SaveRoomServiceDefault(room.RoomStatusId, rty.ServiceId, siteId, rty.RoomTypeId, currentUser);
                    }
                }
            }
        }
        #endregion

        #region CleanStatus
        public static List<CleanStatus> ListCleanStatus()
        {
            DataLayer dl = new DataLayer();

            return dl.ListCleanStatus();
        }
        public static void SaveRoomCleanStatus(int roomId, int siteId, int serviceId, string currentUser)
        {
            DataLayer dl = new DataLayer();
            dl.SaveRoomCleanStatus(roomId, siteId, serviceId, currentUser);
        }
        #endregion

        #region Save

        /// <summary>
        /// A null list is ignored. A deleted item that has a record id is deleted and then skipped,
        /// so it is never also saved. Any other item is saved only when IsChanged is set.
        /// </summary>
        public static void SaveRooms(List<Room> saveList)
        {
            if (saveList != null)
            {
                foreach (var item in saveList)
                {
                    if (item.IsDeleted)
                    {
                        if (item.NullableRecordId != null)
                        {
                            General.DeleteRecord(item);
                            continue;
                        }
                    }

                    if (item.IsChanged)
                    {
                        General.SaveRecord(item);
                    }
                }
            }
        }
        #endregion

        #region Import

        public static void ImportRoomBySite(int organisationId, int siteId, DateTime date)
        {
            DataLayer dl = new DataLayer();
            dl.ImportRoomBySite(organisationId, siteId, date);
        }
        #endregion

        #region RoomType

        public static List<RoomType> ListRoomType(int orgId, int? siteId, int? roomTypeId, bool loadLegacy)
        {
            DataLayer dl = new DataLayer();
            return dl.ListRoomType(orgId, siteId, roomTypeId, loadLegacy);
        }

        /// <summary>
        /// Every item is saved whether or not it changed. A null list throws when iterated.
        /// </summary>
        public static void SaveRoomTypes(List<RoomType> saveList)
        {
            foreach (RoomType item in saveList)
            {
                General.SaveRecord(item);
            }
        }
        #endregion

        #region RoomAttendantPriority
        /// <summary>
        /// Makes one data-layer call per item, each on a new DataLayer, so the items are not saved
        /// as a single unit.
        /// </summary>
        public static void SaveRoomAttendantPriority(List<EmployeeServices> saveList)
        {
            foreach (EmployeeServices item in saveList)
            {
                DataLayer dl = new DataLayer();
                dl.SaveRoomAttendantPriority(item.EmployeeId, item.ServiceId, item.SiteId, item.RoomNumber, item.EventDate, item.ServiceOrder);
            }
        }
        #endregion
    }
}
