// Stand-ins for DevExpress's ASP.NET controls and grid event data (commercial, not served by NuGet).
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Web.UI;
using System.Web.UI.WebControls;
using DevExpress.Web.ASPxGridView;

namespace DevExpress.Web.ASPxEditors
{
    public class ASPxTextBox : TextBox
    {
    }

    public class ASPxComboBox : DropDownList
    {
    }

    public class ASPxHyperLink : HyperLink
    {
    }

    public class ASPxButton : Button
    {
        public bool AutoPostBack { get; set; } = true;

        // Without AutoPostBack it only runs its onclick script.
        protected override void Render(HtmlTextWriter writer)
        {
            if (!AutoPostBack)
                Attributes["onclick"] += "return false;";
            base.Render(writer);
        }
    }
}

namespace DevExpress.Web.ASPxPanel
{
    public class ASPxPanel : Panel
    {
    }
}

namespace DevExpress.Web.ASPxRoundPanel
{
    public class ASPxRoundPanel : Panel
    {
        public string HeaderText
        {
            get { return GroupingText; }
            set { GroupingText = value; }
        }
    }
}

namespace DevExpress.Web.ASPxPopupControl
{
    /// <summary>
    /// Renders as a plain inline panel in this stub, unlike DevExpress's ASPxPopupControl, which
    /// shows its content in a client-side popup window.
    /// </summary>
    public class ASPxPopupControl : Panel
    {
    }
}

namespace DevExpress.Web.ASPxCallback
{
    public class ASPxCallback : Control
    {
    }
}

namespace DevExpress.Web.ASPxTabControl
{
    public class ASPxPageControl : Panel
    {
    }
}

namespace DevExpress.Web.Data
{
    public class ASPxDataEventArgs : EventArgs
    {
        public OrderedDictionary NewValues = new OrderedDictionary();
    }

    public class ASPxDataInitNewRowEventArgs : ASPxDataEventArgs
    {
    }

    public class ASPxDataInsertingEventArgs : ASPxDataEventArgs
    {
    }

    public class ASPxDataUpdatingEventArgs : ASPxDataEventArgs
    {
    }

    public class ASPxDataValidationEventArgs : ASPxDataEventArgs
    {
        public Dictionary<GridViewColumn, string> Errors = new Dictionary<GridViewColumn, string>();
        public string RowError;
    }
}
