/*
 * Builds the request pipeline: Swagger UI only in Development or Production, then routing,
 * authentication and authorization ahead of controller endpoints.
 */
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.Hosting;

namespace DalnoVia;

public partial class Startup
{
    public void Configure(IApplicationBuilder app, IWebHostEnvironment env)
    {
        if (env.IsDevelopment() || env.IsProduction())
        {
            app.UseSwagger();
            app.UseSwaggerUI(c =>
            {
                c.SwaggerEndpoint("/swagger/v1/swagger.json", "POLO API V2");
            });
        }

        app.UseRouting();

        app.UseAuthentication();
        app.UseAuthorization();

        app.UseEndpoints(endpoints =>
        {
            endpoints.MapControllers();
        });

        // Placed after UseEndpoints, so static files are served only for requests that no
        // controller endpoint matched.
        app.UseStaticFiles(); // For the wwwroot folder
    }
}
