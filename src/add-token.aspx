<%@ Page Language="C#" Inherits="Add_Token" MasterPageFile="~/Site.master" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <asp:HiddenField ID="hdfworkItem_id" runat="server" Value="0" />
    <asp:HiddenField ID="hdfEntityTypeId" runat="server" Value="0" />
    <asp:HiddenField ID="hdfCommentId" runat="server" Value="0" />
    <asp:HiddenField ID="hdfexecutivecustomer_id" runat="server" Value="0" />
</asp:Content>
