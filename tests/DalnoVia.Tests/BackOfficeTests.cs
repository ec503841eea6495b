/*
 * Drives the VT back-office routes of PoloController end to end. Each test calls a route with the
 * token in the query string, then checks the stored rows through the program's own contexts,
 * sometimes seeding rows with raw SQL first. One ApiFactory, and so one set of databases, serves
 * every test in the class, so rows from one test stay visible to the next; the tests keep apart by
 * using codes that no other test here inserts into the same table. Each API_ view is a plain table
 * here, so the tests seed views by hand beside what the add routes store.
 */
using System.Net;
using System.Net.Http.Json;
using System.Text.Json;
using DalnoVia.Models;
using DalnoVia.Models.VT_dbcontext;

namespace DalnoVia.Tests;

/// <summary>The VT back office (J29-J40) through its routes, with a VIRTU token of company VT001.</summary>
public class BackOfficeTests : IClassFixture<ApiFactory>
{
    /// <summary>
    /// The company code the token carries as tenant2; every company-scoped assertion compares
    /// against it.
    /// </summary>
    private const string Azi = "VT001";
    private readonly ApiFactory _api;
    private readonly string _token;

    public BackOfficeTests(ApiFactory api)
    {
        _api = api;
        // Claims: tenant VIRTU, tccodice T01, tenant2 VT001. xUnit builds a new instance per test,
        // so each test signs its own token.
        _token = api.Token("VIRTU", "T01", Azi);
    }

    private async Task<(HttpStatusCode Status, JsonElement Json)> Send(string route, object? body, bool post = true)
    {
        // The token travels as a query parameter; a route that already has a query gets &token
        // instead, e.g. tecnici/del?codice=T02 becomes /api/Polo/tecnici/del?codice=T02&token=....
        var url = $"/api/Polo/{route}{(route.Contains('?') ? '&' : '?')}token={_token}";
        var client = _api.CreateClient();
        var res = post ? await client.PostAsJsonAsync(url, body) : await client.GetAsync(url);
        var text = await res.Content.ReadAsStringAsync();
        // Only a body starting with { or [ is parsed; an empty or plain-text body yields a default
        // JsonElement whose ValueKind is Undefined.
        return (res.StatusCode, text.StartsWith('{') || text.StartsWith('[') ? JsonDocument.Parse(text).RootElement : default);
    }

    private async Task<JsonElement> Post(string route, object? body = null)
    {
        var (status, json) = await Send(route, body);
        // The failure message carries route, status and body, so a rejected call shows why.
        Assert.True(status == HttpStatusCode.OK, $"{route}: {status} {json}");
        return json;
    }

    private async Task<List<string?>> List(string route, string member)
    {
        var (status, json) = await Send(route, null, post: false);
        Assert.True(status == HttpStatusCode.OK, $"{route}: {status}");
        // Member names are the JSON ones, camel-cased by the serializer; GetString throws if a
        // member holds anything but a string or null.
        return json.EnumerateArray().Select(e => e.GetProperty(member).GetString()).ToList();
    }

    /// <summary>
    /// antipcon C is the value the customer list keeps; J31's F row is left out.
    /// </summary>
    private static AnagTable Cliente(string codice, string descr) => new AnagTable { antipcon = "C", ancodice = codice, andescri = descr };
    private static Rapp_New Rapporto(string serial, string descr) => new Rapp_New { seriale_rapportino = serial, descrizione_intervento = descr, ore_lavoro = 1.5m };

