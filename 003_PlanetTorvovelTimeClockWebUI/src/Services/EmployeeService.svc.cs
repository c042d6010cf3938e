/*
 * Exposes employee, roster, note, pay-level and related operations to web clients as a WCF service
 * contract. Nearly every operation is a one-line pass-through to a static business class
 * (EmployeeMethods, RosterMethods, SecurityMethods, SMSMethods, EmployeePageMethods or General),
 * so validation and persistence rules live there. The service class holds no state of its own.
 * SaveEmployeeDetails and SaveEmployeeRateList are the exceptions: besides saving, they bring the
 * linked ASP.NET Membership user into line with the employee record. The employee-page operations
 * build one page entity from several lookups through a shared private helper.
 */
using System;
using System.Collections.Generic;

using System.ServiceModel;
using System.ServiceModel.Activation;

using Planet.Torvovel.TimeClock.Common;
using Planet.Torvovel.TimeClock.Business;
using System.Web.Security;

namespace Planet.Torvovel.TimeClock.Web.UI.Services
{
	/// <summary>
	/// The contract namespace is part of the service's wire identity, so clients generated against
	/// it must use the same value. ASP.NET compatibility is allowed but not required, so the
	/// service can run with or without the ASP.NET pipeline.
	/// </summary>
	[ServiceContract(Namespace = "Planet.Torvovel.TimeClock.Common")]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
	public class EmployeeService
	{
		[OperationContract]
		public Employee GetEmployee(int employeeId)
		{
			return EmployeeMethods.GetEmployee(employeeId);
		}

		[OperationContract]
		public List<Employee> ListEmployee(int? orgId, int? siteId, int? departmentId, int? rosterCentreId, int? centreId, bool? isLegacy, bool loadCentreId)
		{
			return EmployeeMethods.ListEmployee(orgId, siteId, departmentId, rosterCentreId, centreId, isLegacy, loadCentreId);
		}

		[OperationContract]
		public List<EmployeeServiceEntity> ListEmployeeServiceEntity(int? siteId, int? departmentId, int? rosterCentreId)
		{
			return EmployeeMethods.ListEmployeeServiceEntity(siteId, departmentId, rosterCentreId);
		}

		[OperationContract]
		public List<Employee> ListEmployeeReport(Guid? userId, int? siteId, int? departmentId, int? rosterCentreId, int? centreId, bool showLegacy, bool showAllOption)
		{
			return EmployeeMethods.ListEmployeeReport(userId, siteId, departmentId, rosterCentreId, centreId, showLegacy, showAllOption);
		}

		[OperationContract]
		public List<Employee> ListEmployeeAndDetails(Guid userId, int componentId, int? orgId, int? siteId, string departmentIds, string rosterCentreIds, string centreIds, bool? isLegacy)
		{
			return EmployeeMethods.ListEmployeeAndDetails(userId, componentId, orgId, siteId, departmentIds, rosterCentreIds, centreIds, isLegacy);
		}

		/// <summary>
		/// Returns the same instance it handed to SaveEmployee, so the caller receives whatever
		/// state that call left on the object rather than a fresh read from storage.
		/// </summary>
		[OperationContract]
		public Employee SaveEmployee(Employee employee)
		{
			EmployeeMethods.SaveEmployee(employee);
			return employee;
		}

		[OperationContract]
		public EmployeePayment GetEmployeePayment(int employeeId)
		{
			return EmployeeMethods.GetEmployeePayment(employeeId);
		}

		[OperationContract]
		public void SaveEmployeePayment(EmployeePayment employeePayment, string currentUser)
		{
			EmployeeMethods.SaveEmployeePayment(employeePayment, currentUser);
		}

		[OperationContract]
		public EmployeeBonusServiceEntity GetEmployeeBonusServiceEntity(int employeeId)
		{
			return EmployeeMethods.GetEmployeeBonusServiceEntity(employeeId);
		}

		[OperationContract]
		public void SaveEmployeeBonusServiceEntity(EmployeeBonusServiceEntity employeeBonusServiceEntity, string currentUser)
		{
			EmployeeMethods.SaveEmployeeBonusServiceEntity(employeeBonusServiceEntity, currentUser);
		}

