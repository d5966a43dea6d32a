// Stand-in for System.Speech's SpeechSynthesizer, the Windows speech engine, which Mono lacks.
// It has only the members that SoundSpeech calls and speaks nothing: each text that it is asked
// to speak is written, with the rate in force, as one line to standard output.
using System;

namespace System.Speech.Synthesis
{
    public class SpeechSynthesizer : IDisposable
    {
        public int Rate { get; set; }

        public void SetOutputToDefaultAudioDevice()
        {
        }

        public void SpeakAsync(string textToSpeak)
        {
            Console.WriteLine("speech (rate " + this.Rate + "): " + textToSpeak);
        }

        public void SpeakAsyncCancelAll()
        {
        }

        public void Dispose()
        {
        }
    }
}
