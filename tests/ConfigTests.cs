/*
 * Round-trips one ConfigData through ConfigDataControl's WriteConfig and ReadConfig in a fresh
 * temp folder. Before anything is written, ReadConfig must give null. The folder is deleted at the
 * end.
 */
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ConfigTests
{
    [Fact]
    public void WriteThenReadGivesTheValuesBack_AndAMissingFileGivesNull()
    {
        string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        var control = new GameObject().AddComponent<ConfigDataControl>();
        control.folderPath = folder + "/Data";
        control.filePath = folder + "/Data/config.zz";
        // Null here is the missing-file case, since nothing has been written under the fresh
        // folder yet.
        Assert.Null(control.ReadConfig());
        control.WriteConfig(new ConfigData { topScore = 42, shadown = 0.6f, BGM = true, dieParticle = false });
        ConfigData read = control.ReadConfig();
        Assert.Equal(42, read.topScore);
        Assert.Equal(0.6f, read.shadown);
        Assert.True(read.BGM);
        Assert.False(read.dieParticle);
        Directory.Delete(folder, true);
    }
}
