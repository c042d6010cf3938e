/*
 * Static methods for security and site-group data: components, role permissions, ASP users and
 * roles, user-role links, site groups, job roles, plus RSA helpers for strings. The list methods
 * each create a new DataLayer and pass their filters through unchanged. Most save methods loop
 * over the list and choose between General.DeleteRecord and General.SaveRecord using IsDeleted,
 * IsChanged and whether a key exists. SaveSiteGroups also rebuilds the SiteGroupSite link rows so
 * they match each group's Sites. The RSA pair reads key XML from files named in app settings,
 * splits UTF-32 bytes into OAEP-sized chunks, and joins the base64 of each encrypted chunk.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Planet.Torvovel.TimeClock.Data;
using Planet.Torvovel.TimeClock.Common;
using System.Security.Cryptography;
using System.Configuration;
using System.Web;
using System.IO;


namespace Planet.Torvovel.TimeClock.Business
{
    public class SecurityMethods
    {
        #region Component
        public static List<Component> ListComponent(int? componentId)
        {
            DataLayer wdb = new DataLayer();
            return wdb.ListComponent(componentId);
        }
        #endregion
        #region role
        public static List<RoleComponentPermission> ListRoleComponentPermission(Guid? roleId, int? componentId)
        {
            DataLayer wdb = new DataLayer();
            return wdb.ListRoleComponentPermission(roleId, componentId);
        }

        public static List<RoleComponentPermission> ListRoleComponentPermissionByUser(Guid? userId)
        {
            DataLayer wdb = new DataLayer();
            return wdb.ListRoleComponentPermissionByUser(userId);
        }

        /// <summary>
        /// Deletes happen only for records that are flagged deleted and already keyed. A record
        /// flagged deleted but without a NullableRecordId falls into the else branch and is saved
        /// if IsChanged. Unchanged records are left alone, and a null list does nothing.
        /// </summary>
        public static void SaveRoleComponentPermission(List<RoleComponentPermission> saveList)
        {
            if (saveList != null)
            {
                foreach (RoleComponentPermission record in saveList)
                {
                    if (record.IsDeleted && record.NullableRecordId != null)
                    {
                        General.DeleteRecord(record);
                    }
                    else
                    {
                        if (record.IsChanged)
                        {
                            General.SaveRecord(record);

                        }
                    }
                }
            }
        }
        #endregion

        #region ASP USER
        public static List<AspUser> ListAspUser(int? orgId, Guid? userId, bool? isLegacy, bool loadCentreId)
        {
            DataLayer wdb = new DataLayer();
            return wdb.ListAspUser(orgId, userId, isLegacy, loadCentreId);
        }

        public static List<AspUser> ListOrgAdminAndSalesPerson(int orgId, int? siteId)
        {
            DataLayer wdb = new DataLayer();
            return wdb.ListOrgAdminAndSalesPerson(orgId, siteId);
        }

        public static List<AspUser> ListExtraNotifiedPerson(int orgId, int? siteId, int? smsRuleTypeId)
        {
            DataLayer wdb = new DataLayer();
            return wdb.ListExtraNotifiedPerson(orgId, siteId, smsRuleTypeId);
        }

        public static void UpdateAspUserOrganisationId(Guid userId, int? organisationId)
        {
            DataLayer wdb = new DataLayer();
            wdb.UpdateAspUserOrganisationId(userId, organisationId);
        }

        #endregion

        #region AspRole
        public static List<AspRole> ListAspRole(Guid? roleId, bool? isCustom)
        {
            DataLayer wdb = new DataLayer();
            return wdb.ListAspRole(roleId, isCustom);
        }

        /// <summary>
        /// Roles go through DataLayer.DeleteAspRole and SaveAspRole, not General. A role is removed
        /// only if it is flagged deleted, has a non-empty RoleId and has CanDelete set. A role that
        /// fails any of these falls through to the save branch and is written when IsChanged.
        /// </summary>
        public static void SaveAspRole(String applicationName, List<AspRole> saveList, String currentUser)
        {
            if (saveList != null)
            {


                DataLayer wdb = new DataLayer();
                foreach (AspRole record in saveList)
                {
                    if (record.IsDeleted && record.RoleId != Guid.Empty && record.CanDelete)
                    {
                        wdb.DeleteAspRole(record);
                    }
                    else
                    {
                        if (record.IsChanged)
                        {
                            // shadow properties are not assigned from ado.net entity 
                            // forced to assign value
                            if (!String.IsNullOrEmpty(record.RoleName))
                            {
                                // LoweredRoleName must be set by hand before the save, so it
                                // always mirrors RoleName in lower case, for example "Admin" gives
                                // "admin".
                                record.LoweredRoleName = record.RoleName.ToLower();
                            }
                            else
                            {
                                // A null or empty RoleName is normalised so that both name fields
                                // are stored as empty strings, never as null.
                                record.LoweredRoleName = record.RoleName = String.Empty;
                            }
                            wdb.SaveAspRole(applicationName, record, currentUser);

                        }
                    }
                }
            }

        }

        #endregion

        #region UserRoleAuth

        public static List<UserRoleAuth> ListUserRoleAuth(int? orgId, Guid? userId, Guid? roleId)
        {
            DataLayer wdb = new DataLayer();
            return wdb.ListUserRoleAuth(orgId, userId, roleId);
        }

        public static void SaveUserRoleAuth(List<UserRoleAuth> saveList)
        {
            if (saveList != null)
            {
                foreach (UserRoleAuth record in saveList)
                {
                    if (record.IsDeleted && record.NullableRecordId != null)
                    {
                        General.DeleteRecord(record);
                    }
                    else
                    {
                        if (record.IsChanged)
                        {
                            General.SaveRecord(record);

                        }
                    }
                }
            }
        }

        #endregion

        #region SiteGroup

        /// <summary>
        /// Each group's Sites list is filled by a separate ListSiteBySiteGroup call, one query per
        /// group, with no legacy filter. An empty or null result is returned as it is.
        /// </summary>
        public static List<SiteGroup> ListSiteGroup(int? orgId, int? siteGroupId)
        {
            DataLayer wdb = new DataLayer();
            List<SiteGroup> sgList = wdb.ListSiteGroup(orgId, siteGroupId);
            if (sgList != null && sgList.Count > 0)
            {
                foreach (SiteGroup sg in sgList)
                {
                    sg.Sites = wdb.ListSiteBySiteGroup(sg.SiteGroupId, null);
                }
            }
            return sgList;
        }

        /// <summary>
        /// Each changed group is saved first and its site links are adjusted afterwards. For a
        /// group that already exists, links are brought into line with sg.Sites. For a new group, a
        /// link is created for every site. Deleted groups are removed only when they already have a
        /// key.
        /// </summary>
        public static void SaveSiteGroups(List<SiteGroup> saveList)
        {
            if (saveList != null)
            {
                foreach (SiteGroup sg in saveList)
                {
                    if (sg.IsDeleted && sg.NullableRecordId != null)
                    {
                        General.DeleteRecord(sg);
                    }
                    else
                    {
                        if (sg.IsChanged)
                        {
                
                            General.SaveRecord(sg);
                            // A positive SiteGroupId means the group existed before this save, so
                            // its current link rows are loaded and compared with Sites.
                            if (sg.SiteGroupId > 0)
                            {
                                // With stored links for sites {1,2} and Sites = {2,3}, the first
                                // loop deletes the link for site 1 and the second loop adds one
                                // for site 3. If Sites is null, every stored link is deleted and
                                // none is added.
                                List<SiteGroupSite> sgsList = ListSiteGroupSite(sg.SiteGroupId, null);
                                foreach (SiteGroupSite sgs in sgsList)
                                {
                                    if (sg.Sites != null && sg.Sites.Count(i => i.SiteId == sgs.SiteId) > 0)
                                    {
                                        continue;
                                    }
                                    General.DeleteRecord(sgs);
                                }
                                if (sg.Sites != null)
                                {
                                    foreach (Site site in sg.Sites)
                                    {
                                        // A link is created only for sites missing from the list
                                        // loaded before any deletes, so a site that is already
                                        // linked is never duplicated.
                                        if (sgsList.Count(i => i.SiteId == site.SiteId) == 0)
                                        {
                                            SiteGroupSite sgs = new SiteGroupSite();
                                            sgs.SiteGroupId = sg.SiteGroupId;
                                            sgs.SiteId = site.SiteId;
                                            // shadow properties are not assigned from ado.net entity 
                                            // forced to assign value
                                            sgs.CreatedBy = sgs.UpdatedBy = sg.UpdatedBy;
                                            General.SaveRecord(sgs);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // shadow properties are not assigned from ado.net entity 
                                // forced to assign value

                                sg.SiteGroupId = Convert.ToInt32(sg.RecordId);
                                // For a new group the key is taken from RecordId after SaveRecord,
                                // so that call must come first. Every site in Sites then gets a
                                // fresh link row, with no check against existing links.
                                if (sg.Sites != null)
                                {

                                    foreach (Site site in sg.Sites)
                                    {
                                        SiteGroupSite sgs = new SiteGroupSite();
                                        sgs.SiteGroupId = sg.SiteGroupId;
                                        sgs.SiteId = site.SiteId;
                                        // shadow properties are not assigned from ado.net entity 
                                        // forced to assign value
                                        sgs.CreatedBy = sgs.UpdatedBy = sg.UpdatedBy;
                                        General.SaveRecord(sgs);
                                    }
                                }
                            }
                        }
                    }
                }
            }

        }
        #endregion

        public static List<Site> ListSiteBySiteGroup(int? siteGroupId, bool? showLegacy)
        {
            DataLayer wdb = new DataLayer();
            return wdb.ListSiteBySiteGroup(siteGroupId, showLegacy);
        }

        #region SiteGroupSite

        public static List<SiteGroupSite> ListSiteGroupSite(int? siteGroupId, int? siteId)
        {
            DataLayer wdb = new DataLayer();
            return wdb.ListSiteGroupSite(siteGroupId, siteId);
        }

        public static void SaveSiteGroupSites(List<SiteGroupSite> saveList)
        {
            if (saveList != null)
            {
                foreach (SiteGroupSite sgs in saveList)
                {
                    if (sgs.IsDeleted && sgs.NullableRecordId != null)
                    {
                        General.DeleteRecord(sgs);
                    }
                    else
                    {
                        if (sgs.IsChanged)
                        {
                            General.SaveRecord(sgs);

                        }
                    }
                }
            }
        }
        #endregion

        #region Rsa
        /// <summary>
        /// The key file path comes from the PublicKeyFileName app setting resolved with
        /// Server.MapPath, so this needs a current HTTP context. If the file does not exist, the
        /// method returns an empty string.
        /// </summary>
        public static string EncryptString(string inputString)
        {
            string publicPrivateKeyXML;
            string xmlFilename;

            xmlFilename = HttpContext.Current.Server.MapPath(System.Configuration.ConfigurationManager.AppSettings["PublicKeyFileName"]);

            publicPrivateKeyXML = null;

            if (System.IO.File.Exists(xmlFilename))
            {
                System.IO.StreamReader sr = new System.IO.StreamReader(xmlFilename, true);
                publicPrivateKeyXML = sr.ReadToEnd();
                sr.Close();
            }
            if (publicPrivateKeyXML != null)
            {
                // The file is expected to start with a BitStrength element in front of the key
                // XML. The prefix up to and including "</BitStrength>" (14 characters) is cut out
                // and its inner text parsed. For "<BitStrength>1024</BitStrength><RSAKeyValue>…"
                // this gives dwKeySize 1024, and the rest is passed on as the key.
                var rsaKeyBits = publicPrivateKeyXML.Substring(0, publicPrivateKeyXML.IndexOf("</BitStrength>") + 14);
                publicPrivateKeyXML = publicPrivateKeyXML.Replace(rsaKeyBits, "");
                int dwKeySize = Convert.ToInt32(rsaKeyBits.Replace("<BitStrength>", "").Replace("</BitStrength>", ""));
                if (publicPrivateKeyXML != null)
                {
                    return EncryptString(inputString, dwKeySize, publicPrivateKeyXML);
                }
            }
            return "";



        }

        /// <summary>
        /// This mirrors the public-key overload but reads the file named by the PrivateKeyFileName
        /// app setting. It returns an empty string when that file is missing.
        /// </summary>
        public static string DecryptString(string inputString)
        {
            string publicPrivateKeyXML;
            string xmlFilename;

            xmlFilename = HttpContext.Current.Server.MapPath(System.Configuration.ConfigurationManager.AppSettings["PrivateKeyFileName"]);

            publicPrivateKeyXML = null;

            if (System.IO.File.Exists(xmlFilename))
            {
                System.IO.StreamReader sr = new System.IO.StreamReader(xmlFilename, true);
                publicPrivateKeyXML = sr.ReadToEnd();
                sr.Close();
            }

            if (publicPrivateKeyXML != null)
            {
                var rsaKeyBits = publicPrivateKeyXML.Substring(0, publicPrivateKeyXML.IndexOf("</BitStrength>") + 14);
                publicPrivateKeyXML = publicPrivateKeyXML.Replace(rsaKeyBits, "");
                int dwKeySize = Convert.ToInt32(rsaKeyBits.Replace("<BitStrength>", "").Replace("</BitStrength>", ""));

                if (publicPrivateKeyXML != null)
                {
                    return DecryptString(inputString, dwKeySize, publicPrivateKeyXML);
                }
            }
            return "";

        }

        /// <summary>
        /// The UTF-32 bytes of the text are split into pieces small enough for one OAEP encryption
        /// each. The encrypted pieces are reversed and appended as base64 with no separator, in the
        /// block layout DecryptString expects.
        /// </summary>
        public static String EncryptString(string inputString, int dwKeySize, string xmlString)
        {
            RSACryptoServiceProvider rsaCryptoServiceProvider = new RSACryptoServiceProvider(dwKeySize);
            rsaCryptoServiceProvider.FromXmlString(xmlString);
            // With OAEP padding a block holds the key size in bytes minus 42. A 1024-bit key gives
            // 128 bytes and chunks of 86. A 30-character string is 120 UTF-32 bytes, so iterations
            // is 1.
            int keySize = dwKeySize / 8;
            byte[] bytes = System.Text.Encoding.UTF32.GetBytes(inputString);
            int maxLength = keySize - 42;
            int dataLength = bytes.Length;
            int iterations = dataLength / maxLength;
            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
            // The loop runs iterations + 1 times, and the last pass takes the remaining bytes. In
            // the example that is 86 bytes and then 34, giving two 128-byte ciphertexts.
            for (int i = 0; i <= iterations; i++)
            {
                byte[] tempBytes = new byte[(dataLength - maxLength * i > maxLength) ? maxLength : dataLength - maxLength * i];
                System.Buffer.BlockCopy(bytes, maxLength * i, tempBytes, 0, tempBytes.Length);
                byte[] encryptedBytes = rsaCryptoServiceProvider.Encrypt(tempBytes, true);
                // Byte order is reversed after encryption, and DecryptString reverses it again
                // before decrypting, so the two must change together.
                Array.Reverse(encryptedBytes);
                stringBuilder.Append(Convert.ToBase64String(encryptedBytes));
            }
            return stringBuilder.ToString();
        }

        public static String DecryptString(string inputString, int dwKeySize, string xmlString)
        {
            RSACryptoServiceProvider rsaCryptoServiceProvider = new RSACryptoServiceProvider(dwKeySize);
            rsaCryptoServiceProvider.FromXmlString(xmlString);
            // Each ciphertext is dwKeySize/8 bytes, and this is the length of its base64 form
            // rounded up to a 4-character group. For 1024 bits, 128 is not a multiple of 3, so
            // 42*4+4 = 172 characters per block.
            int base64BlockSize = ((dwKeySize / 8) % 3 != 0) ? (((dwKeySize / 8) / 3) * 4) + 4 : ((dwKeySize / 8) / 3) * 4;
            int iterations = inputString.Length / base64BlockSize;
            ArrayList arrayList = new ArrayList();
            for (int i = 0; i < iterations; i++)
            {
                // Each fixed-size base64 slice is decoded, put back in RSA byte order, and
                // decrypted. Characters left over after the last whole block are ignored.
                byte[] encryptedBytes = Convert.FromBase64String(inputString.Substring(base64BlockSize * i, base64BlockSize));
                Array.Reverse(encryptedBytes);
                arrayList.AddRange(rsaCryptoServiceProvider.Decrypt(encryptedBytes, true));
            }

            // The decrypted chunks are joined in order and decoded as UTF-32, the same encoding
            // EncryptString used.
            return System.Text.Encoding.UTF32.GetString(arrayList.ToArray(Type.GetType("System.Byte")) as byte[]);
        }
        #endregion

        #region JobRole
        public static List<JobRole> ListJobRole()
        {
            DataLayer set = new DataLayer();
            return set.ListJobRole();
        }

        public static JobRole GetJobRole(int jobRoleId)
        {
            DataLayer set = new DataLayer();
            return set.GetJobRole(jobRoleId);
        }

        public static void SaveJobRole(JobRole record, string currentUser)
        {
            DataLayer set = new DataLayer();
            set.SaveJobRole(record, currentUser);
        }

        //Save list of ID to deleted them, called when the job roles are saved
        public static void SaveJobRoleList(List<int> deletedItemsId, string currentUser)
        {
            DataLayer set = new DataLayer();
            // Unlike the other save methods this has no null check, so the caller must pass a
            // list. Each id is deleted by type through General.DeleteRecord.
            foreach (int jobRoleId in deletedItemsId)
            {
                General.DeleteRecord(jobRoleId, typeof(JobRole)); 
            }
        }
        #endregion

        #region EmployeeJobRole
        public static List<EmployeeJobRole> ListJobRoleEmployee(int jobRoleId)
        {
            DataLayer set = new DataLayer();
            return set.ListJobRoleEmployee(jobRoleId);
        }
        #endregion


    }
}
