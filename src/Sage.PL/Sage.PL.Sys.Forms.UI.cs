// Sage.PL.Sys.Forms.UI: the report preview's report and the company data printed on it.
namespace Sage.PL.Sys.Forms.UI
{
    public class DxReport
    {
    }

    public class FirmaInfo
    {
    }
}
