/*
 * Static business facade over DataLayer: each method creates a fresh DataLayer and forwards to it,
 * so no connection or state is carried between calls. The save overloads pick the acting user
 * (CreatedBy for a record without an id, otherwise UpdatedBy), and some of them name a specific
 * stored procedure. The delete overloads take the record-type name from the CLR type. The
 * list-save helpers walk edited collections and delete or save each record by its flags. Licenses
 * are read back by decrypting and parsing their Code text, and CreateBatchJob stores a job record,
 * runs a delegate on a new thread and stores the outcome.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.ComponentModel;
using Planet.Torvovel.TimeClock.Common;
using Planet.Torvovel.TimeClock.Data;
using License = Planet.Torvovel.TimeClock.Common.License;
 
namespace Planet.Torvovel.TimeClock.Business
{
    /// <summary>
    /// DataObject and the DataObjectMethod attributes below mark the class and its select and
    /// delete methods for data-source designers in System.ComponentModel; they do not change how
    /// the methods run.
    /// </summary>
    [DataObject]
    public static class General
    {
        public static void SaveRecord(Record record)
        {
            // A null NullableRecordId marks a record that has not been stored yet, so its creator
            // is passed as the acting user; once it has an id, the last updater is passed instead.
            new DataLayer().SaveRecord(record, record.NullableRecordId == null ? record.CreatedBy : record.UpdatedBy);
        }
 
        public static void SaveRecord(Record record, string currentUser)
        {
            // Used when the caller names the acting user, as CreateBatchJob does, first with
            // currentUser and later with the job's method name.
            new DataLayer().SaveRecord(record, currentUser);
        }
 
        public static void SaveRecord(PublicHolidayLoading record)
        {
            // The cast to Record binds the call to a DataLayer.SaveRecord overload taking Record,
            // with the same creator or updater choice as above.
            new DataLayer().SaveRecord((Record)record, record.NullableRecordId == null ? record.CreatedBy : record.UpdatedBy);
        }
 
        public static void SaveRecord(TimeCardShift record)
        {
            new DataLayer().SaveRecord(record, record.NullableRecordId == null ? record.CreatedBy : record.UpdatedBy);
        }
 
        public static void SaveRecord(RosterShift record)
        {
            new DataLayer().SaveRecord(record, record.NullableRecordId == null ? record.CreatedBy : record.UpdatedBy);
        }
		
        public static void SaveRecord(Site record)
        {
            // This uses the same user choice as the Record overload, but it also names the stored
            // procedure to run. The Organisation, SiteSeason and Room overloads differ from this
            // one only in that name.
            new DataLayer().SaveRecord((Record)record, record.NullableRecordId == null ? record.CreatedBy : record.UpdatedBy, "procSaveSite2");
        }

        public static void SaveRecord(Organisation record)
        {
            new DataLayer().SaveRecord((Record)record, record.NullableRecordId == null ? record.CreatedBy : record.UpdatedBy, "procSaveOrganisation2");
        }

        public static void SaveRecord(SiteSeason record)
        {
            new DataLayer().SaveRecord((Record)record, record.NullableRecordId == null ? record.CreatedBy : record.UpdatedBy, "procSaveSiteSeason3");
        }
 
        [DataObjectMethod(DataObjectMethodType.Delete)]
        public static void DeleteRecord(Record record)
        {
            DataLayer dal = new DataLayer();
            string s = record.GetType().ToString();
            // The type name is the text after the last dot of the full runtime type name, so
            // Planet.Torvovel.TimeClock.Common.LookupType gives LookupType. With no dot,
            // LastIndexOf returns -1, the start becomes 0 and the whole name is kept. Because the
            // runtime type is used, a subclass passes its own name.
            dal.DeleteRecord(record.RecordId.ToLong(), s.Substring(s.LastIndexOf(".") + 1, s.Length - (s.LastIndexOf(".") + 1)));
        }
 
        [DataObjectMethod(DataObjectMethodType.Delete)]
        public static void DeleteRecord(long id, Type recordType)
        {
            DataLayer dal = new DataLayer();
            string s = recordType.ToString();
            // Same name derivation from the given Type; a null recordType throws when ToString is
            // called.
            dal.DeleteRecord(id, s.Substring(s.LastIndexOf(".") + 1, s.Length - (s.LastIndexOf(".") + 1)));
        }
 
        [DataObjectMethod(DataObjectMethodType.Delete)]
        public static void DeleteRecord(PublicHolidayLoading record)
        {
            DataLayer dal = new DataLayer();
            string s = record.GetType().ToString();
            dal.DeleteRecord(record.RecordId.ToLong(), s.Substring(s.LastIndexOf(".") + 1, s.Length - (s.LastIndexOf(".") + 1)));
        }
 
        [DataObjectMethod(DataObjectMethodType.Select)]
        public static ContactInformation GetContactInformation(int contactInformationId)
        {
            DataLayer dal = new DataLayer();
            return dal.GetContactInformation(contactInformationId);
        }
 
        [DataObjectMethod(DataObjectMethodType.Select)]
        public static List<Country> ListCountry()
        {
            DataLayer dal = new DataLayer();
            return dal.ListCountry();
        }
 
        #region Language
 
        [DataObjectMethod(DataObjectMethodType.Select)]
        public static List<Language> ListLanguage()
        {
            DataLayer dal = new DataLayer();
            return dal.ListLanguage();
        }
 
        #endregion
 
        #region Country
 
        [DataObjectMethod(DataObjectMethodType.Select)]
        public static Country GetCountry(int countryId)
        {
            DataLayer dal = new DataLayer();
            return dal.GetCountry(countryId);
        }
 
        [DataObjectMethod(DataObjectMethodType.Select)]
        public static List<EmployeeType> SelectEmployeeType()
        {
            DataLayer dal = new DataLayer();
            return dal.ListEmployeeType();
        }
		
        /// <summary>
        /// Projects each EmployeeType into an EmployeeTypeServiceEntity, converting RecordId to int
        /// and copying the name, display index and legacy flag; SelectEmployeeType returns the same
        /// query unconverted.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Select)]
        public static List<EmployeeTypeServiceEntity> ListEmployeeType()
        {
            List<EmployeeTypeServiceEntity> EmployeeTypeList = new List<EmployeeTypeServiceEntity>();
            List<EmployeeType> _EmployeeTypeList = new DataLayer().ListEmployeeType();
            foreach (EmployeeType type in _EmployeeTypeList)
            {
                EmployeeTypeList.Add(new EmployeeTypeServiceEntity { EmployeeTypeId = type.RecordId.ToInt(), Name = type.Name, DisplayIndex = type.DisplayIndex, IsLegacy = type.IsLegacy });
            }
            return EmployeeTypeList;
        }
        #endregion
 
        #region TimeType
 
        public static TimeType GetTimeType(int timeTypeId)
        {
            DataLayer dal = new DataLayer();
            return dal.GetTimeType(timeTypeId);
        }
 
        [DataObjectMethod(DataObjectMethodType.Select)]
        public static List<TimeType> ListTimeType()
        {
            DataLayer dal = new DataLayer();
            return dal.ListTimeType();
        }
 
        #endregion
 
        #region Weekday
 
        public static Weekday GetWeekday(int weekdayId)
        {
            DataLayer dal = new DataLayer();
            return dal.GetWeekday(weekdayId);
        }
 
        [DataObjectMethod(DataObjectMethodType.Select)]
        public static List<Weekday> ListWeekday()
        {
            DataLayer dal = new DataLayer();
            return dal.ListWeekday();
        }
 
        #endregion
 
        public static List<string> ListUserName(string applicationName, int? orgId, string startsWith)
        {
            DataLayer dal = new DataLayer();
            return dal.ListUserName(applicationName, orgId, startsWith);
        }
 
        public static int? UpdateMembershipUserName(string applicationName, string userName, string newUserName)
        {
            DataLayer dal = new DataLayer();
            return dal.UpdateMemberhipUserName(applicationName, userName, newUserName);
        }
 
        public static bool IsTableLocked(string tableName)
        {
            DataLayer dal = new DataLayer();
            return dal.IsTableLocked(tableName);
        }
 
        /// <summary>
        /// Unlike the other delete overloads, the caller supplies the record-type name directly,
        /// with no derivation from a Type.
        /// </summary>
        public static void DeleteRecord(long recordId, string recordType)
        {
            DataLayer dal = new DataLayer();
            dal.DeleteRecord(recordId, recordType);
        }
 
        /// <summary>
        /// A list of State by CountryId
        /// </summary>
        /// <param name="countryId"></param>
        /// <returns></returns>
        [DataObjectMethod(DataObjectMethodType.Select)]
        public static List<State> ListState(int? countryId)
        {
            DataLayer dal = new DataLayer();
            return dal.ListState(countryId);
        }
 
        #region LookupType
        public static List<LookupType> ListLookupType(int? lookupTypeId)
        {
            DataLayer dal = new DataLayer();
            return dal.ListLookupType(lookupTypeId);
        }
 
        /// <summary>
        /// Lay ra danh sach LookupValue tu cac lookup type theo site hoac org
        /// </summary>
        /// <param name="lookupTypeIds"></param>
        /// <param name="orgId"></param>
        /// <param name="siteId">Neu load theo org thi truyen null vao</param>
        /// <returns></returns>
        public static List<LookupValue> ListLookupValue(List<int> lookupTypeIds, int? orgId, int? siteId)
        {
            // A null lookupTypeIds gives an empty list, not null. Otherwise one DataLayer query
            // runs per id, and the results are appended in id order, so a repeated id yields its
            // values twice.
            List<LookupValue> lookupValueList = new List<LookupValue>();
            if (lookupTypeIds != null)
            {
                DataLayer dal = new DataLayer();
                foreach (int i in lookupTypeIds)
                {
                    List<LookupValue> list = dal.ListLookupValue(i, orgId, siteId);
                    lookupValueList.AddRange(list);
                }
            }
            return lookupValueList;
        }
 
        public static void SaveLookupType(List<LookupType> lookupTypeList)
        {
            if (lookupTypeList != null)
            {
                foreach (LookupType record in lookupTypeList)
                {
                    // A deleted record is removed only if it has been stored and CanDelete allows
                    // it. In every other case it falls through to the IsChanged check like any
                    // other record.
                    if (record.IsDeleted)
                    {
                        if (record.NullableRecordId != null && record.CanDelete)
                        {
                            DeleteRecord(record);
                            // continue skips the save below, so a removed record is not written
                            // back.
                            continue;
                        }
                    }
                    if (record.IsChanged) SaveRecord(record);
                }
            }
        }
 
        #endregion
 
        #region LookupValue
 
        public static void SaveLookupValue(List<LookupValue> lookupValueList)
        {
            if (lookupValueList != null)
            {
                foreach (LookupValue record in lookupValueList)
                {
                    // There is no CanDelete check here: any stored record flagged deleted is
                    // removed, and an unstored one falls through to the IsChanged save.
                    if (record.IsDeleted)
                    {
                        if (record.NullableRecordId != null)
                        {
                            DeleteRecord(record);
                            continue;
                        }
                    }
                    if (record.IsChanged) SaveRecord(record);
                }
            }
        }
 
        #endregion
 
        public static void SaveRecord(CustomerOrdinateCache record)
        {
            DataLayer dal = new DataLayer();
            // This goes through SaveRecordExtended with its own procedure and, unlike the other
            // save overloads, passes no acting user.
            dal.SaveRecordExtended(record, "procSaveCustomerOrdinateCache");
        }
 
        #region Room
        public static void SaveRecord(Room record)
        {
            new DataLayer().SaveRecord((Record)record, record.NullableRecordId == null ? record.CreatedBy : record.UpdatedBy, "procSaveRoom4");
        }
 
        #endregion
 
        /// <summary>
        /// Hashes the ASCII bytes of strKey with MD5 into a 16-byte TripleDES key in ECB mode,
        /// Base64-decodes strEncrypted, decrypts it and reads the result as ASCII. Any exception,
        /// such as bad Base64 or bad padding, is caught and returned as text beginning "Wrong
        /// Input. " plus the message, so callers always get a string back.
        /// </summary>
        public static string Decrypt(string strEncrypted, string strKey)
        {
            try
            {
                System.Security.Cryptography.TripleDESCryptoServiceProvider objTripleDESCryptoService = new System.Security.Cryptography.TripleDESCryptoServiceProvider();
                System.Security.Cryptography.MD5CryptoServiceProvider objHashCrypto = new System.Security.Cryptography.MD5CryptoServiceProvider();
                byte[] byteHash, byteBuff;
                string strTempKey = strKey;
 
                byteHash = objHashCrypto.ComputeHash(System.Text.Encoding.ASCII.GetBytes(strTempKey));
                objHashCrypto = null;
                // A 16-byte key selects two-key TripleDES, where the first 8 bytes are reused as
                // the third subkey.
                objTripleDESCryptoService.Key = byteHash;
                objTripleDESCryptoService.Mode = System.Security.Cryptography.CipherMode.ECB;
                byteBuff = System.Convert.FromBase64String(strEncrypted);
                string strDecrypted = System.Text.Encoding.ASCII.GetString(objTripleDESCryptoService.CreateDecryptor().TransformFinalBlock(byteBuff, 0, byteBuff.Length));
                objTripleDESCryptoService = null;
                return strDecrypted;
            }
            catch (Exception ex)
            {
                return "Wrong Input. " + ex.Message;
            }
        }
 
        #region License
        /// <summary>
        /// Loads licenses, then fills each one's domains, dates, NbrSites, Modules and
        /// CompetitorSources by decoding its Code. Modules and CompetitorSources are reset to empty
        /// lists first, so a Code that is null, empty or 20 characters or fewer leaves them empty
        /// and the other fields as loaded.
        /// </summary>
        public static List<License> ListLicense(Guid? licenseKey)
        {
            DataLayer dal = new DataLayer();
            List<License> list = dal.ListLicense(licenseKey);
            foreach (License l in list)
            {
                l.Modules = new List<ModuleTypes>();
                l.CompetitorSources = new List<CompetitorSourceTypes>();
                if (!string.IsNullOrEmpty(l.Code) && l.Code.Length > 20)
                {
                    // The first and last 10 characters are dropped and the middle is decrypted,
                    // using the license key Guid's text as the key; for example, a 64-character
                    // Code yields Substring(10, 44), characters 10 through 53.
                    string s = l.Code.Substring(10, l.Code.Length - 20);
                    // Decrypt does not throw, so a failed decryption yields its error text, which
                    // is then parsed like a payload.
                    s = Decrypt(s, l.LicenseKey.ToString());
 
                    // The payload is field=value pairs joined by '&'. A pair that does not split
                    // into exactly two parts, such as one with no '=' or with '=' inside the
                    // value, is skipped.
                    string[] all = s.Split(new char[] { '&' });
                    foreach (string one in all)
                    {
                        string[] property = one.Split(new char[] { '=' });
                        if (property.Length == 2)
                        {
                            string field = property[0];
                            string value = property[1];
 
                            // Unknown field names are ignored. A repeated scalar field overwrites
                            // the earlier value, while repeated Modules or CompetitorSources
                            // fields keep appending.
                            if (field == "Domain")
                            {
                                l.DomainName = value;
                            }
                            else if (field == "SecondDomain")
                            {
                                l.SecondDomainName = value;
                            }
                            else if (field == "ActivatedDate")
                            {
                                // Unlike the fields below, ActivatedDate is parsed even when
                                // empty. ParseExact throws FormatException for an empty value or
                                // one not in day/month/year form, and this propagates out of
                                // ListLicense. With a null provider the current culture applies,
                                // so '/' matches that culture's date separator.
                                l.ActivatedDate = DateTime.ParseExact(value, "dd/MM/yyyy", null);
                            }
                            else if (field == "ExpiredDate" && !string.IsNullOrEmpty(value))
                            {
                                l.ExpiredDate = DateTime.ParseExact(value, "dd/MM/yyyy", null);
                            }
                            else if (field == "RealEndDate" && !string.IsNullOrEmpty(value))
                            {
                                l.RealEndDate = DateTime.ParseExact(value, "dd/MM/yyyy", null);
                            }
                            else if (field == "NbrSites" && !string.IsNullOrEmpty(value))
                            {
                                // Convert.ToInt32 throws on text that is not a whole number in
                                // Int32 range.
                                l.NbrSites = Convert.ToInt32(value);
                            }
                            else if (field == "Modules" && !string.IsNullOrEmpty(value))
                            {
                                // A comma list of enum member names; for example, "A,,B" gives two
                                // entries because empty items are skipped. This Enum.Parse
                                // overload is case-sensitive, also accepts numeric text, and
                                // throws ArgumentException on an unknown name.
                                string[] allModules = value.Split(new char[] { ',' });
                                foreach (string oneModule in allModules)
                                {
                                    if (!string.IsNullOrEmpty(oneModule))
                                    {
                                        l.Modules.Add((ModuleTypes)Enum.Parse(typeof(ModuleTypes), oneModule));
                                    }
                                }
                            }
                            else if (field == "CompetitorSources" && !string.IsNullOrEmpty(value))
                            {
                                string[] allSources = value.Split(new char[] { ',' });
                                foreach (string oneSource in allSources)
                                {
                                    if (!string.IsNullOrEmpty(oneSource))
                                    {
                                        // Same parsing rules as Modules, against
                                        // CompetitorSourceTypes.
                                        l.CompetitorSources.Add((CompetitorSourceTypes)Enum.Parse(typeof(CompetitorSourceTypes), oneSource));
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return list;
        }
 
        public static void SaveLicense(List<License> saveList)
        {
            if (saveList != null)
            {
                foreach (License record in saveList)
                {
                    // Same rule as SaveLookupValue: a stored record flagged deleted is deleted,
                    // and any other record is saved when changed.
                    if (record.IsDeleted)
                    {
                        if (record.NullableRecordId != null)
                        {
                            DeleteRecord(record);
                            continue;
                        }
                    }
                    if (record.IsChanged) SaveRecord(record);
                }
            }
        }
 
        public static List<Guid> ListLicenseKeyByUserId(Guid userId)
        {
            DataLayer dal = new DataLayer();
            return dal.ListLicenseKeyByUserId(userId);
        }
        #endregion
 
        #region NotificationRole
        public static void SaveNotificationRole(List<NotificationRole> saveList)
        {
            if (saveList != null)
            {
                foreach (NotificationRole record in saveList)
                {
                    if (record.IsDeleted)
                    {
                        if (record.NullableRecordId != null)
                        {
                            DeleteRecord(record);
                            continue;
                        }
                    }
                    if (record.IsChanged) SaveRecord(record);
                }
            }
 
        }
 
        public static List<NotificationRole> ListNotificationRole(int? orgId, Guid? roleId, int? smsRuleTypeID)
        {
            DataLayer dal = new DataLayer();
            return dal.ListNotificationRole(orgId, roleId, smsRuleTypeID);
        }
        #endregion
 
        public static List<Culture> ListCulture()
        {
            DataLayer dal = new DataLayer();
            return dal.ListCulture();
 
        }
 
        /// <summary>
        /// Stores a batch job, starts the delegate on a new thread and returns the job id at once,
        /// before the work finishes; the outcome is visible only later through the stored record,
        /// for example via GetBatchJob.
        /// </summary>
        public static int CreateBatchJob(Delegate method, string currentUser, string paramString, params object[] args)
        {
            BatchJob newBatchJob = new BatchJob();
            // The job is saved with status 1 and the method's name before the thread starts, so it
            // has an id to return and exists while running.
            newBatchJob.BatchJobStatusID = 1;
            newBatchJob.StartTime = DateTime.Now;
            newBatchJob.JobName = method.Method.Name;
            newBatchJob.Params = paramString;
            SaveRecord(newBatchJob, currentUser);
            // Reads the id from RecordId after the save above.
            int newBatchJobId = Convert.ToInt32(newBatchJob.RecordId.Value);
 
            // The delegate captures newBatchJob and args; the same object is updated and saved
            // again from the worker thread.
            System.Threading.Thread thr = new System.Threading.Thread(delegate()
            {
                try
                {
                    // DynamicInvoke wraps an exception thrown by the method in a
                    // TargetInvocationException; an argument count or type mismatch also throws,
                    // and both land in the catch below.
                    method.DynamicInvoke(args);//run the method with parameters from arg
                    newBatchJob.BatchJobStatusID = 4;
                    newBatchJob.EndTime = DateTime.Now;
                }
                catch (Exception err)
                {
                    newBatchJob.BatchJobStatusID = 2;
                    newBatchJob.EndTime = DateTime.Now;
                    // Only the caught exception's stack trace is stored, not its message.
                    newBatchJob.Message = err.StackTrace;
                }
                // The final save passes the method name as the acting user rather than
                // currentUser, and it runs outside the try.
                SaveRecord(newBatchJob, method.Method.Name);
            });
            // A new Thread is a foreground thread by default, so the process does not exit while
            // the job is running.
            thr.Start();
            return newBatchJobId;
        }
 
        public static List<BatchJob> ListBatchJob(DateTime dateStart, DateTime? dateEnd)
        {
            DataLayer dal = new DataLayer();
            return dal.ListBatchJob(dateStart, dateEnd);
        }
 
        public static BatchJob GetBatchJob(int batchJobId)
        {
            DataLayer dal = new DataLayer();
            return dal.GetBatchJob(batchJobId);
        }
 
        public static Guid InsertReportParam(string name, string paramString, string currentUser)
        {
            DataLayer dal = new DataLayer();
            return dal.InsertReportParam(name, paramString, currentUser);
        }
 
        public static TagVersion GetLatestTagVersion()
        {
            DataLayer dal = new DataLayer();
            return dal.GetLatestTagVersion();
        }
    }
}