		[OperationContract]
		public void SaveEmployeeBonus(EmployeeBonus record, string currentUser)
		{
			EmployeeMethods.SaveEmployeeBonus(record, currentUser);
		}

		/// <summary>
		/// Like every delete operation in this service, this goes through the generic
		/// General.DeleteRecord and takes no user name, unlike the matching save operations.
		/// </summary>
		[OperationContract]
		public void DeleteEmployeeBonus(EmployeeBonus record)
		{
			General.DeleteRecord(record);
		}

		[OperationContract]
		public EmployeeTrainingServiceEntity GetEmployeeTrainingServiceEntity(int employeeId)
		{
			return EmployeeMethods.GetEmployeeTrainingServiceEntity(employeeId);
		}

		[OperationContract]
		public List<EmployeeTraining> ListEmployeeTraining(int employeeId)
		{
			return EmployeeMethods.ListEmployeeTraining(employeeId);
		}

		[OperationContract]
		public List<EmployeeTraining> ListEmployeeTrainingUsedForPerformanceReview(int employeeId, int performanceReviewTrainingNeedId)
		{
			return EmployeeMethods.ListEmployeeTrainingUsedForPerformanceReview(employeeId, performanceReviewTrainingNeedId);
		}

		/// <summary>
		/// Sends the undertaken-training list, the ids to delete and the training-need list in one
		/// call, so EmployeeMethods can handle them together rather than through separate round
		/// trips.
		/// </summary>
		[OperationContract]
		public void SaveEmployeeTrainingServiceEntity(List<EmployeeTraining> trainingUndertakenList, List<int> deletedItemsId, List<PerformanceReviewTrainingNeed> trainingNeedList, string currentUser)
		{
			EmployeeMethods.SaveEmployeeTrainingServiceEntity(trainingUndertakenList, deletedItemsId, trainingNeedList, currentUser);
		}

		[OperationContract]
		public void SaveEmployeeTraining(EmployeeTraining record, string currentUser)
		{
			EmployeeMethods.SaveEmployeeTraining(record, currentUser);
		}

		[OperationContract]
		public void DeleteEmployeeTraining(EmployeeTraining record)
		{
			General.DeleteRecord(record);
		}

		[OperationContract]
		public void SaveEmployeeSatisfaction(EmployeeSatisfaction record, string currentUser)
		{
			EmployeeMethods.SaveEmployeeSatisfaction(record, currentUser);
		}

		[OperationContract]
		public EmployeeSatisfaction GetEmployeeSatisfactionByMonth(int employeeId, int month, int year)
		{
			return EmployeeMethods.GetEmployeeSatisfactionByMonth(employeeId, month, year);
		}

		[OperationContract]
		public List<EmployeeSatisfaction> ListEmployeeSatisfactionByCentre(int siteId, string centreIds, DateTime dateStart, DateTime dateEnd, int? belowRating) 
        {
            return EmployeeMethods.ListEmployeeSatisfactionByCentre(siteId, centreIds, dateStart, dateEnd, belowRating);
        }

		[OperationContract]
		public EmployeePerformanceReviewServiceEntity GetEmployeePerformanceReviewServiceEntity(int employeeId)
		{
			return EmployeeMethods.GetEmployeePerformanceReviewServiceEntity(employeeId);
		}

		/// <summary>
		/// The deleted-item ids travel alongside the entity so that removals and updates reach
		/// EmployeeMethods in one request.
		/// </summary>
		[OperationContract]
		public void SaveEmployeePerformanceReviewServiceEntity(EmployeePerformanceReviewServiceEntity employeePerformanceReviewServiceEntity, List<int> deletedItemsId, string currentUser)
		{
			EmployeeMethods.SaveEmployeePerformanceReviewServiceEntity(employeePerformanceReviewServiceEntity, deletedItemsId, currentUser);
		}

		[OperationContract]
		public void SaveEmployeePerformanceReview(List<PerformanceReviewTrainingServiceEntity> trainingNeedList, EmployeePerformanceReview performanceReview, string currentUser)
		{
			EmployeeMethods.SaveEmployeePerformanceReview(trainingNeedList, performanceReview, currentUser);
		}

		[OperationContract]
		public void DeleteEmployeePerformanceReview(EmployeePerformanceReview record)
		{
			General.DeleteRecord(record);
		}

