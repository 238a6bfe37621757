/*
 * Turns packet objects into bytes with BinaryFormatter and back. Deserializing routes each type
 * lookup through the nested binder, so types are looked up only in the assembly that defines
 * PACKET_BASE. If the bytes hold a different type than T, the result is null.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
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
				BinaryFormatter formatter = new BinaryFormatter();
				formatter.Binder = new PacketBinder();
				return formatter.Deserialize(stream) as T;
			}
		}

		// the bytes come from the network: only the game's own packet types are built from them
		class PacketBinder : SerializationBinder
		{
			public override Type BindToType(string assemblyName, string typeName)
			{
				// The assembly name in the stream is ignored. typeName must be a full type name
				// found in the packet assembly.
				Type type = typeof(PACKET_BASE).Assembly.GetType(typeName);
				if (type == null)
					throw new SerializationException("not a packet type: " + typeName);
				return type;
			}
		}
	}
}
