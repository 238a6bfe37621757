/*
 * Turns packets into byte arrays and back with BinaryFormatter over a MemoryStream.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Common.Packet;

namespace Common.Util
{
	public class Encrypter
	{
		public static byte[] Serialize<T>(T obj) where T : PACKET_BASE
		{
			using (MemoryStream stream = new MemoryStream())
			{
				new BinaryFormatter().Serialize(stream, obj);
				return stream.ToArray();
			}
		}

		public static T Deserialize<T>(byte[] data) where T : class
		{
			using (MemoryStream stream = new MemoryStream(data))
			{
				// The as cast gives null instead of throwing when the stream holds an object of
				// another type.
				return new BinaryFormatter().Deserialize(stream) as T;
			}
		}
	}
}
