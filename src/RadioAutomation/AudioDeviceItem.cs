/*
 * One entry of the sound card list: the output device number and the name cmbAudioDevice shows.
 */
namespace RadioAutomation
{
    public class AudioDeviceItem
    {
        public int DeviceNumber { get; set; }
        public string Name { get; set; } = "";
    }
}
