<%@ Page Language="C#" AutoEventWireup="true" Inherits="NeatUpload_Progressone" ContentType="text/html; charset=utf-8" %>
<html>
<head id="HEAD1" runat="server"><title><%=Percentage%>%</title></head>
<body>
<form id="Form1" runat="server">
<asp:Label id="txt_progressinfo" runat="server"/><br/>
<asp:Label id="txt_filename" runat="server"/><br/>
<div style="width:<%=Percentage%>%;background:#36c">&nbsp;</div>
<asp:Label id="txt_speed" runat="server"/><br/>
<asp:Label id="txt_leftTime" runat="server"/><br/>
<asp:Button id="btn_ok" runat="server" Text="OK"/>
<asp:Button id="btn_cancle" runat="server" Text="Cancel" OnClick="btn_cancle_Click"/>
</form>
</body>
</html>
