using System.Net;
using System.Net.Http.Json;
using DalnoVia.Models;
using DalnoVia.Models.Lift_web_dbcontext;
using DalnoVia.Models.Sicilia_dbcontext;
using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Tests;

/// <summary>Scheduled maintenance (J11-J14) for DEMO (Lift Web contexts) and LABSE (Sicilia contexts).</summary>
public class ManutenzioniTests : IClassFixture<ApiFactory>
{
    /// <summary>
    /// Data and Pidatman are the same day: Data goes into SQL inserts, Pidatman into request keys.
    /// They must match, or the key lookups find nothing.
    /// </summary>
    private const string Data = "2026-12-20 00:00:00";
    private static readonly DateTime Pidatman = new(2026, 12, 20);
    private readonly ApiFactory _api;
    private readonly HttpClient _client;

    /// <summary>
    /// The class fixture is shared, so the insert is guarded to keep one settings row per tenant.
    /// path_buoni and prefisso_buoni_man drive the voucher serial and image path checked at the
    /// end.
    /// </summary>
    public ManutenzioniTests(ApiFactory api)
    {
        _api = api;
        _client = api.CreateClient();
        foreach (var (ten, path, prefix) in new[] { ("DEMO", "D:\\buoni", "MDE"), ("LABSE", "D:\\buonilab", "MLB") })
            _api.Sql<ConfigurazioniDbContext>("insert into Configurazioni(azienda, path_buoni, prefisso_buoni_man) select {0}, {1}, {2} " +
                "where not exists (select 1 from Configurazioni where azienda = {0})", ten, path, prefix);
    }

    /// <summary>
    /// Every request token is issued for this technician: T01 for DEMO, T02 otherwise.
    /// </summary>
    private static string Tecnico(string ten) => ten == "DEMO" ? "T01" : "T02";

    /// <summary>
    /// Sends the SQL to the Lift Web context for DEMO and to the Sicilia context for any other
    /// tenant.
    /// </summary>
    private void Sql<TDemo, TLabse>(string ten, string sql, params object[] args) where TDemo : DbContext where TLabse : DbContext
    {
        if (ten == "DEMO") _api.Sql<TDemo>(sql, args); else _api.Sql<TLabse>(sql, args);
    }

    /// <summary>
    /// Every job uses intervention INT1 on the same day, so the plant code alone tells keys apart.
    /// Each test uses its own plant codes because the fixture's data persists between tests.
    /// </summary>
    private void Manutenzione(string ten, string imp, string tec) =>
        Sql<LIFT_WEB_MANPROG_TECDbContext, SICILIA_MANPROG_TECDbContext>(ten,
            "insert into API_MANPROG(ctcodazi, ctcodimp, ctcodint, ctdatpro, tccodice, imindiri1) values({0}, {1}, 'INT1', {2}, {3}, 'Via Roma')",
            ten, imp, Data, tec);

    /// <summary>
    /// The date can differ from the key day, to build a take the key does not match.
    /// </summary>
    private void Presa(string ten, string imp, string tec, string data = Data) =>
        Sql<LIFT_WEB_PRESEDbContext, SICILIA_PRESEDbContext>(ten,
            "insert into PRESA(picodazi, pimpianto, picodint, pidatman, picodtec) values({0}, {1}, 'INT1', {2}, {3})", ten, imp, data, tec);

    /// <summary>
    /// Reports are written for technician T09, not the caller.
    /// </summary>
    private void Rapportino(string ten, string seriale, string tipo, string imp, string buono) =>
        Sql<LIFT_WEB_RAPP_NEWDbContext, SICILIA_RAPP_NEWDbContext>(ten,
            "insert into RAPP_NEW(seriale_rapportino, tipo_rapportino, azienda_impianto, codice_impianto, codice_tecnico, codice_intervento, " +
            "seriale_chiamata, data_validita, ser_buono) values({0}, {1}, {2}, {3}, 'T09', 'INT1', '', {4}, {5})", seriale, tipo, ten, imp, Data, buono);

    private List<Prese> Prese(string ten, string imp) => ten == "DEMO"
        ? _api.Rows<LIFT_WEB_PRESEDbContext, Prese>(c => c.Prese.Where(p => p.pimpianto == imp))
        : _api.Rows<SICILIA_PRESEDbContext, Prese>(c => c.Prese.Where(p => p.pimpianto == imp));

    private List<Rapp_New> Rapps(string ten, string imp) => ten == "DEMO"
        ? _api.Rows<LIFT_WEB_RAPP_NEWDbContext, Rapp_New>(c => c.Rapps.Where(r => r.codice_impianto == imp))
        : _api.Rows<SICILIA_RAPP_NEWDbContext, Rapp_New>(c => c.Rapps.Where(r => r.codice_impianto == imp));

