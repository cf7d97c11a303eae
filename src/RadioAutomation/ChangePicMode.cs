/*
 * What ChangePic shows: the normal picture, or the still one while a track starts and once it
 * plays.
 */
namespace RadioAutomation
{
    public enum ChangePicMode
    {
        Normal,
        Start,
        End
    }
}
