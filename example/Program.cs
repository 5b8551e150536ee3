// Example: a caller of the library. Example <model> <host> <port>
using System;
using org.pelravio.brividex.watchComm.api;
using org.pelravio.brividex.watchComm.business;
using org.pelravio.brividex.watchComm.impl;

class Program
{
	static void Main(string[] args)
	{
		// Enum.Parse matches member names case-sensitively. A name that matches no member throws
		// ArgumentException, and fewer than three arguments throws IndexOutOfRangeException.
		WatchProtocolType model = (WatchProtocolType)Enum.Parse(typeof(WatchProtocolType), args[0]);
		// The port must parse as an int or FormatException is thrown; the 1 and "01.00" are fixed
		// here.
		WatchComm watch = new WatchComm(model, new TCPComm(args[1], int.Parse(args[2])), 1, "01.00");

		// These two models use the employee and MRP record calls; every other model uses cards and
		// CollectAll.
		if (model == WatchProtocolType.PrintPoint || model == WatchProtocolType.MiniPrint)
		{
			watch.SetDateTime(DateTime.Now);
			Console.WriteLine("Date and time set.");
			watch.AddEmployee("012345678901", "MARIA DA SILVA", "1234");
			watch.IncludeEmployeesList(true, false);
			Console.WriteLine("Employee sent.");
			Console.WriteLine("Clock time: " + watch.GetPrintPointStatus().DataAndTime);
			foreach (MRPRecord record in watch.InquiryMRPRecords(false, false, true, false))
			{
				Console.WriteLine(record);
			}
		}
		else
		{
			// Both DST bounds are passed as null, so only the date and time is set.
			watch.SetDateTimeAndDST(DateTime.Now, null, null);
			Console.WriteLine("Date and time set.");
			if (model != WatchProtocolType.MiniPoint) // MiniPoint has no card list and no status reply
			{
				CardCollection cards = new CardCollection();
				cards.Add(new Card { Code = "12345", Name = "MARIA DA SILVA" });
				watch.setCardList(cards);
				Console.WriteLine("Card sent.");
				Console.WriteLine(watch.GetStatus());
			}
			foreach (AbstractPunchMessage punch in watch.CollectAll())
			{
				Console.WriteLine(punch);
			}
		}
	}
}
