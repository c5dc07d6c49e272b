using System;
using System.Windows;
using System.Windows.Threading;
using Microsoft.Xna.Framework;

namespace RalvoRix.Data
{
    /// <summary>
    /// This class wraps the FrameworkDispatcher from XNA, to enable XNA events in Silverlight..
    /// </summary>
    public class XNAAsyncDispatcher : IApplicationService
    {
        DispatcherTimer frameworkDispatcherTimer;
 
        /// <summary>
        /// Creates a new dispatcher with a preconfigured dispatch interval.
        /// </summary>
        /// <param name="dispatchInterval">The dispatch interval rate, in milliseconds (1000 / 30 = 30FPS)</param>
        public XNAAsyncDispatcher(TimeSpan dispatchInterval)
        {
            // The timer runs on the UI thread, so FrameworkDispatcher.Update is called on that
            // thread.
            frameworkDispatcherTimer = new DispatcherTimer();
            frameworkDispatcherTimer.Tick += FrameworkDispatcherTimerTick;
            frameworkDispatcherTimer.Interval = dispatchInterval;
        }
 
        public void FrameworkDispatcherTimerTick(object sender, EventArgs e)
        {
            // XNA needs regular Update calls for its events and audio to work inside a Silverlight
            // app.
            FrameworkDispatcher.Update();
        }
 
        public void StartService(ApplicationServiceContext context)
        {
            // Ticks only while the application service is running; StopService halts them.
            frameworkDispatcherTimer.Start();
        }
 
        public void StopService()
        {
            frameworkDispatcherTimer.Stop();
        }
    }
}
