using UnityEngine;
using Xunit;

public class ProgressTests
{
    [Fact]
    public void SavedProgressComesBackFromPlayerPrefs()
    {
        Fresh.Start();
        GenericVariables.totalCoins = 175;
        GenericVariables.mediumModeLocked = false;
        GenericVariables.easyModeCurrentLevel = 15;
        GenericVariables.mediumCurrentLevel = 4;
        GenericVariables.saveDataToPrefs();
        GenericVariables.totalCoins = 0;
        GenericVariables.mediumModeLocked = true;
        GenericVariables.easyModeCurrentLevel = 1;
        GenericVariables.mediumCurrentLevel = 1;

        GenericVariables.loadDataFromPrefs();

        Assert.Equal(175, GenericVariables.totalCoins);
        Assert.False(GenericVariables.mediumModeLocked);
        Assert.True(GenericVariables.hardModeLocked);
        Assert.Equal(15, GenericVariables.easyModeCurrentLevel);
        Assert.Equal(4, GenericVariables.mediumCurrentLevel);
    }
}
