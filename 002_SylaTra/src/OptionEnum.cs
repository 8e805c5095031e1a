/*
 * Names the settings that the windows read and store through AppConfig.
 */
namespace SylaTra
{
    public enum OptionEnum
    {
        DocPath, VideoPath, VideoExt,HasAudio,HasCursor,Quality, DefaultRulerBgCol, DefaultRulerBorderCol
    }
}
