#:project ../src/LicenseOptions.csproj
#:property PublishAot=false
using System;
using LicenseOptions;

// Reads the options file named first on the command line and creates each type it lists.
licenseOptions options = new licenseOptions(0);
licenseOptions.assemblyTypeNamesSerializer set = options.GetOptions(args.Length > 0 ? args[0] : "");
if (set == null)
{
	Console.WriteLine("No options file given.");
	return;
}
foreach (licenseOptions.assemblyTypeNames entry in set.names)
{
	object created = options.CreateLateBoundInstance(entry.assemblyName, entry.typeName);
	Console.WriteLine(entry.assemblyName + " " + entry.typeName + ": " + (created == null ? "null" : created.GetType().FullName));
}
