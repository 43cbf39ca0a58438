/*
 * Checks the password encoding, the recursive case-insensitive control search on Login, the stored
 * admin row and the login page of a running site. Post first fetches the page to copy its hidden
 * __VIEWSTATE and __EVENTVALIDATION values. It then submits admin credentials with the chosen
 * button as the clicked control, so each button test makes two requests. The database test needs
 * the NEWPMSEntities connection string and an admin row whose password column holds the code of
 * admin123.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Web.UI.WebControls;
using dblib;
using mainlib;
using Xunit;

public class LoginTests
{
    private const string EmptyTextBox1 = "<input type=\"text\" name=\"TextBox1\" id=\"TextBox1\" />";
    /// <summary>
    /// Every test shares this instance, and the relative paths below resolve against BaseAddress.
    /// </summary>
    private static readonly HttpClient client = new HttpClient { BaseAddress = new Uri("http://localhost:8080/") };

    private static string Code(string key, string password)
    {
        // Applies the same encoding as the site, with the key first and the password as the
        // message.
        return new mainfunc().GetCAPTCHA(new WcfCAPTCHA { PUBLICKEY = key, MIXKEY = password });
    }

    /// <summary>
    /// 如瀏覽器般送出表單
    /// </summary>
    private static string Post(string button)
    {
        string page = client.GetStringAsync("login.aspx").Result;
        // A button's postback event runs only when its name appears in the form, so this entry
        // chooses which click is simulated.
        Dictionary<string, string> form = new Dictionary<string, string> { { "TextBox1", "admin" }, { "TextBox2", "admin123" }, { button, "" } };
        foreach (string name in new[] { "__VIEWSTATE", "__EVENTVALIDATION" })
        {
            // If a hidden field is absent, the failed match yields an empty group value, so the
            // post is still sent instead of throwing.
            form[name] = Regex.Match(page, "id=\"" + name + "\" value=\"([^\"]*)\"").Groups[1].Value;
        }
        // Each .Result blocks on the async call, and the body is returned whatever the status
        // code.
        return client.PostAsync("login.aspx", new FormUrlEncodedContent(form)).Result.Content.ReadAsStringAsync().Result;
    }

    [Fact]
    public void GetCAPTCHA_IsKeyedOneWayCode()
    {
        Assert.Equal(Code("k", "pw"), Code("k", "pw"));
        Assert.NotEqual(Code("k", "pw"), Code("k2", "pw"));
        Assert.NotEqual(Code("k", "pw"), Code("k", "pw2"));
        // Ensures the code does not simply pass the password through.
        Assert.NotEqual("pw", Code("k", "pw"));
    }

    [Fact]
    public void FindControl_FindsNestedControlInAnyCase()
    {
        Panel root = new Panel();
        Panel inner = new Panel();
        TextBox box = new TextBox { ID = "TextBox1" };
        inner.Controls.Add(new TextBox { ID = "TextBox2" });
        inner.Controls.Add(box);
        root.Controls.Add(inner);
        // The lower-case id still finds the box two levels down, so the search recurses and
        // ignores case.
        Assert.Same(box, Login.FindControl<TextBox>(root, "textbox1"));
        Assert.Null(Login.FindControl<TextBox>(root, "TextBox3"));
    }

    [Fact]
    public void SYS_userdat_FindsActiveUserByPasswordCode()
    {
        using (NEWPMSEntities proxyDB2 = new NEWPMSEntities())
        {
            string code = Code("YOUR_CAPTCHA_PUBLIC_KEY", "admin123");
            SYS_userdat user = (from db in proxyDB2.SYS_userdat where db.USER_ID == "admin" && db.USER_PASSWD == code select db).Single();
            Assert.Equal(1, user.USER_PREM);
            Assert.Equal(new DateTime(2020, 1, 2, 8, 30, 0), user.CREATE_DT);
            Assert.Equal("N", user.CANCEL);
            // The plain password matches no admin row, so only the encoded form is stored.
            Assert.Empty(from db in proxyDB2.SYS_userdat where db.USER_ID == "admin" && db.USER_PASSWD == "admin123" select db);
        }
    }

    [Fact]
    public void LoginPage_OpensWithEmptyFields()
    {
        string page = client.GetStringAsync("login.aspx").Result;
        Assert.Contains(EmptyTextBox1, page);
        Assert.Contains("<input type=\"password\" name=\"TextBox2\" id=\"TextBox2\" />", page);
    }

    [Fact]
    public void ClearButton_EmptiesAccount()
    {
        // The response after ASPxButton2 must render TextBox1 with no value.
        Assert.Contains(EmptyTextBox1, Post("ASPxButton2"));
    }

    [Fact]
    public void LoginButton_EndsInTrialAlert()
    {
        // Valid admin credentials with ASPxButton1 must produce the trial-expiry alert script.
        Assert.Contains("alert('試用版，試用期限已過，請購買正式版權使用。')", Post("ASPxButton1"));
    }
}
