using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using UnityEngine;

namespace Tortavel.ToolKit.Data.Adapters
{
	/// <summary>
	/// Stores an object's [SerializeThis] fields (private ones and those of nested objects too) as
	/// JSON in a file under Application.persistentDataPath.
	/// </summary>
	public class SerializedPersistentFileAdapter : IDataAdapter
	{
		// Replace: a loaded list or nested object takes the place of the one the constructor made.
		private static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
		{
			ContractResolver = new SerializeThisResolver(),
			ObjectCreationHandling = ObjectCreationHandling.Replace
		};

		public bool Write(object data, string name)
		{
			try
			{
				Directory.CreateDirectory(Application.persistentDataPath);
				File.WriteAllText(FilePath(name), JsonConvert.SerializeObject(data, Settings));
				return true;
			}
			catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
			{
				ZedLogger.Log("Can't write " + name + ": " + e.Message, LoggerContext.General);
				return false;
			}
		}

		public T Read<T>(string name) where T : class
		{
			string path = FilePath(name);
			if (!File.Exists(path))
			{
				return null;
			}

			try
			{
				return JsonConvert.DeserializeObject<T>(File.ReadAllText(path), Settings);
			}
			catch (Exception e) when (e is JsonException || e is IOException || e is UnauthorizedAccessException)
			{
				ZedLogger.Log("Can't read " + name + ": " + e.Message, LoggerContext.General);
				return null;
			}
		}

		private static string FilePath(string name)
		{
			return Path.Combine(Application.persistentDataPath, name);
		}

		/// <summary>
		/// Takes exactly the fields marked [SerializeThis], whatever their access, base classes
		/// included.
		/// </summary>
		private class SerializeThisResolver : DefaultContractResolver
		{
			protected override List<MemberInfo> GetSerializableMembers(Type objectType)
			{
				List<MemberInfo> fields = new List<MemberInfo>();
				for (Type type = objectType; type != null; type = type.BaseType)
				{
					foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (field.IsDefined(typeof(SerializeThis), false))
						{
							fields.Add(field);
						}
					}
				}

				return fields;
			}

			protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
			{
				JsonProperty property = base.CreateProperty(member, memberSerialization);
				property.Readable = true;
				property.Writable = true;
				return property;
			}
		}
	}
}
