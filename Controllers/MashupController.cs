/*
 * Serves randomly generated fan data as JSON. Index calls Generate, which pairs each of ten fixed
 * ids with zero to four random Fan records. The JSON serializer enumerates the lazy queries while
 * it writes the response.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.Security;
using System.Collections;

namespace IgMashupDataSourceDemo.Controllers
{
    public class MashupController : Controller
    {
        public ActionResult Index()
        {
            // AllowGet is needed because MVC's Json result rejects GET requests by default.
            return Json(MoreMovieData.Generate(), JsonRequestBehavior.AllowGet);
        }
    }

    class MoreMovieData
    {
        public string Id;
        public IEnumerable<Fan> Fans;

        public static IEnumerable<MoreMovieData> Generate()
        {
            var Ids = new[] { "13aly", "13bLK", "13dk1", "13fhu", "13g2R", "13kaI", "13kbf", "13kbn", "13kc3", "13kcD" };
            var rand = new Random();
            // Both queries are lazy, so every enumeration draws fresh random fans.
            return Enumerable.Range(0, Ids.Length).Select(p => new MoreMovieData
            {
                Id = Ids[p],
                Fans =
                Enumerable.Range(0, rand.Next(5)).Select(f => new Fan
                {
                    Initial = ((char)rand.Next(97, 123)).ToString(),
                    personalRating = rand.Next(10)
                })
            });
        }
    }
    
    public class Fan
    {
        public string Initial;
        public int personalRating;
    }
}
