/*
 * Serves a page and a JSON feed of sample country rows. SampleData1 builds a fresh table with
 * GetTable, passes it to JsonMethods.ToJson to turn each row into a dictionary of column name to
 * value, and wraps the result with a row count for the client. Nothing is kept between requests;
 * every call rebuilds the table from the literal rows below.
 */
using System.Data;
using System.Web.Mvc;
using MvcApplication3.Helper;

namespace MvcApplication3.Controllers
{
    public class HomeController : Controller
    {
        /// <summary>
        /// Returns the view that matches the action name by MVC convention, with no model.
        /// </summary>
        public ActionResult Index()
        {
            return View();
        }

        /// <summary>
        /// Responds with JSON shaped like {list: {&lt;table name&gt;: [{Number: 1, Abr: "AF",
        /// Country: "AFGHANISTAN"}, ...]}, total: 79}, because ToJson keys the row list by the
        /// table's TableName.
        /// </summary>
        public ActionResult SampleData1()
        {
            var table = GetTable();
            var result = JsonMethods.ToJson(table);
            // total is the literal 79, which equals the number of rows GetTable adds; it is not
            // counted from the table, so it has to be changed by hand when rows change. AllowGet
            // is needed because MVC's Json result rejects GET requests by default.
            return Json(new {list = result, total = 79}, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Builds a new in-memory table on every call; being static, it needs no controller
        /// instance.
        /// </summary>
        public static DataTable GetTable()
        {

            DataTable table = new DataTable();
            // Column order matters: Rows.Add maps its arguments to columns by position, so each
            // row lists number, code, then name, and a value that can't convert to its column's
            // type makes Add throw.
            table.Columns.Add("Number", typeof(int));
            table.Columns.Add("Abr", typeof(string));
            table.Columns.Add("Country", typeof(string));

            // Number runs from 1 to 79 with no gaps, and rows follow the alphabetical order of the
            // Country column; the last row's number is the count reported as total.
            table.Rows.Add(1, "AF", "AFGHANISTAN");
            table.Rows.Add(2, "AX", "ÅLAND ISLANDS");
            table.Rows.Add(3, "AL", "ALBANIA");
            table.Rows.Add(4, "DZ", "ALGERIA");
            table.Rows.Add(5, "AS", "AMERICAN SAMOA");
            table.Rows.Add(6, "AD", "ANDORRA");
            table.Rows.Add(7, "AO", "ANGOLA");
            table.Rows.Add(8, "AI", "ANGUILLA");
            table.Rows.Add(9, "AQ", "ANTARCTICA");
            table.Rows.Add(10, "AG", "ANTIGUA AND BARBUDA");
            table.Rows.Add(11, "AR", "ARGENTINA");
            table.Rows.Add(12, "AM", "ARMENIA");
            table.Rows.Add(13, "AW", "ARUBA");
            table.Rows.Add(14, "AU", "AUSTRALIA");
            table.Rows.Add(15, "AT", "AUSTRIA");
            table.Rows.Add(16, "AZ", "AZERBAIJAN");
            table.Rows.Add(17, "BS", "BAHAMAS");
            table.Rows.Add(18, "BH", "BAHRAIN");
            table.Rows.Add(19, "BD", "BANGLADESH");
            table.Rows.Add(20, "BB", "BARBADOS");
            table.Rows.Add(21, "BY", "BELARUS");
            table.Rows.Add(22, "BE", "BELGIUM");
            table.Rows.Add(23, "BZ", "BELIZE");
            table.Rows.Add(24, "BJ", "BENIN");
            table.Rows.Add(25, "BM", "BERMUDA");
            table.Rows.Add(26, "BT", "BHUTAN");
            table.Rows.Add(27, "BO", "BOLIVIA, PLURINATIONAL STATE OF");
            table.Rows.Add(28, "BQ", "BONAIRE, SAINT EUSTATIUS AND SABA");
            table.Rows.Add(29, "BA", "BOSNIA AND HERZEGOVINA");
            table.Rows.Add(30, "BW", "BOTSWANA");
            table.Rows.Add(31, "BV", "BOUVET ISLAND");
            table.Rows.Add(32, "BR", "BRAZIL");
            table.Rows.Add(33, "IO", "BRITISH INDIAN OCEAN TERRITORY");
            table.Rows.Add(34, "BN", "BRUNEI DARUSSALAM");
            table.Rows.Add(35, "BG", "BULGARIA");
            table.Rows.Add(36, "BF", "BURKINA FASO");
            table.Rows.Add(37, "BI", "BURUNDI");
            table.Rows.Add(38, "KH", "CAMBODIA");
            table.Rows.Add(39, "CM", "CAMEROON");
            table.Rows.Add(40, "CA", "CANADA");
            table.Rows.Add(41, "CV", "CAPE VERDE");
            table.Rows.Add(42, "KY", "CAYMAN ISLANDS");
            table.Rows.Add(43, "CF", "CENTRAL AFRICAN REPUBLIC");
            table.Rows.Add(44, "TD", "CHAD");
            table.Rows.Add(45, "CL", "CHILE");
            table.Rows.Add(46, "CN", "CHINA");
            table.Rows.Add(47, "CX", "CHRISTMAS ISLAND");
            table.Rows.Add(48, "CC", "COCOS (KEELING) ISLANDS");
            table.Rows.Add(49, "CO", "COLOMBIA");
            table.Rows.Add(50, "KM", "COMOROS");
            table.Rows.Add(51, "CG", "CONGO");
            table.Rows.Add(52, "CD", "CONGO, THE DEMOCRATIC REPUBLIC OF THE");
            table.Rows.Add(53, "CK", "COOK ISLANDS");
            table.Rows.Add(54, "CR", "COSTA RICA");
            table.Rows.Add(55, "CI", "CÔTE D'IVOIRE");
            table.Rows.Add(56, "HR", "CROATIA");
            table.Rows.Add(57, "CU", "CUBA");
            table.Rows.Add(58, "CW", "CURAÇAO");
            table.Rows.Add(59, "CY", "CYPRUS");
            table.Rows.Add(60, "CZ", "CZECH REPUBLIC");
            table.Rows.Add(61, "DK", "DENMARK");
            table.Rows.Add(62, "DJ", "DJIBOUTI");
            table.Rows.Add(63, "DM", "DOMINICA");
            table.Rows.Add(64, "DO", "DOMINICAN REPUBLIC");
            table.Rows.Add(65, "EC", "ECUADOR");
            table.Rows.Add(66, "EG", "EGYPT");
            table.Rows.Add(67, "SV", "EL SALVADOR");
            table.Rows.Add(68, "GQ", "EQUATORIAL GUINEA");
            table.Rows.Add(69, "ER", "ERITREA");
            table.Rows.Add(70, "EE", "ESTONIA");
            table.Rows.Add(71, "ET", "ETHIOPIA");
            table.Rows.Add(72, "FK", "FALKLAND ISLANDS (MALVINAS)");
            table.Rows.Add(73, "FO", "FAROE ISLANDS");
            table.Rows.Add(74, "FJ", "FIJI");
            table.Rows.Add(75, "FI", "FINLAND");
            table.Rows.Add(76, "FR", "FRANCE");
            table.Rows.Add(77, "GF", "FRENCH GUIANA");
            table.Rows.Add(78, "PF", "FRENCH POLYNESIA");
            table.Rows.Add(79, "TF", "FRENCH SOUTHERN TERRITORIES");

            // TableName is never set here, and that name becomes the single key ToJson wraps
            // around the rows.
            return table;
        }
    }
}
