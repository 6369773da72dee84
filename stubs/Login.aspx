<%-- Stand-in for the sign-in, which is not part of this code. A POST with UserData issues the
     forms ticket that carries it as its user data and goes on to add-token.aspx. --%>
<%@ Page Language="C#" %>
<script runat="server">
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Request.HttpMethod == "POST")
        {
            FormsAuthenticationTicket ticket = new FormsAuthenticationTicket(1, "user", DateTime.Now, DateTime.Now.AddMinutes(30), false, Request.Form["UserData"]);
            Response.Cookies.Add(new HttpCookie(FormsAuthentication.FormsCookieName, FormsAuthentication.Encrypt(ticket)));
            Response.Redirect("add-token.aspx", false);
        }
    }
</script>
<!DOCTYPE html>
<html>
<head><title>Sign in</title></head>
<body>
    <form method="post">
        <input name="UserData" />
        <input type="submit" value="Sign in" />
    </form>
</body>
</html>
