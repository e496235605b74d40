using System.IO;
using FenbeNia;
using UnityEngine;
using Xunit;

public class StorageTests : GameTest
{
    readonly StorageManager storage = new GameObject("StorageManager").AddComponent<StorageManager>();
    readonly string file = Path.Combine(Application.persistentDataPath, "SaveData_Player0.dat");

    [Fact]
    public void GraphSavedToTheFileLoadsBack()
    {
        Assert.True(storage.SaveFile(PDataBase.wealth));
        Assert.True(File.Exists(file));
        Assert.True(storage.LoadFile(true));
        Assert.Contains("Warning: [ PrinoTo F/W Log ] loaded.", Debug.Entries);
    }

    [Fact]
    public void LoadFailsWithoutAFileAndAfterAGraphThatCannotBeSaved()
    {
        Assert.False(storage.LoadFile(true));
        Assert.False(storage.SaveFile(storage));
        Assert.False(storage.LoadFile(true));
    }
}