		[OperationContract]
		public PerformanceReviewServiceEntity GetPerformanceReviewServiceEntity(int employeeId, int? employeePerformanceReviewId, bool? isCompleted)
		{
			return EmployeeMethods.GetPerformanceReviewServiceEntity(employeeId, employeePerformanceReviewId, isCompleted);
		}

		[OperationContract]
		public List<PerformanceReviewTrainingNeed> ListPerformanceReviewTrainingNeed(int employeeId, int? employeePerformanceReviewId, bool? isCompleted)
		{
			return EmployeeMethods.ListPerformanceReviewTrainingNeed(employeeId, employeePerformanceReviewId, isCompleted);
		}

		[OperationContract]
		public EmployeeRate GetEmployeeRate(int employeeId, int departmentId)
		{
			return EmployeeMethods.GetEmployeeRate(employeeId, departmentId);
		}

		[OperationContract]
		public EmployeeDetails GetEmployeeDetails(int employeeId)
		{
			return EmployeeMethods.GetEmployeeDetails(employeeId);
		}

		[OperationContract]
		public void SaveUserPhoto(UserPhoto entry, string currentUser)
		{
			EmployeeMethods.SaveUserPhoto(entry, currentUser);
		}

		/// <summary>
		/// Runs in three steps whose order matters. First, a legacy employee's login is disabled.
		/// Then the details are saved. Finally the employee is read back so its email can be copied
		/// to the Membership user.
		/// </summary>
		[OperationContract]
		public void SaveEmployeeDetails(EmployeeDetails entry, string currentUser)
		{
            // An empty Guid counts as no linked user. The login is disabled only when the employee
            // is both linked and legacy; a non-legacy employee is never re-approved here.
            if ((entry.UserId.HasValue && entry.UserId.Value != Guid.Empty) && entry.IsLegacy)
			{
                Guid userId = entry.UserId.Value;
				MembershipUser user = Membership.GetUser(userId);
				// UpdateUser is called only when approval actually changes, which avoids a
				// Membership write when the account is already unapproved.
				if (user.IsApproved)
				{
					user.IsApproved = false;
					Membership.UpdateUser(user);
				}
			}

			EmployeeMethods.SaveRecord(entry, currentUser);

			// The Membership user for the email sync comes from the reloaded Employee's UserId,
			// not from entry.UserId, so it follows whatever link is stored once the save has
			// finished.
			Employee employee = EmployeeMethods.GetEmployee(entry.EmployeeId);
            if (employee != null && employee.UserId.HasValue && employee.UserId.Value != Guid.Empty)
			{
                MembershipUser user = Membership.GetUser(employee.UserId.Value);
				// The comparison is ordinal and case-sensitive, so changing only the letter case
				// (for example "Ann@x" to "ann@x") still triggers an update.
				if (user.Email != entry.EmailAddress)
				{
					user.Email = entry.EmailAddress;
					Membership.UpdateUser(user);
				}
			}
		}

		[OperationContract]
		public List<DepartmentManagerInfo> ListDepartmentManagerInfo(
			int? orgId,
			string siteIds,
			int? departmentId,
			int? centreId,
			bool loadPhoto,
			bool loadDepartmentLabel,
			bool loadCentres,
			bool loadGMOnly)
		{
			return EmployeeMethods.ListDepartmentManagerInfo(orgId, siteIds, departmentId, centreId, loadPhoto, loadDepartmentLabel, loadCentres, loadGMOnly);
		}

		[OperationContract]
		public List<EmployeeTypeServiceEntity> ListEmployeeType()
		{
			return General.ListEmployeeType();
		}

		[OperationContract]
		public EmployeePageEntityService GetOrganisationInformation(int siteId, int? loginEmployeeId)
		{
			return EmployeePageMethods.GetOrganisationInformation(siteId, loginEmployeeId);
		}


		/// <summary>
		/// Starts from the organisation information for the site, then overlays the selected
		/// employee's data onto that same object.
		/// </summary>
		[OperationContract]
		public EmployeePageEntityService GetOrganisationInformationForEmployeePage(int siteId, int? loginEmployeeId, int selectedEmployeeId)
		{
            EmployeePageEntityService pageInfo = EmployeePageMethods.GetOrganisationInformation(siteId, loginEmployeeId);
			pageInfo = GetEmployeeInformation(selectedEmployeeId, pageInfo);
			return pageInfo;
		}

