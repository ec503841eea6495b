/*
 * Settings contract: a cron expression plus the time zone interpreting it.
 */
using System;

namespace DalnoVia.Services
{
    public interface IScheduleConfig<T>
    {
        string CronExpression { get; set; }
        TimeZoneInfo TimeZoneInfo { get; set; }
    }
}
