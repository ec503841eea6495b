using Microsoft.Extensions.DependencyInjection;
using System;

namespace DalnoVia.Services
{
    /// <summary>
    /// Implementare scheduler basati su Cron Expression. Questo scheduler è derivato da IHostedService Implementing Background Tasks
    /// Implementare script timer background:
    /// https://docs.microsoft.com/en-us/aspnet/core/fundamentals/host/hosted-services?view=aspnetcore-7.0&tabs=visual-studio
    /// Qui un nuget da installare con "Cronos":
    /// https://www.tech2expert.com/task-job-scheduler-cron-expression-asp-net-core/
    /// </summary>
    public static class ScheduledServiceExtensions
    {
        public static IServiceCollection AddCronJob<T>(
            this IServiceCollection services, 
            Action<IScheduleConfig<T>> options) 
            where T : CronJobService
        {
            // The configuration callback is required; it is the only place the cron expression
            // gets set.
            if (options == null)
            {
                throw new ArgumentNullException(nameof(options), @"Please provide Schedule Configurations.");
            }
            var config = new ScheduleConfig<T>();
            options.Invoke(config);
            // The default CronExpression is an empty string, so a callback that does not set it
            // fails here rather than later in CronExpression.Parse.
            if (string.IsNullOrWhiteSpace(config.CronExpression))
            {
                throw new ArgumentNullException(nameof(ScheduleConfig<T>.CronExpression), @"Empty Cron Expression is not allowed.");
            }

            // The config is registered as a singleton keyed by the job type, so each
            // CronJobService subclass resolves its own schedule in its constructor.
            services.AddSingleton<IScheduleConfig<T>>(config);
            services.AddHostedService<T>();
            return services;
        }
    }
}
