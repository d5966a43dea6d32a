using System;

namespace GlobalParams
{
    /// <summary>
    /// The saved sound settings: type 0 plays recordings, any other type speaks; the Iot members
    /// are the same for the connected device.
    /// </summary>
    public class GlobalStatic
    {
        public static readonly GlobalStatic Ins = new GlobalStatic();

        public int SoundType { get; set; }

        public int SoundSpeed { get; set; }

        public int IotSoundType { get; set; }

        public int IotSoundSpeed { get; set; }
    }

    public static class GlobalMemory
    {
        /// <summary>
        /// Written by SoundSpeech: true when the speech synthesizer started.
        /// </summary>
        public static bool IsSoundTypeSystem { get; set; }

        /// <summary>
        /// The program's own folder, where SoundFiles/ lies.
        /// </summary>
        public static string AppStartPath { get; set; } = AppDomain.CurrentDomain.BaseDirectory;
    }
}