		/// <summary>
		/// Starts from an empty page entity, so the result carries only the employee part and no
		/// organisation information.
		/// </summary>
		[OperationContract]
		public EmployeePageEntityService GetEmployeeInformationForEmployeePage(int selectedEmployeeId)
		{
			EmployeePageEntityService pageInfo = new EmployeePageEntityService();
			pageInfo = GetEmployeeInformation(selectedEmployeeId, pageInfo);
			return pageInfo;
		}

		/// <summary>
		/// Fills the employee-related parts of pageInfo and returns the same object. An id of 0 or
		/// less leaves pageInfo untouched. Details, login user, roles and photo are loaded only
		/// when the employee exists. The user parts additionally need a UserId and at least one
		/// matching AspUser.
		/// </summary>
		private EmployeePageEntityService GetEmployeeInformation(int selectedEmployeeId, EmployeePageEntityService pageInfo)
		{
			if (selectedEmployeeId > 0)
			{
				Employee employee = EmployeeMethods.GetEmployee(selectedEmployeeId);
				if (employee != null)
				{
					pageInfo.EmployeeDetails = EmployeeMethods.GetEmployeeDetails(selectedEmployeeId);

					List<AspUser> l;
					if (employee.UserId.HasValue)
					{
						// When several AspUser rows come back, only the first one (index 0) is
						// used.
						l = SecurityMethods.ListAspUser(null, employee.UserId.Value, null, true);
						if (l != null && l.Count > 0)
						{
							pageInfo.AspUser = l[0];
							// Roles are looked up in the organisation of the found AspUser, not in
							// the site passed to the calling operation.
							pageInfo.UserRolesAuth = SecurityMethods.ListUserRoleAuth(pageInfo.AspUser.OrganisationId, employee.UserId.Value, null);
							// The photo is attached to the AspUser object rather than stored as a
							// separate field on pageInfo.
							pageInfo.AspUser.UserPhoto = EmployeeMethods.GetUserPhoto(null, pageInfo.AspUser.UserId, null);
						}
					}
				}
				// Set even when the lookup returned null, so an unknown id greater than 0 clears
				// any Employee already on pageInfo.
				pageInfo.Employee = employee;
			}
			return pageInfo;
		}

		[OperationContract]
		public UserPhoto GetUserPhoto(int? userPhotoId, Guid? userId, int? employeeId)
		{
			return EmployeeMethods.GetUserPhoto(userPhotoId, userId, employeeId);
		}

		/// <summary>
		/// A null rate list is skipped, but the details and email steps below still run. Each rate
		/// is saved on its own through SaveRecord, and no user name is passed with it.
		/// </summary>
		[OperationContract]
		public void SaveEmployeeRateList(List<CompleteEmployeeRate> savelist, int employeeId, bool contractReceived, bool taxDetailsReceived, string currentUser)
		{
			if (savelist != null)
			{
				foreach (CompleteEmployeeRate entry in savelist)
				{
					EmployeeMethods.SaveRecord(entry);
				}
			}
			
			#region Update employee's EmailAddress
			
			// Get Employee info
			EmployeeDetails employeeDetails = EmployeeMethods.GetEmployeeDetails(employeeId);
			// When no details row exists for the employee, the flags and email sync are skipped
			// entirely. Any rates saved above stay saved.
			if (employeeDetails != null) 
			{
				// Update contract and tax details received
				employeeDetails.ContractReceived = contractReceived;
                employeeDetails.TaxDetailsReceived = taxDetailsReceived;
				// The details are saved before the email sync, so the Membership user is compared
				// against the just-saved address.
				EmployeeMethods.SaveRecord(employeeDetails, currentUser);

				// Update aspnet user's EmailAddress
				Employee employee = EmployeeMethods.GetEmployee(employeeId);
                if (employee != null && employee.UserId.HasValue && employee.UserId.Value != Guid.Empty)
				{                    
					MembershipUser user = Membership.GetUser(employee.UserId.Value);
					// The Membership email is rewritten only when it differs; the comparison is
					// case-sensitive, as in SaveEmployeeDetails.
					if (user.Email != employeeDetails.EmailAddress)
					{
						user.Email = employeeDetails.EmailAddress;
						Membership.UpdateUser(user);
					}
				}
			}

			#endregion
		}