    [Fact]
    public async Task J29_technicians_list_add_modify_delete()
    {
        // The posted tccodazi ZZ is discarded: the reply carries VT001, the token's tenant2.
        var added = await Post("tecnici/add", new TecniciTable { tccodazi = "ZZ", tccodice = "T02", tcuser = "luigi", tcpwd = "a", tccoor = 25.5m });
        Assert.Equal(Azi, added.GetProperty("tccodazi").GetString());
        Assert.Contains("T02", await List("tecniciList", "tccodice"));
        // tecniciListAll finds the user by usr and pwd and must return only VT001 for luigi.
        Assert.Equal(new[] { Azi }, await List("tecniciListAll?usr=luigi&pwd=a", "tccodazi"));

        // The modify body has no tccodazi; the check below shows the row keeps VT001 and no
        // tcdatobs.
        await Post("tecnici/mod", new TecniciTable { tccodice = "T02", tcuser = "luigi", tcpwd = "b", tccoor = 30m });
        var row = _api.Rows<VT_TECNICI_TABLE_DbContext, TecniciTable>(c => c.Tectable.Where(t => t.tccodice == "T02")).Single();
        Assert.Equal((Azi, "b", 30m, (DateTime?)null), (row.tccodazi, row.tcpwd, row.tccoor, row.tcdatobs));

        // Deletion is soft here: the row remains and only tcdatobs gets a date.
        await Post("tecnici/del?codice=T02");
        Assert.NotNull(_api.Rows<VT_TECNICI_TABLE_DbContext, TecniciTable>(c => c.Tectable.Where(t => t.tccodice == "T02")).Single().tcdatobs);
    }

    [Fact]
    public async Task J30_closure_codes_list_add_modify_delete()
    {
        await Post("chiusure/add", new ChiusureTable { cccodice = "C1", ccdescr = "Guasto", ccimpint = 12.5m });
        // An exact list, so it holds only while no other test adds a closure code for VT001.
        Assert.Equal(new[] { "C1" }, await List("chiusureVtList", "cccodice"));

        await Post("chiusure/mod", new ChiusureTable { cccodice = "C1", ccdescr = "Rotto", ccimpint = 12.5m });
        Assert.Equal("Rotto", _api.Rows<VT_CHIUSURE_TABLE_DbContext, ChiusureTable>(c => c.Chiutable.Where(t => t.cccodazi == Azi)).Single().ccdescr);

        // After deletion the list is empty, though the row still exists with codtobso set, so the
        // list leaves out rows marked that way.
        await Post("chiusure/del?codice=C1");
        Assert.Empty(await List("chiusureVtList", "cccodice"));
        Assert.NotNull(_api.Rows<VT_CHIUSURE_TABLE_DbContext, ChiusureTable>(c => c.Chiutable.Where(t => t.cccodice == "C1")).Single().codtobso);
    }

    [Fact]
    public async Task J31_customers_list_add_modify_delete_and_add_with_job_order_and_plant()
    {
        var added = await Post("anagrafiche/add", Cliente("CL1", "Rossi Srl"));
        // annumlis is sent unset and must come back as JSON null.
        Assert.Equal(JsonValueKind.Null, added.GetProperty("annumlis").ValueKind);
        // The list reads the view, seeded with three rows: CL1 of VT001, CL8 of another company,
        // and FO1 of VT001 with antipcon F; only CL1 may be listed.
        _api.Sql<VT_CONTI_DbContext>("INSERT INTO API_CLIENTI (antipcon, ancodice, andescri, ancodazi) VALUES ('C', 'CL1', 'Rossi Srl', {0}), "
            + "('C', 'CL8', 'Altra', 'OTHER'), ('F', 'FO1', 'Fornitore', {0})", Azi);
        Assert.Equal(new[] { "CL1" }, await List("anagraficheList", "ancodice"));

        await Post("anagrafiche/mod", Cliente("CL1", "Bianchi Spa"));
        Assert.Equal("Bianchi Spa", _api.Rows<VT_CONTI_TABLE_DbContext, AnagTable>(c => c.Anagtable.Where(t => t.ancodice == "CL1")).Single().andescri);
        // The delete route takes the whole entity in the body, not a query key, and sets andtobso.
        await Post("anagrafiche/del", Cliente("CL1", "Bianchi Spa"));
        Assert.NotNull(_api.Rows<VT_CONTI_TABLE_DbContext, AnagTable>(c => c.Anagtable.Where(t => t.ancodice == "CL1")).Single().andtobso);

        var comm = new CommesseVT_Table { laserial = "S2", lacodcli = "CL2", lacodimp = "IMP2" };
        // One call stores customer, plant and job order. Each must get VT001, and the job order
        // latipcli C, though the body sets neither.
        await Post("anagrafiche/addCommImp", new AnagCommImp { cli = Cliente("CL2", "Verdi"), imp = new ImpiantoTable { imcodimp = "IMP2" }, comm = comm });
        Assert.Equal(Azi, _api.Rows<VT_CONTI_TABLE_DbContext, AnagTable>(c => c.Anagtable.Where(t => t.ancodice == "CL2" && t.antipcon == "C")).Single().ancodazi);
        Assert.Equal(Azi, _api.Rows<VT_IMPIANTI_TABLE_DbContext, ImpiantoTable>(c => c.Impia.Where(t => t.imcodimp == "IMP2")).Single().imcodazi);
        var saved = _api.Rows<VT_COMMESSE_TABLE_DbContext, CommesseVT_Table>(c => c.CommTable.Where(t => t.laserial == "S2")).Single();
        Assert.Equal((Azi, "C"), (saved.lacodazi, saved.latipcli));
    }

