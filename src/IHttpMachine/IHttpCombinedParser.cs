/*
 * Defines a disposable parser contract that exposes the HTTP version and the keep-alive flag.
 */
using System;

namespace IHttpMachine
{
	public interface IHttpCombinedParser : IDisposable 
	{
		int MajorVersion { get; }
		int MinorVersion { get; }
		bool ShouldKeepAlive { get; }
	}
}