		[OperationContract]
		public List<CompleteEmployeeRate> SelectRate(int employeeId)
		{
			return EmployeeMethods.SelectRate(employeeId);
		}


		/// <summary>
		/// Roster and shift operations are handed to RosterMethods, even though this is the
		/// employee service.
		/// </summary>
		[OperationContract]
		public List<Roster> ListRoster(int employeeId, int centreId, DateTime dateWeekEnding)
		{
			return RosterMethods.ListRoster(employeeId, centreId, dateWeekEnding);
		}

		[OperationContract]
		public List<RosterShift> ListRosterShift(int rosterId)
		{
			return RosterMethods.ListRosterShift(rosterId);
		}

		[OperationContract]
		public List<RosterShiftStatus> ListRosterShiftStatus()
		{
			return RosterMethods.ListRosterShiftStatus();
		}


		[OperationContract]
		public void SaveRosterShiftStatus(List<RosterShiftStatus> saveList)
		{
			RosterMethods.SaveRosterShiftStatus(saveList);
		}


		[OperationContract]
		public List<RosterShiftSummaryReport> ListRosterShiftSummaryReport(Guid userId, int componentId, int organisationId, int? siteId, string rosterCentreIds, string centreIds, DateTime dateWeekEnding, bool isOriginal)
		{
			return RosterMethods.ListRosterShiftSummaryReport(userId, componentId, organisationId, siteId, rosterCentreIds, centreIds, dateWeekEnding, isOriginal);
		}


		/// <summary>
		/// The arguments are forwarded unchanged to RosterMethods.ProcessCompletedRosters,
		/// including the jagged shift-value array, so any rules on its layout are kept there.
		/// </summary>
		[OperationContract]
		public void ProcessCompletedRosters(List<long?> listRosterIds, object[][] rosterShiftValues, int employeeId, int employeeTypeId, double employeeRate, int centreId, DateTime dateWeekEnding, bool isUseLatestEmployeeRate, string createdBy)
		{
			RosterMethods.ProcessCompletedRosters(listRosterIds, rosterShiftValues, employeeId, employeeTypeId, employeeRate, centreId, dateWeekEnding, isUseLatestEmployeeRate, createdBy);
		}


		/// <summary>
		/// Roster SMS records are saved through SMSMethods, the only use of that class in this
		/// service.
		/// </summary>
		[OperationContract]
		public void SaveRosterSMS(RosterSMS rosterSMS)
		{
			SMSMethods.SaveRosterSMS(rosterSMS);
		}


		#region Employee roster week

		[OperationContract]
		public List<EmployeeRosterShift> ListEmployeeRosterShift(int? siteId, int? centreId, int? employeeId, DateTime dateWeekEnding, bool showLegacy, bool isActual)
		{
			return EmployeeMethods.ListEmployeeRosterShift(siteId, centreId, employeeId, dateWeekEnding, showLegacy, isActual);
		}

		[OperationContract]
		public List<EmployeeRosterShift> ListEmployeeRosterShiftByDate(int? siteId, int? centreId, int? employeeId, DateTime date)
		{
			return EmployeeMethods.ListEmployeeRosterShiftByDate(siteId, centreId, employeeId, date);
		}

		/// <summary>
		/// The user name comes from Role.CurrentUser on the server rather than from a
		/// caller-supplied currentUser parameter, which most other save operations here take.
		/// </summary>
		[OperationContract]
		public EmployeeRosterShift SaveEmployeeRosterShift(EmployeeRosterShift itemsToSave)
		{
			return EmployeeMethods.SaveEmployeeRosterShift(itemsToSave, Role.CurrentUser);
		}


		/// <summary>
		/// Hands back the integer returned by SaveEmployeeRosterShiftList and uses Role.CurrentUser
		/// for the user name, as the single-item save does.
		/// </summary>
		[OperationContract]
		public int SaveEmployeeRosterShiftList(List<EmployeeRosterShift> itemsToSave)
		{
			return EmployeeMethods.SaveEmployeeRosterShiftList(itemsToSave, Role.CurrentUser);
		}

	
		#endregion


