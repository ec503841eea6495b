using System;
using System.Threading;
using System.Threading.Tasks;
using Cronos;
using Microsoft.Extensions.Hosting;

namespace DalnoVia.Services
{
    //Implementare una Classe CronJobService che implementa IHostedService.

    public abstract class CronJobService : IHostedService, IDisposable
    {
        /// <summary>
        /// The timer is replaced on every run: each tick disposes it and ScheduleJob creates a
        /// fresh one-shot timer for the next cron occurrence.
        /// </summary>
        private System.Timers.Timer _timer;
        private readonly CronExpression _expression;
        private readonly TimeZoneInfo _timeZoneInfo;
        private volatile bool _stopped;

        protected CronJobService(string cronExpression, TimeZoneInfo timeZoneInfo)
        {
            // The cron text is parsed once here, so an invalid expression throws at construction
            // and the hosted service never starts.
            _expression = CronExpression.Parse(cronExpression);
            _timeZoneInfo = timeZoneInfo;
        }

        //StartAsync - Questo metodo schedula l'esecuzione del metodo DoWork secondo le espressioni cron specificate. Questo metodo viene eseguito quando l'host è in esecuzione.
        public virtual async Task StartAsync(CancellationToken cancellationToken)
        {
            _stopped = false;
            await ScheduleJob(cancellationToken);
        }

        protected virtual async Task ScheduleJob(CancellationToken cancellationToken)
        {
            // If the expression has no future occurrence, no timer is created and the job never
            // runs.
            var next = _expression.GetNextOccurrence(DateTimeOffset.Now, _timeZoneInfo);
            if (next.HasValue)
            {
                // The delay is measured from a second reading of the clock, so it can reach zero
                // or below when the occurrence is very close.
                var delay = next.Value - DateTimeOffset.Now;
                if (delay.TotalMilliseconds <= 0)   // prevent non-positive values from being passed into Timer
                {
                    // Retrying gets the next occurrence from a later time, which keeps a
                    // non-positive interval away from the Timer constructor.
                    await ScheduleJob(cancellationToken);
                    return;
                }
                _timer = new System.Timers.Timer(delay.TotalMilliseconds);
                _timer.Elapsed += async (_, _) =>
                {
                    // The timer is disposed before the work runs, so a run that takes longer than
                    // the interval cannot overlap the next one.
                    _timer.Dispose();  // reset and dispose timer
                    _timer = null;

                    // The handler is async void: an error of DoWork is caught here, or it would end
                    // the process, and the next run is scheduled all the same.
                    try
                    {
                        if (!cancellationToken.IsCancellationRequested && !_stopped)
                            await DoWork(cancellationToken);
                    }
                    catch (Exception ex)
                    {
                        Console.Error.WriteLine(ex);
                    }

                    // The next occurrence is computed only after DoWork finishes, so an occurrence
                    // that passes during a long run is skipped, not queued; none after StopAsync.
                    if (!cancellationToken.IsCancellationRequested && !_stopped)
                        await ScheduleJob(cancellationToken);    // reschedule next
                };
                _timer.Start();
            }
            await Task.CompletedTask;
        }

        //DoWork - Questo metodo viene chiamato periodicamente dal metodo ScheduleJob. Viene fornito un meccanismo di sospensione tramite l'await Task.Delay(5000, cancellationToken). Questa attività può essere sostituita da una libreria lunga in esecuzione.
        public virtual async Task DoWork(CancellationToken cancellationToken)
        {
            await Task.Delay(5000, cancellationToken);  // do the work
        }

        //StopAsync - Quando l'host si chiude, lo scheduler si ferma.
        public virtual async Task StopAsync(CancellationToken cancellationToken)
        {
            _stopped = true;
            if (_timer != null)
                _timer.Stop();
            await Task.CompletedTask;
        }

        //Dispose - Questo metodo viene chiamato per liberare tutte le risorse. Questo metodo è dichiarato Virtual e può essere utilizzato dalle classi di implementazione se necessario liberare risorse.
        public virtual void Dispose()
        {
            _timer?.Dispose();
            GC.SuppressFinalize(this);
        }
    }
}
