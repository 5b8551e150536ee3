namespace org.pelravio.brividex.watchComm.api
{
	/// <summary>
	/// COM interface of WatchComm, whose class interface exposes its members.
	/// </summary>
	public interface IWatchComm
	{
	}
}
