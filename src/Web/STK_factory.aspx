<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="STK_factory.aspx.cs" Inherits="STK_factory" %>
<%@ Register TagPrefix="asp" Namespace="System.Web.UI.WebControls" Assembly="stubs" %>
<%@ Register TagPrefix="dx" Namespace="DevExpress.Web.ASPxEditors" Assembly="stubs" %>
<%@ Register TagPrefix="dx" Namespace="DevExpress.Web.ASPxGridView" Assembly="stubs" %>
<%@ Register TagPrefix="dx" Namespace="DevExpress.Web.ASPxPanel" Assembly="stubs" %>
<%@ Register TagPrefix="dx" Namespace="DevExpress.Web.ASPxRoundPanel" Assembly="stubs" %>
<%@ Register TagPrefix="dx" Namespace="DevExpress.Web.ASPxPopupControl" Assembly="stubs" %>
<%@ Register TagPrefix="dx" Namespace="DevExpress.Web.ASPxCallback" Assembly="stubs" %>
<%@ Register TagPrefix="dx" Namespace="DevExpress.Web.ASPxTabControl" Assembly="stubs" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>STK_factory</title>
</head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" />
<dx:ASPxPageControl ID="ASPxPageControl1" runat="server">
<dx:ASPxRoundPanel ID="ASPxRoundPanel1" runat="server">
<dx:ASPxPanel ID="ASPxPanel1" runat="server">
    <dx:ASPxHyperLink ID="ASPxHyperLink1" runat="server" Text="回主畫面" NavigateUrl="MainPage.aspx?Sel=STK_factory" />
    <dx:ASPxGridView ID="ASPxGridView1" runat="server" DataSourceID="EntityDataSource1" KeyFieldName="MsgId"
        OnInitNewRow="ASPxGridView1_InitNewRow" OnRowValidating="ASPxGridView1_RowValidating"
        OnRowInserting="ASPxGridView1_RowInserting" OnRowUpdating="ASPxGridView1_RowUpdating"
        OnCellEditorInitialize="ASPxGridView1_CellEditorInitialize" OnHtmlRowCreated="ASPxGridView1_HtmlRowCreated"
        OnHtmlDataCellPrepared="ASPxGridView1_HtmlDataCellPrepared">
        <Columns>
            <dx:GridViewDataColumn FieldName="UNIT_NAME" Caption="單位名稱" />
            <dx:GridViewDataColumn FieldName="ADDR" Caption="地址">
                <EditItemTemplate>
                    <dx:ASPxTextBox ID="tbADDRESS1" runat="server" />
                    <dx:ASPxHyperLink ID="ASPxHyperLink2" runat="server" Text="郵遞區號" NavigateUrl="javascript:;" OnLoad="ASPxHyperLink2_Load" />
                    <dx:ASPxTextBox ID="tbADDRESS2" runat="server" />
                </EditItemTemplate>
            </dx:GridViewDataColumn>
            <dx:GridViewDataColumn FieldName="IDNO" Caption="公司統一編號" />
        </Columns>
    </dx:ASPxGridView>
</dx:ASPxPanel>
</dx:ASPxRoundPanel>
</dx:ASPxPageControl>
<asp:UpdatePanel ID="UpdatePanelZIP32" runat="server">
<ContentTemplate>
<dx:ASPxPopupControl ID="ASPxPopupControl1" runat="server" Style="display: none">
<dx:ASPxRoundPanel ID="ASPxRoundPanelZIP32" runat="server" HeaderText="郵遞區號查詢">
    <dx:ASPxTextBox ID="tbADDR1" runat="server" />
    <dx:ASPxTextBox ID="tbADDR2" runat="server" /><br />
    <asp:Label ID="Label1" runat="server" Text="縣市/區" />
    <dx:ASPxComboBox ID="cbCITY" runat="server" AutoPostBack="true" OnSelectedIndexChanged="cbCITY_SelectedIndexChanged">
        <asp:ListItem Text="請選擇..." /><asp:ListItem Text="臺北市" /><asp:ListItem Text="新北市" /><asp:ListItem Text="桃園市" /><asp:ListItem Text="臺中市" /><asp:ListItem Text="臺南市" />
        <asp:ListItem Text="高雄市" /><asp:ListItem Text="基隆市" /><asp:ListItem Text="新竹市" /><asp:ListItem Text="嘉義市" /><asp:ListItem Text="新竹縣" /><asp:ListItem Text="苗栗縣" />
        <asp:ListItem Text="彰化縣" /><asp:ListItem Text="南投縣" /><asp:ListItem Text="雲林縣" /><asp:ListItem Text="嘉義縣" /><asp:ListItem Text="屏東縣" /><asp:ListItem Text="宜蘭縣" />
        <asp:ListItem Text="花蓮縣" /><asp:ListItem Text="臺東縣" /><asp:ListItem Text="澎湖縣" /><asp:ListItem Text="金門縣" /><asp:ListItem Text="連江縣" />
    </dx:ASPxComboBox>
    <dx:ASPxComboBox ID="cbAREA" runat="server" AutoPostBack="true" OnSelectedIndexChanged="cbAREA_SelectedIndexChanged" />
    <asp:Label ID="Label2" runat="server" Text="路名" />
    <dx:ASPxComboBox ID="cbROAD" runat="server" DataSourceID="edsZIP_ROAD" DataTextField="Road" />
    <dx:ASPxButton ID="btnZIP32" runat="server" Text="查詢" OnClick="btnZIP32_Click" />
    <dx:ASPxGridView ID="gvZIP32" runat="server" DataSourceID="edsZIP32">
        <Columns>
            <dx:GridViewDataColumn FieldName="Zip32" Caption="郵遞區號" />
            <dx:GridViewDataColumn FieldName="City" Caption="縣市" />
            <dx:GridViewDataColumn FieldName="Area" Caption="區" />
            <dx:GridViewDataColumn FieldName="Road" Caption="路名" />
            <dx:GridViewDataColumn FieldName="Scope" Caption="範圍" />
        </Columns>
    </dx:ASPxGridView>
