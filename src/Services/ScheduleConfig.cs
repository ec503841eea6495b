/*
 * Holds the cron expression and time zone that AddCronJob fills and registers.
 */
using System;

namespace DalnoVia.Services
{
    public class ScheduleConfig<T> : IScheduleConfig<T>
    {
        public string CronExpression { get; set; } = string.Empty;

        public TimeZoneInfo TimeZoneInfo { get; set; } = TimeZoneInfo.Local;
    }
}
