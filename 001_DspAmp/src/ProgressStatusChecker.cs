/*
 * Each call takes the progress window passed in as its state, turns its progress into a percentage
 * and shows it there, then closes the window once its done event is signalled, or as failed after
 * maxCount calls. Any exception during a call is swallowed.
 */
using System.Windows;
using Language;

namespace DspAmp
{
    class ProgressStatusChecker
    {
        private int invokeCount;
        private int maxCount;
        private LanguagePack langpack;

        public ProgressStatusChecker(int count, LanguagePack lp)
        {
            invokeCount = 0;
            maxCount = count;
            langpack = lp;
        }

        public void CheckStatus(object stateInfo)
        {
            try
            {
                WndProgress wnd_progress = (WndProgress)stateInfo;
                // After maxCount calls the job counts as hung and the window closes as failed.
                if (++invokeCount == maxCount)
                {
                    invokeCount = 0;
                    wnd_progress.CloseWindow(false);
                    return;
                }
                // Scales progress to 0–100 between minimum and maximum; for example, progress 50
                // with minimum 0 and maximum 200 gives 25.
                int status = (int)((wnd_progress.progress - wnd_progress.minimum) * 100.0 / (wnd_progress.maximum - wnd_progress.minimum));
                wnd_progress.SetProgress(status);
                // A zero timeout only polls the event, so this call never blocks the thread it
                // runs on.
                if (wnd_progress.done_event.WaitOne(0))
                {
                    wnd_progress.CloseWindow(true);
                }
            }
            catch { }
        }
    }
}
