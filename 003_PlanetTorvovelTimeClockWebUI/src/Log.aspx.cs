/*
 * Code-behind for a two-step page: entering a code unlocks a filter panel, and that panel loads a
 * chosen number of log trace entries into a grid. Each step is its own postback, and both click
 * handlers are wired in OnInit.
 */
namespace Planet.Torvovel.TimeClock.Web.UI
{
    using System;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using Planet.Torvovel.TimeClock.Common;
    using Planet.Torvovel.TimeClock.Business;


    public class Log : Page
    {
        protected HtmlForm form1;
        protected HtmlGenericControl divlogin;
        protected Label lblMessage;
        protected TextBox txtPassword;
        protected Button btnSubmit;
        protected HtmlGenericControl divFilter;
        protected Label Label1;
        protected TextBox txtNbrItems;
        protected Button btnLoad;
        protected GridView gridLog;

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);

            btnSubmit.Click += new EventHandler(btnSubmit_Click);
            btnLoad.Click += new EventHandler(btnLoad_Click);
        }

        void btnSubmit_Click(object sender, EventArgs e)
        {
            lblMessage.Text = "";
            if (Authorize(txtPassword.Text.Trim()))
            {
                divlogin.Visible = false;
                divFilter.Visible = true;
                txtNbrItems.Focus();
            }
            else
            {
                lblMessage.Text = "Please input a valid code";
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
        }

        void btnLoad_Click(object sender, EventArgs e)
        {
            int nbrItems = 0;
            // Text that is not a whole number is ignored with no message, and the grid is left as
            // it was.
            if (int.TryParse(txtNbrItems.Text, out nbrItems))
            {
                gridLog.DataSource = LoggingHelper.GetLogTrace(nbrItems);
                gridLog.DataBind();
                txtNbrItems.Focus();
            }
        }

        bool Authorize(string password)
        {
            // The length test runs first, so DecryptString only sees 172-character input. The
            // decrypted text must equal the server's current date formatted as dd/MM/yyyy, so a
            // code works only on that day.
            return password.Length == 172 
                && SecurityMethods.DecryptString(password).Equals(DateTime.Today.ToString("dd/MM/yyyy"));
        }
    }
}
