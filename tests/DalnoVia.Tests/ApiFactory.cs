using System.IdentityModel.Tokens.Jwt;
using System.Net.Http.Json;
using System.Security.Claims;
using System.Text;
using DalnoVia;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.IdentityModel.Tokens;

namespace DalnoVia.Tests;

/// <summary>
/// The web API hosted in-process on the SQL Server stand-in, with every company database in a
/// folder of its own, so each test class starts from empty databases.
/// </summary>
public class ApiFactory : WebApplicationFactory<Program>
{
    public static readonly string[] Databases =
        { "CALVEBEX", "LORMEDEX", "SICILIA", "DISCO", "VELRIDOR", "VALRANO", "BRIROVIA", "QUANEVO",
          "OBVOVIK", "DORLELIO", "VT", "LIFT_WEB", "BELRITRO", "SECURITY", "ApiStr" };

    public string Folder { get; } = Path.Combine(Path.GetTempPath(), "dalnovia-tests", Guid.NewGuid().ToString("N"));
    public Dictionary<string, string?> Settings { get; } = new();

    public ApiFactory()
    {
        Directory.CreateDirectory(Folder);
        foreach (var db in Databases)
            Settings[$"ConnectionStrings:{db}"] = $"Server=127.0.0.1;Database={Path.Combine(Folder, db)}";
        Settings["CronJobs:MyCronJob1:CronExpression"] = "0 0 1 1 *";
    }

    protected override void ConfigureWebHost(IWebHostBuilder builder)
    {
        builder.UseEnvironment("Development");
        builder.ConfigureAppConfiguration((_, config) => config.AddInMemoryCollection(Settings));
    }

    /// <summary>Runs SQL on the database of a context the program registers, creating its tables first.</summary>
    public void Sql<TContext>(string sql, params object[] parameters) where TContext : DbContext
    {
        using var scope = Services.CreateScope();
        scope.ServiceProvider.GetRequiredService<TContext>().Database.ExecuteSqlRaw(sql, parameters);
    }

    /// <summary>Reads rows through a context the program registers.</summary>
    public List<T> Rows<TContext, T>(Func<TContext, IQueryable<T>> query) where TContext : DbContext
    {
        using var scope = Services.CreateScope();
        return query(scope.ServiceProvider.GetRequiredService<TContext>()).ToList();
    }

    /// <summary>A token as the logins issue it, signed with the program's settings.</summary>
    public string Token(string tenant, string tccodice, string? tenant2 = null)
    {
        var config = Services.GetRequiredService<IConfiguration>();
        var claims = new List<Claim>
        {
            new(ClaimTypes.Name, tccodice), new("tenant", tenant), new("tenant2", tenant2 ?? tenant), new("tccodice", tccodice)
        };
        var key = new SymmetricSecurityKey(Encoding.UTF8.GetBytes(config["JWT:Secret"]!));
        return new JwtSecurityTokenHandler().WriteToken(new JwtSecurityToken(config["JWT:ValidIssuer"], config["JWT:ValidAudience"],
            claims, expires: DateTime.Now.AddHours(1), signingCredentials: new SigningCredentials(key, SecurityAlgorithms.HmacSha256)));
    }

    protected override void Dispose(bool disposing)
    {
        base.Dispose(disposing);
        Microsoft.Data.Sqlite.SqliteConnection.ClearAllPools();
        try { Directory.Delete(Folder, true); } catch (IOException) { }
    }
}