    [Fact]
    public async Task J32_reports_list_add_modify_delete()
    {
        // The add reply must stamp azienda_tecnico with VT001.
        Assert.Equal(Azi, (await Post("rappnew/add", Rapporto("R1", "prima"))).GetProperty("azienda_tecnico").GetString());
        _api.Sql<VT_RAPP_NEW_DbContext>("INSERT INTO API_RAPP_NEW (seriale_rapportino, azienda_chiamata) VALUES ('R1', {0}), ('R8', 'OTHER')", Azi);
        Assert.Equal(new[] { "R1" }, await List("rappnewList", "seriale_rapportino"));

        // The modify must also set azienda_chiamata to VT001, though the body leaves it empty.
        await Post("rappnew/mod", Rapporto("R1", "seconda"));
        var row = _api.Rows<VT_RAPP_NEW_TABLE_DbContext, Rapp_New>(c => c.Rapps.Where(t => t.seriale_rapportino == "R1")).Single();
        Assert.Equal(("seconda", Azi), (row.descrizione_intervento, row.azienda_chiamata));

        // Unlike technicians and plants, a report is removed outright.
        await Post("rappnew/del?serialeRapportino=R1");
        Assert.Empty(_api.Rows<VT_RAPP_NEW_TABLE_DbContext, Rapp_New>(c => c.Rapps.Where(t => t.seriale_rapportino == "R1")));
    }

    [Fact]
    public async Task J33_plants_list_add_modify_delete()
    {
        await Post("impianti/add", new ImpiantoTable { imcodimp = "IMP3", imdescri = "Montacarichi", imindiri3 = 5 });
        // Two views feed two lists: impiantiList reads API_IMPIANTI and impiantiListMngr reads
        // API_IMPIANTI_VT. IMP8 of OTHER sits in both and must show in neither.
        _api.Sql<VT_IMPIANTI_DbContext>("INSERT INTO API_IMPIANTI (imcodimp, imcodazi) VALUES ('IMP3', {0}), ('IMP8', 'OTHER')", Azi);
        _api.Sql<VT_IMPIANTI_MANAGER_DbContext>("INSERT INTO API_IMPIANTI_VT (imcodimp, imcodazi) VALUES ('IMP4', {0}), ('IMP8', 'OTHER')", Azi);
        Assert.Equal(new[] { "IMP3" }, await List("impiantiList", "imcodimp"));
        Assert.Equal(new[] { "IMP4" }, await List("impiantiListMngr", "imcodimp"));

        await Post("impianto/mod", new ImpiantoTable { imcodimp = "IMP3", imdescri = "Scala", imindiri3 = 5 });
        Assert.Equal("Scala", _api.Rows<VT_IMPIANTI_TABLE_DbContext, ImpiantoTable>(c => c.Impia.Where(t => t.imcodimp == "IMP3")).Single().imdescri);
        // Plant deletion sets imfinatt and keeps the row.
        await Post("impianto/del?imcodimp=IMP3");
        Assert.NotNull(_api.Rows<VT_IMPIANTI_TABLE_DbContext, ImpiantoTable>(c => c.Impia.Where(t => t.imcodimp == "IMP3")).Single().imfinatt);
    }

