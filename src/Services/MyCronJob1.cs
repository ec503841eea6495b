/*
 * Runs on the cron schedule inherited from CronJobService and, on each run, sends push messages
 * for queued notifications. DoWork reads the oldest notification row whose pidattim is null from
 * the LORMEDEX database. It then looks up the device tokens stored for that row's technician and
 * company in the ApiStr database and posts one data-only request per token to the URL under
 * CronJobs:MyCronJob1:FcmSendUrl. Finally it stamps pidattim on the row so later runs skip it.
 * Each step opens its own short-lived DbContext built from IConfiguration, so no database state is
 * shared between runs.
 */
namespace DalnoVia.Services
{
    using FirebaseAdmin;
    using FirebaseAdmin.Messaging;
    using Google.Apis.Auth.OAuth2;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.Extensions.Configuration;
    using Microsoft.Extensions.Logging;
    using Newtonsoft.Json;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Text;
    using System.Threading;
    using System.Threading.Tasks;
    //Servizi #
    //https://stackoverflow.com/questions/67466606/asp-net-core-web-api-to-execute-a-function-at-regular-intervals
    //https://supportcenter.quovadis.eu/hc/en-us/articles/4405943550226-Enabling-Firebase-Cloud-Messaging-for-the-Mobile-ID-app-on-Android-Q-
    //https://www.c-sharpcorner.com/uploadfile/abhikumarvatsa/how-to-send-push-notification-on-android-devices-using-firebase-cloud/
    //https://www.devhandbook.com/development_environment/send-text-notification-via-fcm-message/
    //https://firebase.google.com/docs/cloud-messaging/send-message?hl=it

    //MESSAGGI SENZA PAYLOD
    //https://pusher.com/tutorials/push-notifications-react-native/
    //https://stackoverflow.com/questions/63314672/how-to-remove-notification-payload-from-a-firebase-message
    //https://firebase.google.com/docs/cloud-messaging/server?hl=it
    //https://firebase.google.com/docs/cloud-messaging/concept-options?hl=it

    public class MyCronJob1 : CronJobService
    {
        private readonly ILogger<MyCronJob1> _logger;

        /// <summary>
        /// Read on every run for the two connection strings and the send URL.
        /// </summary>
        public IConfiguration Configuration { get; }

        /// <summary>
        /// config is the IScheduleConfig&lt;MyCronJob1&gt; singleton that AddCronJob registers; the
        /// base constructor parses its cron expression, so an invalid expression fails when the
        /// host builds this service.
        /// </summary>
        public MyCronJob1(
            IScheduleConfig<MyCronJob1> config, 
            ILogger<MyCronJob1> logger, 
            IConfiguration configuration)
            : base(config.CronExpression, config.TimeZoneInfo)
        {
            _logger = logger;
            Configuration = configuration;
        }

        /// <summary>
        /// Only logs; base.StartAsync arms the timer for the next cron occurrence.
        /// </summary>
        public override Task StartAsync(CancellationToken cancellationToken)
        {
            _logger.LogInformation("MessagePushJob 1 starts.");
            return base.StartAsync(cancellationToken);
        }

        /// <summary>
        /// Runs synchronously on the timer thread and returns an already completed task. Any
        /// exception from reading, token lookup, sending or marking lands in the catch below, which
        /// only logs it, so the base class still schedules the next run.
        /// </summary>
        public override Task DoWork(CancellationToken cancellationToken)
        {
            _logger.LogInformation("{now} MessagePushJob 1 is working.", DateTime.Now.ToString("T"));

            // Codice Job
            try
            {
                //Leggere Queue SQL per Messaggi da inviare 
                List<DalnoVia.Models.Notifiche> lstNot = readNotify();
                // Logs one line per notification; piserial is written under the label data.
                foreach (DalnoVia.Models.Notifiche nn in lstNot)
                {
                    StringBuilder rsplog = new StringBuilder();
                    rsplog.Append("tecnico: " + nn.picodtec + " ");
                    rsplog.Append("azienda: " + nn.picodazi + " ");
                    rsplog.Append("data: " + nn.piserial + " ");
                    _logger.LogInformation(rsplog.ToString());
                }
                // A notification with no stored token yields no message yet is still marked below;
                // one with three tokens yields three sends.
                List<MexPush> mxs = fillMex( lstNot);
                foreach (MexPush mx in mxs)
                {
                    // Inside PushFCM_Sync the literal title and the body only feed local strings;
                    // the request carries just myData = true, and the returned response text is
                    // not checked here.
                    PushFCM_Sync(mx.token, "Title", mx.body);
                }
                // Reached only if every send returned; a send that throws skips marking, so the
                // same row is read again on the next run and devices that already got it receive
                // it again.
                markNotify2(lstNot);
            }
            catch (Exception ex)
            {
                // Prefers the inner exception's message when there is one, so a wrapped failure
                // logs its cause rather than the wrapper's text.
                var msgerr = ex.InnerException != null ? ex.InnerException.Message : ex.Message;
                _logger.LogInformation(" MessagePushJob KO !!!! :" + msgerr, string.Empty);
            }
            return Task.CompletedTask;
        }

