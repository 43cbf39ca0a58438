/*
 * Handles sign-in for a Web Forms page. On first load and on the clear button, the account and
 * password boxes are emptied. The login button first checks a fixed cutoff time. It then passes
 * the typed password through mainfunc.GetCAPTCHA and queries SYS_userdat for a row whose USER_ID
 * and USER_PASSWD match. It keeps only rows whose CANCEL is "N", copies the first one's fields
 * into session state and redirects to MainPage.aspx. The FindControl helpers do a depth-first
 * search by type and case-insensitive ID.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Collections.Generic;
using DevExpress.Web.ASPxEditors;
using dblib;
using mainlib;

public partial class Login : System.Web.UI.Page
{
    private int COSNT_SUCCEED = 0;
    private int COSNT_FAILURE = 1;
    private string COSNT_L1 = "1";
    private string COSNT_L2 = "2";
    private string COSNT_L3 = "3";

    /// <summary>
    /// Sent as PUBLICKEY to GetCAPTCHA together with the typed password, so the derived value
    /// depends on both.
    /// </summary>
    private string COSNT_CAPTCHA="YOUR_CAPTCHA_PUBLIC_KEY";

    
    /// <summary>
    /// 尋找控制項
    /// </summary>
    /// <typeparam name="T">尋找的類型</typeparam>
    /// <param name="id">尋找之項目名稱</param>
    /// <returns></returns>
    public T FindControl<T>(string id) where T : Control
    {
        return FindControl<T>(this.Page, id);
    }
    /// <summary>
    /// 尋找控制項
    /// </summary>
    /// <typeparam name="T">尋找的類型</typeparam>
    /// <param name="startingControl">起始控制項</param>
    /// <param name="id">尋找之項目名稱</param>
    /// <returns></returns>
    public static T FindControl<T>(Control startingControl, string id) where T : Control
    {
        // Walks the children in order, depth first, and returns the first match, or null if none
        // is found. A child that is a T but has another ID is not searched into; only non-T
        // children are descended. The match ignores case, so "textbox1" finds a control with ID
        // "TextBox1".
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
                    {
                        break;
                    }
                    else
                    {
                        found = default(T);
                    }
                }
                else
                {
                    found = FindControl<T>(activeControl, id);
                    if (found != null)
                    {
                        break;
                    }
                }
            }
        }
        return found;
    }
    /// <summary>
    /// 顯示提示訊息
    /// </summary>
    public void showAlert(string mesg)
    {
        // Runs on the client when the page renders. The last argument makes ASP.NET add the script
        // tags.
        System.Web.UI.ScriptManager.RegisterStartupScript(Page, this.GetType(), "ALERT", "alert('" + mesg + "');", true);
        return;
    }

    /// <summary>
    /// 網頁載入時，清除帳號密碼欄位
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        // Only on the first request, so values posted back in the boxes are not wiped before the
        // click handlers read them.
        if (!this.Page.IsPostBack)
        {
            TextBox1.Text = "";
            TextBox2.Text = "";
            TextBox1.Focus();
        }
    }
    //=================================================

    private sealed class LoginAccess
    {
        /// <summary>
        /// Holds the trimmed account name and the value from GetCAPTCHA that is compared with the
        /// stored USER_PASSWD.
        /// </summary>
        public string USER_ID;
        public string result_code;
    }
    //=================================================

    protected void ASPxButton2_Click(object sender, EventArgs e)
    {
        TextBox1.Text = "";
        TextBox2.Text = "";
        TextBox1.Focus();
    }

    protected void ASPxButton1_Click(object sender, EventArgs e)
    {
        mainfunc libfunc = new mainfunc();

        DateTime startTime = System.DateTime.Now;
        DateTime offTime = System.Convert.ToDateTime("2021-04-30 00:00:00");
        // Days truncates toward zero, so the check only fails after a full day has passed. At 12
        // hours past the cutoff, the ticks give -12h and Days is 0, so login still proceeds.
        TimeSpan ts = new TimeSpan(offTime.Ticks - startTime.Ticks);
        int dayDiff = ts.Days;
        if (dayDiff < 0)
        {
            showAlert("試用版，試用期限已過，請購買正式版權使用。");
            return;
        }
        

        // The context is disposed on every exit path, including the early return and the end of
        // the response caused by Response.Redirect.
        using (NEWPMSEntities proxyDB2 = new NEWPMSEntities())
        {
            LoginAccess AccessData = new LoginAccess();
            AccessData.USER_ID = TextBox1.Text.Trim();

            string passwd = TextBox2.Text.Trim();
            //=====================================
            List<cSYS_userdat> results = new List<cSYS_userdat>();
            //=====================================
            WcfCAPTCHA captch = new WcfCAPTCHA();
            captch.PUBLICKEY = COSNT_CAPTCHA;
            // The stored USER_PASSWD must hold the same derived form, since the query compares
            // against result_code rather than the raw input.
            captch.MIXKEY = passwd;
            AccessData.result_code = libfunc.GetCAPTCHA(captch);
            //========================================
            var query_SYS_userdat = from db in proxyDB2.SYS_userdat
                                    where db.USER_ID == AccessData.USER_ID &&
                                    db.USER_PASSWD == AccessData.result_code
                                    select db;
            //==================================================
            foreach (SYS_userdat sys_userdat in query_SYS_userdat)
            {
                // The query runs against the database when this loop starts enumerating it.
                cSYS_userdat csys_userdat = new cSYS_userdat();
                //==================================================
                csys_userdat.MsgId = sys_userdat.MsgId;
                csys_userdat.USER_ID = sys_userdat.USER_ID;
                csys_userdat.USER_PASSWD = sys_userdat.USER_PASSWD;
                csys_userdat.USER_NAME = sys_userdat.USER_NAME;
                csys_userdat.USER_DEPT = sys_userdat.USER_DEPT;
                csys_userdat.USER_MEMO = sys_userdat.USER_MEMO;
                csys_userdat.USER_PREM = (System.Int32)sys_userdat.USER_PREM;
                csys_userdat.CREATE_ID = sys_userdat.CREATE_ID;
                // If CREATE_DT is null, .Value throws InvalidOperationException and the login
                // fails with an exception.
                csys_userdat.CREATE_DT = sys_userdat.CREATE_DT.Value;    //(C#)DateTime  (VB)Date
                csys_userdat.NO_STORE = sys_userdat.NO_STORE;
                csys_userdat.CANCEL = sys_userdat.CANCEL;
                //==================================================
                if (csys_userdat.CANCEL == "N")
                    results.Add(csys_userdat);
            }

            //===========================
            if (results.Count == 0)
            {
                // Reached both when no row matches and when every matching row is cancelled, so
                // one message covers both cases.
                TextBox1.Text = "";
                TextBox2.Text = "";
                TextBox1.Focus();

                showAlert("無此帳號密碼");
                return;
            }
            //========================================
            Session.Add("LoginUserId", results.First().USER_ID);
            // First() picks the first kept row in query order if several share the ID. Session.Add
            // replaces any earlier value under the same key.
            Session.Add("LoginUserPasswd", results.First().USER_PASSWD);
            Session.Add("LoginUserName", results.First().USER_NAME);
            Session.Add("LoginUserDept", results.First().USER_DEPT);
            Session.Add("LoginUserPrem", results.First().USER_PREM);
            Session.Add("LoginStoreName", libfunc.GetStoreName(this.Page));
            //========================================
            Response.Redirect("MainPage.aspx");

        }

    }
}
