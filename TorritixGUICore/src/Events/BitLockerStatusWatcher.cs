/*
 * Polls BitLocker state on a thread-pool timer and reports changes on the UI thread. StartWatcher
 * seeds the cached in-progress and enabled flags and arms a one-shot timer. Each tick compares
 * fresh readings with that cache, logs what changed, invokes the handler through the application
 * dispatcher and then re-arms the timer, so a slow poll delays the next one instead of overlapping
 * it. The static AppExit flag stops ticking and re-arming for all watchers.
 */
using System;
using System.Threading;
using System.Windows;
using Torritix.Obviria.Logger;
using Torritix.App.Core.Utilities;


namespace Torritix.GUI.Core.Events
{
    public class BitLockerStatusWatcher : IDisposable
    {
        private static readonly ILog _Logger = LogManager.GetLogger(typeof(BitLockerStatusWatcher));

        private OnBitLockerStatusChangedEventHandler _onBitLockerStatusChangedHandler;

        private static readonly int BitLockerTimerInterval = 1000;

        private Timer _bitLockerWatcherTimer;
        private bool _isBitLockerOperationInProgress;
        private bool _isBitLockerEnabled;

        public BitLockerStatusWatcher(OnBitLockerStatusChangedEventHandler onBitLockerStatusChanged)
        {
            _onBitLockerStatusChangedHandler += onBitLockerStatusChanged;
            try {
                // The single-argument Timer constructor creates the timer disarmed, so nothing
                // runs until StartWatcher. A failure is logged and rethrown, and no watcher is
                // constructed.
                _bitLockerWatcherTimer = new Timer(OnBitlockerWatcherTimerTick);
            } catch(Exception ex) {
                _Logger.Debug("Exception while trying to set up a BitLocker watcher timer", ex);
                _bitLockerWatcherTimer = null;
                throw;
            }
        }

        public void Dispose()
        {
            _bitLockerWatcherTimer?.Dispose();
            _bitLockerWatcherTimer = null;
        }

        /// <summary>
        /// The initial values become the baseline, so the first tick reports a change only if the
        /// live state differs from what the caller already knows. Does nothing after Dispose.
        /// </summary>
        public void StartWatcher(bool isBitLockerOperationInProgressInitialValue, bool isBitLockerEnabledInitialValue)
        {
            if (_bitLockerWatcherTimer == null)
                return;
            _isBitLockerOperationInProgress = isBitLockerOperationInProgressInitialValue;
            _isBitLockerEnabled = isBitLockerEnabledInitialValue;
            // A period of Timeout.Infinite makes this a single tick after BitLockerTimerInterval
            // ms; the tick handler re-arms it.
            _bitLockerWatcherTimer.Change(BitLockerTimerInterval, Timeout.Infinite);
        }

        public void StopWatcher()
        {
            _bitLockerWatcherTimer?.Change(Timeout.Infinite, Timeout.Infinite);
        }

        /// <summary>
        /// Static and shared by every watcher; once it is true, ticks return at once and stop
        /// re-arming the timer.
        /// </summary>
        public static bool AppExit { get; set; }

        private void OnBitlockerWatcherTimerTick(object state)
        {
            try {
                if (AppExit) return; //avoid timer-ticks to execute while shutting-down!

                bool isBitLockerOperationInProgressChanged;
                bool isBitLockerOperationInProgress;
                bool isBitLockerEnabledChanged;
                bool isBitLockerEnabled;
                if (IsBitLockerStatusChanged(out isBitLockerOperationInProgressChanged, out isBitLockerOperationInProgress, out isBitLockerEnabledChanged, out isBitLockerEnabled)) {
                    _Logger.Info("BitLocker status has changed");
                    if (isBitLockerOperationInProgressChanged)
                        _Logger.Info(isBitLockerOperationInProgress ? "BitLocker operation is now in progress" : "BitLocker operation has completed");
                    if (isBitLockerEnabledChanged)
                        _Logger.Info(isBitLockerEnabled ? "BitLocker is now on" : "BitLocker is now off");

                    if (_onBitLockerStatusChangedHandler != null && !AppExit)  //avoid timer-ticks to execute while shutting-down!
                        Application.Current.Dispatcher.Invoke(_onBitLockerStatusChangedHandler);
                }
            } catch(Exception ex) {
                // Errors from the BitLocker queries or from the handler are logged and swallowed
                // so that polling continues.
                _Logger.Error(ex.Message, ex);
            } finally {
                // Re-armed in finally so that a failed poll does not stop the watching. After
                // Dispose the field is null and nothing is re-armed.
                if (!AppExit)
                    _bitLockerWatcherTimer?.Change(BitLockerTimerInterval, Timeout.Infinite);
            }
        }

        /// <summary>
        /// Compares fresh readings with the cached fields, updates the cache and reports each
        /// flag's change separately. Example: a cache of (in progress false, enabled true) with
        /// readings (true, true) sets only the first changed flag, stores true and returns true;
        /// the next identical reading returns false.
        /// </summary>
        private bool IsBitLockerStatusChanged(out bool isBitLockerOperationInProgressChanged, out bool isBitLockerOperationInProgress, out bool isBitLockerEnabledChanged, out bool isBitLockerEnabled)
        {
            isBitLockerOperationInProgressChanged = false;
            isBitLockerEnabledChanged = false;

            isBitLockerOperationInProgress = BitLocker.IsBitLockerOperationInProgress();
            isBitLockerEnabled = BitLocker.IsBitLockerEnabled();

            if (isBitLockerOperationInProgress != _isBitLockerOperationInProgress) {
                isBitLockerOperationInProgressChanged = true;
                _isBitLockerOperationInProgress = isBitLockerOperationInProgress;
            }
            if (isBitLockerEnabled != _isBitLockerEnabled) {
                isBitLockerEnabledChanged = true;
                _isBitLockerEnabled = isBitLockerEnabled;
            }
            return isBitLockerOperationInProgressChanged || isBitLockerEnabledChanged;
        }
    }
}
