// Stand-in for the grid component's server library (not to be had here): only what HomeController calls.
using System.Collections.Generic;
using System.Web.Mvc;
using System.Web.Script.Serialization;

namespace Infragistics.Web.Mvc
{
    // Answers the action's view model (the list) as the JSON rows the grid reads.
    public class GridDataSourceActionAttribute : ActionFilterAttribute
    {
        public override void OnActionExecuted(ActionExecutedContext filterContext)
        {
            var view = filterContext.Result as ViewResult;
            if (view != null)
            {
                filterContext.Result = new JsonResult { Data = view.ViewData.Model, JsonRequestBehavior = JsonRequestBehavior.AllowGet };
            }
        }
    }

    public class GridModel
    {
        // Reads the grid's posted ig_transactions: [{type: "row" | "newrow" | "deleterow", rowId, row}].
        public List<Transaction<T>> LoadTransactions<T>(string transactions)
        {
            return new JavaScriptSerializer().Deserialize<List<Transaction<T>>>(transactions);
        }
    }

    public class Transaction<T>
    {
        public string type;
        public string rowId;
        public T row;
    }
}