    /// <summary>The movements of one report, or all of them when no serial is given.</summary>
    private List<Mag_New> Movimenti(string ten, string? seriale = null) => ten == "DEMO"
        ? _api.Rows<LIFT_WEB_MAG_NEWDbContext, Mag_New>(c => c.Mag.Where(m => seriale == null || m.seriale_rapportino == seriale).OrderBy(m => m.riga))
        : _api.Rows<SICILIA_MAG_NEWDbContext, Mag_New>(c => c.Mag.Where(m => seriale == null || m.seriale_rapportino == seriale).OrderBy(m => m.riga));

    private async Task<(HttpStatusCode, Manprog_out)> Post(string route, string ten, object body)
    {
        var reply = await _client.PostAsJsonAsync($"/api/Polo/manutenzioni/{route}?token={_api.Token(ten, Tecnico(ten))}", body);
        return (reply.StatusCode, (await reply.Content.ReadFromJsonAsync<Manprog_out>())!);
    }

    /// <summary>
    /// The key is plant, INT1 and the shared day, matching the rows Manutenzione writes.
    /// </summary>
    private static object Chiave(string imp) => new { pimpianto = imp, picodint = "INT1", pidatman = Pidatman };

    [Fact]
    public async Task Manutenzioni_lists_own_jobs_then_those_of_the_colleague_stood_in_for()
    {
        // The colleague's job is inserted first, so the reply order does not come from insertion
        // order.
        Manutenzione("DEMO", "LS-COLL", "T06");
        Manutenzione("DEMO", "LS-OWN", "T05");
        Manutenzione("DEMO", "LS-OTHER", "T07");
        // T05 stands in for T06, so T05 sees T06's jobs but not T07's.
        _api.Sql<LIFT_WEB_SOSTITUZIONI_DbContext>("insert into API_SOSTITUZIONI(tscodazi, tscodsos, tscodtec) values('DEMO', 'T05', 'T06')");
        // The ampersand checks that impianto_list is HTML-escaped, as &amp;.
        _api.Sql<LIFT_WEB_MANPROG_TECDbContext>("update API_MANPROG set imindiri1 = 'Via Rossi & Figli' where ctcodimp = 'LS-OWN'");

        var list = (await _client.GetFromJsonAsync<List<Manprog_out>>($"/api/Polo/manutenzioni?token={_api.Token("DEMO", "T05")}"))!;

        // Own jobs come first, then the colleague's.
        Assert.Equal(new[] { "LS-OWN", "LS-COLL" }, list.Select(m => m.ctcodimp));
        Assert.Equal("<b>N. Impianto</b> : LS-OWN", list[0].riferimento_impianto);
        Assert.Equal("Via Rossi &amp; Figli <br><b>Impianto</b> : LS-OWN", list[0].impianto_list);
    }

    [Theory]
    [InlineData("DEMO")]
    [InlineData("LABSE")]
    public async Task Prendi_in_carico_writes_the_take_and_replies_with_the_job(string ten)
    {
        Manutenzione(ten, "TK-" + ten, Tecnico(ten));

        var (status, reply) = await Post("prendi_in_carico", ten, Chiave("TK-" + ten));

        Assert.Equal((HttpStatusCode.OK, "200", "TK-" + ten), (status, reply.err_status_code, reply.pimpianto));
        var presa = Assert.Single(Prese(ten, "TK-" + ten));
        // The take records the caller as picodtec.
        Assert.Equal((ten, "INT1", (DateTime?)Pidatman, Tecnico(ten)), (presa.picodazi, presa.picodint, presa.pidatman, presa.picodtec));
    }

    [Theory]
    [InlineData("DEMO")]
    [InlineData("LABSE")]
    public async Task Chiudi_writes_the_report_and_one_movement_per_part_under_one_serial(string ten)
    {
        Manutenzione(ten, "CL-" + ten, Tecnico(ten));
        var body = new
        {
            pimpianto = "CL-" + ten, picodint = "INT1", pidatman = Pidatman, descrizione_intervento = "Controllo funi",
            compo_add = new[] { new { slcodice = "ART1", slcodmag = "M01", slqtaper = 2m, liprezzo = 12.5m } },
            compo_del = new[] { new { cocodimp = "CL-" + ten, cocodart = "ART9", coqtaart = 1m, lotto = (string?)null } }
        };

        var (status, reply) = await Post("chiudi", ten, body);

        Assert.Equal((HttpStatusCode.OK, "200"), (status, reply.err_status_code));
        var rapp = Assert.Single(Rapps(ten, "CL-" + ten));
        Assert.Equal((reply.seriale_rapportino, reply.ser_buono, "2", "INT1", Tecnico(ten), "Controllo funi"),
            (rapp.seriale_rapportino, rapp.ser_buono, rapp.tipo_rapportino, rapp.codice_intervento, rapp.codice_tecnico, rapp.descrizione_intervento));
        // Lines are numbered from 1 across both lists, added parts first. An added part is type A
        // from its stated warehouse. A removed part is type E into 001, although the body names no
        // warehouse.
        Assert.Equal(new[] { "1 ART1 A M01", "2 ART9 E 001" },
            Movimenti(ten, rapp.seriale_rapportino).Select(m => $"{m.riga} {m.articolo} {m.tipo_movimento} {m.magazzino}"));
    }

