/*
 * Drives the Polo call routes over HTTP with the fixture's client. Each test first seeds call,
 * settings and substitution rows into the company tables through _api.Sql. It then posts or gets
 * with a technician token and reads the written reports and movements back through _api.Rows.
 * Tests share one fixture, so each uses its own call serials and filters what it reads by serial.
 * A take-over, refusal, close or release always targets a call seeded earlier in the same test.
 */
using System.Net;
using System.Net.Http.Json;
using System.Text.Json;
using DalnoVia.Models;
using DalnoVia.Models.Discovery_dbcontext;
using DalnoVia.Models.Evredex_dbcontext;
using DalnoVia.Models.Lift_web_dbcontext;
using DalnoVia.Models.Priroza_dbcontext;
using DalnoVia.Models.Sicilia_dbcontext;
using DalnoVia.Models.VT_dbcontext;

namespace DalnoVia.Tests;

/// <summary>
/// A technician's calls (J5-J10) through their routes: DEMO (Lift Web) and LABSE (Sicilia) for the
/// companies every job serves, VIRTU for its branches (the token's tenant2).
/// </summary>
public class ChiamateTests : IClassFixture<ApiFactory>
{
    private readonly ApiFactory _api;
    private readonly HttpClient _client;

    public ChiamateTests(ApiFactory api)
    {
        _api = api;
        // The fixture is shared across the class, but xUnit builds a new instance for each test,
        // so each test gets its own client.
        _client = api.CreateClient();
    }

    /// <summary>
    /// Every seeded call has the literal state 'A'. The seven values fill, in order: company,
    /// serial, appointment date, plant code, technician, customer email and last customer.
    /// </summary>
    private const string CallSql =
        "INSERT INTO API_CHIAMATE (chcodazi, chserial, chstato, chdtapp, chcodimp, tccodice, an_email, imultcli) VALUES ({0}, {1}, 'A', {2}, {3}, {4}, {5}, {6})";

    /// <summary>
    /// {0} appears twice, so the insert is skipped when the company already has a settings row.
    /// Several tests can seed the same company's voucher prefix on the shared database without
    /// duplicating it.
    /// </summary>
    private const string ConfSql =
        "INSERT INTO Configurazioni (azienda, prefisso_buoni_chia, path_buoni) SELECT {0}, {1}, '/buoni' WHERE NOT EXISTS (SELECT 1 FROM Configurazioni WHERE azienda = {0})";

    /// <summary>
    /// The plant code is "IMP" plus the serial, so C000000001 gets IMPC000000001. The take-over
    /// test expects that value in the report's codice_impianto, and Close sends the same code.
    /// </summary>
    private void DemoCall(string serial, string tecnico = "T01") =>
        _api.Sql<LIFT_WEB_CHIAMATEDbContext>(CallSql, "DEMO", serial, "2025-03-01 09:00:00", "IMP" + serial, tecnico, "", "");

    private List<Rapp_New> DemoReports(string serial) =>
        _api.Rows<LIFT_WEB_RAPP_NEWDbContext, Rapp_New>(c => c.Rapps.Where(r => r.seriale_chiamata == serial));

    /// <summary>
    /// Unfiltered. Callers either filter by report serial or compare counts taken before and after
    /// a post.
    /// </summary>
    private List<Mag_New> DemoMovements() => _api.Rows<LIFT_WEB_MAG_NEWDbContext, Mag_New>(c => c.Mag);

    /// <summary>
    /// The body is parsed as JSON whatever the status. Error replies are checked the same way as
    /// successes, so a reply without a JSON body makes the test throw.
    /// </summary>
    private async Task<(HttpStatusCode status, JsonElement body)> Post(string route, string token, object body)
    {
        var resp = await _client.PostAsJsonAsync($"/api/Polo/{route}?token={token}", body);
        return (resp.StatusCode, await resp.Content.ReadFromJsonAsync<JsonElement>());
    }

    /// <summary>
    /// GetFromJsonAsync throws on a non-success status, so this helper only serves routes expected
    /// to answer successfully.
    /// </summary>
    private async Task<JsonElement> Get(string route, string token) =>
        await _client.GetFromJsonAsync<JsonElement>($"/api/Polo/{route}?token={token}");

