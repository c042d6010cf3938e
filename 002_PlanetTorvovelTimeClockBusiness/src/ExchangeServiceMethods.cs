using System;
using System.Configuration;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using Microsoft.Exchange.WebServices.Data;
using Appointment = Microsoft.Exchange.WebServices.Data.Appointment;

using Planet.Torvovel.TimeClock.Common;

namespace Planet.Torvovel.TimeClock.Business
{
  public class ExchangeServiceMethods
  {
    /// <summary>
    /// Read once, when the type is first used. A missing or malformed ExchangeServerUrl setting
    /// makes every member of this class fail with a type initialization error.
    /// </summary>
    static readonly Uri serviceUrl = new Uri(ConfigurationManager.AppSettings["ExchangeServerUrl"]);
    public static void CreateAppointment( string userName, string password, Common.Appointment appointment )
    {
      // This replaces the process-wide callback, so it governs every later HTTPS connection in the
      // process, not only this one.
      System.Net.ServicePointManager.ServerCertificateValidationCallback = CertificateValidationCallBack;
     var exchangeService = GetExchangeService(userName, password );
      var ea = new Appointment( exchangeService );

      ea.Subject = appointment.Subject;
      ea.Body = new MessageBody();
      // The appointment body is sent as HTML, so plain text with markup characters is read as
      // markup.
      ea.Body.BodyType = BodyType.HTML;
      ea.Body.Text = appointment.Body;
      ea.Start = appointment.StartTime;
      ea.End = appointment.EndTime;
      
      // With no folder given, the item is saved to the calendar of the mailbox whose credentials
      // were supplied.
      ea.Save();
    }

    /// <summary>
    /// A new service with its own credentials is built on each call; nothing is cached between
    /// calls.
    /// </summary>
    static ExchangeService GetExchangeService(string userName, string password )
    {
      var service = new ExchangeService();
      service.Credentials = new WebCredentials( userName, password );
      service.Url = serviceUrl;
      return service;
    }


    private static bool CertificateValidationCallBack(
      object sender,
      System.Security.Cryptography.X509Certificates.X509Certificate certificate,
      System.Security.Cryptography.X509Certificates.X509Chain chain,
      System.Net.Security.SslPolicyErrors sslPolicyErrors )
    {
      // If the certificate is a valid, signed certificate, return true.
      if( sslPolicyErrors == System.Net.Security.SslPolicyErrors.None )
      {
        return true;
      }
      // If there are errors in the certificate chain, look at each error to determine the cause.
      if( ( sslPolicyErrors & System.Net.Security.SslPolicyErrors.RemoteCertificateChainErrors ) != 0 )
      {
        if( chain != null && chain.ChainStatus != null )
        {
          foreach( System.Security.Cryptography.X509Certificates.X509ChainStatus status in chain.ChainStatus )
          {
            if( ( certificate.Subject == certificate.Issuer ) && ( status.Status == System.Security.Cryptography.X509Certificates.X509ChainStatusFlags.UntrustedRoot ) )
            {
              // Self-signed certificates with an untrusted root are valid. 
              continue;
            }
            else
            {
              if( status.Status != System.Security.Cryptography.X509Certificates.X509ChainStatusFlags.NoError )
              {
                // If there are any other errors in the certificate chain, the certificate is invalid,
                // so the method returns false.
                return false;
              }
            }
          }
        }
        // When processing reaches this line, the only errors in the certificate chain are 
        // untrusted root errors for self-signed certificates. These certificates are valid
        // for default Exchange server installations, so return true.
        return true;
      }
      else
      {
        // In all other cases, return false.
        return false;
      }
    }
  }
}
