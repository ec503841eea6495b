/*
 * Integration tests for login, the company settings routes and device-token registration. Tecnico
 * seeds technicians into each tenant's technician table and Impostazioni seeds a Configurazioni
 * row; the tests then post a LoginModel and read the reply as LoginOut. The returned JWT is
 * decoded without validation, to check its tenant, tenant2 and tccodice claims. For VIRTU, tenant2
 * is the technician's company (AZ01, AZ02), whereas for DEMO it equals the tenant. Empty
 * credentials are answered 200 with err_status_code 400, and unknown ones with 404.
 */
using System.IdentityModel.Tokens.Jwt;
using System.Net;
using System.Net.Http.Json;
using DalnoVia.Models;
using DalnoVia.Models.Discovery_dbcontext;
using DalnoVia.Models.Lift_web_dbcontext;
using DalnoVia.Models.Sicilia_dbcontext;
using DalnoVia.Models.VT_dbcontext;
using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Tests;

/// <summary>J1 login, J2 company settings, J3 device registration.</summary>
public class LoginTests : IClassFixture<ApiFactory>
{
    private readonly ApiFactory _api;
    public LoginTests(ApiFactory api) => _api = api;

    /// <summary>
    /// Tcsuper is always 'S'. Codute defaults to 0 and is set to 1 for the back-office user that
    /// loginTechnicalVT admits.
    /// </summary>
    private void Tecnico<TContext>(string codice, string azienda, string user, string pwd, int codute = 0) where TContext : DbContext =>
        _api.Sql<TContext>("INSERT INTO API_TECNICI (tccodice, Tcdescri, tccodazi, tcuser, tcpwd, tcsuper, tccodute) VALUES ({0}, {1}, {2}, {3}, {4}, 'S', {5})",
            codice, "Tecnico " + codice, azienda, user, pwd, codute);

    /// <summary>
    /// Abilita_naviga is always 0 and max_record is 50. The cost is passed as text, so "25.5" comes
    /// back as 25.5m.
    /// </summary>
    private void Impostazioni(string azienda, string adhoc, string costo) =>
        _api.Sql<ConfigurazioniDbContext>("INSERT INTO Configurazioni (azienda, azienda_adhoc, abilita_naviga, costo_orario, max_record) VALUES ({0}, {1}, 0, {2}, 50)",
            azienda, adhoc, costo);

    /// <summary>
    /// Posts credentials as JSON and reads the body as LoginOut whatever the status, so error
    /// fields can be checked too.
    /// </summary>
    private async Task<(HttpStatusCode, LoginOut)> Login(string route, string user, string pwd, string tenant)
    {
        var res = await _api.CreateClient().PostAsJsonAsync("/api/Polo/" + route, new LoginModel { Username = user, Password = pwd, Tenant = tenant });
        return (res.StatusCode, (await res.Content.ReadFromJsonAsync<LoginOut>())!);
    }

    /// <summary>
    /// ReadJwtToken only decodes the token, without validating it. First throws if the claim is
    /// absent.
    /// </summary>
    private static string Claim(string token, string name) =>
        new JwtSecurityTokenHandler().ReadJwtToken(token).Claims.First(c => c.Type == name).Value;

    /// <summary>
    /// Rows of the device-token table for one device string.
    /// </summary>
    private List<Token> Tokens(string device) => _api.Rows<TokenDbContext, Token>(c => c.tok.Where(t => t.token == device));

    [Fact]
    public async Task LoginTechnical_gives_token_and_company_settings()
    {
        Tecnico<LIFT_WEB_TECNICIDbContext>("T01", "DEMO", "mario", "pw1");
        // The padded " DEMOHOC " is expected back trimmed.
        Impostazioni("DEMO", " DEMOHOC ", "25.5");

        var (status, o) = await Login("loginTechnical", "mario", "pw1", "DEMO");

        Assert.Equal(HttpStatusCode.OK, status);
        Assert.Equal("T01", o.Tccodice);
        Assert.Equal(("DEMO", "DEMO", "T01"), (Claim(o.Tok!, "tenant"), Claim(o.Tok!, "tenant2"), Claim(o.Tok!, "tccodice")));
        Assert.Equal("DEMOHOC", o.Config!.azienda_adhoc);
        // Abilita_telefona comes back true although the settings row never sets it.
        Assert.Equal((false, true, 25.5m, 50), (o.Config.abilita_naviga, o.Config.abilita_telefona, o.Config.costo_orario, o.Config.max_record));
        Assert.Empty(o.aziende_coll);
    }

