/*
 * Checks the table loader against the shipped XML files and against a broken copy of one of them.
 * The first test finds the loaders by reflection and calls each one, so a loader added later is
 * covered without changing the test, then reads two sample values. The second test builds a
 * temporary project root holding only a Character.xml with one row written twice. It points
 * DR_PROJECT_ROOT at that root, and clears the variable and deletes the folder when it is done.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using Xunit;

public class TableTests
{
	[Fact]
	public void EveryTableLoadsFromTheShippedFilesAndMessagesComeFromThem()
	{
		Session.Start();
		// Each public method with no parameters whose name starts with Load and ends with Table
		// must return true; its name is the failure message.
		foreach (MethodInfo load in typeof(DRGameTableMgr).GetMethods())
			if (load.Name.StartsWith("Load") && load.Name.EndsWith("Table") && load.GetParameters().Length == 0)
				Assert.True((bool)load.Invoke(DRGameTableMgr.instance, null), load.Name);

		// The relic slot table holds three entries.
		Assert.Equal(3, ((IDictionary)DRGameTableMgr.instance.GetTable(DRGameTableMgr.TableDefine.RelicSlotTable)).Count);
		Assert.Equal("Connecting to the game server...", DRNotiMessage.instance.GetMessage(109));
	}

	[Fact]
	public void ADuplicateKeyRefusesItsTableAndAMissingFileReportsFalse()
	{
		string root = Path.Combine(Path.GetTempPath(), "dr_tables_" + Guid.NewGuid().ToString("N"));
		string shipped = Path.Combine(UnityEngine.Application.streamingAssetsPath, "..", "Resources", "Table", "Kr", "Character.xml");
		string[] rows = File.ReadAllLines(shipped);
		Directory.CreateDirectory(Path.Combine(root, "src", "Assets", "Resources", "Table", "Kr"));
		File.WriteAllLines(Path.Combine(root, "src", "Assets", "Resources", "Table", "Kr", "Character.xml"),
			new[] { rows[0], rows[1], rows[2], rows[2], "</Table>" });
		Session.Start();
		// Set after Session.Start and cleared in the finally block, so other tests read the
		// shipped tables.
		Environment.SetEnvironmentVariable("DR_PROJECT_ROOT", root);
		try
		{
			Assert.False(DRGameTableMgr.instance.LoadCharacterTable());
			// The temporary root has no pet file, so this load reports false.
			Assert.False(DRGameTableMgr.instance.LoadPetTable());
		}
		finally
		{
			Environment.SetEnvironmentVariable("DR_PROJECT_ROOT", null);
			Directory.Delete(root, true);
		}
	}
}
