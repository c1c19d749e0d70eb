// Stand-in for DevExpress (commercial): a plain grid with only the members STK_M02 calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DevExpress.Web.Data;

namespace DevExpress.Web.ASPxEditors { public class ASPxHyperLink { } }
namespace DevExpress.Web.ASPxPanel { public class ASPxPanel { } }
namespace DevExpress.Web.ASPxTabControl { public class ASPxPageControl { } }

namespace DevExpress.Web.Data
{
public class ASPxDataInitNewRowEventArgs : EventArgs { public IDictionary NewValues = new Hashtable(); }
public class ASPxDataInsertingEventArgs : ASPxDataInitNewRowEventArgs { }
public class ASPxDataValidationEventArgs : ASPxDataInsertingEventArgs
{
    public Dictionary<ASPxGridView.GridViewColumn, string> Errors = new Dictionary<ASPxGridView.GridViewColumn, string>();
    public string RowError;
}
}

namespace DevExpress.Web.ASPxGridView
{
/// <summary>
/// Only Data exists here, while DevExpress's GridViewRowType also has header, group, edit and other
/// row kinds.
/// </summary>
public enum GridViewRowType { Data }
public class GridViewColumn { public string FieldName { get; set; } }
public class GridViewColumnCollection : List<GridViewColumn>
{
    public GridViewColumn this[string fieldName] { get { return Find(c => c.FieldName == fieldName); } }
}
/// <summary>
/// Editor is a plain TextBox here, whereas in DevExpress it is one of the grid's own editor
/// controls.
/// </summary>
public class ASPxGridViewEditorEventArgs : EventArgs { public GridViewColumn Column; public TextBox Editor; }
public class ASPxGridViewTableRowEventArgs : EventArgs { public GridViewRowType RowType; public TableRow Row; }

[ParseChildren(true)]
public class ASPxGridView : DataBoundControl, IPostBackEventHandler
{
    public string KeyFieldName { get; set; }
    public GridViewColumnCollection Columns { get; } = new GridViewColumnCollection();
    public event EventHandler<ASPxDataInitNewRowEventArgs> InitNewRow;
    public event EventHandler<ASPxGridViewEditorEventArgs> CellEditorInitialize;
    public event EventHandler<ASPxDataInsertingEventArgs> RowInserting;
    public event EventHandler<ASPxDataValidationEventArgs> RowValidating;
    public event EventHandler<ASPxGridViewTableRowEventArgs> HtmlRowCreated;
    ASPxDataValidationEventArgs edit = new ASPxDataValidationEventArgs();

    // null: not editing; "": the new row; else the edited row's key.
    string EditKey { get { return (string)ViewState["k"]; } set { ViewState["k"] = value; } }
    public bool IsNewRowEditing { get { return EditKey == ""; } }

    public void RaisePostBackEvent(string argument)
    {
        if (argument != "Update")
        {
            EditKey = argument == "New" ? "" : argument;
            if (IsNewRowEditing) InitNewRow?.Invoke(this, edit);
            return;
        }
        foreach (var c in Columns) edit.NewValues[c.FieldName] = Page.Request.Form[c.FieldName];
        RowValidating?.Invoke(this, edit);
        if (edit.Errors.Count > 0 || edit.RowError != null) return;
        if (IsNewRowEditing)
        {
            RowInserting?.Invoke(this, edit);
            GetData().Insert(edit.NewValues, (n, x) => false);
        }
        else GetData().Update(new Hashtable { { KeyFieldName, EditKey } }, edit.NewValues, null, (n, x) => false);
        EditKey = null;
    }

    string Link(string text, string argument)
    {
        return "<td><a href=\"" + Page.ClientScript.GetPostBackClientHyperlink(this, argument) + "\">" + text + "</a>";
    }

    protected override void PerformSelect() { } // Render does the select.

    static string Eval(object row, string field) { return DataBinder.Eval(row, "[" + field + "]", "{0}"); }

    protected override void Render(HtmlTextWriter w)
    {
        w.Write("<table border=\"1\"><tr>");
        foreach (var c in Columns) w.Write("<th>" + c.FieldName);
        w.Write(Link("New", "New"));
        if (IsNewRowEditing) RenderRow(w, edit.NewValues, "");
        GetData().Select(DataSourceSelectArguments.Empty, data =>
        {
            foreach (object row in data) RenderRow(w, row, Eval(row, KeyFieldName));
        });
        w.Write("</table>");
    }

    void RenderRow(HtmlTextWriter w, object row, string key)
    {
        bool editing = key == EditKey;
        if (editing && edit.NewValues.Count > 0) row = edit.NewValues;
        var r = new ASPxGridViewTableRowEventArgs { RowType = GridViewRowType.Data, Row = new TableRow() };
        // Only rows not being edited raise HtmlRowCreated here, always as Data, unlike DevExpress,
        // where edit rows raise it too with their own row type.
        if (!editing) HtmlRowCreated?.Invoke(this, r);
        r.Row.RenderBeginTag(w);
        foreach (var c in Columns)
        {
            string text = Eval(row, c.FieldName);
            w.Write("<td>");
            if (!editing)
            {
                w.WriteEncodedText(text);
                continue;
            }
            var e = new ASPxGridViewEditorEventArgs { Column = c, Editor = new TextBox { ID = c.FieldName, Text = text } };
            CellEditorInitialize?.Invoke(this, e);
            e.Editor.RenderControl(w);
            if (edit.Errors.ContainsKey(c)) w.WriteEncodedText(edit.Errors[c]);
        }
        w.Write(editing ? Link("Update", "Update") + HttpUtility.HtmlEncode(edit.RowError) : Link("Edit", key));
        r.Row.RenderEndTag(w);
    }
}
}