    [Fact]
    public async Task J34_calls_list_add_modify_delete()
    {
        await Post("chiamata/add", new ChiamateTable { chserial = "CH1", chnote = "prima", chnumero = 12 });
        _api.Sql<VT_CHIAMATE_DbContext>("INSERT INTO API_CHIAMATE (chserial, chcodazi) VALUES ('CH1', {0}), ('CH8', 'OTHER')", Azi);
        _api.Sql<VT_CHIAMATE_MANAGER_DbContext>("INSERT INTO API_CHIAMATE_VT (chserial, chcodazi) VALUES ('CH2', {0}), ('CH8', 'OTHER')", Azi);
        Assert.Equal(new[] { "CH1" }, await List("chiamateList", "chserial"));
        Assert.Equal(new[] { "CH2" }, await List("chiamateListMngr", "chserial"));

        await Post("chiamata/mod", new ChiamateTable { chserial = "CH1", chnote = "seconda", chnumero = 12 });
        var row = _api.Rows<VT_CHIAMATE_TABLE_DbContext, ChiamateTable>(c => c.Chi.Where(t => t.chserial == "CH1")).Single();
        Assert.Equal((Azi, "seconda", 12m), (row.chcodazi, row.chnote, row.chnumero));
        // Calls are deleted outright, as reports are.
        await Post("chiamata/del?chserial=CH1");
        Assert.Empty(_api.Rows<VT_CHIAMATE_TABLE_DbContext, ChiamateTable>(c => c.Chi.Where(t => t.chserial == "CH1")));
    }

    [Fact]
    public async Task J35_counters_list_modify()
    {
        // Two CHI counters: 5 for VT001 and 7 for OTHER; the list must show only VT001's.
        _api.Sql<VT_PROGRESSIVI_DbContext>("INSERT INTO PROGRESSIVI (azienda, tipo_prog, val_prog) VALUES ({0}, 'CHI', 5), ('OTHER', 'CHI', 7)", Azi);
        Assert.Equal(new[] { Azi }, await List("progressiviList", "azienda"));

        // The body names OTHER and 6, yet the expected result is VT001 at 6 and OTHER still at 7,
        // so the company comes from the token, not the body. Rows are sorted in memory by azienda,
        // so OTHER precedes VT001.
        await Post("progressivo/mod", new Progressivo { azienda = "OTHER", tipo_prog = "CHI", val_prog = 6 });
        var rows = _api.Rows<VT_PROGRESSIVI_DbContext, Progressivo>(c => c.progr).OrderBy(p => p.azienda).Select(p => (p.azienda, p.val_prog));
        Assert.Equal(new (string?, int?)[] { ("OTHER", 7), (Azi, 6) }, rows);
    }

    [Fact]
    public async Task J36_linked_companies_list_add_modify_delete()
    {
        // piazihoc and pirifazi are sent as x; the check below expects them replaced by the
        // token's tenant VIRTU and tenant2 VT001.
        var azienda = new AziendaRif { piazihoc = "x", picodtec = "T01", pirifazi = "x", pinomede = "Ditta Uno", pilogurl = "logo.png", pitextin = "t" };
        await Post("azienda/add", azienda);
        Assert.Equal(new[] { "Ditta Uno" }, await List("aziendeList", "pinomede"));

        azienda.pinomede = "Ditta Due";
        await Post("azienda/mod", azienda);
        var row = _api.Rows<VT_AZIENDA_RIF_DbContext, AziendaRif>(c => c.Azi).Single();
        Assert.Equal(("VIRTU", Azi, "Ditta Due"), (row.piazihoc, row.pirifazi, row.pinomede));
        // Removed outright, found by picodtec alone.
        await Post("azienda/del?picodtec=T01");
        Assert.Empty(_api.Rows<VT_AZIENDA_RIF_DbContext, AziendaRif>(c => c.Azi));
    }

    [Fact]
    public async Task J37_registrations_list_add_modify_delete()
    {
        var first = (await Post("registrazioni/add", new Registrazione { Data = new DateTime(2024, 5, 2) })).GetProperty("id").GetInt32();
        var second = (await Post("registrazioni/add", new Registrazione { Data = new DateTime(2024, 1, 2) })).GetProperty("id").GetInt32();
        // The list is ordered by date ascending, so second (2 January) precedes first (2 May)
        // although it was added later.
        Assert.Equal(new[] { second, first }, (await Send("registrazioniList", null, false)).Json.EnumerateArray().Select(e => e.GetProperty("id").GetInt32()));

        await Post("registrazioni/mod", new Registrazione { Id = first, Data = new DateTime(2024, 6, 2) });
        await Post($"registrazioni/del?Id={second}");
        // After first moves to 2 June and second is deleted, one date remains, serialized without
        // an offset as 2024-06-02T00:00:00.
        Assert.Equal(new[] { "2024-06-02T00:00:00" }, await List("ElencoRegistrazioni?key=k", "data"));
        Assert.Equal(new DateTime(2024, 6, 2), _api.Rows<VT_REGISTRAZIONE_DbContext, Registrazione>(c => c.Reg).Single().Data);
    }

