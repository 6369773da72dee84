/*
 * On the first request, the page copies two posted form values into its hidden fields. For a
 * forms-authenticated user it then parses the ticket's user data and fills hidden fields on the
 * master page, choosing which ones by the AppMode parameter. Unauthenticated requests are sent to
 * a login page, picked by which form values were posted. Any exception is logged and redirects to
 * Login.aspx.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;

using UIDev.Logger;

public class Add_Token : System.Web.UI.Page
{
    /// <summary>
    /// hdfworkItem_id and hdfexecutivecustomer_id take the posted form values of the same names
    /// when those are non-empty; otherwise they keep their markup values.
    /// </summary>
    protected HiddenField hdfworkItem_id, hdfEntityTypeId, hdfCommentId, hdfexecutivecustomer_id;
    protected void Page_Load(object sender, EventArgs e)
    {
        Logger l = new Logger();
        try
        {
            // Runs only on the initial request, so postbacks keep whatever the hidden fields
            // already hold.
            if (!IsPostBack)
            {
                if (!string.IsNullOrEmpty(Request.Form["hdfworkItem_id"]))
                {
                    hdfworkItem_id.Value = Request.Form["hdfworkItem_id"];
                }
                if (!string.IsNullOrEmpty(Request.Form["hdfexecutivecustomer_id"]))
                {
                    hdfexecutivecustomer_id.Value = Request.Form["hdfexecutivecustomer_id"];
                }
                if (HttpContext.Current.User.Identity.IsAuthenticated == true)
                {
                    // The cast requires a FormsIdentity; any other identity type throws, which the
                    // catch below logs before redirecting to Login.aspx.
                    System.Web.Security.FormsIdentity formsIdentity = (System.Web.Security.FormsIdentity)User.Identity;
                    System.Web.Security.FormsAuthenticationTicket ticket = formsIdentity.Ticket;
                    string userData = ticket.UserData;

                    URLMessage urlmessage = new URLMessage(userData);
                    // FindControl returns null if the master page lacks the control, so setting
                    // Value would throw and fall into the catch.
                    HiddenField hdfAppMode = ((HiddenField)this.Page.Master.FindControl("hdfAppMode"));
                    hdfAppMode.Value = urlmessage.GetParam("AppMode", "");
                    // Mode "1" fills user name, executive id and token rights; mode "2" fills user
                    // id, GUID, customer id and name, and user name. Any other value leaves these
                    // fields untouched.
                    if (hdfAppMode.Value == "1")
                    {
                        HiddenField hdfExecutive_id = ((HiddenField)this.Page.Master.FindControl("hdfExecutive_id"));
                        HiddenField hdftokenrights = ((HiddenField)this.Page.Master.FindControl("TokenRights"));

                        HiddenField hdfUserName = ((HiddenField)this.Page.Master.FindControl("hdfUserName"));
                        hdfUserName.Value = urlmessage.GetParam("ExecutiveUserName", "");

                        hdfExecutive_id.Value = urlmessage.GetParam("ExecutiveUserID", "");
                        hdftokenrights.Value = urlmessage.GetParam("TokenRights", "");
                    }
                    else if (hdfAppMode.Value == "2")
                    {
                        HiddenField hdfUserId = ((HiddenField)this.Page.Master.FindControl("hdfUserId"));
                        HiddenField hdfGUID = ((HiddenField)this.Page.Master.FindControl("hdfGUID"));
                        HiddenField hdfCustomer_ID = ((HiddenField)this.Page.Master.FindControl("hdfCustomer_ID"));
                        HiddenField hdfCustomer_Name = ((HiddenField)this.Page.Master.FindControl("hdfCustomer_Name"));
                        HiddenField hdfUserName = ((HiddenField)this.Page.Master.FindControl("hdfUserName"));

                        hdfUserId.Value = urlmessage.GetParam("UserID", "");
                        hdfGUID.Value = urlmessage.GetParam("GUID", "");
                        hdfCustomer_ID.Value = urlmessage.GetParam("Customer_ID", "");
                        hdfCustomer_Name.Value = urlmessage.GetParam("Customer_Name", "");
                        hdfUserName.Value = urlmessage.GetParam("UserName", "");

                    }

                }
                else
                {
                    // Both form values posted sends the user to ExecutiveLogin.aspx; every other
                    // case goes to Login.aspx.
                    if (!string.IsNullOrEmpty(Request.Form["hdfworkItem_id"]) && !string.IsNullOrEmpty(Request.Form["hdfexecutivecustomer_id"]))
                    {
                        // Passing false lets the page lifecycle keep running after the redirect is
                        // set.
                        HttpContext.Current.Response.Redirect("ExecutiveLogin.aspx", false);
                    }
                    else if (hdfworkItem_id.Value == "0" && hdfexecutivecustomer_id.Value == "0")
                    {
                        HttpContext.Current.Response.Redirect("Login.aspx", false);
                    }
                    else
                    {
                        HttpContext.Current.Response.Redirect("Login.aspx", false);
                    }
                }
            }
        }
        catch (Exception ex)
        {
            l.LogError(ex);
            HttpContext.Current.Response.Redirect("Login.aspx", false);
        }
    }
}
