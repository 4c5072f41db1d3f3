/*
 * Tests write XML option files to temporary paths, read them back through GetOptions, and check
 * that CreateLateBoundInstance builds a type from an assembly and type name or returns null. Each
 * test makes its own licenseOptions, and the error test also checks that a failed read leaves the
 * file unlocked.
 */
using System.IO;
using System.Text;
using LicenseOptions;
using Xunit;

public class LicenseOptionsTests
{
	/// <summary>
	/// Writes the text to a new temporary file and returns its path; the file is not deleted
	/// afterwards.
	/// </summary>
	static string Write(string xml)
	{
		string path = Path.GetTempFileName();
		File.WriteAllText(path, xml);
		return path;
	}

	[Fact]
	public void GetOptionsReadsEachEntry()
	{
		string path = Write("<assemblyTypeNamesSerializer><names><assemblyName>A</assemblyName><typeName>T</typeName></names></assemblyTypeNamesSerializer>");
		var entry = Assert.Single(new licenseOptions(0).GetOptions(path).names);
		Assert.Equal("A", entry.assemblyName);
		Assert.Equal("T", entry.typeName);
	}

	[Fact]
	public void CreateLateBoundInstanceIgnoresCase()
	{
		// The type name's casing differs from StringBuilder's, so this passes only if the lookup
		// ignores case.
		Assert.IsType<StringBuilder>(new licenseOptions(0).CreateLateBoundInstance("System.Private.CoreLib", "system.text.STRINGBUILDER"));
	}

	[Fact]
	public void BlankOptionsHaveSizeAndCreateNothing()
	{
		// The test expects the size given here to set the length of a serializer made afterwards,
		// filled with blank entries.
		var options = new licenseOptions(3);
		var names = new licenseOptions.assemblyTypeNamesSerializer().names;
		Assert.Equal(3, names.Length);
		Assert.Null(options.CreateLateBoundInstance(names[2].assemblyName, names[2].typeName));
	}

	[Fact]
	public void GetOptionsErrors()
	{
		var options = new licenseOptions(0);
		Assert.Null(options.GetOptions(""));
		Assert.Throws<FileNotFoundException>(() => options.GetOptions(Path.Combine(Path.GetTempPath(), "absent.xml")));
		string path = Write("<assemblyTypeNamesSerializer><names>");
		Assert.Throws<System.InvalidOperationException>(() => options.GetOptions(path));
		// Opening with FileShare.None throws if the failed read left the file open, so this checks
		// the handle was released.
		new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.None).Close();
	}

	[Fact]
	public void CreateLateBoundInstanceReturnsNull()
	{
		var options = new licenseOptions(0);
		// An empty assembly name, an empty type name and an unknown type each give null rather
		// than throwing.
		Assert.Null(options.CreateLateBoundInstance("", "System.Text.StringBuilder"));
		Assert.Null(options.CreateLateBoundInstance("System.Private.CoreLib", ""));
		Assert.Null(options.CreateLateBoundInstance("System.Private.CoreLib", "System.Text.Absent"));
	}
}
