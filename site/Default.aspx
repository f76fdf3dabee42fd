<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Default.aspx.cs" Inherits="_Default" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>eXBace</title></head>
<body>
    <form id="form1" runat="server">
        Company: <asp:DropDownList ID="ddlCompany" runat="server" />
        Financial year: <asp:DropDownList ID="ddlFinYear" runat="server" />
        Report type: <asp:DropDownList ID="ddlReportType" runat="server" />
    </form>
</body>
</html>
