/*
 * Wraps a System.Speech synthesizer for asynchronous speech output. The constructor decides once
 * whether speech works and records the result in a private flag and in
 * GlobalParams.GlobalMemory.IsSoundTypeSystem. When the flag is false, every member does nothing,
 * and Rate reports 0.
 */
using System;
using System.Speech.Synthesis;

namespace TeltaBex
{
    public class SoundSpeech
    {
        SpeechSynthesizer synth;
        /// <summary>
        /// Guards every use of synth and stays false if construction failed, so a disposed synth is
        /// never touched.
        /// </summary>
        private bool SystemSpeechEnable = false;

        public int Rate
        {
            get
            {
                if (SystemSpeechEnable == true)
                {
                    return synth.Rate;
                }
                else
                {
                    return 0;
                }
            }
            set
            {
                if (SystemSpeechEnable == true)
                {
                    // Writes the rate only when it differs from the current value.
                    if (synth.Rate != value)
                    {
                        //语速
                        synth.Rate = value;
                    }
                }
            }
        }

        public SoundSpeech()
        {
            try
            {
                synth = new SpeechSynthesizer();
                {
                    synth.Rate = 0;
                    synth.SetOutputToDefaultAudioDevice();

                    SystemSpeechEnable = true;
                    GlobalParams.GlobalMemory.IsSoundTypeSystem = true;
                }
            }
            catch (Exception e)
            {
                // synth is still null here when the SpeechSynthesizer constructor itself threw.
                if (synth != null)
                {
                    synth.Dispose();
                }
                SystemSpeechEnable = false;
                GlobalParams.GlobalMemory.IsSoundTypeSystem = false;

                LogFileHelper.LogHelper.Log.Warn("启用微软小娜语音功能失败，使用人类语音播放。", e);
            }
        }

        public void PlayAsync(string word)
        {
            if (SystemSpeechEnable == false)
            {
                return;
            }

            try
            {
                // Queues the text and returns without waiting; exceptions thrown by this call are
                // logged, not propagated.
                synth.SpeakAsync(word);
            }
            catch (Exception e)
            {
                LogFileHelper.LogHelper.Log.Fatal("调用TTS播放函数异常", e);
            }
        }

        public void PlayAsyncTest()
        {
            if (SystemSpeechEnable == false)
            {
                return;
            }

            try
            {
                // Cancels pending speech first so the test phrase plays immediately rather than
                // after queued text.
                synth.SpeakAsyncCancelAll();

                synth.SpeakAsync("发米发米");
            }
            catch (Exception e)
            {
                LogFileHelper.LogHelper.Log.Fatal("调用TTS播放函数异常", e);
            }
        }

    }
}