        public override Task StopAsync(CancellationToken cancellationToken)
        {
            _logger.LogInformation("MessagePushJob 1 is stopping.");
            return base.StopAsync(cancellationToken);
        }
        /// <summary>
        /// Returns at most one row because of Take(1): the unsent notification (pidattim null) with
        /// the lowest piserial, so a backlog of N rows needs N runs. piserial is a string, so
        /// ordering is textual, for example "10" before "9" unless values are padded. An empty
        /// queue gives an empty list, and DoWork then only logs.
        /// </summary>
        private List<DalnoVia.Models.Notifiche> readNotify()
        { 
            List<DalnoVia.Models.Notifiche> recordNotifiche = new List<DalnoVia.Models.Notifiche>();
            // A new DbContext is built on every run from the "LORMEDEX" connection string instead
            // of being taken from dependency injection.
            var optionsBuilder = new DbContextOptionsBuilder<DalnoVia.Models.Evredex_dbcontext.LORMEDEX_NOTIFICHEDbContext>();

            optionsBuilder.UseSqlServer(Configuration.GetConnectionString("LORMEDEX"));

            using (var ctx = new DalnoVia.Models.Evredex_dbcontext.LORMEDEX_NOTIFICHEDbContext(optionsBuilder.Options))
            {
                List<DalnoVia.Models.Notifiche> lstNotif = ctx.Notif
                    .Where(t => t.pidattim == null)
                    .OrderBy(t => t.piserial)
                    .Take(1)
                    .ToList();
                // The rows are copied out before the using block disposes the context, so they
                // come back no longer tracked by any live context.
                foreach (DalnoVia.Models.Notifiche notifRow in lstNotif)
                {
                    recordNotifiche.Add(notifRow);
                }
            }
            return recordNotifiche;
        }
        /// <summary>
        /// One outgoing message per device token, carrying its source notification so it can be
        /// marked afterwards; fillMex never sets title.
        /// </summary>
        private class MexPush
        {
            public string tenant { get; set; }
            public string usr { get; set; }
            public string token { get; set; }
            public string title { get; set; }
            public string body { get; set; }
            public DalnoVia.Models.Notifiche notifi { get; set; }
        }

        /// <summary>
        /// Stamps the local time into pidattim of each message's notification through a fresh
        /// context. Setting the entry state to Modified attaches the untracked entity and makes
        /// SaveChanges update all its columns by key. Saving inside the loop commits each row on
        /// its own, so a failure partway through leaves earlier rows marked.
        /// </summary>
        private void markNotify(List<MexPush> lst)
        {
            var optionsBuilder = new DbContextOptionsBuilder<DalnoVia.Models.Evredex_dbcontext.LORMEDEX_NOTIFICHEDbContext>();
            optionsBuilder.UseSqlServer(Configuration.GetConnectionString("LORMEDEX"));

            using (var ctx = new DalnoVia.Models.Evredex_dbcontext.LORMEDEX_NOTIFICHEDbContext(optionsBuilder.Options))
            {
                foreach (MexPush rec in lst)
                {
                    DalnoVia.Models.Notifiche notifica = rec.notifi;
                    notifica.pidattim = DateTime.Now;
                    ctx.Entry(notifica).State = EntityState.Modified;
                    ctx.SaveChanges();
                }
            }
        }

