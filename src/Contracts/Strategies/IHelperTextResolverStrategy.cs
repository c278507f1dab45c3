/*
 * Strategy contract exposing an identifier, a predicate over ExecutionRequest, and a method that
 * builds an ActiveWindow from a request.
 */
using System;
using TracingApp.Helpers;
using TracingApp.Models;

namespace TracingApp.Contracts.Strategies
{
	public interface IHelperTextResolverStrategy
	{
		string ResolverIdentifier { get; }

		Func<ExecutionRequest, bool> FilterCondition { get; }

		ActiveWindow CreateActiveWindowObject(ExecutionRequest request);
	}
}
