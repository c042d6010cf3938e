/*
 * ASMX SOAP service that saves and deletes bookings. A client first calls AuthenticateUser with a
 * user name and password in the SecuredWebServiceHeader and, on success, gets a GUID token that
 * the ASP.NET cache keeps for 60 minutes of inactivity. Every other web method reads that token
 * from the same header. If the token is missing or no longer cached, the method throws a client
 * SoapException, so AuthenticateUser must come first and the client must authenticate again after
 * the token lapses.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Caching;
using System.Web.Security;
using System.Web.Services;
using System.Web.Services.Protocols;
using Planet.Torvovel.TimeClock.Business;
using Planet.Torvovel.TimeClock.Common;

namespace Planet.Torvovel.TimeClock.Web.UI.Services
{
    /// <summary>
    /// SOAP header filled in by the client. Username and Password are read only by
    /// AuthenticateUser, and AuthenticatedToken only by the booking methods.
    /// </summary>
    public class SecuredWebServiceHeader : SoapHeader
    {
        public string Username;
        public string Password;
        public string AuthenticatedToken;
    }

    [WebService(Namespace = "http://tempuri.org/")]
    [System.ComponentModel.ToolboxItem(false)]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    public class ImportService : WebService
    {
        /// <summary>
        /// Filled from the incoming SOAP header for each method marked
        /// SoapHeader("CustomSoapHeader"), and null when the request carries no such header.
        /// </summary>
        public SecuredWebServiceHeader CustomSoapHeader;

        /// <summary>
        /// Login failures are returned as message strings, not thrown, so a caller must tell a
        /// token apart from error text; only a successful call returns a GUID string.
        /// </summary>
        [SoapHeader("CustomSoapHeader")]
        [WebMethod]
        public string AuthenticateUser()
        {
            if(CustomSoapHeader == null)
                return "Please provide a Username and Password";
            else if(string.IsNullOrEmpty(CustomSoapHeader.Username) || string.IsNullOrEmpty(CustomSoapHeader.Password))
                return "Please provide a Username and Password";
            else if(!IsUserValid(CustomSoapHeader.Username, CustomSoapHeader.Password))
                return "Invalid Username or Password";
            else
            {
                string token = Guid.NewGuid().ToString();
                // With sliding expiration, each lookup of the token restarts its 60-minute window.
                // NotRemovable keeps the cache from dropping the token under memory pressure, so
                // it lasts until 60 idle minutes pass or the application restarts.
                HttpRuntime.Cache.Add(
                  token,
                  CustomSoapHeader.Username,
                  null,
                  System.Web.Caching.Cache.NoAbsoluteExpiration,
                  TimeSpan.FromMinutes(60),
                  CacheItemPriority.NotRemovable,
                  null);
                return token;
            }
        }

        /// <summary>
        /// Delegates to the configured ASP.NET membership provider.
        /// </summary>
        bool IsUserValid(string username, string password)
        {
            // validate the user here.
            return Membership.ValidateUser(username, password);
        }

        /// <summary>
        /// Only the token is checked: the header passes when a cache entry exists under its token.
        /// A null header or an empty token fails, and Username and Password are not looked at.
        /// </summary>
        bool IsUserValid(SecuredWebServiceHeader soapHeader)
        {
            if (soapHeader == null)
                return false;
            else if (!string.IsNullOrEmpty(soapHeader.AuthenticatedToken))
                return HttpRuntime.Cache[soapHeader.AuthenticatedToken] != null;
            return false;
        }

        [WebMethod]
        [SoapHeader("CustomSoapHeader")]
        public void DeleteBooking(string propertyCode, int bookingNumer, DateTime eventDate)
        {
            if (!IsUserValid(this.CustomSoapHeader))
                throw new SoapException("Invalid or expired token", SoapException.ClientFaultCode);

            DataContractMethods.DeleteBooking(propertyCode, bookingNumer, eventDate);
        }

        [WebMethod]
        [SoapHeader("CustomSoapHeader")]
        public void SaveBooking(string propCode, int bookingNumber, DateTime eventDate, DateTime bookDate,
            DateTime? cancellationDate, DateTime? arrDate, DateTime? depDate, string departureTime, string lastName,
            string firstname, string reservationist, string yieldLevelCode, int? distributionChannelId,
            string distributionChannelByRateCode, string rateCodeGroup, string rateCodeDetail, string roomType,
            string market, string sourceName, int? rmNt, decimal? price, decimal? totalRevenue, decimal? accomRevenue,
            decimal? fbRevenue, decimal? otherRevenue, int? groupNumber, int? groupRmNt, string currentUser)
        {
            if (!IsUserValid(this.CustomSoapHeader))
                throw new SoapException("Invalid or expired token", SoapException.ClientFaultCode);

            // A null groupRmNt is sent as 0. All other nullable values, including
            // distributionChannelId, pass through unchanged.
            DataContractMethods.SaveBookings(propCode, bookingNumber, eventDate, bookDate, cancellationDate, arrDate,
                depDate, departureTime, lastName, firstname, reservationist, yieldLevelCode, distributionChannelId,
                distributionChannelByRateCode, rateCodeGroup, rateCodeDetail, roomType, market, sourceName, rmNt,
                price, totalRevenue, accomRevenue, fbRevenue, otherRevenue, groupNumber,
                groupRmNt.HasValue ? groupRmNt.Value : 0, currentUser);
        }

        [WebMethod]
        [SoapHeader("CustomSoapHeader")]
        public void SaveBookings(List<Booking> savedBookings, string currentUser)
        {
            if (!IsUserValid(this.CustomSoapHeader))
                throw new SoapException("Invalid or expired token", SoapException.ClientFaultCode);

            // Once the token has passed, a null or empty list is accepted and nothing is saved.
            if (savedBookings != null && savedBookings.Count > 0)
            {
                foreach (var bk in savedBookings)
                {
                    // BuchNr maps to bookingNumber, YieldLevel to yieldLevelCode, and RateGroup
                    // and RateCode to the group and detail rate codes.
                    string propCode = bk.PropCode;
                    int bookingNumber = bk.BuchNr;
                    DateTime eventDate = bk.EventDate;
                    DateTime bookDate = bk.BookDate;
                    DateTime? cancellationDate = bk.CancellationDate;
                    DateTime? arrDate = bk.ArrDate;
                    DateTime? depDate = bk.DepDate;
                    string departureTime = bk.DepartureTime;
                    string lastName = bk.LastName;
                    string firstname = bk.FirstName;
                    string reservationist = bk.Reservationist;
                    string yieldLevelCode = bk.YieldLevel;
                    // distributionChannelId is always null for list imports; only the
                    // DistributionChannelCode text goes to SaveBookings.
                    int? distributionChannelId = null;
                    string distributionChannelByRateCode = bk.DistributionChannelCode;
                    string rateCodeDetail = bk.RateCode;
                    string rateCodeGroup = bk.RateGroup;
                    string roomType = bk.RoomType;
                    string market = bk.Market;
                    string sourceName = bk.SourceName;
                    int? totalRooms = bk.RmNt;
                    decimal? price = bk.Price;
                    decimal? totalRevenue = bk.TotalRevenue;
                    decimal? accomRevenue = bk.AccomRevenue;
                    decimal? fbRevenue = bk.FBRevenue;
                    decimal? otherRevenue = bk.OtherRevenue;
                    int? groupNumber = bk.GroupNumber;
                    // A missing GroupRmNt becomes 0, so the later HasValue check always finds a
                    // value.
                    int? groupRmNt = bk.GroupRmNt.HasValue ? bk.GroupRmNt.Value : 0;

                    // Each booking is saved in its own call, in list order. An exception stops the
                    // loop, and the remaining bookings are not attempted.
                    DataContractMethods.SaveBookings(propCode, bookingNumber, eventDate, bookDate, cancellationDate, arrDate,
                        depDate, departureTime, lastName, firstname, reservationist, yieldLevelCode, distributionChannelId,
                        distributionChannelByRateCode, rateCodeGroup, rateCodeDetail, roomType, market, sourceName, totalRooms,
                        price, totalRevenue, accomRevenue, fbRevenue, otherRevenue, groupNumber,
                        groupRmNt.HasValue ? groupRmNt.Value : 0, currentUser);
                }
            }
        }
    }
}