		[OperationContract]
		public List<EmployeeNote> ListEmployeeNote(int employeeId, Guid userId)
		{
			return EmployeeMethods.ListEmployeeNote(employeeId, userId);
		}

		/// <summary>
		/// Takes only ids to delete plus the user name; new or changed notes go through
		/// SaveEmployeeNote instead.
		/// </summary>
		[OperationContract]
		public void SaveEmployeeNoteList(List<int> deletedItemsId, string currentUser)
		{
			EmployeeMethods.SaveEmployeeNoteList(deletedItemsId, currentUser);
		}


		[OperationContract]
		public EmployeeNote GetEmployeeNote(int employeeNoteId)
		{
			return EmployeeMethods.GetEmployeeNote(employeeNoteId);
		}


		[OperationContract]
		public void SaveEmployeeNote(EmployeeNote employeeNote, string currentUser)
		{
			EmployeeMethods.SaveEmployeeNote(employeeNote, currentUser);
		}

		[OperationContract]
		public void DeleteEmployeeNote(EmployeeNote record)
		{
			General.DeleteRecord(record);
		}

		[OperationContract]
		public EmployeePositionDescription GetEmployeePositionDescription(int employeeId)
		{
			return EmployeeMethods.GetEmployeePositionDescription(employeeId);
		}

		/// <summary>
		/// Edits and deletions of position-description items arrive in one call, with the removed
		/// items given by id.
		/// </summary>
		[OperationContract]
		public void SaveEmployeePositionDescription(EmployeePositionDescription employeePositionDescription, List<int> deletedItemsId, string currentUser)
		{
			EmployeeMethods.SaveEmployeePositionDescription(employeePositionDescription, deletedItemsId, currentUser);
		}


		[OperationContract]
		public void SaveEmployeePositionApproval(EmployeePositionApproval record, string currentUser)
		{
			EmployeeMethods.SaveEmployeePositionApproval(record, currentUser);
		}

		[OperationContract]
		public void DeleteEmployeePositionApproval(EmployeePositionApproval record)
		{
			General.DeleteRecord(record);
		}


		/// <summary>
		/// Person lookups for notification and administration go through SecurityMethods, which
		/// reads ASP.NET user records rather than employees.
		/// </summary>
		[OperationContract]
		public List<AspUser> ListOrgAdminAndSalesPerson(int orgId, int? siteId)
		{
			return SecurityMethods.ListOrgAdminAndSalesPerson(orgId, siteId);
		}


		[OperationContract]
		public List<AspUser> ListExtraNotifiedPerson(int orgId, int? siteId, int? smsRuleTypeId)
		{
			return SecurityMethods.ListExtraNotifiedPerson(orgId, siteId, smsRuleTypeId);
		}

		[OperationContract]
		public List<RoomAttendant> ListRoomAttendant(int siteId)
		{
			return EmployeeMethods.ListRoomAttendant(siteId);
		}

		[OperationContract]
		public List<RoomAttendant> ListRosteredRoomAttendant(int siteId, int centreId)
		{
			return EmployeeMethods.ListRosteredRoomAttendant(siteId, centreId);
		}


		/// <summary>
		/// Employee ids are passed as a single string rather than a list, and EmployeeMethods
		/// parses them.
		/// </summary>
		[OperationContract]
		public List<RosterShift> ListTinyRosterShift(DateTime dateWeekEnding, string employeeIds, bool isActual)
		{
			return EmployeeMethods.ListTinyRosterShift(dateWeekEnding, employeeIds, isActual);
		}


		[OperationContract]
		public List<EmployeeProductivity> ListEmployeeProductivity(int siteId, int centreId, string employeeIds)
		{
			return EmployeeMethods.ListEmployeeProductivity(siteId, centreId, employeeIds);
		}


		[OperationContract]
		public List<PayLevel> ListPayLevels(int? orgId, int? siteId, bool showLegacy)
		{
			return EmployeeMethods.ListPayLevels(orgId, siteId, showLegacy);
		}


		/// <summary>
		/// Pay levels are saved as a whole list in one call, together with the user name.
		/// </summary>
		[OperationContract]
		public void SavePayLevels(List<PayLevel> saveList, string currentUser)
		{
			EmployeeMethods.SavePayLevels(saveList, currentUser);
		}
	}
}