    [Fact]
    public async Task LoginTechnical_for_VIRTU_uses_tenant2_settings_hourly_cost_and_company_data()
    {
        Tecnico<VT_TECNICI_DbContext>("V07", "AZ01", "luca", "pw2");
        // The hourly cost 32.5 comes from the technician's tccoor, not from the settings row's 10.
        _api.Sql<VT_TECNICI_TABLE_DbContext>("INSERT INTO TECNICI (tccodazi, tccodice, tcuser, tcpwd, tccoor) VALUES ('AZ01', 'V07', 'luca', 'pw2', '32.5')");
        // The logo URL is seeded with spaces and expected back trimmed.
        _api.Sql<VT_DATI_AZIENDA_DbContext>("INSERT INTO DATI_AZIENDA (azienda, tecnico, ragsoc, url_logo, testo_buono) VALUES ('AZ01', 'V07', 'Ascensori Uno', ' http://logo/1.png ', 'Grazie')");
        Impostazioni("AZ01", "AZ01HOC", "10");

        var (status, o) = await Login("loginTechnical", "luca", "pw2", "VIRTU");

        Assert.Equal(HttpStatusCode.OK, status);
        Assert.Equal(("VIRTU", "AZ01"), (Claim(o.Tok!, "tenant"), Claim(o.Tok!, "tenant2")));
        Assert.Equal(("AZ01HOC", 32.5m), (o.Config!.azienda_adhoc, o.Config.costo_orario));
        var a = Assert.Single(o.aziende_coll);
        Assert.Equal(("VIRTU", "V07", "AZ01", "Ascensori Uno", "http://logo/1.png", "Grazie"), (a.piazihoc, a.picodtec, a.pirifazi, a.pinomede, a.pilogurl, a.pitextin));
    }

    [Fact]
    public async Task LoginTechnicalVT_admits_back_office_users_only()
    {
        Tecnico<VT_TECNICI_DbContext>("B01", "AZ02", "capo", "pw4", codute: 1);
        Tecnico<VT_TECNICI_DbContext>("B02", "AZ02", "operaio", "pw5");
        Impostazioni("AZ02", "AZ02HOC", "12");

        var (status, o) = await Login("loginTechnicalVT", "capo", "pw4", "VIRTU");
        Assert.Equal(HttpStatusCode.OK, status);
        Assert.Equal(("B01", "AZ02", "S"), (o.Tccodice, o.Tenant, o.Tcsuper));
        Assert.Equal(("VIRTU", "AZ02"), (Claim(o.Tok!, "tenant"), Claim(o.Tok!, "tenant2")));
        Assert.Equal((false, 12m), (o.Config!.abilita_naviga, o.Config.costo_orario));

        // A technician with codute 0 is refused with 404 on the VT route.
        Assert.Equal(HttpStatusCode.NotFound, (await Login("loginTechnicalVT", "operaio", "pw5", "VIRTU")).Item1);
    }

    [Fact]
    public async Task DISCO_login_returns_the_technicians_linked_companies_and_settings_the_companys()
    {
        Tecnico<DISCO_TECNICIDbContext>("D3", "DISCO", "anna", "pw3");
        Impostazioni("DISCO", "DISCOHOC", "0");
        // Of the two linked-company rows, only D3's comes back at login, while configurazioni
        // returns both. The empty logo URL of the second row is allowed.
        _api.Sql<DISCO_AziendaRifDbContext>("INSERT INTO PIAZIRIF (piazihoc, picodtec, pirifazi, pinomede, pilogurl, pitextin) VALUES " +
            "('DISCO', 'D3', 'SUB1', 'Sub Uno', ' http://l/1.png ', 'T1'), ('DISCO', 'D9', 'SUB2', 'Sub Due', '', 'T2')");

        var (status, o) = await Login("loginTechnical", "anna", "pw3", "DISCO");

        Assert.Equal(HttpStatusCode.OK, status);
        var a = Assert.Single(o.aziende_coll);
        Assert.Equal(("SUB1", "http://l/1.png"), (a.pirifazi, a.pilogurl));
        var conf = await _api.CreateClient().GetFromJsonAsync<Configurazione_out>("/api/Polo/configurazioni?token=" + o.Tok);
        Assert.Equal(new[] { "SUB1", "SUB2" }, conf!.aziende_coll.Select(r => r.pirifazi).OrderBy(r => r));
    }

