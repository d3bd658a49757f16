/*
 * Runs an action once after a delay, on a timer callback thread. The timer is not returned, so the
 * pending call cannot be cancelled.
 */
using System;
using System.Timers;

namespace CSystemLib.TimersSelf
{
    public class TimerSelf
    {
        public static void SetTimeOut(double intervalMS, Action action)
        {
            System.Timers.Timer timer = new System.Timers.Timer(intervalMS);
            timer.Elapsed += (sender, e) =>
            {
                timer.Enabled = false;
                action();
            };
            // With AutoReset off, Elapsed is raised only once.
            timer.AutoReset = false;
            timer.Enabled = true;
        }
    }
}
