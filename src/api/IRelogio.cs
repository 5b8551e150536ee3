/*
 * Dual COM interface, so it can be called both late-bound and early-bound. It has seven methods
 * that all take only strings and return bool. Six of them come in by-IP and by-driver pairs, and
 * the driver forms take an input path and name plus an output path and name.
 */
using System.Runtime.InteropServices;

namespace org.pelravio.brividex.watchComm.api
{
	/// <summary>
	/// COM interface of Relogio.
	/// </summary>
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface IRelogio
	{
		bool setListaBrancaPorIP(string path, string name, string ip, string id);
		bool setListaBrancaPorDriver(string pathIn, string nameIn, string pathOut, string nameOut);
		bool setListaNegraPorIP(string path, string name, string ip, string id);
		bool setListaNegraPorDriver(string pathIn, string nameIn, string pathOut, string nameOut);
		bool setDataHora(string ip, string datahora, string id);
		bool coletaPorIP(string ip, string path, string name, string id);
		bool coletaPorDriver(string pathIn, string nameIn, string pathOut, string nameOut);
	}
}