    /// <summary>
    /// The start time goes as separate hour and minute strings, here 10:15. The close body below
    /// adds the end time, 11:30.
    /// </summary>
    private static object Take(string serial) => new { seriale_chiamata = serial, ora_ini_rapportino = "10", min_ini_rapportino = "15" };

    /// <summary>
    /// When no components are given, compo_add and compo_del are serialized as null.
    /// </summary>
    private static object Close(string serial, object[]? add = null, object[]? del = null) => new
    {
        seriale_chiamata = serial, codice_impianto = "IMP" + serial, ora_ini_rapportino = "10", min_ini_rapportino = "15",
        ora_fin_rapportino = "11", min_fin_rapportino = "30", codice_chiusura_1 = "GUASTO", descrizione_intervento = "Sostituita fune",
        compo_add = add, compo_del = del
    };

    /// <summary>
    /// The application status travels as a string in err_status_code, apart from the HTTP status. A
    /// missing field throws and fails the test.
    /// </summary>
    private static string Err(JsonElement body) => body.GetProperty("err_status_code").GetString()!;

    [Fact]
    public async Task Chiamate_lists_own_calls_and_those_of_the_colleague_stood_in_for()
    {
        _api.Sql<SICILIA_CHIAMATEDbContext>(CallSql, "LABSE", "J000000001", "2025-05-02 09:00:00", "SIMP1", "S01", "cliente@esempio.it", "CLI042");
        _api.Sql<SICILIA_CHIAMATEDbContext>(CallSql, "LABSE", "J000000002", "2025-05-01 09:00:00", "SIMP2", "S02", "", "");
        _api.Sql<SICILIA_CHIAMATEDbContext>(CallSql, "LABSE", "J000000003", "2025-05-03 09:00:00", "SIMP3", "S03", "", "");
        // S01 stands in for S02 (tscodtec S02, tscodsos S01), so S01's list should also hold S02's
        // call, while S03's call stays out.
        _api.Sql<SICILIA_SOSTITUZIONI_DbContext>("INSERT INTO API_SOSTITUZIONI (tscodazi, tscodtec, tscodsos) VALUES ({0}, {1}, {2})", "LABSE", "S02", "S01");

        var list = await Get("chiamate", _api.Token("LABSE", "S01"));

        // J000000001 comes first although its appointment is a day later than J000000002. The
        // assertion fixes the order the route returns, not a date order.
        Assert.Equal(new[] { "J000000001", "J000000002" }, list.EnumerateArray().Select(c => c.GetProperty("chserial").GetString()));
        // The first call is the one seeded with an email and last customer. Both come back under
        // the labelled keys of altri.
        var altri = list[0].GetProperty("altri");
        Assert.Equal("cliente@esempio.it", altri.GetProperty("Email cliente").GetString());
        Assert.Equal("CLI042", altri.GetProperty("Ultimo cliente").GetString());
    }

    [Fact]
    public async Task Chiamate_lists_a_call_with_no_plant_code_for_the_companies_with_their_own_plant_reference()
    {
        // The plant code is NULL. The same statement is run against three company tables, with
        // only {0} changing.
        const string sql = "INSERT INTO API_CHIAMATE (chcodazi, chserial, chstato, chdtapp, chcodimp, tccodice) VALUES ({0}, 'N000000001', 'A', '2025-03-01 09:00:00', NULL, 'N01')";
        _api.Sql<LORMEDEX_CHIAMATEDbContext>(sql, "LORMEDEX");
        _api.Sql<DISCO_CHIAMATEDbContext>(sql, "DISCO");
        _api.Sql<CALVEBEX_CHIAMATEDbContext>(sql, "CALVEBEX");

        foreach (var azienda in new[] { "LORMEDEX", "DISCO", "CALVEBEX" })
        {
            var list = await Get("chiamate", _api.Token(azienda, "N01"));
            // With no plant code, the reference holds only the bold label, followed by ": " and
            // nothing after it.
            Assert.Equal("<b>N. Impianto</b> : ", Assert.Single(list.EnumerateArray()).GetProperty("riferimento_impianto").GetString());
        }
    }

