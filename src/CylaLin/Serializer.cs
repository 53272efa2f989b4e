using System.IO;
using System.Runtime.Serialization;

namespace CylaLin
{
	/// <summary>
	/// Saves an object to a file and reads it back. DataContractSerializer keeps every field of a
	/// [Serializable] class, private ones too.
	/// </summary>
	public static class Serializer
	{
		public static void Serialize(object _object, string _path)
		{
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(_path)));

			DataContractSerializer _serializer = new DataContractSerializer(_object.GetType());
			using (FileStream _stream = File.Create(_path))
			{
				_serializer.WriteObject(_stream, _object);
			}
		}

		/// <summary>
		/// No file gives null.
		/// </summary>
		public static T Deserialize<T>(string _path)
		{
			if (!File.Exists(_path))
			{
				return default(T);
			}

			DataContractSerializer _serializer = new DataContractSerializer(typeof(T));
			using (FileStream _stream = File.OpenRead(_path))
			{
				return (T)_serializer.ReadObject(_stream);
			}
		}
	}
}
