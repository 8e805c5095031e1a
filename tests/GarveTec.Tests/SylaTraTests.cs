using System;
using System.IO;
using SylaTra;
using Xunit;

public class SylaTraTests : IDisposable
{
    // AppConfig keeps its settings file beside the program, here the test output folder.
    static readonly string IniFile = Path.Combine(AppContext.BaseDirectory, "SylaTra.ini");

    public SylaTraTests() { File.Delete(IniFile); }
    public void Dispose() { File.Delete(IniFile); }

    [Fact]
    public void RecordSettingsAreSavedAndReadBackByANewInstance()
    {
        // What the record settings dialog writes on OK.
        AppConfig config = AppConfig.GetInstanse();
        Assert.Same(config, AppConfig.GetInstanse());
        config.SetOption(OptionEnum.VideoPath, "/tmp/video");
        config.SetOption(OptionEnum.HasAudio, "false");
        config.SetOption(OptionEnum.HasCursor, "false");
        config.SetOption(OptionEnum.VideoExt, "avi");
        config.SetOption(OptionEnum.Quality, "high");
        Assert.False(File.Exists(IniFile));
        config.Save();

        AppConfig read = new AppConfig();
        Assert.Equal("/tmp/video", read.GetOption(OptionEnum.VideoPath));
        Assert.Equal("false", read.GetOption(OptionEnum.HasAudio));
        Assert.Equal("false", read.GetOption(OptionEnum.HasCursor));
        Assert.Equal("avi", read.GetOption(OptionEnum.VideoExt));
        Assert.Equal("high", read.GetOption(OptionEnum.Quality));
        // Options never set keep their defaults through the save.
        Assert.Equal("#FFFFFFFF", read.GetOption(OptionEnum.DefaultRulerBgCol));
    }

    [Fact]
    public void MissingFileOrLinesGiveTheDefaults()
    {
        AppConfig config = new AppConfig();
        Assert.Equal(Environment.GetFolderPath(Environment.SpecialFolder.MyVideos),
            config.GetOption(OptionEnum.VideoPath));
        Assert.Equal("mp4", config.GetOption(OptionEnum.VideoExt));
        Assert.Equal("true", config.GetOption(OptionEnum.HasAudio));
        Assert.Equal("true", config.GetOption(OptionEnum.HasCursor));
        Assert.Equal("middle", config.GetOption(OptionEnum.Quality));
        Assert.Equal("#FF000000", config.GetOption(OptionEnum.DefaultRulerBorderCol));

        // A file holding only some lines (and a stray one) fills the rest with defaults; a value
        // may itself hold '='.
        File.WriteAllLines(IniFile, new[] { "Quality=low", "VideoPath=C:\\a=b", "Unknown=1" });
        config = new AppConfig();
        Assert.Equal("low", config.GetOption(OptionEnum.Quality));
        Assert.Equal("C:\\a=b", config.GetOption(OptionEnum.VideoPath));
        Assert.Equal("mp4", config.GetOption(OptionEnum.VideoExt));
    }
}
