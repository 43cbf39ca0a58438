// 替代品（stand-in）：DevExpress 的 ASPxButton 為商業產品，此處以 ASP.NET 的 Button 代替。
namespace DevExpress.Web.ASPxEditors
{
    public class ASPxButton : System.Web.UI.WebControls.Button
    {
    }
}
