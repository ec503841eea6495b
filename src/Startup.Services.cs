/*
 * Wires the API's services: MVC controllers, a Swagger document, JWT bearer authentication from
 * the JWT settings, one SQL Server DbContext per context the PoloController constructor asks for,
 * and a cron job. Context registration is driven by reflection, so adding a context parameter to
 * the controller is enough to register it, provided a connection string of the matching name
 * exists.
 */
using System.Text;
using DalnoVia.Controllers;
using DalnoVia.Services;
using Microsoft.AspNetCore.Authentication.JwtBearer;
using Microsoft.EntityFrameworkCore;
using Microsoft.IdentityModel.Tokens;
using Microsoft.OpenApi;

namespace DalnoVia;

public partial class Startup
{
    public Startup(IConfiguration configuration)
    {
        Configuration = configuration;
    }

    public IConfiguration Configuration { get; }

    public void ConfigureServices(IServiceCollection services)
    {
        services.AddControllers();
        services.AddSwaggerGen(c => c.SwaggerDoc("v1", new OpenApiInfo { Title = "POLO API V2", Version = "v1" }));

        services.AddAuthentication(JwtBearerDefaults.AuthenticationScheme)
            .AddJwtBearer(options =>
            {
                // Issuer, audience, signature and, by default, lifetime are checked. The key is
                // the UTF-8 bytes of JWT:Secret, the same derivation the test factory uses to sign
                // its tokens.
                options.TokenValidationParameters = new TokenValidationParameters
                {
                    ValidateIssuer = true,
                    ValidateAudience = true,
                    ValidIssuer = Configuration["JWT:ValidIssuer"],
                    ValidAudience = Configuration["JWT:ValidAudience"],
                    IssuerSigningKey = new SymmetricSecurityKey(Encoding.UTF8.GetBytes(Configuration["JWT:Secret"]!))
                };
            });
        services.AddAuthorization();

        // Every context the controller takes, each on its company's database: the connection string is
        // named after the context's prefix (LIFT_WEB_..., CALVEBEX_...); the API's own tables are on ApiStr.
        var addContext = typeof(Startup).GetMethod(nameof(AddContext), System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)!;
        foreach (var type in typeof(PoloController).GetConstructors()[0].GetParameters()
                     .Select(p => p.ParameterType).Where(t => typeof(DbContext).IsAssignableFrom(t)))
        {
            // Examples: TokenDbContext goes to ApiStr; a LIFT_WEB_ name goes to LIFT_WEB, which a
            // plain split would cut to LIFT; QUANEVO_PRESE_Dbcontext goes to QUANEVO.
            var name = type == typeof(Models.TokenDbContext) || type == typeof(Models.ConfigurazioniDbContext) ? "ApiStr"
                     : type.Name.StartsWith("LIFT_WEB_") ? "LIFT_WEB" : type.Name.Split('_')[0];
            // AddDbContext<T> needs its type at compile time, so the private generic AddContext is
            // closed over each found type and invoked.
            addContext.MakeGenericMethod(type).Invoke(this, new object[] { services, name });
        }

        services.AddCronJob<MyCronJob1>(c =>
        {
            c.CronExpression = Configuration["CronJobs:MyCronJob1:CronExpression"]!;
            // Without a TimeZone setting the job runs in UTC; an id the system does not know makes
            // FindSystemTimeZoneById throw.
            c.TimeZoneInfo = TimeZoneInfo.FindSystemTimeZoneById(Configuration["CronJobs:MyCronJob1:TimeZone"] ?? "UTC");
        });
    }

    private void AddContext<T>(IServiceCollection services, string connectionName) where T : DbContext
        => services.AddDbContext<T>(o => o.UseSqlServer(Configuration.GetConnectionString(connectionName)!));
}
