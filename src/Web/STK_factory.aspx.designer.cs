public partial class STK_factory
{
    protected DevExpress.Web.ASPxEditors.ASPxHyperLink ASPxHyperLink1;
    protected DevExpress.Web.ASPxGridView.ASPxGridView ASPxGridView1;
    protected DevExpress.Web.ASPxPanel.ASPxPanel ASPxPanel1;
    protected DevExpress.Web.ASPxEditors.ASPxTextBox tbADDR1;
    protected DevExpress.Web.ASPxEditors.ASPxTextBox tbADDR2;
    protected System.Web.UI.WebControls.Label Label1;
    protected DevExpress.Web.ASPxEditors.ASPxComboBox cbCITY;
    protected DevExpress.Web.ASPxEditors.ASPxComboBox cbAREA;
    protected System.Web.UI.WebControls.Label Label2;
    protected DevExpress.Web.ASPxEditors.ASPxComboBox cbROAD;
    protected DevExpress.Web.ASPxEditors.ASPxButton btnZIP32;
    protected DevExpress.Web.ASPxGridView.ASPxGridView gvZIP32;
    protected DevExpress.Web.ASPxRoundPanel.ASPxRoundPanel ASPxRoundPanelZIP32;
    protected DevExpress.Web.ASPxEditors.ASPxButton ASPxButton2;
    protected DevExpress.Web.ASPxEditors.ASPxButton ASPxButton3;
    protected DevExpress.Web.ASPxPanel.ASPxPanel ASPxPanel2;
    protected DevExpress.Web.ASPxPopupControl.ASPxPopupControl ASPxPopupControl1;
    protected System.Web.UI.UpdatePanel UpdatePanelZIP32;
    protected DevExpress.Web.ASPxRoundPanel.ASPxRoundPanel ASPxRoundPanel1;
    protected System.Web.UI.WebControls.EntityDataSource EntityDataSource1;
    protected System.Web.UI.WebControls.SqlDataSource sdsZIP32;
    protected System.Web.UI.WebControls.EntityDataSource edsZIP32;
    protected System.Web.UI.WebControls.EntityDataSource edsZIP_ROAD;
    protected DevExpress.Web.ASPxCallback.ASPxCallback ASPxCallback2;
    protected DevExpress.Web.ASPxTabControl.ASPxPageControl ASPxPageControl1;
}
