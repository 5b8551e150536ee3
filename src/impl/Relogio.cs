/*
 * Exposes clock operations to COM through IRelogio, working either over TCP or through text files.
 * Every method that talks to a clock first calls Conect, which replaces the shared m_WatchComm
 * with a fresh MicroPoint connection to the given address on port 3000, and then uses that object.
 * The white-list methods turn a comma-separated file into a card list sent to the clock or into a
 * formatted output file. The collection methods write punch records to a file, and both black-list
 * methods throw.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using org.pelravio.brividex.watchComm.api;
using org.pelravio.brividex.watchComm.business;

namespace org.pelravio.brividex.watchComm.impl
{
	[Guid("9E5E5FB2-219D-4ee7-AB27-E4DBED8E123E")]
	[ClassInterface(ClassInterfaceType.None)]
	[ComSourceInterfaces(typeof(IRelogio))]
	public class Relogio : IRelogio
	{
		private WatchProtocolType m_Modelo = WatchProtocolType.MicroPoint;
		private short m_Porta = 3000;
		private int m_TimeOut = 15000;
		private WatchComm m_WatchComm;
		
		private void Conect(string sId, string sIP)
		{
			// The id must have at least five characters after trimming. This check sits outside
			// the try, so its message is not prefixed. Only the first two characters become the
			// numeric clock id, so "03001" connects as 3.
			sId = sId.Trim();
			if (sId.Length < 5)
			{
				throw new Exception("Endereço inválido. Endereço menor que 5 dígitos");
			}

			// Each call connects to the clock that its own ip and id name.
			{
				try
				{
					TCPComm TCP = new TCPComm(sIP, this.m_Porta);
					TCP.SetTimeOut(this.m_TimeOut);
					int id = Convert.ToInt32(sId.Substring(0, 2));
					this.m_WatchComm = new WatchComm( this.m_Modelo, TCP, id , "01.00.0000" );
				}
				catch (Exception ex)
				{
					throw new Exception("Erro ao conectar com relógio " + ex.Message);
				}
			}
		}

		public bool setListaBrancaPorIP(string path, string name, string ip, string id)
		{
			CardCollection ccCardList = new CardCollection();
			StreamReader oSr = new StreamReader(path + "\\" + name);
			string strLinha;
			Card.TypeCounter_Access acesso;
			acesso.Counter_Access1 = 9;
			acesso.Counter_Access2 = 9;
			acesso.Counter_Access3 = 9;
			acesso.Counter_Access4 = 9;
			acesso.Counter_Access5 = 9;
			acesso.Counter_Access6 = 9;

			while (oSr.Peek() >= 0)
			{
				Card ccCard = new Card();
				strLinha = "";
				strLinha = oSr.ReadLine();
				// Lines without a comma are skipped. A line with fewer than four fields throws,
				// since the card code is the fourth field, padded to 20 with zeros.
				if (strLinha.IndexOf(Convert.ToChar(",")) > -1)
				{
					String[] words = new String[4];
					words = strLinha.Split(Convert.ToChar(","));

					ccCard.Code = words[3].PadLeft(20, Convert.ToChar("0"));
					ccCard.CounterAccess = acesso;
					ccCard.Way = 1;
					ccCardList.Add(ccCard);
				}
			}
			oSr.Close();
			// When the file holds no cards, nothing is sent and no connection is opened; the
			// method returns true either way.
			if (ccCardList.Count() > 0)
			{
				Conect(id, ip);
				this.m_WatchComm.ClearProgramming(TypeClearProgramming.CardAndAlternativeCode);
				this.m_WatchComm.setCardList(ccCardList, false);
			}

			return true;
		}

		public bool setListaBrancaPorDriver(string pathIn, string nameIn, string pathOut, string nameOut)
		{
			if (File.Exists(pathOut + "\\" + nameOut))
			{
				File.Delete(pathOut + "\\" + nameOut);
			}

			// The old file was deleted above, so appending starts an empty file that begins with
			// the header line.
			StreamWriter oSw = new StreamWriter(pathOut + "\\" + nameOut, true);

			StreamReader oSr = new StreamReader(pathIn + "\\" + nameIn);
			string strLinha;
			string lineOut = "";
			oSw.WriteLine("1BRIVEVAN V. 2.00");
			oSw.Flush();

			int? id = null;
			try
			{
				while (oSr.Peek() >= 0)
				{
					strLinha = oSr.ReadLine();
					if (strLinha.IndexOf(Convert.ToChar(",")) > -1)
					{
						String[] words = new String[4];
						words = strLinha.Split(Convert.ToChar(","));

						lineOut = "";
						// A new pair of block lines starts whenever the second field differs from
						// the previous line's, so an id that reappears after another opens a
						// second block. A first line "x,7,y,123" writes "20007" and "3" before its
						// record.
						if (id != Convert.ToInt32(words[1]))
						{
							id = Convert.ToInt32(words[1]);
							lineOut = "2" + words[1].PadLeft(4, Convert.ToChar("0")) + Environment.NewLine;
							lineOut += "3" + Environment.NewLine;
						}

						// Each record is 40 characters: "4", the 20-character code, then fixed
						// text.
						lineOut += "4";
						lineOut += words[3].PadLeft(20, Convert.ToChar("0"));
						lineOut += "0000";
						lineOut += "00";
						lineOut += "1";
						lineOut += "999999";
						lineOut += "459509";

						oSw.WriteLine(lineOut);
						oSw.Flush();
					}
				}
			}
			finally
			{
				oSr.Close();
				oSr.Close();
				oSw.Close();
				oSw.Dispose();
			}

			return true;
		}

		public bool setListaNegraPorIP(string path, string name, string ip, string id)
		{
			// Comando não suportado pelo relógio.
			throw new Exception("Comando não suportado pelo relógio. ");
		}

		public bool setListaNegraPorDriver(string pathIn, string nameIn, string pathOut, string nameOut)
		{
			// Comando não suportado pelo relógio.
			throw new Exception("Comando não suportado pelo relógio. ");
		}

		public bool setDataHora(string ip, string datahora, string id)
		{
			Conect(id, ip);
			// Parsed with Convert.ToDateTime, so the accepted format follows the current culture.
			DateTime d = Convert.ToDateTime(datahora);

			
			this.m_WatchComm.SetDateTimeAndDST(
				d,
				null,
				null
				);

			return true;
		}

		public bool coletaPorIP(string ip, string path, string name, string id)
		{
			id = id.Trim();
			Conect(id, ip);
			try
			{
				ArrayList arMarcacoes = this.m_WatchComm.CollectAll();
				if (arMarcacoes.Count > 0)
				{
					StreamWriter sw = new StreamWriter(path + "\\" + name, true);
					foreach (AbstractPunchMessage punch in arMarcacoes)
					{
						string pis = punch.ID.ToString();
						string linha = "0,";
						// Each punch becomes "0," plus the ID padded to 12, the yyMMdd date, hour,
						// minute, then the first two and next three characters of the id. Conect
						// already ensured the id has at least five characters. For example, id
						// "03001" and ID 123 end in ",03,001" after "0,000000000123,".
						linha = linha + pis.PadLeft(12, Convert.ToChar("0")) + ",";
						linha = linha + punch.Date.ToString("yyMMdd") + ",";
						linha = linha + punch.Date.ToString("HH") + ",";
						linha = linha + punch.Date.ToString("mm") + ",";
						linha = linha + id.Substring(0, 2) + ",";
						linha = linha + id.Substring(2, 3);
						sw.WriteLine(linha);
						sw.Flush();
					}
					sw.Close();
					sw.Dispose();

				}
				return true;
			}
			catch (Exception ex)
			{
				throw new Exception("Erro ao coletar marcações do relógio " + ex.Message);
			}
		}

		public bool coletaPorDriver(string pathIn, string nameIn, string pathOut, string nameOut)
		{
			if (!File.Exists(pathIn + "\\" + nameIn))
			{
				throw new Exception("O arquivo " + pathIn + "\\" + nameIn + "não existe.");
			}

			// The output file is appended to, not replaced, and the input is copied line by line.
			StreamWriter sw = new StreamWriter(pathOut + "/" + nameOut, true);

			StreamReader oSr = new StreamReader(pathIn + "/" + nameIn);
			string linha;
			while (oSr.Peek() >= 0)
			{
				linha = oSr.ReadLine();
				sw.WriteLine(linha);
				sw.Flush();

			}
			oSr.Close();
			oSr.Close();
			sw.Close();
			sw.Dispose();
			return true;
		}
	}
}
