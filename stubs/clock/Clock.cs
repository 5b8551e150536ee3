// Stand-in for a time clock on the network (PrintPoint, MiniPrint, BioPoint, MicroPoint, MiniPoint
// or Modem): not a real device. It reads the frames the library sends, keeps each request, and
// answers with what its caller queued, framed by the library's own packet classes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using org.pelravio.brividex.watchComm.api;
using org.pelravio.brividex.watchComm.impl;

namespace StandInClock
{
	/// <summary>
	/// A request as the clock got it: the address it was sent to, its type and its payload bytes.
	/// </summary>
	public class ClockRequest
	{
		public int Address;
		public MessageType Type;
		public byte[] Payload;
	}

	/// <summary>
	/// Payload bytes of a reply, framed by the library's packet.
	/// </summary>
	class RawMessage : AbstractMessage
	{
		private readonly byte[] payload;

		public RawMessage(byte[] payload)
		{
			this.payload = payload;
		}

		public override byte[] GetData()
		{
			return payload;
		}
	}

	public class Clock : IDisposable
	{
		private readonly WatchProtocolType model;
		private readonly TcpListener listener;
		private readonly List<ClockRequest> requests = new List<ClockRequest>();
		private readonly Dictionary<MessageType, Queue<KeyValuePair<MessageType, byte[]>>> replies = new Dictionary<MessageType, Queue<KeyValuePair<MessageType, byte[]>>>();
		private readonly Queue<KeyValuePair<MessageType, byte[]>> pushes = new Queue<KeyValuePair<MessageType, byte[]>>();
		// Device code of each request type, as the library's packet classes write it.
		private readonly Dictionary<byte, List<MessageType>> codes = new Dictionary<byte, List<MessageType>>();
		private readonly byte start, stop;
		private readonly int functionOffset;
		private bool stopped;
		private byte pushTimeStamp = 0x80;

		public event Action<ClockRequest> RequestReceived;

		/// <summary>
		/// Sizes of the first writes of each reply, 400 ms apart (longer than the library's 250 ms
		/// pause between reads, so each one is read alone); the rest goes in a last write.
		/// Empty: each reply goes in one write.
		/// </summary>
		public int[] WriteParts = new int[0];

		/// <summary>
		/// Listens on 127.0.0.1 at the port given, or at a free one for 0.
		/// </summary>
		public Clock(WatchProtocolType model, int port)
		{
			this.model = model;
			foreach (MessageType type in Enum.GetValues(typeof(MessageType)))
			{
				try
				{
					byte code = NewPacket(type).GetFunction();
					if (!codes.ContainsKey(code))
					{
						codes[code] = new List<MessageType>();
					}
					codes[code].Add(type);
				}
				catch (Exception)
				{
				}
			}
			switch (model)
			{
				case WatchProtocolType.PrintPoint:
				case WatchProtocolType.MiniPrint:
					start = 0xF8; stop = 0xF0; functionOffset = 2;
					break;
				case WatchProtocolType.Modem:
					start = 0x02; stop = 0x03; functionOffset = 2;
					break;
				case WatchProtocolType.BioPoint:
					start = 0xFE; stop = 0xF0; functionOffset = 3;
					break;
				default:
					start = 0xFE; stop = 0xF0; functionOffset = 2;
					break;
			}
			listener = new TcpListener(IPAddress.Loopback, port);
			listener.Start();
			new Thread(Accept) { IsBackground = true }.Start();
		}

		public int Port
		{
			get { return ((IPEndPoint)listener.LocalEndpoint).Port; }
		}

		public List<ClockRequest> Requests
		{
			get { lock (requests) { return requests.ToList(); } }
		}

		/// <summary>
		/// Queues the reply to the next request of that type.
		/// </summary>
		public void Reply(MessageType request, MessageType reply, params byte[] payload)
		{
			lock (replies)
			{
				if (!replies.ContainsKey(request))
				{
					replies[request] = new Queue<KeyValuePair<MessageType, byte[]>>();
				}
				replies[request].Enqueue(new KeyValuePair<MessageType, byte[]>(reply, payload));
			}
		}

		/// <summary>
		/// Queues a frame the clock sends by itself while the library only listens (punches for
		/// CollectAll); after the last one it sends Empty.
		/// </summary>
		public void Push(MessageType type, params byte[] payload)
		{
			lock (pushes)
			{
				pushes.Enqueue(new KeyValuePair<MessageType, byte[]>(type, payload));
			}
		}

		/// <summary>
		/// Calls a host, as a clock that dials in to a WatchListener does, and answers on that link.
		/// </summary>
		public void DialOut(string host, int port)
		{
			TcpClient client = new TcpClient(host, port);
			new Thread(() => Serve(client)) { IsBackground = true }.Start();
		}

		public void Dispose()
		{
			stopped = true;
			listener.Stop();
		}

		private void Accept()
		{
			while (!stopped)
			{
				try
				{
					TcpClient client = listener.AcceptTcpClient();
					new Thread(() => Serve(client)) { IsBackground = true }.Start();
				}
				catch (Exception)
				{
				}
			}
		}

		private AbstractPacket NewPacket(MessageType type)
		{
			return ConcreteFactory.GetInstance().CreatePacket(model, type, 1);
		}