    [Fact]
    public async Task J38_companies_present_lists_the_active_ones_since_2019()
    {
        // Created with plain CREATE TABLE, which would fail if the context's model already mapped
        // a table of either name.
        _api.Sql<VT_AZIENDE_PRESENTI_DbContext>("CREATE TABLE AZI08 (pricodazi TEXT, TEB_NAME001 TEXT); "
            + "CREATE TABLE POL05 (piazihoc TEXT, pidenazi TEXT, picodtec TEXT, pirifazi TEXT, piflgcan TEXT, pidataan TEXT)");
        // Three POL05 rows for VIRTU: Attiva (flag N, 2020) qualifies; Vecchia dates from 2018,
        // before 2019; Cancellata has piflgcan S. Only Attiva may come back, paired with the AZI08
        // name of its pirifazi, VT001.
        _api.Sql<VT_AZIENDE_PRESENTI_DbContext>("INSERT INTO AZI08 VALUES ({0}, 'Virtu Uno'), ('VT002', 'Virtu Due'); INSERT INTO POL05 VALUES "
            + "('VIRTU', 'Attiva', 'T01', {0}, 'N', '2020-03-01 00:00:00'), ('VIRTU', 'Vecchia', 'T02', 'VT002', 'N', '2018-03-01 00:00:00'), "
            + "('VIRTU', 'Cancellata', 'T03', {0}, 'S', '2021-03-01 00:00:00')", Azi);

        var (status, json) = await Send("AziendePresentiList", null, false);
        Assert.Equal(HttpStatusCode.OK, status);
        var azienda = Assert.Single(json.EnumerateArray());
        // The serializer camel-cases TEB_NAME001 as teB_NAME001: it lowercases leading capitals
        // but stops at one followed by a non-capital, here B before the underscore.
        Assert.Equal(("Attiva", "Virtu Uno"), (azienda.GetProperty("pidenazi").GetString(), azienda.GetProperty("teB_NAME001").GetString()));
    }

    [Fact]
    public async Task J39_job_orders_list_add_modify_delete()
    {
        var commessa = new CommesseVT_Table { laserial = "S3", ladeslav = "Manutenzione" };
        // The same object is reused for add, modify and delete, so all three target laserial S3.
        await Post("commesseVT/add", commessa);
        _api.Sql<VT_COMMESSE_DbContext>("INSERT INTO API_COMMESSE (laserial, lacodazi) VALUES ('S3', {0}), ('S8', 'OTHER')", Azi);
        Assert.Equal(new[] { "S3" }, await List("commesseList", "laserial"));

        commessa.ladeslav = "Riparazione";
        await Post("commesseVT/mod", commessa);
        Assert.Equal("Riparazione", _api.Rows<VT_COMMESSE_TABLE_DbContext, CommesseVT_Table>(c => c.CommTable.Where(t => t.laserial == "S3")).Single().ladeslav);
        // Deleting a job order keeps the row, with its company and latest description, and sets
        // ladatchi.
        await Post("commesseVT/del", commessa);
        var row = _api.Rows<VT_COMMESSE_TABLE_DbContext, CommesseVT_Table>(c => c.CommTable.Where(t => t.laserial == "S3")).Single();
        Assert.Equal((Azi, "Riparazione"), (row.lacodazi, row.ladeslav));
        Assert.NotNull(row.ladatchi);
    }

