/*
 * Speaks prompts in one of two ways: it queues .wav files from a SoundFiles folder under the app
 * start path for one background thread to play in order, or it hands text to a SoundSpeech
 * instance when the configured sound type is nonzero and GlobalMemory.IsSoundTypeSystem is true.
 * Callers enqueue file paths and set a manual-reset signal, and the worker thread waits on that
 * signal only when the queue is empty. Queued files are heard only after StartPlay has run;
 * StopPlay wakes the thread to exit and forgets it so StartPlay can build a new one. The Iot
 * methods mirror the others but read the Iot settings and use iotSpeech, while sharing the same
 * queue.
 */
using GlobalParams;
using LogFileHelper;
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Media;
using System.Threading;

namespace TeltaBex
{
    public class SoundHelper
    {
        private Thread playThread;
        /// <summary>
        /// Starts signaled (see constructor), so the worker's first empty-queue wait passes at
        /// once, finds nothing to dequeue, and then blocks on the next pass.
        /// </summary>
        private ManualResetEvent signal;
        private ConcurrentQueue<string> soundQueue;
        private SoundSpeech speech;
        private SoundSpeech iotSpeech;
        private string soundExtension;
        private string soundFolder;
        /// <summary>
        /// Written by StartPlay and StopPlay on the caller's thread and read by the worker only
        /// after a wait or between files.
        /// </summary>
        private bool isStopped;

        public void StartPlay() //开启处理线程
        {
            // Cleared before the null check, so calling StartPlay again while a worker is already
            // running only clears a pending stop request.
            this.isStopped = false;
            if (this.playThread != null)
            {
                return;
            }
            this.playThread = new Thread(delegate ()
            {
                // One player is reused for every file; it is replaced only after a playback
                // exception.
                SoundPlayer soundPlayer = new SoundPlayer();
                while (true)
                {
                    try
                    {
                        if (this.soundQueue.IsEmpty)
                        {
                            // Reset right after waking so that the next empty-queue check blocks
                            // until another caller sets the signal.
                            this.signal.WaitOne();
                            this.signal.Reset();
                        }
                        // Checked after waking, so StopPlay's Set makes the loop exit; files still
                        // in the queue stay there.
                        if (this.isStopped)
                        {
                            break;
                        }
                        string soundLocation = "";
                        // This can fail when the thread was woken with nothing queued, in which
                        // case the loop goes round and waits again.
                        if (this.soundQueue.TryDequeue(out soundLocation))
                        {
                            soundPlayer.SoundLocation = soundLocation;
                            // Blocks until the file ends, which keeps files playing one after
                            // another in queue order.
                            soundPlayer.PlaySync();
                        }
                    }
                    catch (Exception ex)
                    {
                        // The error is logged and the player recreated, and the loop keeps
                        // running, so one unplayable file does not end the thread.
                        LogFileHelper.LogHelper.Log.Fatal("播放错误:", ex);
                        try
                        {
                            soundPlayer.Stop();
                            soundPlayer = new SoundPlayer();
                        }
                        catch
                        {
                        }
                    }
                }
            });
            this.playThread.IsBackground = true;
            this.playThread.Start();
        }

        public bool PlaySound(string str)
        {
            // Returns false only when the .wav file is missing; the speech branch always returns
            // true.
            if (GlobalStatic.Ins.SoundType == 0 || !GlobalMemory.IsSoundTypeSystem)
            {
                string soundLocation = Path.Combine(this.soundFolder, str + this.soundExtension);
                if (File.Exists(soundLocation))
                {
                    this.soundQueue.Enqueue(soundLocation);
                    this.signal.Set();
                    return true;
                }
                return false;
            }
            this.speech.Rate = GlobalStatic.Ins.SoundSpeed;
            this.speech.PlayAsync(str);
            return true;
        }

