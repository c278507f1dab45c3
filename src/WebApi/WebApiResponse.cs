/*
 * Outcome of one call: whether the status was a success, and the parsed body.
 */
namespace TracingApp.WebApi
{
    public class WebApiResponse<T>
    {
        public bool IsSuccess { get; set; }
        public T Result { get; set; }
    }
}
