using GlobalParams;
using System;
using System.Threading;
using TeltaBex;

namespace SoundExample
{
    /// <summary>
    /// Usage: SoundExample.exe amount prompt. Plays the prompt and announces the amount with
    /// recordings, then again with speech.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            decimal money = decimal.Parse(args[0]);
            SoundHelper soundHelper = new SoundHelper();
            soundHelper.StartPlay();
            Console.WriteLine("words: " + new ConvertMoney().ConvertSum(money));
            for (int type = 0; type < 2; type++)
            {
                GlobalStatic.Ins.SoundType = type;
                bool found = soundHelper.PlaySound(args[1]);
                Console.WriteLine("type " + type + ", recording for " + args[1] + " found: " + found);
                soundHelper.PlayReceiveMoney(money);
            }
            // SoundHelper does not tell when its queue is empty; the recordings are short.
            Thread.Sleep(1000);
            soundHelper.StopPlay();
        }
    }
}