        public void PlayReceiveMoney(decimal _money)
        {
            if (GlobalStatic.Ins.SoundType == 0 || !GlobalMemory.IsSoundTypeSystem)
            {
                // Each character of the converted amount plus 元 is looked up as its own .wav file;
                // if ConvertSum yields three characters, four files are tried, the last being
                // 元.wav, and missing ones are skipped silently.
                char[] array = (new ConvertMoney().ConvertSum(_money) + "元").ToCharArray();
                for (int i = 0; i < array.Length; i++)
                {
                    char c = array[i];
                    string soundLocation = Path.Combine(this.soundFolder, c.ToString() + this.soundExtension);
                    if (File.Exists(soundLocation))
                    {
                        this.soundQueue.Enqueue(soundLocation);
                    }
                }
                // Set once after all parts are queued, so the worker plays the whole sequence in a
                // row.
                this.signal.Set();
                return;
            }
            this.speech.Rate = GlobalStatic.Ins.SoundSpeed;
            // Speech gets the decimal's default string form, not the ConvertSum text.
            this.speech.PlayAsync(_money + "元");
        }

        public void PlaySoundTest(string str, int type, int speed)
        {
            // The branch depends on the type argument rather than the saved settings or
            // IsSoundTypeSystem, and str is used only for the file branch.
            if (type == 0)
            {
                string soundLocation = Path.Combine(this.soundFolder, str + this.soundExtension);
                if (File.Exists(soundLocation))
                {
                    this.soundQueue.Enqueue(soundLocation);
                    this.signal.Set();
                }
                return;
            }
            this.speech.Rate = speed;
            this.speech.PlayAsyncTest();
        }

        public bool IotPlaySound(string str)
        {
            if (GlobalStatic.Ins.IotSoundType == 0 || !GlobalMemory.IsSoundTypeSystem)
            {
                string soundLocation = Path.Combine(this.soundFolder, str + this.soundExtension);
                if (File.Exists(soundLocation))
                {
                    this.soundQueue.Enqueue(soundLocation);
                    this.signal.Set();
                    return true;
                }
                return false;
            }
            this.iotSpeech.Rate = GlobalStatic.Ins.IotSoundSpeed;
            this.iotSpeech.PlayAsync(str);
            return true;
        }

        public void IotPlayReceiveMoney(decimal _money)
        {
            if (GlobalStatic.Ins.IotSoundType == 0 || !GlobalMemory.IsSoundTypeSystem)
            {
                char[] array = (new ConvertMoney().ConvertSum(_money) + "元").ToCharArray();
                for (int i = 0; i < array.Length; i++)
                {
                    char c = array[i];
                    string soundLocation = Path.Combine(this.soundFolder, c.ToString() + this.soundExtension);
                    if (File.Exists(soundLocation))
                    {
                        this.soundQueue.Enqueue(soundLocation);
                    }
                }
                this.signal.Set();
                return;
            }
            this.iotSpeech.Rate = GlobalStatic.Ins.IotSoundSpeed;
            this.iotSpeech.PlayAsync(_money + "元");
        }

        public void IotPlaySoundTest(string str, int type, int speed)
        {
            if (type == 0)
            {
                string soundLocation = Path.Combine(this.soundFolder, str + this.soundExtension);
                if (File.Exists(soundLocation))
                {
                    this.soundQueue.Enqueue(soundLocation);
                    this.signal.Set();
                }
                return;
            }
            this.iotSpeech.Rate = speed;
            this.iotSpeech.PlayAsyncTest();
        }

        public void StopPlay()
        {
            try
            {
                // Set before the signal so the woken worker sees the flag; any exception from
                // Abort is ignored, and playThread is cleared so that StartPlay creates a fresh
                // thread.
                this.isStopped = true;
                this.signal.Set();
                try
                {
                    this.playThread.Abort();
                }
                catch
                {
                }
                this.playThread = null;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Fatal("关闭声音系统:", ex);
            }
        }

        public SoundHelper()
        {
            this.signal = new ManualResetEvent(true);
            this.soundQueue = new ConcurrentQueue<string>();
            this.soundExtension = ".wav";
            this.soundFolder = Path.Combine(GlobalMemory.AppStartPath, "SoundFiles");
            this.speech = new SoundSpeech();
            this.iotSpeech = new SoundSpeech();
        }
    }
}
