/*
 * Converts objects to and from XML strings with XmlSerializer, as used for the IpcMsg envelopes
 * sent over the connection.
 */
using System;
using System.Xml.Serialization;
using System.IO;
using Siemens.OptiClient.RemoteControlObjects;

namespace Siemens.NorsaRio.Sdk.Osc.Communication.Ipc.Util
{
	public class ObjXmlConverter {

		public static String obj2Xml(Object obj)
		{
            // A new serializer is built for the runtime type on every call, so obj must not be
            // null. The static lock lets only one serialization run at a time.
            XmlSerializer xmlSerializer = new XmlSerializer(obj.GetType());
            StringWriter stringWriter = new StringWriter();

            lock (parallelWritesLock)
            {
                xmlSerializer.Serialize(stringWriter, obj);
            }
            return stringWriter.ToString();
        }


        public static Object xml2Obj(String xml, Type type)
		{
            XmlSerializer xmlSerializer = new XmlSerializer(type);
            StringReader stringReader = new StringReader(xml);
            return xmlSerializer.Deserialize(stringReader);
		}

		private ObjXmlConverter() {}

        private static readonly object parallelWritesLock = new object();
	}
}
