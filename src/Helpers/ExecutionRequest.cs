/*
 * Declares an empty class with no members, so it holds no data.
 */
namespace TracingApp.Helpers
{
    public class ExecutionRequest
    {
    }
}