    [Fact]
    public async Task J40_company_data_add_stores_the_logo_the_url_names_from_the_voucher_path_or_none()
    {
        // A folder named in Configurazioni.path_buoni for VT001 holds logo.png; the add must load
        // the file named by the last segment of url_logo.
        var folder = Path.Combine(_api.Folder, "buoni");
        Directory.CreateDirectory(folder);
        byte[] logo = { 0x89, 0x50, 0x4E, 0x47, 1, 2, 3 };
        File.WriteAllBytes(Path.Combine(folder, "logo.png"), logo);
        _api.Sql<ConfigurazioniDbContext>("INSERT INTO Configurazioni (azienda, path_buoni) VALUES ({0}, {1})", Azi, folder);

        // logo.png exists, so the stored and returned logo must equal the file's bytes; a byte[]
        // comes back as base64.
        var saved = await Post("datiazienda/add", new DatiAzienda { azienda = Azi, tecnico = "T01", ragsoc = "Virtu Srl", url_logo = "http://logo/logo.png" });
        Assert.Equal(logo, saved.GetProperty("logo").GetBytesFromBase64());
        Assert.Equal(logo, _api.Rows<VT_DATI_AZIENDA_DbContext, DatiAzienda>(c => c.Dati).Single().logo);

        // assente.png is not in the folder; the row is still saved, with a null logo.
        saved = await Post("datiazienda/add", new DatiAzienda { azienda = Azi, tecnico = "T02", ragsoc = "Virtu Due", url_logo = "http://logo/assente.png" });
        Assert.Equal(("Virtu Due", JsonValueKind.Null), (saved.GetProperty("ragsoc").GetString(), saved.GetProperty("logo").ValueKind));
        // Both rows are listed, in the order they were added.
        Assert.Equal(new[] { "Virtu Srl", "Virtu Due" }, await List("datiaziendaList", "ragsoc"));

        // A body naming OTHER and no logo URL is still stored under VT001.
        await Post("datiazienda/add", new DatiAzienda { azienda = "OTHER", tecnico = "T03", ragsoc = "Virtu Tre" });
        Assert.Equal(Azi, _api.Rows<VT_DATI_AZIENDA_DbContext, DatiAzienda>(c => c.Dati.Where(d => d.tecnico == "T03")).Single().azienda);
    }

    [Fact]
    public async Task Modifying_another_companys_report_is_refused_with_404()
    {
        // Seeded straight into the RAPP_NEW table under OTHER, so the serial exists but not for
        // the caller's company.
        _api.Sql<VT_RAPP_NEW_TABLE_DbContext>("INSERT INTO RAPP_NEW (seriale_rapportino, azienda_chiamata, codice_impianto, descrizione_intervento) "
            + "VALUES ('R9', 'OTHER', 'IMP9', 'loro')");

        var (status, _) = await Send("rappnew/mod", Rapporto("R9", "mia"));
        // Another company's report answers 404, and the row keeps its company and text.
        Assert.Equal(HttpStatusCode.NotFound, status);
        var row = _api.Rows<VT_RAPP_NEW_TABLE_DbContext, Rapp_New>(c => c.Rapps.Where(t => t.seriale_rapportino == "R9")).Single();
        Assert.Equal(("OTHER", "loro"), (row.azienda_chiamata, row.descrizione_intervento));
    }

    [Fact]
    public async Task Soft_delete_dates_the_callers_row_and_keeps_the_other_companys()
    {
        // IMP7 and T07 each exist once under VT001 and once under OTHER.
        _api.Sql<VT_IMPIANTI_TABLE_DbContext>("INSERT INTO MIMPIANTI (imcodimp, imcodazi) VALUES ('IMP7', {0}), ('IMP7', 'OTHER')", Azi);
        _api.Sql<VT_TECNICI_TABLE_DbContext>("INSERT INTO TECNICI (tccodazi, tccodice, tcuser) VALUES ({0}, 'T07', 'u'), ('OTHER', 'T07', 'u')", Azi);

        await Post("impianto/del?imcodimp=IMP7");
        await Post("tecnici/del?codice=T07");
        // ToDictionary needs exactly one row per company, which the seed gives.
        var plants = _api.Rows<VT_IMPIANTI_TABLE_DbContext, ImpiantoTable>(c => c.Impia.Where(t => t.imcodimp == "IMP7")).ToDictionary(t => t.imcodazi!, t => t.imfinatt);
        var technicians = _api.Rows<VT_TECNICI_TABLE_DbContext, TecniciTable>(c => c.Tectable.Where(t => t.tccodice == "T07")).ToDictionary(t => t.tccodazi, t => t.tcdatobs);
        // Only VT001's rows get a date; OTHER's rows with the same code stay null.
        Assert.True(plants[Azi] != null && plants["OTHER"] == null);
        Assert.True(technicians[Azi] != null && technicians["OTHER"] == null);
    }
}
