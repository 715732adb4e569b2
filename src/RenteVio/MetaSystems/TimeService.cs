using System;

namespace RenteVio.MetaSystems
{
    /// <summary>
    /// Tells the current time to the meta systems (offers, timers). The answer is the device's UTC
    /// clock; the request reports Finished once the time is known.
    /// </summary>
    public static class TimeService
    {
        public static TimeRequest GetCurrentTime(Action<DateTime> onTimeReceived)
        {
            var request = new TimeRequest();
            DateTime now = DateTime.UtcNow;
            request.Finish();
            onTimeReceived?.Invoke(now);
            return request;
        }
    }
}