    [Fact]
    public async Task Chiamate_puts_the_customer_address_and_location_into_the_markup_as_text()
    {
        // The customer name and the location each contain '&', to show how they are encoded in the
        // HTML fragments.
        const string sql = "INSERT INTO API_CHIAMATE (chcodazi, chserial, chstato, chdtapp, chcodimp, tccodice, andescri, imindiri1, imubicaz) " +
            "VALUES ({0}, 'H000000001', 'A', '2025-03-01 09:00:00', 'IMPH1', 'H01', 'Rossi & Figli', 'Via Po 3', 'Cortile & garage')";
        _api.Sql<SICILIA_CHIAMATEDbContext>(sql, "LABSE");
        _api.Sql<VT_CHIAMATE_DbContext>(sql, "VT009");

        // The second token carries VT009 as its third argument, so the VIRTU route reads the VT
        // table row seeded above.
        foreach (var token in new[] { _api.Token("LABSE", "H01"), _api.Token("VIRTU", "H01", "VT009") })
        {
            var call = Assert.Single((await Get("chiamate", token)).EnumerateArray());
            // '&' comes back as &amp; inside the markup, while the <b> and <br> tags stay raw.
            Assert.Equal("<b>SPETT.LE :</b>Rossi &amp; Figli <br>Via Po 3 ", call.GetProperty("indirizzo_stampa").GetString());
            Assert.Contains("<b>Ubicazione: </b> Cortile &amp; garage", call.GetProperty("riferimento_impianto").GetString());
        }
    }

    [Fact]
    public async Task CodiciChiusura_lists_the_company_codes()
    {
        const string sql = "INSERT INTO API_CHIUSURE (cccodazi, cccodice, ccdescr, ccrapabi, ccrapobb) VALUES ({0}, {1}, {2}, 1, 0)";
        _api.Sql<LIFT_WEB_CHIUSUREDbContext>(sql, "DEMO", "GUASTO", "Guasto riparato");
        // A LABSE code goes into the same table. Only GUASTO being returned for the DEMO token
        // shows that the route filters by company.
        _api.Sql<LIFT_WEB_CHIUSUREDbContext>(sql, "LABSE", "ALTRO", "Altra azienda");

        var codes = await Get("codici_chiusura", _api.Token("DEMO", "T01"));

        Assert.Equal(new[] { "GUASTO" }, codes.EnumerateArray().Select(c => c.GetProperty("cccodice").GetString()));
    }

    [Fact]
    public async Task CodiciChiusura_for_DISCO_suggests_the_types_tied_to_the_code_or_else_those_tied_to_none()
    {
        const string sql = "INSERT INTO API_CHIUSURE (cccodazi, cccodice, ccdescr, ccrapabi, ccrapobb) VALUES ('DISCO', {0}, 'x', 1, 0)";
        _api.Sql<DISCO_CHIUSUREDbContext>(sql, "LEGATO");
        _api.Sql<DISCO_CHIUSUREDbContext>(sql, "LIBERO");
        // The second mapping row has NULL company, code and intervention type. It stands for the
        // types tied to no code.
        _api.Sql<DISCO_CC_CI_Vista_DbContext>("INSERT INTO API_ASSCHIU (picodazi, picodchi, picodint, cicodice) VALUES " +
            "('DISCO', 'LEGATO', 'TIPO1', 'TIPO1'), (NULL, NULL, NULL, 'TIPO2')");

        var codes = await Get("codici_chiusura", _api.Token("DISCO", "D1"));

        var tipi = codes.EnumerateArray().ToDictionary(c => c.GetProperty("cccodice").GetString()!,
            c => c.GetProperty("tipologieMan").EnumerateArray().Select(t => t.GetString()).ToArray());
        // LEGATO has its own tie, so it gets only TIPO1 and not the untied TIPO2. LIBERO has no
        // tie and falls back to TIPO2.
        Assert.Equal(new[] { "TIPO1" }, tipi["LEGATO"]);
        Assert.Equal(new[] { "TIPO2" }, tipi["LIBERO"]);
    }

    [Fact]
    public async Task PrendiInCarico_writes_a_take_over_report()
    {
        DemoCall("C000000001");

        var (status, body) = await Post("chiamate/prendi_in_carico", _api.Token("DEMO", "T01"), Take("C000000001"));

        Assert.Equal(HttpStatusCode.OK, status);
        Assert.Equal("200", Err(body));
        Assert.Equal("C000000001", body.GetProperty("chserial").GetString());
        var r = Assert.Single(DemoReports("C000000001"));
        // A take-over report has incarico "S" and rifiutata "N", and copies the technician,
        // company and plant code of the call.
        Assert.Equal(("S", "N", "T01", "DEMO", "IMPC000000001"), (r.incarico, r.rifiutata, r.codice_tecnico, r.azienda_impianto, r.codice_impianto));
    }

