<%@ Page Language="C#" Inherits="PaymentGateway_ResultFederal" %>
<!DOCTYPE html>
<html>
<head id="HEAD1" runat="server">
    <title>Payment Result</title>
</head>
<body>
    <form id="Form1" runat="server">
        <div id="divIDBITransactionStatus" runat="server"></div>
        <textarea id="lblIDBITransactionStatus" runat="server" visible="false"></textarea>
    </form>
</body>
</html>