    [Theory]
    [InlineData("DEMO")]
    [InlineData("LABSE")]
    public async Task Rilascia_removes_the_take_and_replies_with_the_job(string ten)
    {
        Manutenzione(ten, "RL-" + ten, Tecnico(ten));
        Presa(ten, "RL-" + ten, Tecnico(ten));

        var (status, reply) = await Post("rilascia", ten, Chiave("RL-" + ten));

        Assert.Equal((HttpStatusCode.OK, "200", "RL-" + ten), (status, reply.err_status_code, reply.ctcodimp));
        Assert.Empty(Prese(ten, "RL-" + ten));
    }

    [Fact]
    public async Task A_maintenance_already_taken_is_refused_and_the_take_is_kept()
    {
        Manutenzione("LABSE", "TK-TWICE", "T02");
        // T09 already holds the take, so T02 is refused and the take stays with T09.
        Presa("LABSE", "TK-TWICE", "T09");

        var (status, reply) = await Post("prendi_in_carico", "LABSE", Chiave("TK-TWICE"));

        Assert.Equal((HttpStatusCode.BadRequest, "400", "Manutenzione precedentemente presa in carico"),
            (status, reply.err_status_code, reply.err_detail));
        Assert.Equal("T09", Assert.Single(Prese("LABSE", "TK-TWICE")).picodtec);
    }

    [Fact]
    public async Task A_maintenance_already_closed_is_refused_and_nothing_is_written()
    {
        Manutenzione("DEMO", "CL-TWICE", "T01");
        // An existing type-2 report for the same key blocks closing. Movements are then counted
        // across the whole table.
        Rapportino("DEMO", "L000000500", "2", "CL-TWICE", "MDE00500");
        var movimenti = Movimenti("DEMO").Count;

        var (status, reply) = await Post("chiudi", "DEMO", new
        {
            pimpianto = "CL-TWICE", picodint = "INT1", pidatman = Pidatman,
            compo_add = new[] { new { slcodice = "ART1", slcodmag = "M01", slqtaper = 1m } }
        });

        Assert.Equal((HttpStatusCode.BadRequest, "400", "Manutenzione precedentemente chiusa"),
            (status, reply.err_status_code, reply.err_detail));
        Assert.Single(Rapps("DEMO", "CL-TWICE"));
        Assert.Equal(movimenti, Movimenti("DEMO").Count);
    }

    [Fact]
    public async Task A_release_with_no_take_for_the_key_is_refused_and_other_takes_stay()
    {
        Manutenzione("LABSE", "RL-NONE", "T02");
        // The take is on the following day, so the key does not match it and it must survive.
        Presa("LABSE", "RL-NONE", "T02", "2026-12-21 00:00:00");

        var (status, reply) = await Post("rilascia", "LABSE", Chiave("RL-NONE"));

        Assert.Equal((HttpStatusCode.BadRequest, "400"), (status, reply.err_status_code));
        Assert.Equal("Impossibile rilasciare la manutenzione. Manutenzione non trovata", reply.err_title);
        Assert.Single(Prese("LABSE", "RL-NONE"));
    }

    [Fact]
    public async Task The_voucher_serial_follows_the_company_prefix_and_the_last_maintenance_voucher()
    {
        Manutenzione("LABSE", "SER-NEW", "T02");
        // The report serial follows the highest one of any type, keeping its letter and width:
        // J000000050 becomes J000000051. The voucher follows the last maintenance voucher with the
        // tenant prefix: MLB00041 becomes MLB00042.
        Rapportino("LABSE", "J000000041", "2", "SER-OLD", "MLB00041");
        // A later call report: it moves the report serial on, but its voucher is not a maintenance one.
        Rapportino("LABSE", "J000000050", "1", "SER-CALL", "CLB00090");

        // The bare key is enough to close, with no parts or description.
        var (status, reply) = await Post("chiudi", "LABSE", Chiave("SER-NEW"));

        Assert.Equal((HttpStatusCode.OK, "J000000051", "MLB00042"), (status, reply.seriale_rapportino, reply.ser_buono));
        // The image path is path_buoni, a backslash, the voucher and ".jpg".
        Assert.Equal("D:\\buonilab\\MLB00042.jpg", Assert.Single(Rapps("LABSE", "SER-NEW")).immagine);
    }
}
