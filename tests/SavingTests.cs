/*
 * Checks that progress written by SaveData returns after a new start in the same folder, and that
 * loading a save file holding a System.Version is refused. Each test begins with Play.NewStart, so
 * each gets a fresh save folder.
 */
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Xunit;

public class SavingTests
{
    [Fact]
    public void ProgressSavedComesBackOnANewStart()
    {
        string folder = Play.NewStart();
        PlayerData.Gold = 1234;
        PlayerData.highestLevel = 7;
        PlayerData.missionLevel = 6;
        PlayerData.curentCar = 2;
        PlayerData.instance.carUpgrade[2].own = true;
        PlayerData.instance.carUpgrade[2].up[1] = 4;
        PlayerData.instance.SaveData();

        // Passing the folder keeps the written file, while NewStart clears the instance and
        // missionLevel, so the asserts need the save reloaded.
        Play.NewStart(folder);

        Assert.Equal(1234, PlayerData.Gold);
        Assert.Equal(7, PlayerData.highestLevel);
        Assert.Equal(6, PlayerData.missionLevel);
        Assert.Equal(2, PlayerData.curentCar);
        Assert.True(PlayerData.instance.carUpgrade[2].own);
        Assert.Equal(4, PlayerData.instance.carUpgrade[2].up[1]);
    }

    [Fact]
    public void ASaveFileHoldingATypeFromOutsideTheGameIsRefused()
    {
        string folder = Play.NewStart();
        using (FileStream stream = File.Create(Path.Combine(folder, "playerDatav0_2.dat")))
            new BinaryFormatter().Serialize(stream, new System.Version(1, 2));

        // The file above replaced the save, so loading must throw rather than accept it.
        Assert.Throws<SerializationException>(() => PlayerData.instance.LoadData());
    }
}
