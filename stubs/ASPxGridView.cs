// Stand-in for DevExpress's ASPxGridView (commercial, not served by NuGet): its data source's rows,
// a New and an Edit form that raise its events and save through the data source.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DevExpress.Web.ASPxEditors;
using DevExpress.Web.Data;

namespace DevExpress.Web.ASPxGridView;

public enum GridViewRowType { Data }

public class GridViewColumn
{
}

public class GridViewDataColumn : GridViewColumn
{
    public string FieldName { get; set; }
    public string Caption { get; set; }
    public ITemplate EditItemTemplate { get; set; }
}

public class GridViewColumnCollection : List<GridViewDataColumn>
{
    public GridViewDataColumn this[string fieldName] => Find(column => column.FieldName == fieldName);
}

public class ASPxGridViewTableRowEventArgs : EventArgs
{
    public GridViewRowType RowType;
    public TableRow Row;
}

public class ASPxGridViewTableDataCellEventArgs : EventArgs
{
    public GridViewDataColumn DataColumn;
    public object CellValue;
}

public class ASPxGridViewEditorEventArgs : EventArgs
{
    public GridViewDataColumn Column;
    public ASPxTextBox Editor;
}

[ParseChildren(true)]
public class ASPxGridView : DataBoundControl, INamingContainer, IPostBackEventHandler
{
    private Table table;
    private bool editStarted;
    private ASPxDataValidationEventArgs validation = new ASPxDataValidationEventArgs();

    public GridViewColumnCollection Columns { get; } = new GridViewColumnCollection();
    public string KeyFieldName { get; set; }
    public event EventHandler<ASPxDataInitNewRowEventArgs> InitNewRow;
    public event EventHandler<ASPxDataValidationEventArgs> RowValidating;
    public event EventHandler<ASPxDataInsertingEventArgs> RowInserting;
    public event EventHandler<ASPxDataUpdatingEventArgs> RowUpdating;
    public event EventHandler<ASPxGridViewEditorEventArgs> CellEditorInitialize;
    public event EventHandler<ASPxGridViewTableRowEventArgs> HtmlRowCreated;
    public event EventHandler<ASPxGridViewTableDataCellEventArgs> HtmlDataCellPrepared;

    // null: the list; "": a new row's form; else the edited row's key.
    private string EditingKey
    {
        get { return (string)ViewState["EditingKey"]; }
        set
        {
            ViewState["EditingKey"] = value;
            ChildControlsCreated = false;
        }
    }

    public bool IsNewRowEditing => EditingKey == "";

    // The form: each column's EditItemTemplate or text editor.
    protected override void CreateChildControls()
    {
        Controls.Clear();
        if (EditingKey == null)
            return;
        foreach (GridViewDataColumn column in Columns)
        {
            if (column.EditItemTemplate == null)
            {
                ASPxTextBox editor = new ASPxTextBox { ID = column.FieldName };
                Controls.Add(editor);
                CellEditorInitialize?.Invoke(this, new ASPxGridViewEditorEventArgs { Column = column, Editor = editor });
                continue;
            }
            PlaceHolder holder = new PlaceHolder();
            column.EditItemTemplate.InstantiateIn(holder);
            Controls.Add(holder);
        }
    }

    private ASPxTextBox Editor(int column) => Controls[column] as ASPxTextBox;

    // Bound once a request: in PreRender, unless the page binds it first.
    protected override void OnLoad(EventArgs e)
    {
        RequiresDataBinding = true;
        base.OnLoad(e);
    }

