using System;
using System.Collections.Generic;
using System.Text;

namespace Ixrinex.Gps
{
	/// <summary>
	/// Decodes AIS messages from !AIVDM sentences into Ship records keyed by MMSI. Position
	/// reports (types 1, 2, 3, 18 and 19) update where a ship is and how it moves; static and
	/// voyage data (types 5, 19 and 24) update its name, call sign, type, size, destination and
	/// ETA. Other message types are ignored.
	/// </summary>
	public static class Ais
	{
		private static Dictionary<int, Ship> _ships = new Dictionary<int, Ship>();

		/// <summary>
		/// Fragments of multi-sentence messages still waiting for their other parts, keyed by
		/// sequence id and channel. Fragments may arrive in any order.
		/// </summary>
		private static Dictionary<string, string[]> _fragments = new Dictionary<string, string[]>();

		/// <summary>
		/// The ships heard so far. A new list is returned on each read, so it can be enumerated
		/// while the reader thread adds sentences.
		/// </summary>
		public static List<Ship> Ships
		{
			get
			{
				lock (_ships)
				{
					return new List<Ship>(_ships.Values);
				}
			}
		}

		/// <summary>
		/// Adds one sentence - !AIVDM,count,number,sequence,channel,payload,fill*hh - and decodes
		/// the message once all of its sentences have been added. Malformed sentences are
		/// ignored.
		/// </summary>
		public static void AddSentence(string sentence)
		{
			try
			{
				int star = sentence.IndexOf("*");
				string[] splits = (star == -1 ? sentence : sentence.Substring(0, star)).Split(',');
				int count = int.Parse(splits[1]);
				int number = int.Parse(splits[2]);
				string payload = splits[5];

				lock (_ships)
				{
					if (count > 1)
					{
						string key = splits[3] + "," + splits[4];
						string[] parts;
						if (!_fragments.TryGetValue(key, out parts) || parts.Length != count)
						{
							parts = new string[count];
							_fragments[key] = parts;
						}
						parts[number - 1] = payload;

						payload = string.Empty;
						foreach (string part in parts)
						{
							if (part == null) return;
							payload += part;
						}
						_fragments.Remove(key);
					}

					Decode(Unarmour(payload));
				}
			}
			catch (Exception) { }
		}

		/// <summary>
		/// Turns the payload characters into their 6-bit values: "0" is 0, "W" is 39, "`" is 40
		/// and "w" is 63.
		/// </summary>
		private static byte[] Unarmour(string payload)
		{
			byte[] values = new byte[payload.Length];
			for (int i = 0; i < payload.Length; i++)
			{
				int value = payload[i] - 48;
				if (value > 40) value -= 8;
				values[i] = (byte)value;
			}
			return values;
		}

		/// <summary>
		/// Reads length bits (at most 31) from bit start, most significant first. Bits past the
		/// end of the message read as 0.
		/// </summary>
		private static int GetBits(byte[] data, int start, int length, bool signed)
		{
			int value = 0;
			for (int i = start; i < start + length; i++)
			{
				int bit = (i / 6 < data.Length) ? (data[i / 6] >> (5 - i % 6)) & 1 : 0;
				value = (value << 1) | bit;
			}
			// A signed field is two's complement: its top bit set means a negative value.
			if (signed && (value & (1 << (length - 1))) != 0)
			{
				value -= 1 << length;
			}
			return value;
		}

		/// <summary>
		/// Reads characters of 6-bit ASCII ("@" is 0, the padding), trimmed of padding and spaces.
		/// </summary>
		private static string GetText(byte[] data, int start, int characters)
		{
			StringBuilder text = new StringBuilder();
			for (int i = 0; i < characters; i++)
			{
				int value = GetBits(data, start + i * 6, 6, false);
				text.Append((char)(value < 32 ? value + 64 : value));
			}
			return text.ToString().TrimEnd('@', ' ');
		}

		private static Ship GetShip(int mmsi)
		{
			Ship ship;
			if (!_ships.TryGetValue(mmsi, out ship))
			{
				ship = new Ship(mmsi);
				_ships.Add(mmsi, ship);
			}
			return ship;
		}

