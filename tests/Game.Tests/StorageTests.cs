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
        string path = Path.Combine(Application.persistentDataPath, "SaveData_Player0.dat");
        Assert.True(File.Exists(path));
        Assert.True(storage.LoadFile(true));
        Assert.Contains("Warning: [ PrinoTo F/W Log ] loaded.", Debug.Entries);

        Assert.False(storage.SaveFile(storage));
        // A shorter graph leaves no bytes of the longer one, and a type that save data never holds is not built.
        Assert.True(storage.SaveFile(new System.Version(1, 2)));
        Assert.Equal(StorageManager.SerializePlayerData(new System.Version(1, 2)).Length, new FileInfo(path).Length);
        Assert.False(storage.LoadFile(true));
    }
}