        /// <summary>
        /// Same marking as markNotify, but over the notification list itself, so a row that matched
        /// several tokens is updated once rather than once per token.
        /// </summary>
        private void markNotify2(List<DalnoVia.Models.Notifiche> lst)
        {
            var optionsBuilder = new DbContextOptionsBuilder<DalnoVia.Models.Evredex_dbcontext.LORMEDEX_NOTIFICHEDbContext>();
            optionsBuilder.UseSqlServer(Configuration.GetConnectionString("LORMEDEX"));

            using (var ctx = new DalnoVia.Models.Evredex_dbcontext.LORMEDEX_NOTIFICHEDbContext(optionsBuilder.Options))
            {
                foreach (DalnoVia.Models.Notifiche rec in lst)
                {
                    // A non-null pidattim is what keeps readNotify from returning this row again.
                    rec.pidattim = DateTime.Now;
                    ctx.Entry(rec).State = EntityState.Modified;
                    ctx.SaveChanges();
                }
            }
        }
        /// <summary>
        /// Builds the message list from the ApiStr database. For each notification, every Token row
        /// whose usr equals picodtec and whose tenant equals picodazi becomes one message, and its
        /// body is the notification's piserial. The options are built once, but a new
        /// TokenDbContext is opened per notification.
        /// </summary>
        private List<MexPush> fillMex(List<DalnoVia.Models.Notifiche> lst)
        {
            List<MexPush> mexs = new List<MexPush>();
            var optionsBuilder = new DbContextOptionsBuilder<DalnoVia.Models.TokenDbContext>();

            optionsBuilder.UseSqlServer(Configuration.GetConnectionString("ApiStr"));
            foreach (var nn in lst)
            {
                using (var ctx = new DalnoVia.Models.TokenDbContext(optionsBuilder.Options))
                {
                    string mexBody = nn.piserial;
                    List<DalnoVia.Models.Token> mexToken = ctx.tok.Where(c=> c.usr.Equals(nn.picodtec) && c.tenant.Equals(nn.picodazi)).ToList();
                    foreach (DalnoVia.Models.Token tokenRow in mexToken)
                    {
                        MexPush mex = new MexPush();
                        mex.tenant = tokenRow.tenant;
                        mex.usr = tokenRow.usr;
                        mex.token = tokenRow.token;
                        mex.body = mexBody;
                        mex.notifi= nn;
                        mexs.Add(mex);
                    }
                }
            }
            return mexs;
        }

        /// <summary>
        /// Sends through the Firebase Admin SDK rather than raw HTTP. The default FirebaseApp is
        /// created on the first call from private_key.json, a path relative to the working
        /// directory, and reused afterwards. The message carries both a visible notification and
        /// data entries, with the default sound on iOS and high priority on Android. Failures are
        /// logged and not rethrown.
        /// </summary>
        private void pushMex(string title,string body, string tokenDevice)
        {
            StringBuilder rsplog = new StringBuilder();
            // The title gets a dash and the value of PoloController.getCpccchk(4) appended; the
            // body gets a dash and a 14-digit local timestamp in yyyyMMddHHmmss form, so body 42
            // becomes 42- followed by those digits.
            string newTitle = title + "-" + DalnoVia.Controllers.PoloController.getCpccchk(4);
            string newbody = body + "-" + DateTime.Now.ToString("yyyyMMddHHmmss");
            try
            {
                // Creating a second default app throws, so this check keeps repeated runs on the
                // one instance.
                if (FirebaseApp.DefaultInstance == null)
                {
                    FirebaseApp.Create(new AppOptions
                    {
                        Credential = GoogleCredential.FromFile(@"private_key.json")  // file prelevato dalla console firebase:
                    });
                }
                
                var message = new FirebaseAdmin.Messaging.Message()
                {
                    Apns = new ApnsConfig()
                    {
                        Aps = new Aps()
                        {
                            Sound = "default"
                        }
                    },
                    Android = new AndroidConfig()
                    {
                        Notification = new AndroidNotification()
                        {
                            Sound = "default",
                            Priority = NotificationPriority.HIGH
                        },
                        Data = new Dictionary<string, string>()
                        {
                            { "myData3", "1234522222" },
                        },
                    },

                    Token = tokenDevice,

                    //Data Layload senza appartenere ad Azioni di Notifica standards
                    Data = new Dictionary<string, string>()
                    {
                        { "myData", "123457777" }
                    },

                    //Stessi metodi per Notification di Ottima compatibilità XAMARIN Forms
                    Notification = new Notification
                    {
                        Title = newTitle,
                        Body = newbody
                    },
                };

                // Result blocks the calling thread until the send completes, and a failure arrives
                // wrapped in AggregateException, which is why the catch prefers the inner message.
                var response = FirebaseMessaging.DefaultInstance.SendAsync(message).Result;
                rsplog.AppendLine("MessagePushJob OK");
                rsplog.AppendLine("response:" + response);
                rsplog.AppendLine("title:" + newTitle);
                rsplog.AppendLine("body:" + newbody);
                rsplog.AppendLine("===================");
                _logger.LogInformation(rsplog.ToString());
            }
            catch (Exception ex)
            {
                var msgerr = ex.InnerException != null ? ex.InnerException.Message : ex.Message;
                _logger.LogInformation(" MessagePushJob KO !!!! :{msgerr}", msgerr);
            }
        }
        /// <summary>
        /// Posts the decorated title and body as a data payload to the configured send URL, with a
        /// server key header and a sender id header. Returns the server's response text on success,
        /// or the exception message on any failure, so callers get a string either way.
        /// </summary>
        private string PushFCM_Notification(string deviceId, string title, string body)
        {
            StringBuilder rsplog = new StringBuilder();

            string newTitle = title + "-" + DalnoVia.Controllers.PoloController.getCpccchk(4);
            string newbody = body + "-" + DateTime.Now.ToString("yyyyMMddHHmmss");
            try
            {
                var serverKey = "<FCM_SERVER_KEY>";
                var senderId = "<FCM_SENDER_ID>";

                WebRequest tRequest = WebRequest.Create(Configuration["CronJobs:MyCronJob1:FcmSendUrl"]);
                tRequest.Method = "post";
                tRequest.ContentType = "application/json";

                // The single-string Add overload takes the text before the colon as the header
                // name.
                tRequest.Headers.Add(string.Format("Authorization: key={0}", serverKey));
                tRequest.Headers.Add(string.Format("Sender: id={0}", senderId));


                var data = new
                {
                    to = deviceId,
                    data = new
                    {
                        body = newbody,
                        title = newTitle
                    }
                };

                // ContentLength must be set from the UTF-8 byte count before the request stream is
                // opened; indentation only changes that count.
                var json = JsonConvert.SerializeObject(data, Newtonsoft.Json.Formatting.Indented);
                Byte[] byteArray = Encoding.UTF8.GetBytes(json);
                tRequest.ContentLength = byteArray.Length;
                System.IO.Stream dataStream = tRequest.GetRequestStream();
                // Closing the request stream completes the upload; GetResponse then throws
                // WebException for a non-success status.
                try { dataStream.Write(byteArray, 0, byteArray.Length); } finally { dataStream.Close(); }
                using WebResponse tResponse = tRequest.GetResponse();
                dataStream = tResponse.GetResponseStream();
                using StreamReader tReader = new StreamReader(dataStream);
                String sResponseFromServer = tReader.ReadToEnd();
                tReader.Close();
                dataStream.Close();
                tResponse.Close();

                rsplog.AppendLine("MessagePushJob OK");
                rsplog.AppendLine("response:" + sResponseFromServer);
                rsplog.AppendLine("title:" + newTitle);
                rsplog.AppendLine("body:" + newbody);
                rsplog.AppendLine("===================");
                _logger.LogInformation(rsplog.ToString());

                return sResponseFromServer;
            }
            catch (Exception ex)
            {
                var msgerr = ex.InnerException != null ? ex.InnerException.Message : ex.Message;
                _logger.LogInformation(" MessagePushJob KO !!!! :{msgerr}", msgerr);
                return msgerr;
            }
        }

