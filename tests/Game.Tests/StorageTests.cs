using System.IO;
using FenbeNia;
using UnityEngine;
using Xunit;

public class StorageTests : GameTest
{
    [Fact]
    public void GraphSavedToTheFileLoadsBackAndAMissingFileOrAGraphThatCannotBeSavedFails()
    {
        StorageManager storage = new GameObject("StorageManager").AddComponent<StorageManager>();
        Assert.False(storage.LoadFile(true));

        Assert.True(storage.SaveFile(PDataBase.wealth));
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "SaveData_Player0.dat")));
        Assert.True(storage.LoadFile(true));
        Assert.Contains("Warning: [ PrinoTo F/W Log ] loaded.", Debug.Entries);

        Assert.False(storage.SaveFile(storage));
    }
}
