/*
 * Builds and reads XML messages with an Event root holding IPAddress and State. Parse stores both
 * values in static fields shared by every caller, and the properties return them. They stay empty
 * until a Parse succeeds, and each call overwrites the last.
 */
using System.Xml.Linq;

namespace Lansano.WIFILogger.Management.Utils
{
    public class XMLEvents
    {
        public static string IPAddress
        {
            get 
            { 
                return m_ipAddress; 
            }
        }

        public static string State
        {
            get
            {
                return m_state;
            }
        }

        private static string m_ipAddress = "";
        private static string m_state = "";

        public static string CreateEvent(string ipaddress, string state)
        {
            XElement xml = new XElement("Event",
                                        new XElement("IPAddress", ipaddress),
                                        new XElement("State", state)
                        );

            return xml.ToString();
        }

        public static void Parse(string xml)
        {
            XElement e = XElement.Parse(xml);

            // A missing element throws NullReferenceException here; if only State is missing, the
            // IP address is already replaced.
            m_ipAddress = e.Element("IPAddress").Value;
            m_state = e.Element("State").Value;
        }
    }
}
