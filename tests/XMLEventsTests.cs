using System;
using System.Xml;
using Lansano.WIFILogger.Management.Utils;
using Xunit;

namespace Lansano.Tests
{
    /// <summary>
    /// XMLEvents keeps the parsed values in statics, so all its tests stay in this one class,
    /// whose tests never run in parallel.
    /// </summary>
    public class XMLEventsTests
    {
        [Fact]
        public void CreateAndParseEvent()
        {
            string xml = XMLEvents.CreateEvent("127.0.0.1", "Connected");

            Assert.Equal("<Event>" + Environment.NewLine + "  <IPAddress>127.0.0.1</IPAddress>" + Environment.NewLine
                         + "  <State>Connected</State>" + Environment.NewLine + "</Event>", xml);

            XMLEvents.Parse(xml);
            Assert.Equal("127.0.0.1", XMLEvents.IPAddress);
            Assert.Equal("Connected", XMLEvents.State);
        }

        [Fact]
        public void ParseErrors()
        {
            XMLEvents.Parse(XMLEvents.CreateEvent("10.0.0.5", "Disconnected"));

            Assert.Throws<XmlException>(() => XMLEvents.Parse("not xml"));
            Assert.Equal("10.0.0.5", XMLEvents.IPAddress);
            Assert.Equal("Disconnected", XMLEvents.State);

            Assert.Throws<NullReferenceException>(() => XMLEvents.Parse("<Event><State>Up</State></Event>"));
        }
    }
}
