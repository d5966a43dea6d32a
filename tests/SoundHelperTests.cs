/*
 * Tests SoundHelper against the shared GlobalStatic settings. Each test resets them and captures
 * Console.Out, where each spoken text appears as one line with its rate. Recording playback writes
 * nothing to the console, so the player's progress is read from log.txt instead.
 */
using GlobalParams;
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using TeltaBex;
using Xunit;

namespace SoundHelperTests
{
    /// <summary>
    /// The settings are global, so every test that changes them stays in this one class, whose
    /// tests xunit runs one at a time.
    /// </summary>
    public class SoundHelperTests : IDisposable
    {
        private readonly TextWriter console = Console.Out;
        private readonly StringWriter spoken = new StringWriter();
        private readonly SoundHelper soundHelper;

        public SoundHelperTests()
        {
            // GlobalStatic.Ins is shared by every test, so a value left by an earlier test would
            // change which path SoundHelper takes.
            GlobalStatic.Ins.SoundType = 0;
            GlobalStatic.Ins.SoundSpeed = 0;
            GlobalStatic.Ins.IotSoundType = 0;
            GlobalStatic.Ins.IotSoundSpeed = 0;
            // Console.Out is redirected before the SoundHelper is created, so all speech during
            // the test lands in spoken.
            Console.SetOut(this.spoken);
            this.soundHelper = new SoundHelper();
        }

        public void Dispose()
        {
            this.soundHelper.StopPlay();
            Console.SetOut(this.console);
        }

        [Fact]
        public void PlaySoundQueuesOnlyRecordingsThatExist()
        {
            Assert.True(this.soundHelper.PlaySound("元"));
            Assert.False(this.soundHelper.PlaySound("无此录音"));
            // Type 0 plays recordings and speaks nothing; PlaySound's result only reports whether
            // the recording exists.
            Assert.Equal("", this.spoken.ToString());
        }

        [Fact]
        public void SpeechTypeSpeaksPromptAndAmountAtSavedSpeed()
        {
            GlobalStatic.Ins.SoundType = 1;
            GlobalStatic.Ins.SoundSpeed = 3;
            Assert.True(this.soundHelper.PlaySound("欢迎光临"));
            this.soundHelper.PlayReceiveMoney(12.5m);
            // Lines ends every entry with a newline, one per WriteLine, and the amount 12.5 is
            // spoken as one text with the prompt's rate.
            Assert.Equal(Lines("speech (rate 3): 欢迎光临", "speech (rate 3): 12.5元"), this.spoken.ToString());
        }

        [Fact]
        public void PlaySoundTestFollowsGivenTypeAndSpeed()
        {
            GlobalStatic.Ins.SoundType = 1;
            GlobalStatic.Ins.SoundSpeed = 3;
            // The type-0 call plays the recording and writes nothing; only the type-1 call speaks,
            // at -2 rather than the saved speed 3.
            this.soundHelper.PlaySoundTest("元", 0, 5);
            this.soundHelper.PlaySoundTest("元", 1, -2);
            Assert.Equal(Lines("speech (rate -2): 发米发米"), this.spoken.ToString());
        }

        [Fact]
        public void IotCallsFollowIotSettings()
        {
            GlobalStatic.Ins.SoundSpeed = 3;
            GlobalStatic.Ins.IotSoundType = 1;
            GlobalStatic.Ins.IotSoundSpeed = 5;
            // SoundType is 0, so PlaySound looks for a recording this prompt lacks and returns
            // false; the Iot calls follow IotSoundType 1 and speed 5 and speak instead.
            Assert.False(this.soundHelper.PlaySound("欢迎光临"));
            Assert.True(this.soundHelper.IotPlaySound("欢迎光临"));
            this.soundHelper.IotPlayReceiveMoney(8m);
            this.soundHelper.IotPlaySoundTest("元", 1, -1);
            Assert.Equal(Lines("speech (rate 5): 欢迎光临", "speech (rate 5): 8元", "speech (rate -1): 发米发米"), this.spoken.ToString());
        }

        [Fact]
        public void PlayerPlaysQueueAndAgainAfterRestart()
        {
            // A recording removed after it was queued fails in the player, and its error shows
            // in the log that the player reached it.
            string first = this.QueueVanishing();
            string second = this.QueueVanishing();
            // Both recordings were queued while stopped, so the player must work through a queue
            // filled before StartPlay.
            this.soundHelper.StartPlay();
            WaitForPlayError(first);
            WaitForPlayError(second);
            this.soundHelper.StopPlay();
            string third = this.QueueVanishing();
            this.soundHelper.StartPlay();
            WaitForPlayError(third);
        }

        private string QueueVanishing()
        {
            // A fresh name keeps this run's log entries apart from those earlier runs left in
            // log.txt.
            string name = "gone" + Guid.NewGuid().ToString("N");
            string folder = Path.Combine(GlobalMemory.AppStartPath, "SoundFiles");
            string recording = Path.Combine(folder, name + ".wav");
            File.Copy(Path.Combine(folder, "元.wav"), recording);
            Assert.True(this.soundHelper.PlaySound(name));
            // PlaySound has already accepted the name, so the queued entry now points at a missing
            // file and fails when played.
            File.Delete(recording);
            return name;
        }

        private static void WaitForPlayError(string name)
        {
            string logFile = Path.Combine(GlobalMemory.AppStartPath, "log.txt");
            Stopwatch stopwatch = Stopwatch.StartNew();
            string log = "";
            while (stopwatch.Elapsed < TimeSpan.FromSeconds(10))
            {
                // FileShare.ReadWrite lets the log be read while log4net keeps it open for
                // writing.
                using (StreamReader reader = new StreamReader(new FileStream(logFile, FileMode.OpenOrCreate, FileAccess.Read, FileShare.ReadWrite)))
                {
                    log = reader.ReadToEnd();
                }
                int at = log.IndexOf(name + ".wav");
                if (at >= 0)
                {
                    Assert.Contains("播放错误", log.Substring(0, at));
                    return;
                }
                Thread.Sleep(50);
            }
            Assert.Fail("no play error for " + name + " in " + log);
        }

        private static string Lines(params string[] lines)
        {
            // Lines("a", "b") gives "a", newline, "b", newline, matching two WriteLine calls.
            return string.Join(Environment.NewLine, lines) + Environment.NewLine;
        }
    }
}
