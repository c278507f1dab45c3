/*
 * Holds one piece of report information: a text value and its kind.
 */
using TracingApp.Enums;

namespace TracingApp.Models
{
    public class HelperInfoModel
    {
        public string Info { get; set; }
        public HelperInfoType InfoType { get; set; }
    }
}