    [Fact]
    public async Task Rifiuta_writes_a_refusal_report()
    {
        DemoCall("C000000002");

        var (status, body) = await Post("chiamate/rifiuta", _api.Token("DEMO", "T01"), new { seriale_chiamata = "C000000002" });

        Assert.Equal(HttpStatusCode.OK, status);
        Assert.Equal("200", Err(body));
        var r = Assert.Single(DemoReports("C000000002"));
        // A refusal is the mirror of a take-over: incarico "N", rifiutata "S".
        Assert.Equal(("N", "S", "T01"), (r.incarico, r.rifiutata, r.codice_tecnico));
    }

    [Fact]
    public async Task Chiudi_writes_the_report_and_one_movement_per_component_added_and_removed()
    {
        // The voucher prefix BCH set here is what the report's ser_buono must start with.
        _api.Sql<ConfigurazioniDbContext>(ConfSql, "DEMO", "BCH");
        DemoCall("C000000003");
        var add = new object[]
        {
            new { slcodice = "FUNE10", ardesart = "Fune 10mm", slcodmag = "M01", slqtaper = 2.5m, liprezzo = 10.25m },
            new { slcodice = "OLIO", slcodmag = "M02", slqtaper = 1m, liprezzo = 4m }
        };
        // The removed component carries no warehouse of its own, and the expected movement below
        // still shows warehouse "001".
        var del = new object[] { new { cocodimp = "IMPC000000003", cocodazi = "DEMO", cprownum = 3, coqtaart = 1m, cocodart = "FUNE08", co__note = (string?)null } };

        var (status, body) = await Post("chiamate/chiudi", _api.Token("DEMO", "T01"), Close("C000000003", add, del));

        Assert.Equal(HttpStatusCode.OK, status);
        Assert.Equal("200", Err(body));
        var r = Assert.Single(DemoReports("C000000003"));
        Assert.Equal(("3", "GUASTO", "T01"), (r.tipo_rapportino, r.codice_chiusura_1, r.codice_tecnico));
        Assert.StartsWith("BCH", r.ser_buono);
        // Movements are numbered per report. The added components come first, in the order sent,
        // with type "A" and their own warehouse and quantity. The removed one follows as row 3,
        // with type "E".
        var moves = DemoMovements().Where(m => m.seriale_rapportino == r.seriale_rapportino).OrderBy(m => m.riga)
            .Select(m => (m.riga, m.articolo, m.tipo_movimento, m.magazzino, m.quantita, m.codice_tecnico));
        Assert.Equal(new (int?, string?, string?, string?, decimal?, string?)[]
        {
            (1, "FUNE10", "A", "M01", 2.5m, "T01"), (2, "OLIO", "A", "M02", 1m, "T01"), (3, "FUNE08", "E", "001", 1m, "T01")
        }, moves);
    }

    [Fact]
    public async Task Rilascia_removes_the_take_over_report()
    {
        DemoCall("C000000004");
        var token = _api.Token("DEMO", "T01");
        await Post("chiamate/prendi_in_carico", token, Take("C000000004"));
        // The report serial is captured from the take-over so the release can name it.
        var taken = Assert.Single(DemoReports("C000000004")).seriale_rapportino;

        var (status, body) = await Post("chiamate/rilascia", token, new { seriale_chiamata = "C000000004", seriale_rapportino = taken });

        Assert.Equal(HttpStatusCode.OK, status);
        Assert.Equal("200", Err(body));
        Assert.Equal("C000000004", body.GetProperty("chserial").GetString());
        // After a release, the call has no report left at all.
        Assert.Empty(DemoReports("C000000004"));
    }

