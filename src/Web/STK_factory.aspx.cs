/*
 * Runs an ASP.NET page that edits unit records in the DevExpress grid ASPxGridView1 and offers a
 * postal-code lookup driven by city, area and road combo boxes. On the first request it checks
 * menu access and sets the panel header. The grid's events then assign a new MsgId, validate the
 * name, address and company number, and save the address as the texts of tbADDRESS1 and tbADDRESS2
 * joined by a comma. HtmlDataCellPrepared splits that stored value back into the same two text
 * boxes. The combo-box handlers rebind the entity data sources in city, area, road order, and
 * every control is located at runtime through the recursive FindControl<T> helper.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.Profile;
using System.Data.SqlClient;
using DevExpress.Web.Data;
using DevExpress.Web.ASPxEditors;
using DevExpress.Web.ASPxGridView;
using mainlib;

public partial class STK_factory : System.Web.UI.Page
{
    /// <summary>
    /// Returns the request's profile cast to DefaultProfile; the cast throws if the configured
    /// profile is of another type.
    /// </summary>
    protected DefaultProfile Profile { get { return (DefaultProfile)this.Context.Profile; } }
    protected new HttpApplication ApplicationInstance
    {
        get
        {
            return (HttpApplication)this.Context.ApplicationInstance;
        }
    }

    /// <summary>
    /// Overloads the base lookup with a generic search that walks the whole control tree, starting
    /// from the page itself.
    /// </summary>
    public T FindControl<T>(string id) where T : System.Web.UI.Control
    {
        return FindControl<T>(this.Page, id);
    }

    /// <summary>
    /// Depth-first search that returns a child of type T only when its ID equals id, ignoring case,
    /// and recurses into children of any other type. A T whose ID does not match is not descended
    /// into, so a match nested inside another T is not found. Returns null when nothing matches.
    /// </summary>
    public static T FindControl<T>(System.Web.UI.Control startingControl, string id)
        where T : System.Web.UI.Control
    {
        T found = default(T);
        int controlCount = startingControl.Controls.Count;
        if (controlCount > 0)
        {
            for (int i = 0; i < controlCount; i++)
            {
                Control ctl = startingControl.Controls[i];
                if (ctl is T)
                {
                    found = startingControl.Controls[i] as T;
                    if (String.Compare(id, found.ID, true) == 0)
                    {
                        break;
                    }
                    // Reset so that a non-matching T is not returned if the loop ends on it.
                    found = default(T);
                }
                else
                {
                    found = FindControl<T>(ctl, id);
                    if (found != null)
                        break;
                }
            }
        }
        return found;
    }

    public void showAlert(string mesg)
    {
        // JavaScriptStringEncode escapes quotes and line breaks, so the message cannot end the
        // single-quoted alert string. ASP.NET ignores a second script registered in the same
        // request with the same type and the key ALERT.
        ScriptManager.RegisterStartupScript(this, GetType(), "ALERT", "alert('" + HttpUtility.JavaScriptStringEncode(mesg) + "');", true);
    }


    protected void Page_Load(object sender, EventArgs e)
    {
        mainfunc MSGFunc = new mainfunc();

        // The menu check and the header are set only on the first request, not on postbacks.
        if (!Page.IsPostBack)
        {
            // A user whose menu check returns 0 is sent to the main page. Session LoginUserId must
            // be set, or ToString throws.
            if (MSGFunc.CheckUserMenu(Session["LoginUserId"].ToString(), Request.QueryString["Sel"]) == 0)
            {
                Response.Redirect("MainPage.aspx?Sel=STK_factory");
                return;
            }

            dblib.cSYS_PROCDAT pd = MSGFunc.GetProcText(MSGFunc.ISDBNULLT(Request.QueryString["Sel"]));

            // Example: a PROC_TEXT of X gives the header 【X】, while an empty text falls back to
            // the page name.
            if (pd.PROC_TEXT.Length > 0)
                ASPxRoundPanel1.HeaderText = string.Format("【{0}】", pd.PROC_TEXT);
            else
                ASPxRoundPanel1.HeaderText = "STK_factory";
        }
    }

    protected void ASPxGridView1_InitNewRow(object sender, DevExpress.Web.Data.ASPxDataInitNewRowEventArgs e)
    {
        mainfunc MSGFunc = new mainfunc();

        // Fills MsgId so the insert form has an id when it opens.
        e.NewValues["MsgId"] = MSGFunc.GetNewID();

    }

    protected void ASPxGridView1_RowInserting(object sender, DevExpress.Web.Data.ASPxDataInsertingEventArgs e)
    {
        mainfunc MSGFunc = new mainfunc();

        // Assigned again at save time, so the stored id is the one generated when the row is
        // inserted, not the one shown when the form opened.
        e.NewValues["MsgId"] = MSGFunc.GetNewID();

        ASPxGridView gvFACTORY = this.FindControl<ASPxGridView>("ASPxGridView1");
        if (gvFACTORY != null)
        {
            ASPxTextBox tbADDRESS1 = FindControl<ASPxTextBox>(gvFACTORY, "tbADDRESS1");

            ASPxTextBox tbADDRESS2 = FindControl<ASPxTextBox>(gvFACTORY, "tbADDRESS2");

            if (tbADDRESS1 != null && tbADDRESS2 != null)
            {
                // Empty address text also clears the postal code, so the stored value becomes ",".
                // Example: 100 and Main St are saved as "100,Main St".
                if (tbADDRESS2.Text.Trim().Length == 0)
                    tbADDRESS1.Text = "";

                e.NewValues["ADDR"] = string.Format("{0},{1}", tbADDRESS1.Text.Trim(), tbADDRESS2.Text.Trim());
            }
        }
    }

    protected void ASPxGridView1_RowValidating(object sender, DevExpress.Web.Data.ASPxDataValidationEventArgs e)
    {
        mainfunc MSGFunc = new mainfunc();

        bool invalid = false;
        string svresult = string.Empty;

        // The name is required. Uniqueness is checked only for new rows, because
        // CellEditorInitialize makes the name read-only when an existing row is edited.
        if (MSGFunc.ISDBNULLT(e.NewValues["UNIT_NAME"]).Length == 0)
        {
            AddError(e.Errors, ASPxGridView1.Columns["UNIT_NAME"], "單位名稱不可空白");
            invalid = true;
        }
        else if ((ASPxGridView1.IsNewRowEditing) && (MSGFunc.CheckUnitExist(e.NewValues["UNIT_NAME"].ToString()) > 0))
        {

            AddError(e.Errors, ASPxGridView1.Columns["UNIT_NAME"], "單位名稱已存在");
            invalid = true;
        }

        ASPxGridView gvFACTORY = this.FindControl<ASPxGridView>("ASPxGridView1");
        if (gvFACTORY != null)
        {
            ASPxTextBox tbADDRESS1 = FindControl<ASPxTextBox>(gvFACTORY, "tbADDRESS1");
            ASPxTextBox tbADDRESS2 = FindControl<ASPxTextBox>(gvFACTORY, "tbADDRESS2");
            if (tbADDRESS1 != null && tbADDRESS2 != null)
            {
                // Address text without a postal code is rejected. Only this error sets svresult,
                // so the other errors leave the parentheses in the row message empty.
                if (tbADDRESS2.Text.Length > 0 && tbADDRESS1.Text.Length == 0)
                {
                    AddError(e.Errors, ASPxGridView1.Columns["ADDR"], "請輸入郵遞區號");
                    svresult = "請輸入郵遞區號";
                    invalid = true;
                }
            }
        }

        // The company number is optional and is checked only when it is given.
        if (MSGFunc.ISDBNULLT(e.NewValues["IDNO"]).Length > 0)
        {
            if (!MSGFunc.checkCompanyNo(e.NewValues["IDNO"].ToString()))
            {
                AddError(e.Errors, ASPxGridView1.Columns["IDNO"], "公司統一編號是不正確");
                invalid = true;
            }
        }

        // Example: a new row whose only error is a blank name gets the row error 新增錯誤().
        if (invalid)
        {
            if (ASPxGridView1.IsNewRowEditing)
            {
                e.RowError = string.Format("新增錯誤({0})", svresult);
            }
            else
            {
                e.RowError = string.Format("修改錯誤({0})", svresult);
            }
        }
    }

    void AddError(Dictionary<GridViewColumn, string> errors, GridViewColumn column, string errorText)
    {
        // Keeps the first message for each column so that a later check cannot overwrite it.
        if (errors.ContainsKey(column)) return;
        errors[column] = errorText;
    }

    /// <summary>
    /// Rebuilds the area list for the chosen city with a placeholder at index 0, then resets the
    /// road list and the postal data to match.
    /// </summary>
    protected void cbCITY_SelectedIndexChanged(object sender, EventArgs e)
    {
        ASPxComboBox cbCITY = this.FindControl<ASPxComboBox>("cbCITY");
        ASPxComboBox cbAREA = this.FindControl<ASPxComboBox>("cbAREA");
        ASPxComboBox cbROAD = this.FindControl<ASPxComboBox>("cbROAD");

        if (cbCITY != null && cbAREA != null && cbROAD != null)
        {
            cbAREA.Items.Clear();
            cbAREA.Items.Add("請選擇...");

            // Grouping by Area makes each area appear once in the list.
            sdsZIP32.SelectCommand = @"select Area from dbo.SYS_ZIP32 where City=@City group by Area";
            sdsZIP32.SelectParameters.Clear();
            sdsZIP32.SelectParameters.Add("City", cbCITY.Text);
            DataView dataView1 = (DataView)sdsZIP32.Select(DataSourceSelectArguments.Empty);

            if (dataView1.Count > 0)
            {
                DataTable dataTable = dataView1.ToTable();
                foreach (DataRow dr in dataTable.Rows)
                {
                    foreach (DataColumn column in dataTable.Columns)
                    {
                        cbAREA.Items.Add(dr[column].ToString());
                    }
                }
            }
            // Selecting the placeholder means the area filters below receive that item's text
            // until the user picks an area.
            cbAREA.SelectedIndex = 0;


            // The road list is rebound for the city and area before its first item is selected.
            // Only after that is the postal data filtered by all three values, so the road filter
            // matches the new list.
            edsZIP_ROAD.WhereParameters["City"].DefaultValue = cbCITY.Text;
            edsZIP_ROAD.WhereParameters["Area"].DefaultValue = cbAREA.Text;
            edsZIP_ROAD.DataBind();
            cbROAD.SelectedIndex = 0;


            edsZIP32.WhereParameters["City"].DefaultValue = cbCITY.Text;
            edsZIP32.WhereParameters["Area"].DefaultValue = cbAREA.Text;
            edsZIP32.WhereParameters["Road"].DefaultValue = cbROAD.Text;
            edsZIP32.DataBind();

        }
    }

    /// <summary>
    /// Repeats the road and postal rebinding from the city handler but leaves the area list
    /// untouched.
    /// </summary>
    protected void cbAREA_SelectedIndexChanged(object sender, EventArgs e)
    {
        ASPxComboBox cbCITY = this.FindControl<ASPxComboBox>("cbCITY");
        ASPxComboBox cbAREA = this.FindControl<ASPxComboBox>("cbAREA");
        ASPxComboBox cbROAD = this.FindControl<ASPxComboBox>("cbROAD");

        if (cbCITY != null && cbAREA != null && cbROAD != null)
        {
            edsZIP_ROAD.WhereParameters["City"].DefaultValue = cbCITY.Text;
            edsZIP_ROAD.WhereParameters["Area"].DefaultValue = cbAREA.Text;
            edsZIP_ROAD.DataBind();
            cbROAD.SelectedIndex = 0;
            
            edsZIP32.WhereParameters["City"].DefaultValue = cbCITY.Text;
            edsZIP32.WhereParameters["Area"].DefaultValue = cbAREA.Text;
            edsZIP32.WhereParameters["Road"].DefaultValue = cbROAD.Text;
            edsZIP32.DataBind();
        }
    }


    /// <summary>
    /// Filters the postal data by the current city, area and road, then rebinds gvZIP32 so it shows
    /// the new rows.
    /// </summary>
    protected void btnZIP32_Click(object sender, EventArgs e)
    {

        ASPxComboBox cbCITY = this.FindControl<ASPxComboBox>("cbCITY");
        ASPxComboBox cbAREA = this.FindControl<ASPxComboBox>("cbAREA");
        ASPxComboBox cbROAD = this.FindControl<ASPxComboBox>("cbROAD");

        if (cbCITY != null && cbAREA != null && cbROAD != null)
        {
            edsZIP32.WhereParameters["City"].DefaultValue = cbCITY.Text;
            edsZIP32.WhereParameters["Area"].DefaultValue = cbAREA.Text;
            edsZIP32.WhereParameters["Road"].DefaultValue = cbROAD.Text;
            edsZIP32.DataBind();
        }

        ASPxGridView gridView = this.FindControl<ASPxGridView>("gvZIP32");
        if (gridView != null)
        {
            gridView.DataBind();
        }

    }

    protected void ASPxButton2_Load(object sender, EventArgs e)
    {
        // The direct use of button assumes the sender is an ASPxButton; the added client click
        // calls OnCloseUp1.
        ASPxButton button = sender as ASPxButton;
        button.Attributes.Add("onclick", "OnCloseUp1();");
    }

    protected void ASPxButton3_Load(object sender, EventArgs e)
    {
        // Same as ASPxButton2_Load, but calls OnCloseUp2.
        ASPxButton button = sender as ASPxButton;
        button.Attributes.Add("onclick", "OnCloseUp2();");
    }


    protected void ASPxGridView1_RowUpdating(object sender, DevExpress.Web.Data.ASPxDataUpdatingEventArgs e)
    {
        ASPxGridView gvFACTORY = this.FindControl<ASPxGridView>("ASPxGridView1");
        if (gvFACTORY != null)
        {

            ASPxTextBox tbADDRESS1 = FindControl<ASPxTextBox>(gvFACTORY, "tbADDRESS1");

            ASPxTextBox tbADDRESS2 = FindControl<ASPxTextBox>(gvFACTORY, "tbADDRESS2");

            if (tbADDRESS1 != null && tbADDRESS2 != null)
            {
                // Uses the same joining rule as RowInserting, so inserted and edited rows store
                // the address in one format.
                if (tbADDRESS2.Text.Trim().Length == 0)
                    tbADDRESS1.Text = "";

                e.NewValues["ADDR"] = string.Format("{0},{1}", tbADDRESS1.Text.Trim(), tbADDRESS2.Text.Trim());
            }
        }
    }



    /// <summary>
    /// Runs for every data cell. Only ADDR cells clear the shared text boxes and refill them from
    /// the stored comma-joined value.
    /// </summary>
    protected void ASPxGridView1_HtmlDataCellPrepared(object sender, DevExpress.Web.ASPxGridView.ASPxGridViewTableDataCellEventArgs e)
    {
        mainfunc MSGFunc = new mainfunc();

        ASPxGridView gvFACTORY = this.FindControl<ASPxGridView>("ASPxGridView1");

        if (gvFACTORY != null && e.DataColumn.FieldName == "ADDR")
        {
            ASPxTextBox tbADDRESS1 = FindControl<ASPxTextBox>(gvFACTORY, "tbADDRESS1");

            ASPxTextBox tbADDRESS2 = FindControl<ASPxTextBox>(gvFACTORY, "tbADDRESS2");

            if (tbADDRESS1 != null)
            {
                tbADDRESS1.Text = "";
            }

            if (tbADDRESS2 != null)
            {
                tbADDRESS2.Text = "";
            }

            if (MSGFunc.ISDBNULLT(e.CellValue).Length > 0)
            {
                // The first part goes to tbADDRESS1 and the second to tbADDRESS2, and any further
                // parts are ignored. Example: "100,Main St" fills in 100 and Main St, while
                // address text that holds its own comma keeps only the part before that comma.
                string[] rowdata = e.CellValue.ToString().Split(new char[] { ',' });
                int cnt = 1;
                foreach (string row in rowdata)
                {
                    if (cnt == 1 && tbADDRESS1 != null)
                        tbADDRESS1.Text = row;

                    if (cnt == 2 && tbADDRESS2 != null)
                        tbADDRESS2.Text = row;

                    cnt = cnt + 1;
                }
            }
        }

        


    }

    protected void ASPxGridView1_CellEditorInitialize(object sender, ASPxGridViewEditorEventArgs e)
    {
        ASPxGridView gridView = (ASPxGridView)sender;

        // Locks the name on existing rows, which keeps the new-row-only uniqueness check in
        // RowValidating sufficient.
        if (!gridView.IsNewRowEditing && e.Column.FieldName == "UNIT_NAME")
        {
            e.Editor.ReadOnly = true;
            e.Editor.BackColor = System.Drawing.Color.LightGray;
        }
    }

    protected void ASPxGridView1_HtmlRowCreated(object sender, ASPxGridViewTableRowEventArgs e)
    {
        if (e.RowType != GridViewRowType.Data) return;

        // defcolor is a client-side global that saves the row's colour on hover so that mouseout
        // can restore it. Only data rows get these handlers.
        e.Row.Attributes.Add("onmouseover", "defcolor=this.style.backgroundColor;this.style.backgroundColor='#FFBB33';");
        e.Row.Attributes.Add("onmouseout", "this.style.backgroundColor=defcolor;");

    }

    protected void ASPxHyperLink2_Load(object sender, EventArgs e)
    {
        ASPxHyperLink ln = (ASPxHyperLink)sender;
        // Passes the link's rendered client id to OnPopUp, so the script can identify which link
        // opened the popup.
        ln.Attributes.Add("onclick", "OnPopUp('" + ln.ClientID + "');");
    }



}
