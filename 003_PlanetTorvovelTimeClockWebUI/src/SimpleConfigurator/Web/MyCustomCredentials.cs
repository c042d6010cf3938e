/*
 * Supplies credentials for Reporting WebForms report-server calls. Forms credentials and
 * impersonation are both declined, so authentication rests on a network credential. That
 * credential is built from the report username, password and domain settings each time it is
 * requested.
 */
using System;
using System.Security.Principal;
using System.Net;
using Microsoft.Reporting.WebForms;

namespace SimpleConfigurator.Web
{
    [Serializable]

    public class MyCustomCredentials : IReportServerCredentials
    {
        #region IReportServerCredentials Members
        public bool GetFormsCredentials(out Cookie authCookie, out string userName,
            out string password, out string authority)
        {
            // C# requires every out parameter to be assigned before returning, even when the
            // method reports false.
            authCookie = null;
            userName = null;
            password = null;
            authority = null;

            // Do not use forms credentials to authenticate.
            return false;
        }

        public WindowsIdentity ImpersonationUser
        {
            get
            {
                // Use default identity.
                return null;
            }
        }

        public ICredentials NetworkCredentials
        {
            get
            {
                // Settings are read on every access, so a changed value applies to the next
                // request; the arguments are user name, password, then domain.
                return new NetworkCredential(
                    Planet.Torvovel.TimeClock.Web.UI.TimeClockSettings.GetValue<String>(Planet.Torvovel.TimeClock.Web.UI.TimeClockSettings.Setting.ReportUsername),
                     Planet.Torvovel.TimeClock.Web.UI.TimeClockSettings.GetValue<String>(Planet.Torvovel.TimeClock.Web.UI.TimeClockSettings.Setting.ReportPassword),
                        Planet.Torvovel.TimeClock.Web.UI.TimeClockSettings.GetValue<String>(Planet.Torvovel.TimeClock.Web.UI.TimeClockSettings.Setting.ReportDomain)
                );
            }
        }

        public override string ToString()
        {
            WindowsIdentity identity = ImpersonationUser;
            // ImpersonationUser always returns null here, so this branch is always taken and the
            // base type-name string is returned.
            if (identity == null || identity.User == null)
            {
                return base.ToString();
            }

            return string.Format(
                "WindowsIdentity: {0} ({1})",
                identity.Name,
                identity.User.Value
            );
        }
        #endregion
    }
}
