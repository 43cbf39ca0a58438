<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="login.aspx.cs" Inherits="Login" %>
<%@ Register Assembly="DevExpress.Web.ASPxEditors" Namespace="DevExpress.Web.ASPxEditors" TagPrefix="dx" %>
<!DOCTYPE html>
<html>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        帳號 <asp:TextBox ID="TextBox1" runat="server" /><br />
        密碼 <asp:TextBox ID="TextBox2" runat="server" TextMode="Password" /><br />
        <dx:ASPxButton ID="ASPxButton1" runat="server" Text="登入" OnClick="ASPxButton1_Click" />
        <dx:ASPxButton ID="ASPxButton2" runat="server" Text="清除" OnClick="ASPxButton2_Click" />
    </form>
</body>
</html>