    [Fact]
    public async Task Login_refuses_empty_credentials_and_unknown_users()
    {
        Tecnico<LIFT_WEB_TECNICIDbContext>("T05", "DEMO", "piero", "pw6");
        foreach (var route in new[] { "loginTechnical", "loginTechnicalVT" })
        {
            foreach (var (user, pwd) in new[] { ("", "pw6"), ("piero", "") })
            {
                var (status, o) = await Login(route, user, pwd, "DEMO");
                // On both routes, an empty username or password yields 200 with code 400 and no
                // token.
                Assert.Equal((HttpStatusCode.OK, "400", null), (status, o.err_status_code, o.Tok));
            }
        }
        var (s1, o1) = await Login("loginTechnical", "piero", "sbagliata", "DEMO");
        Assert.Equal((HttpStatusCode.NotFound, "Username o Password non trovati.", null), (s1, o1.err_title, o1.Tok));
        // Valid DEMO credentials under tenant DISCO are refused, so the technician is looked up in
        // the named tenant's table.
        Assert.Equal(HttpStatusCode.NotFound, (await Login("loginTechnical", "piero", "pw6", "DISCO")).Item1);
        Assert.Equal(HttpStatusCode.NotFound, (await Login("loginTechnicalVT", "nessuno", "pw", "VIRTU")).Item1);
    }

    [Fact]
    public async Task Configurazioni_add_stores_the_settings_that_get_returns()
    {
        var client = _api.CreateClient();
        // The fixture builds the token directly, so no login is needed.
        var token = _api.Token("OBVOVIK2", "O1");

        var add = await client.PostAsJsonAsync("/api/Polo/configurazioni/add?token=" + token,
            new Configurazioni { azienda = "OBVOVIK2", ftp_url = "ftp://127.0.0.1", abilita_naviga = false, costo_orario = 30m });
        Assert.Equal(HttpStatusCode.OK, add.StatusCode);

        var conf = await client.GetFromJsonAsync<Configurazione_out>("/api/Polo/configurazioni?token=" + token);
        Assert.Equal(("OBVOVIK2", "ftp://127.0.0.1", false, 30m), (conf!.azienda, conf.ftp_url, conf.abilita_naviga, conf.costo_orario));
        Assert.Empty(conf.aziende_coll);
    }

    [Fact]
    public async Task A_company_with_no_settings_row_gets_404_and_a_login_with_empty_settings()
    {
        Tecnico<SICILIA_TECNICIDbContext>("S1", "LABSE", "sara", "pw7");

        // With no settings row, configurazioni answers 404, yet login still succeeds with null
        // settings fields.
        var res = await _api.CreateClient().GetAsync("/api/Polo/configurazioni?token=" + _api.Token("LABSE", "S1"));
        Assert.Equal(HttpStatusCode.NotFound, res.StatusCode);

        var (status, o) = await Login("loginTechnical", "sara", "pw7", "LABSE");
        Assert.Equal(HttpStatusCode.OK, status);
        Assert.Equal((null, null, null), (o.Config!.abilita_naviga, o.Config.azienda_adhoc, o.Config.max_record));
    }

    [Fact]
    public async Task TokenAdd_registers_the_device_once_for_the_technician()
    {
        var client = _api.CreateClient();
        var token = _api.Token("DEMO", "T01");

        // Registering the same device twice leaves a single row.
        for (int i = 0; i < 2; i++)
            Assert.Equal(HttpStatusCode.OK, (await client.PostAsync($"/api/Polo/token/add?tokenDevice=dev-1&token={token}", null)).StatusCode);

        var t = Assert.Single(Tokens("dev-1"));
        Assert.Equal(("DEMO", "T01"), (t.tenant, t.usr));
    }

    [Fact]
    public async Task TokenAdd_takes_a_device_token_over_from_another_technician()
    {
        // The device is already registered to DEMO's T09. After the post, the single row belongs
        // to VIRTU's V07.
        _api.Sql<TokenDbContext>("INSERT INTO Token (tenant, usr, token, ts) VALUES ('DEMO', 'T09', 'dev-2', '2024-01-01 00:00:00')");

        var res = await _api.CreateClient().PostAsync($"/api/Polo/token/add?tokenDevice=dev-2&token={_api.Token("VIRTU", "V07", "AZ01")}", null);

        Assert.Equal(HttpStatusCode.OK, res.StatusCode);
        var t = Assert.Single(Tokens("dev-2"));
        Assert.Equal(("VIRTU", "V07"), (t.tenant, t.usr));
    }
}
