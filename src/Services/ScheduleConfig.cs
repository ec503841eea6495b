using System;

namespace DalnoVia.Services
{
    /// <summary>
    /// The schedule config.
    /// </summary>
    /// <typeparam name="T">
    /// Type
    /// </typeparam>
    public class ScheduleConfig<T> : IScheduleConfig<T>
    {
        /// <summary>
        /// Gets or sets the cron expression.
        /// </summary>
        public string CronExpression { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets the time zone info.
        /// </summary>
        public TimeZoneInfo TimeZoneInfo { get; set; } = TimeZoneInfo.Local;
    }
}