</dx:ASPxRoundPanel>
<dx:ASPxPanel ID="ASPxPanel2" runat="server">
    <dx:ASPxButton ID="ASPxButton2" runat="server" Text="確定" AutoPostBack="false" OnLoad="ASPxButton2_Load" />
    <dx:ASPxButton ID="ASPxButton3" runat="server" Text="取消" AutoPostBack="false" OnLoad="ASPxButton3_Load" />
</dx:ASPxPanel>
</dx:ASPxPopupControl>
</ContentTemplate>
</asp:UpdatePanel>
<asp:EntityDataSource ID="EntityDataSource1" runat="server" ConnectionString="<%$ ConnectionStrings:STK %>" ProviderName="Npgsql"
    SelectCommand="select * from dbo.STK_FACTORY order by UNIT_NAME"
    InsertCommand="insert into dbo.STK_FACTORY values (@MsgId, @UNIT_NAME, @ADDR, @IDNO)"
    UpdateCommand="update dbo.STK_FACTORY set ADDR = @ADDR, IDNO = @IDNO where MsgId = @MsgId" />
<asp:SqlDataSource ID="sdsZIP32" runat="server" EnableViewState="false" ConnectionString="<%$ ConnectionStrings:STK %>" ProviderName="Npgsql" />
<asp:EntityDataSource ID="edsZIP32" runat="server" ConnectionString="<%$ ConnectionStrings:STK %>" ProviderName="Npgsql"
    SelectCommand="select * from dbo.SYS_ZIP32 where City = @City and Area = @Area and Road = @Road order by Zip32">
    <WhereParameters><asp:Parameter Name="City" /><asp:Parameter Name="Area" /><asp:Parameter Name="Road" /></WhereParameters>
</asp:EntityDataSource>
<asp:EntityDataSource ID="edsZIP_ROAD" runat="server" ConnectionString="<%$ ConnectionStrings:STK %>" ProviderName="Npgsql"
    SelectCommand="select Road from dbo.SYS_ZIP32 where City = @City and Area = @Area group by Road order by Road">
    <WhereParameters><asp:Parameter Name="City" /><asp:Parameter Name="Area" /></WhereParameters>
</asp:EntityDataSource>
<dx:ASPxCallback ID="ASPxCallback2" runat="server" />
<script type="text/javascript">
    var addressLinkId = null; // the ASPxHyperLink2 that opened the popup

    function box(id) {
        return document.getElementById(id);
    }

    function OnPopUp(id) {
        addressLinkId = id;
        box('ASPxPopupControl1').style.display = 'block';
    }

    function OnCloseUp1() {
        box(addressLinkId.replace('ASPxHyperLink2', 'tbADDRESS1')).value = box('tbADDR1').value;
        box(addressLinkId.replace('ASPxHyperLink2', 'tbADDRESS2')).value = box('tbADDR2').value;
        OnCloseUp2();
    }

    function OnCloseUp2() {
        addressLinkId = null;
        box('ASPxPopupControl1').style.display = 'none';
    }

    document.addEventListener('click', function (e) {
        var row = e.target.closest('#gvZIP32 tr');
        if (row && row.cells[0].tagName == 'TD') {
            box('tbADDR1').value = row.cells[0].innerText;
            box('tbADDR2').value = row.cells[1].innerText + row.cells[2].innerText + row.cells[3].innerText;
        }
    });

    // keeps the popup open when its UpdatePanel is redrawn
    Sys.WebForms.PageRequestManager.getInstance().add_endRequest(function () {
        if (addressLinkId)
            OnPopUp(addressLinkId);
    });
</script>
</form>
</body>
</html>
