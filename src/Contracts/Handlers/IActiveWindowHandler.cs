/*
 * Handler contract: SetNext takes and returns a handler so handlers can be linked, and Handle maps
 * an ExecutionRequest to an ActiveWindow.
 */
using TracingApp.Helpers;
using TracingApp.Models;

namespace TracingApp.Contracts.Handlers
{
    public interface IActiveWindowHandler
    {
        IActiveWindowHandler SetNext(IActiveWindowHandler handler);

        ActiveWindow Handle(ExecutionRequest request);
    }
}
