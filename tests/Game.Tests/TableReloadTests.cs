/*
 * Checks that loading main reloads the XML tables from the test server only when the debug build
 * flag is set. Descriptions overwritten with a dash survive a normal load. A debug load restores
 * them into the same constants array object.
 */
using FenbeNia;
using UnityEngine;
using Xunit;

public class TableReloadTests : GameTest
{
    [Fact]
    public void MainReloadsTheTablesFromTheServerOnlyInADebugBuild()
    {
        StartServer();
        XMLTable.ConstantsTable[] constants = XMLTableManager.constantsTable;
        string constant = constants[0].desc, potion = XMLTableManager.potionTable[15].desc;
        constants[0].desc = "-";
        XMLTableManager.potionTable[15].desc = "-";

        Load(UIManager.Scene.main);
        EngineHost.Run(0.5f);
        Assert.Equal("-", constants[0].desc);

        EngineHost.IsDebugBuild = true;
        Load(UIManager.Scene.main, BCSceneManager.ACTION.ACTION_REPLACE);
        EngineHost.Run(0.5f);
        Assert.Same(constants, XMLTableManager.constantsTable);
        Assert.Equal(constant, constants[0].desc);
        Assert.Equal(potion, XMLTableManager.potionTable[15].desc);
    }
}