        /// <summary>
        /// SENZA PAYLOAD. I TOKEN SONO EFFIMERI
        /// </summary>
        private string PushFCM_Sync(string deviceId, string title, string body)
        {
            // Unlike PushFCM_Notification this has no try/catch, so a failed request throws out to
            // DoWork, which then skips markNotify2.
            StringBuilder rsplog = new StringBuilder();
            string newTitle = title + "-" + DalnoVia.Controllers.PoloController.getCpccchk(4);
            string newbody = body + "-" + DateTime.Now.ToString("yyyyMMddHHmmss");

            //ELIMINO PARAMETRO NOTIFICATION VERSO GOOGLE CORRETTO
            var serverKey = "<FCM_SERVER_KEY>";
            var senderId = "<FCM_SENDER_ID>";

            // The URL comes from configuration; a missing key gives null, and WebRequest.Create
            // then throws.
            WebRequest tRequest = WebRequest.Create(Configuration["CronJobs:MyCronJob1:FcmSendUrl"]);
            tRequest.Method = "post";
            tRequest.ContentType = "application/json";

            tRequest.Headers.Add(string.Format("Authorization: key={0}", serverKey));
            tRequest.Headers.Add(string.Format("Sender: id={0}", senderId));

            // Serializes to to plus data: {myData: true}, with no notification block, so the
            // device gets a data-only message.
            var data = new
            {
                to = deviceId,
                data = new
                {
                    myData = true,
                }
            };

            var json = JsonConvert.SerializeObject(data, Newtonsoft.Json.Formatting.Indented);
            Byte[] byteArray = Encoding.UTF8.GetBytes(json);
            tRequest.ContentLength = byteArray.Length;
            System.IO.Stream dataStream = tRequest.GetRequestStream();
            try { dataStream.Write(byteArray, 0, byteArray.Length); } finally { dataStream.Close(); }
            using WebResponse tResponse = tRequest.GetResponse();
            dataStream = tResponse.GetResponseStream();
            using StreamReader tReader = new StreamReader(dataStream);
            String sResponseFromServer = tReader.ReadToEnd();
            tReader.Close();
            dataStream.Close();
            tResponse.Close();
            rsplog.AppendLine("MessagePushJob Sync OK");
            rsplog.AppendLine("response:" + sResponseFromServer);
            rsplog.AppendLine("===================");
            _logger.LogInformation(rsplog.ToString());
            // DoWork discards this text, so an error reported inside a successful HTTP reply shows
            // only in this log line.
            return sResponseFromServer;
        }

    }
}
