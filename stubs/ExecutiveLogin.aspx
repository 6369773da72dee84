<%-- Stand-in for the executive sign-in: Login.aspx's stand-in serves it, with the posted form. --%>
<%@ Page Language="C#" %>
<script runat="server">
    protected void Page_Load(object sender, EventArgs e)
    {
        Server.Transfer("Login.aspx");
    }
</script>
