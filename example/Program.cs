/*
 * Takes a station id, an IP address and a state from the command line. It encodes the station id
 * and prints it as hex. It then builds an event XML from the address and state, prints it, parses
 * it back and prints the values that XMLEvents exposes. A rejected station id prints its message
 * and the run goes on.
 */
using System;
using Lansano.Library.Component.Utils;
using Lansano.WIFILogger.Management.Utils;

namespace Lansano.Example
{
    /// <summary>
    /// Encodes a station id and builds and reads back an event message.
    /// Usage: Example STATIONID IPADDRESS STATE
    /// </summary>
    public class Program
    {
        public static void Main(string[] args)
        {
            if (args.Length != 3)
            {
                Console.WriteLine("Usage: Example STATIONID IPADDRESS STATE");
                return;
            }

            // Only ArgumentException is caught here, so the XML steps still run when the id is
            // refused.
            try
            {
                byte[] stationId = ByteConversion.EncodedStationId(ByteConversion.GetBytes(args[0]));
                Console.WriteLine("EncodedStationId: " + ByteConversion.HexString(stationId));
            }
            catch (ArgumentException ex)
            {
                Console.WriteLine(ex.Message);
            }

            string xml = XMLEvents.CreateEvent(args[1], args[2]);
            Console.WriteLine(xml);

            // Parse stores the values in XMLEvents, and the next two lines read them from there.
            XMLEvents.Parse(xml);
            Console.WriteLine("IPAddress: " + XMLEvents.IPAddress);
            Console.WriteLine("State: " + XMLEvents.State);
        }
    }
}