    [Fact]
    public async Task Rilascia_with_no_matching_report_is_answered_with_its_error()
    {
        DemoCall("C000000005");
        var token = _api.Token("DEMO", "T01");
        await Post("chiamate/rifiuta", token, new { seriale_chiamata = "C000000005" });
        // The refusal report is the one release target that is real but is not a take-over. The
        // loop checks that it fails just like a serial that does not exist.
        var refused = Assert.Single(DemoReports("C000000005")).seriale_rapportino;

        foreach (var serial in new[] { "L999999999", refused })
        {
            var (status, body) = await Post("chiamate/rilascia", token, new { seriale_chiamata = "C000000005", seriale_rapportino = serial });
            Assert.Equal(HttpStatusCode.BadRequest, status);
            Assert.Equal("400", Err(body));
        }
        // Neither failed release removed the refusal report.
        Assert.Single(DemoReports("C000000005"));
    }

    [Fact]
    public async Task A_call_taken_refused_or_closed_again_is_answered_with_its_error_and_nothing_is_written()
    {
        _api.Sql<ConfigurazioniDbContext>(ConfSql, "DEMO", "BCH");
        var token = _api.Token("DEMO", "T01");
        var component = new object[] { new { slcodice = "OLIO", slcodmag = "M01", slqtaper = 1m, liprezzo = 4m } };
        // A repeated take-over or refusal answers HTTP 200 with "400" in the body, while a
        // repeated close answers HTTP 400. The again column holds the expected HTTP status for
        // each case.
        var cases = new (string serial, string route, object body, HttpStatusCode again)[]
        {
            ("C000000006", "chiamate/prendi_in_carico", Take("C000000006"), HttpStatusCode.OK),
            ("C000000007", "chiamate/rifiuta", new { seriale_chiamata = "C000000007" }, HttpStatusCode.OK),
            ("C000000008", "chiamate/chiudi", Close("C000000008", component), HttpStatusCode.BadRequest)
        };
        foreach (var (serial, route, input, again) in cases)
        {
            DemoCall(serial);
            Assert.Equal("200", Err((await Post(route, token, input)).body));
            // The movement count is taken after the first post, so the check below proves the
            // repeat wrote no movements.
            var moves = DemoMovements().Count;

            var (status, body) = await Post(route, token, input);

            Assert.Equal(again, status);
            Assert.Equal("400", Err(body));
            // Still exactly one report for the serial, so the repeat added none.
            Assert.Single(DemoReports(serial));
            Assert.Equal(moves, DemoMovements().Count);
        }
    }

    [Fact]
    public async Task Virtu_calls_are_listed_taken_and_closed_once_on_the_technicians_branch()
    {
        // Each VIRTU company numbers its own calls: VT002's call of the same serial comes first.
        _api.Sql<VT_CHIAMATE_DbContext>(CallSql, "VT002", "V000000001", "2025-03-01 09:00:00", "IMPALTRA", "V01", "", "");
        _api.Sql<VT_CHIAMATE_DbContext>(CallSql, "VT001", "V000000001", "2025-04-01 09:00:00", "IMPV000000001", "V01", "", "");
        _api.Sql<ConfigurazioniDbContext>(ConfSql, "VT001", "VBC");
        // The third argument, VT001, picks the company. The VT002 call with the same serial,
        // seeded first, must not be listed or touched.
        var token = _api.Token("VIRTU", "V01", "VT001");

        var list = await Get("chiamate", token);
        Assert.Equal(new[] { "V000000001" }, list.EnumerateArray().Select(c => c.GetProperty("chserial").GetString()));

        Assert.Equal("200", Err((await Post("chiamate/prendi_in_carico", token, Take("V000000001"))).body));
        Assert.Equal("200", Err((await Post("chiamate/chiudi", token, Close("V000000001"))).body));
        var (status, again) = await Post("chiamate/chiudi", token, Close("V000000001"));

        Assert.Equal(HttpStatusCode.BadRequest, status);
        Assert.Equal("400", Err(again));
        var reports = _api.Rows<VT_RAPP_NEW_TABLE_DbContext, Rapp_New>(c => c.Rapps.Where(r => r.seriale_chiamata == "V000000001"))
            .OrderBy(r => r.seriale_rapportino).Select(r => (r.azienda_impianto, r.codice_impianto, r.tipo_rapportino, r.ser_buono));
        // Two reports exist for the call. The take-over has empty type and voucher, and the close
        // has type "3" with voucher VBC00001. Both are on VT001 with VT001's plant code, not
        // VT002's IMPALTRA.
        Assert.Equal(new (string, string, string?, string?)[] { ("VT001", "IMPV000000001", "", ""), ("VT001", "IMPV000000001", "3", "VBC00001") }, reports);
    }
}
