/*
 * Code-behind for a DevExpress grid page that edits product class rows (CLASS_NO, CLASS_NAME,
 * MsgId). On first load it sends users without menu access for "STK_M02" back to MainPage.aspx.
 * Grid events then lock the class code on existing rows, validate required fields and duplicate
 * codes, assign a new GUID key on insert, and add hover highlighting to data rows.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using dblib;
using mainlib;

public class STK_M02 : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{
    #region 控制項
    protected DevExpress.Web.ASPxEditors.ASPxHyperLink ASPxHyperLink1;
    protected DevExpress.Web.ASPxGridView.ASPxGridView ASPxGridView1;
    protected DevExpress.Web.ASPxPanel.ASPxPanel ASPxPanel2;
    protected System.Web.UI.WebControls.EntityDataSource EntityDataSource1;
    protected DevExpress.Web.ASPxTabControl.ASPxPageControl ASPxPageControl1;
    #endregion

    #region 参数
    int CONST_SUCCEED = 0;
    int CONST_FAILURE = 1;
    #endregion

    #region Base
    /// <summary>
    /// Typed accessor over Context.Profile; the cast assumes the default profile type is in use.
    /// </summary>
    protected System.Web.Profile.DefaultProfile Profile
    {
        get { return (System.Web.Profile.DefaultProfile)Context.Profile; }
    }
    protected ASP.global_asax ApplicationInstance
    {
        get { return (ASP.global_asax)Context.ApplicationInstance; }
    }
    public T FindControl<T>(string id) where T : Control
    {
        return FindControl<T>(Page, id);
    }
    /// <summary>
    /// Depth-first search for a control of type T whose ID matches case-insensitively. Children
    /// that are already a T but have another ID are not searched inside. The result is null when
    /// nothing matches or the control has no children.
    /// </summary>
    public static T FindControl<T>(Control startingControl, string id) where T : Control
    {
        // input validation omitted for clarity, e.g. ArgumentNullExceptions
        T found = default(T);

        int controlCount = startingControl.Controls.Count;

        if (controlCount > 0)
        {
            for (int i = 0; i < controlCount; i++)
            {
                Control activeControl = startingControl.Controls[i];
                if (activeControl is T)
                {
                    found = startingControl.Controls[i] as T;
                    if (string.Compare(id, found.ID, true) == 0)
                        break;
                    else
                        found = null;
                }
                else
                {
                    found = FindControl<T>(activeControl, id);
                    if (found != null)
                        break;
                }
            }
        }
        return found;
    }

    public void showAlert(string mesg)
    {
        // The message is JavaScript-string encoded, so quotes or line breaks in it cannot end the
        // alert literal early. The fixed "ALERT" key lets only one such script register per
        // request.
        ScriptManager.RegisterStartupScript(Page, GetType(), "ALERT", "alert('" + HttpUtility.JavaScriptStringEncode(mesg) + "');", true);
    }
    #endregion


    protected void Page_Load(object sender, EventArgs e)
    {
        mainfunc Main_Func = new mainfunc();
        if (Page.IsPostBack == false)
        {
            // Runs only on the first GET. A missing session user becomes an empty string through
            // Convert.ToString, and a result of 0 redirects away from this page.
            if (Main_Func.CheckUserMenu(Convert.ToString(Session["LoginUserId"]), "STK_M02") == 0)
            {
                Response.Redirect("MainPage.aspx?Sel=STK_M02");
            }
        }
    }
    protected void ASPxGridView1_InitNewRow(object sender, DevExpress.Web.Data.ASPxDataInitNewRowEventArgs e)
    {
        // Pre-fills the edit form with an upper-case 36-character GUID string as the row key.
        e.NewValues["MsgId"] = System.Guid.NewGuid().ToString().ToUpper();
    }
    protected void ASPxGridView1_CellEditorInitialize(object sender, DevExpress.Web.ASPxGridView.ASPxGridViewEditorEventArgs e)
    {
        string fieldName = e.Column.FieldName;
        DevExpress.Web.ASPxGridView.ASPxGridView grid = sender as DevExpress.Web.ASPxGridView.ASPxGridView;
        // Locks CLASS_NO whenever the row is not new. A non-grid sender also falls into this
        // branch. This prevents the duplicate check below from being bypassed by editing an
        // existing code.
        if (grid == null || !grid.IsNewRowEditing)
        {
            if (fieldName == "CLASS_NO")
            {
                e.Editor.ReadOnly = true;
                e.Editor.BackColor = System.Drawing.Color.LightGray;
            }

        }
    }
    protected void ASPxGridView1_RowInserting(object sender, DevExpress.Web.Data.ASPxDataInsertingEventArgs e)
    {
        // Overwrites any MsgId from the form, so the stored key is always generated at insert
        // time.
        e.NewValues["MsgId"] = System.Guid.NewGuid().ToString().ToUpper();
    }
    protected void ASPxGridView1_RowValidating(object sender, DevExpress.Web.Data.ASPxDataValidationEventArgs e)
    {
        mainfunc Main_Func = new mainfunc();
        Boolean isError = false;

        if (Main_Func.ISDBNULLT(e.NewValues["CLASS_NO"]).Length == 0)
        {
            AddError(e.Errors, ASPxGridView1.Columns["CLASS_NO"], "請輸入商品分類");
            isError = true;
        }
        else
        {
            // Only new rows are checked for duplicates, because existing rows cannot change
            // CLASS_NO. A lookup that returns a non-empty MsgId means that code is already stored.
            if (ASPxGridView1.IsNewRowEditing)
            {
                /*檢查代號是否重複*/
                STK_CLASS _STK_CLASS = new STK_CLASS();
                _STK_CLASS.CLASS_NO = e.NewValues["CLASS_NO"].ToString();
                _STK_CLASS = Main_Func.getSTK_CLASS(_STK_CLASS);
                if (_STK_CLASS.MsgId.Length > 0)
                {
                    AddError(e.Errors, ASPxGridView1.Columns["CLASS_NO"], String.Format("商品分類({0})已經存在", _STK_CLASS.CLASS_NO));
                    isError = true;
                }
            }
        }
        if (Main_Func.ISDBNULLT(e.NewValues["CLASS_NAME"]).Length == 0)
        {
            AddError(e.Errors, ASPxGridView1.Columns["CLASS_NAME"], "請輸入商品分類名稱");
            isError = true;
        }

        // A row-level message is set whenever any field failed, and it differs for add and edit.
        if (isError == true)
        {
            if (ASPxGridView1.IsNewRowEditing)
            {
                e.RowError = "新增錯誤";
            }
            else
                e.RowError = "修改錯誤";
        }

         
    }
    void AddError(Dictionary<DevExpress.Web.ASPxGridView.GridViewColumn, string> errors, DevExpress.Web.ASPxGridView.GridViewColumn column, string errorText)
    {
        // Keeps the first message per column, so a later check cannot replace an earlier error.
        if (errors.ContainsKey(column)) return;
        errors[column] = errorText;
    }
    protected void ASPxGridView1_HtmlRowCreated(object sender, DevExpress.Web.ASPxGridView.ASPxGridViewTableRowEventArgs e)
    {
        if (e.RowType != DevExpress.Web.ASPxGridView.GridViewRowType.Data)
            return;
        // The original colour is saved in a page-global JavaScript variable, defcolor, which
        // mouseout restores. Header and footer rows were skipped above.
        e.Row.Attributes.Add("onmouseover", "defcolor=this.style.backgroundColor;this.style.backgroundColor='#FFBB33';");
        e.Row.Attributes.Add("onmouseout", "this.style.backgroundColor=defcolor;");
    }
}