    // In a form, only the edited row, once, when its Edit was clicked.
    protected override void PerformDataBinding(IEnumerable data)
    {
        DataSourceView view = GetData();
        TableRow header = new TableRow();
        table = new Table { ID = ClientID };
        table.Rows.Add(header);
        foreach (GridViewDataColumn column in Columns)
            header.Cells.Add(new TableHeaderCell { Text = column.Caption });
        if (view.CanInsert)
            header.Cells.Add(new TableHeaderCell { Text = Link("New", "N") });
        // Every row is listed on one page in this stub, unlike DevExpress's grid, which pages rows
        // ten at a time by default.
        foreach (object item in data ?? new object[0])
        {
            string key = view.CanUpdate ? Convert.ToString(DataBinder.Eval(item, KeyFieldName)) : null;
            // While a form is open every other row is skipped, so only the edited row is bound;
            // DevExpress's default edit form keeps the other rows shown around it.
            if (EditingKey != null && !(editStarted && key == EditingKey))
                continue;
            EnsureChildControls();
            TableRow row = new TableRow();
            for (int i = 0; i < Columns.Count; i++)
            {
                object value = DataBinder.Eval(item, Columns[i].FieldName);
                row.Cells.Add(new TableCell { Text = HttpUtility.HtmlEncode(value) });
                if (EditingKey != null && Editor(i) != null)
                    Editor(i).Text = Convert.ToString(value);
                HtmlDataCellPrepared?.Invoke(this, new ASPxGridViewTableDataCellEventArgs { DataColumn = Columns[i], CellValue = value });
            }
            if (view.CanUpdate)
                row.Cells.Add(new TableCell { Text = Link("Edit", "E" + key) });
            table.Rows.Add(row);
            HtmlRowCreated?.Invoke(this, new ASPxGridViewTableRowEventArgs { RowType = GridViewRowType.Data, Row = row });
        }
    }

    private string Link(string text, string argument)
    {
        // Each command is a full-page postback link in this stub, whereas DevExpress's grid sends
        // its commands by callback by default.
        return string.Format("<a href=\"{0}\">{1}</a>", Page.ClientScript.GetPostBackClientHyperlink(this, argument), text);
    }

    // N: New, E<key>: Edit, C: Cancel, U: Update.
    public void RaisePostBackEvent(string eventArgument)
    {
        if (eventArgument != "U")
        {
            editStarted = eventArgument.StartsWith("E");
            EditingKey = editStarted ? eventArgument.Substring(1) : eventArgument == "N" ? "" : null;
            if (IsNewRowEditing)
                InitNewRow?.Invoke(this, new ASPxDataInitNewRowEventArgs());
            return;
        }
        EnsureChildControls();
        for (int i = 0; i < Columns.Count; i++)
        {
            if (Editor(i) != null)
                validation.NewValues[Columns[i].FieldName] = Editor(i).Text;
        }
        RowValidating?.Invoke(this, validation);
        if (validation.Errors.Count > 0 || !string.IsNullOrEmpty(validation.RowError))
            return;
        DataSourceViewOperationCallback saved = (count, exception) => exception == null;
        if (IsNewRowEditing)
        {
            // Handlers cannot cancel the save here, and the data source's Insert or Update always
            // follows; DevExpress's inserting and updating arguments carry Cancel, and updating
            // also carries Keys and OldValues, which these stubs lack.
            RowInserting?.Invoke(this, new ASPxDataInsertingEventArgs { NewValues = validation.NewValues });
            GetData().Insert(validation.NewValues, saved);
        }
        else
        {
            RowUpdating?.Invoke(this, new ASPxDataUpdatingEventArgs { NewValues = validation.NewValues });
            GetData().Update(new OrderedDictionary { { KeyFieldName, EditingKey } }, validation.NewValues, null, saved);
        }
        EditingKey = null;
    }

    protected override void Render(HtmlTextWriter writer)
    {
        if (EditingKey == null)
        {
            table.RenderControl(writer);
            return;
        }
        writer.Write("<table id=\"{0}\">", ClientID);
        for (int i = 0; i < Columns.Count; i++)
        {
            string error;
            validation.Errors.TryGetValue(Columns[i], out error);
            writer.Write("<tr><td>{0}</td><td>", Columns[i].Caption);
            Controls[i].RenderControl(writer);
            writer.Write("</td><td style=\"color:red\">{0}</td></tr>", error);
        }
        writer.Write("<tr><td colspan=\"3\" style=\"color:red\">{0} {1} {2}</td></tr></table>", validation.RowError, Link("Update", "U"), Link("Cancel", "C"));
    }
}
