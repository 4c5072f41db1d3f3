/*
 * Reads an XML options file into an array of assembly and type name pairs, and can create an
 * object from one such pair by late binding. The constructor's size is stored in a static count
 * shared by all instances, and that count sets the length of the names array each new serializer
 * allocates, so an instance must be constructed first.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using System.Reflection;

namespace LicenseOptions
{
	public class licenseOptions
	{
		/// <summary>
		/// Overwrites the static count, so the most recently built instance decides the array
		/// length for every later serializer.
		/// </summary>
		public licenseOptions(int size)
		{
			objectSize = size;
		}

		public object CreateLateBoundInstance(string assemblyName, string typeName)
		{
			if (assemblyName == "")
			{ 
				return null; 
			}

			if (typeName == "")
			{ 
				return null; 
			}

			Assembly assembly = Assembly.Load(assemblyName);

			if (assembly != null)
			{
				// Searches case-insensitively and returns null instead of throwing when the type
				// is absent.
				Type type = assembly.GetType(typeName, false, true);

				if(type != null)
				{
					// Needs a parameterless constructor on the found type.
					return Activator.CreateInstance(type);
				}
				else
					return null;
			}
			else
				return null;

		}

		private static int objectSize = 0;

		[Serializable]
		public class assemblyTypeNamesSerializer
		{
			[XmlElement]
			public assemblyTypeNames[] names = new assemblyTypeNames[licenseOptions.objectSize];
			public assemblyTypeNamesSerializer()
			{
				// With a size of 3, this fills three pairs, each holding two empty strings.
				for(int i = 0; i < licenseOptions.objectSize; i++)
				{
					names[i] = new assemblyTypeNames();
				}
			}
		}

		[Serializable]
		public class assemblyTypeNames
		{
			[XmlElement]
			public string assemblyName;

			[XmlElement]
			public string typeName;
			public assemblyTypeNames()
			{
				assemblyName = "";
				typeName = "";
			}
		}
		/// <summary>
		/// This method is used to read the indicated xml options
		/// file into memory and return it as an assemblyTypeNamesSerializer.
		/// </summary>
		public assemblyTypeNamesSerializer GetOptions(string filename)
		{
			if(filename == "") {return null;}

			// FileMode.Open throws if the file does not exist.
			FileStream fs = new FileStream(filename, FileMode.Open);
			
			// Create new XmlSerializer & Deserialize file.
			try
			{
				XmlSerializer xs = new XmlSerializer(typeof(assemblyTypeNamesSerializer));
				assemblyTypeNamesSerializer optionsDS = (assemblyTypeNamesSerializer)xs.Deserialize(fs);
				fs.Close();
				return optionsDS;
			}
			catch(Exception e)
			{
				// Closes the stream before rethrowing, so the file is released on the failure path
				// as well as on success.
				fs.Close();
				throw e;
			}
		}
	}
}
