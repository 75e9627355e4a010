/*
 * A console tool for a FirmCollection file. Each command first loads the file, or starts with an
 * empty collection when the file does not exist. The primary and additional commands build a firm
 * from the five text arguments and add it. They then write the whole collection back. The list
 * command prints the primary firm and each additional firm with a code from GetHashCode. The
 * additional firms' codes use the customer number.
 */
using System;
using System.IO;
using Intuit.Application.ProSeries.FirmInfo;

namespace FirmInfoExample
{
	/// <summary>
	/// Keeps a firm file (the collection's own XML): adds a primary or an additional firm and
	/// lists the firms with their codes.
	/// </summary>
	class Program
	{
		static int Main(string[] args)
		{
			// Both the argument count and the command word must match. Anything else prints usage
			// and returns 1.
			if(args.Length == 7 && args[1] == "primary")
			{
				FirmCollection firms = Load(args[0]);
				firms.Add(new PrimaryFirm(args[2], args[3], args[4], args[5], args[6]));
				Save(args[0], firms);
			}
			else if(args.Length == 7 && args[1] == "additional")
			{
				FirmCollection firms = Load(args[0]);
				firms.Add(new AdditionalFirm(args[2], args[3], args[4], args[5], args[6]));
				Save(args[0], firms);
			}
			else if(args.Length == 3 && args[1] == "list")
			{
				FirmCollection firms = Load(args[0]);
				PrimaryFirm primary = firms.GetPrimaryFirm();
				if(primary != null)
					Console.WriteLine("primary    {0,10}  {1}, {2}, {3}, {4} {5}", primary.GetHashCode(), primary.Name, primary.Address, primary.City, primary.State, primary.Zip);
				// Additional firms are hashed with args[2], the customer number. The primary firm
				// uses the plain GetHashCode.
				foreach(AdditionalFirm firm in firms.GetAdditionalFirms())
					Console.WriteLine("additional {0,10}  {1}, {2}, {3}, {4} {5}", firm.GetHashCode(args[2]), firm.Name, firm.Address, firm.City, firm.State, firm.Zip);
			}
			else
			{
				Console.WriteLine("usage: FirmInfo FILE primary|additional NAME ADDRESS CITY STATE ZIP");
				Console.WriteLine("       FirmInfo FILE list CUSTOMER-NUMBER");
				return 1;
			}
			return 0;
		}

		static FirmCollection Load(string file)
		{
			if(!File.Exists(file))
				return new FirmCollection();
			// The reader is disposed after Deserialize returns, which closes the file before a
			// later Save reopens it.
			using(StreamReader reader = new StreamReader(file))
				return FirmCollection.Deserialize(reader);
		}

		static void Save(string file, FirmCollection firms)
		{
			// StreamWriter replaces the file's contents, so the saved file holds exactly the
			// loaded firms plus the new one.
			using(StreamWriter writer = new StreamWriter(file))
				firms.Serialize(writer);
		}
	}
}