		private void Serve(TcpClient client)
		{
			using (client)
			{
				client.NoDelay = true;
				NetworkStream stream = client.GetStream();
				List<byte> buffer = new List<byte>();
				byte[] chunk = new byte[4096];
				bool listened = false;
				while (!stopped)
				{
					int read;
					try
					{
						stream.ReadTimeout = 300;
						read = stream.Read(chunk, 0, chunk.Length);
					}
					catch (IOException)
					{
						// Nothing was asked: the library only listens, so the clock sends what it has.
						if (!listened && pushes.Count > 0)
						{
							listened = true;
							PushNext(stream);
						}
						continue;
					}
					if (read == 0)
					{
						return;
					}
					listened = true;
					buffer.AddRange(chunk.Take(read));
					byte[] frame;
					while ((frame = CutFrame(buffer)) != null)
					{
						Answer(stream, frame);
					}
				}
			}
		}

		private byte[] CutFrame(List<byte> buffer)
		{
			int first = buffer.IndexOf(start);
			int last = first < 0 ? -1 : buffer.IndexOf(stop, first + 1);
			if (last < 0)
			{
				return null;
			}
			byte[] frame = buffer.GetRange(first, last - first + 1).ToArray();
			buffer.RemoveRange(0, last + 1);
			return frame;
		}

		/// <summary>
		/// Removes the escapes the packet classes add: 0x10 and a second byte stand for one byte.
		/// </summary>
		private byte[] Unescape(byte[] frame)
		{
			if (model == WatchProtocolType.Modem)
			{
				return frame;
			}
			List<byte> plain = new List<byte>();
			for (int i = 0; i < frame.Length; i++)
			{
				if (frame[i] == 0x10 && i + 1 < frame.Length - 1)
				{
					byte next = frame[++i];
					plain.Add(next == 0x40 ? (byte)0x10 : next == 0x20 ? stop : start);
				}
				else
				{
					plain.Add(frame[i]);
				}
			}
			return plain.ToArray();
		}

		private void Answer(NetworkStream stream, byte[] escaped)
		{
			byte[] frame = Unescape(escaped);
			byte code = frame[functionOffset];
			byte timeStamp = frame[functionOffset + 1];
			int lengthAt = functionOffset + 2;
			int length, payloadAt;
			if (model == WatchProtocolType.Modem)
			{
				length = int.Parse(Encoding.ASCII.GetString(frame, lengthAt, 4));
				payloadAt = lengthAt + 4;
			}
			else
			{
				length = (frame[lengthAt] << 8) + frame[lengthAt + 1];
				payloadAt = lengthAt + 2;
			}
			List<MessageType> types = codes.ContainsKey(code) ? codes[code] : new List<MessageType> { MessageType.Null };
			// The BioPoint family sends its address after the start byte; the others have none here.
			int address = start != 0xFE ? 0 : functionOffset == 3 ? (frame[1] << 8) + frame[2] : frame[1];
			ClockRequest request = new ClockRequest { Address = address, Type = types[0], Payload = frame.Skip(payloadAt).Take(length).ToArray() };
			lock (requests)
			{
				requests.Add(request);
			}
			if (RequestReceived != null)
			{
				RequestReceived(request);
			}

			if (types.Contains(MessageType.Received) && pushes.Count > 0)
			{
				PushNext(stream);
				return;
			}
			KeyValuePair<MessageType, byte[]> reply = new KeyValuePair<MessageType, byte[]>(MessageType.OK, new byte[0]);
			lock (replies)
			{
				foreach (MessageType type in types)
				{
					if (replies.ContainsKey(type) && replies[type].Count > 0)
					{
						reply = replies[type].Dequeue();
						break;
					}
				}
			}
			// Answers from the address it was asked on, as the clock at that address does.
			AbstractPacket packet = NewPacket(types[0]);
			packet.WatchAddress = address;
			Send(stream, packet, reply.Key, reply.Value, timeStamp);
		}

		private void PushNext(NetworkStream stream)
		{
			KeyValuePair<MessageType, byte[]> push;
			lock (pushes)
			{
				push = pushes.Dequeue();
				if (pushes.Count == 0)
				{
					pushes.Enqueue(new KeyValuePair<MessageType, byte[]>(MessageType.Empty, new byte[0]));
				}
				if (push.Key == MessageType.Empty)
				{
					pushes.Clear();
				}
			}
			Send(stream, NewPacket(MessageType.Received), push.Key, push.Value, pushTimeStamp++);
		}

		/// <summary>
		/// Frames a reply with the library's packet of the request, in one write or in WriteParts.
		/// </summary>
		private void Send(NetworkStream stream, AbstractPacket packet, MessageType function, byte[] payload, byte timeStamp)
		{
			packet.Function = function;
			packet.Data = new RawMessage(payload);
			packet.TimeStamp = timeStamp;
			byte[] bytes = packet.GetPacket();
			int at = 0;
			foreach (int part in WriteParts)
			{
				int size = Math.Min(part, bytes.Length - at);
				stream.Write(bytes, at, size);
				at += size;
				Thread.Sleep(400);
			}
			stream.Write(bytes, at, bytes.Length - at);
		}
	}
}
