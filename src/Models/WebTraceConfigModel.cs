/*
 * Declares an empty model class with no properties.
 */
namespace TracingApp.Models
{
    public class WebTraceConfigModel
    {
    }
}