		private static void Decode(byte[] data)
		{
			int type = GetBits(data, 0, 6, false);
			Ship ship = GetShip(GetBits(data, 8, 30, false));

			switch (type)
			{
				case 1:
				case 2:
				case 3:
					// Class A position report. Rate of turn is sent as 4.733 * sqrt(degrees per
					// minute), signed; -128 means not available.
					int rateOfTurn = GetBits(data, 42, 8, true);
					if (rateOfTurn != -128)
					{
						ship.RateOfTurn = System.Math.Sign(rateOfTurn) * System.Math.Pow(rateOfTurn / 4.733, 2);
					}
					DecodePosition(ship, data, 50);
					break;

				case 18:
				case 19:
					// Class B position report; the extended report (19) also carries name, type
					// and size.
					DecodePosition(ship, data, 46);
					if (type == 19)
					{
						ship.Name = GetText(data, 143, 20);
						ship.TypeId = GetBits(data, 263, 8, false);
						DecodeSize(ship, data, 271);
					}
					break;

				case 5:
					// Class A static and voyage data.
					ship.Callsign = GetText(data, 70, 7);
					ship.Name = GetText(data, 112, 20);
					ship.TypeId = GetBits(data, 232, 8, false);
					DecodeSize(ship, data, 240);
					ship.Eta = GetEta(GetBits(data, 274, 4, false), GetBits(data, 278, 5, false),
						GetBits(data, 283, 5, false), GetBits(data, 288, 6, false));
					ship.Draft = GetBits(data, 294, 8, false) / 10.0;
					ship.Destination = GetText(data, 302, 20);
					break;

				case 24:
					// Class B static data, sent in two parts: A with the name, B with the rest.
					if (GetBits(data, 38, 2, false) == 0)
					{
						ship.Name = GetText(data, 40, 20);
					}
					else
					{
						ship.TypeId = GetBits(data, 40, 8, false);
						ship.Callsign = GetText(data, 90, 7);
						DecodeSize(ship, data, 132);
					}
					break;
			}
		}

		/// <summary>
		/// Reads speed, accuracy, position, course, heading and time stamp, which follow each other
		/// in every position report from bit start on.
		/// </summary>
		private static void DecodePosition(Ship ship, byte[] data, int start)
		{
			// Speed in tenths of a knot, 1023 when not available.
			int speed = GetBits(data, start, 10, false);
			if (speed != 1023) ship.SpeedOverGround = speed / 10;
			ship.PositionAccuracy = GetBits(data, start + 10, 1, false);

			// Longitude and latitude in 1/10000 minute; 181 and 91 degrees mean not available.
			double longitude = GetBits(data, start + 11, 28, true) / 600000.0;
			double latitude = GetBits(data, start + 39, 27, true) / 600000.0;
			if (longitude != 181 && latitude != 91)
			{
				ship.Longitude = longitude;
				ship.Latitude = latitude;
			}

			// Course in tenths of a degree, 3600 when not available; heading 511 when not
			// available.
			int course = GetBits(data, start + 66, 12, false);
			if (course != 3600) ship.Cog = course / 10;
			int heading = GetBits(data, start + 78, 9, false);
			if (heading != 511) ship.Heading = heading;
			ship.UtcSeconds = GetBits(data, start + 87, 6, false);
		}

		/// <summary>
		/// Reads the distances from the GPS antenna to bow, stern, port and starboard (metres)
		/// from bit start on.
		/// </summary>
		private static void DecodeSize(Ship ship, byte[] data, int start)
		{
			ship.Length = GetBits(data, start, 9, false) + GetBits(data, start + 9, 9, false);
			ship.Width = GetBits(data, start + 18, 6, false) + GetBits(data, start + 24, 6, false);
		}

		/// <summary>
		/// The ETA carries no year, so the current one is taken. Month or day 0 means no ETA,
		/// hour 24 and minute 60 mean no time.
		/// </summary>
		private static DateTime GetEta(int month, int day, int hour, int minute)
		{
			try
			{
				if (month == 0 || day == 0) return DateTime.MinValue;
				return new DateTime(DateTime.UtcNow.Year, month, day, hour < 24 ? hour : 0, minute < 60 ? minute : 0, 0);
			}
			catch (ArgumentOutOfRangeException)
			{
				return DateTime.MinValue;
			}
		}
	}
}
