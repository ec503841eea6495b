/*
 * Exercises the plant, stock, movement, warehouse, search, history, customer and lookup routes of
 * the Polo API through the fixture's HTTP client. Rows are seeded straight into company tables
 * before each call. Data read by several tests is seeded through Once, whose static dictionary
 * outlives the per-test instances that xUnit creates, so each database folder is seeded at most
 * once. Both request helpers return the HTTP status together with the parsed body, so failure
 * replies are checked the same way as successes. Tests use the DEMO token unless they pass another
 * company's token.
 */
using System.Collections.Concurrent;
using System.Net;
using System.Net.Http.Json;
using System.Text.Json;
using DalnoVia.Models;
using DalnoVia.Models.Lift_web_dbcontext;
using DalnoVia.Models.Obvovik_dbcontext;
using DalnoVia.Models.Sicilia_dbcontext;
using DalnoVia.Models.VT_dbcontext;

namespace DalnoVia.Tests;

/// <summary>
/// Jobs J16-J25: plant components, stock, material movements, warehouses, plant and job order
/// searches, histories, customer record and lookup tables. DEMO (Lift Web) unless a test says otherwise.
/// </summary>
public class ImpiantiTests : IClassFixture<ApiFactory>
{
    /// <summary>
    /// Static, so every instance of the class sees the same flags. TryAdd is atomic, so only the
    /// first caller for a given key runs the seed.
    /// </summary>
    private static readonly ConcurrentDictionary<string, bool> Seeded = new();
    private readonly ApiFactory _api;
    private readonly HttpClient _client;

    public ImpiantiTests(ApiFactory api)
    {
        _api = api;
        _client = api.CreateClient();
    }

    private string Demo => _api.Token("DEMO", "T01");
    /// <summary>
    /// AZ01 is the third argument, so VIRTU requests read AZ01's rows. SeedVirtu also writes AZ02
    /// rows that must stay out of the replies.
    /// </summary>
    private string Virtu => _api.Token("VIRTU", "V01", "AZ01");

    private async Task<(HttpStatusCode, JsonElement)> Get(string route, string token)
    {
        // The token joins with '&' when the route already has a query, otherwise with '?'. So
        // "ricerca_impianti?codimp=P20" becomes "...P20&token=", and "ApriMagazzini" becomes
        // "ApriMagazzini?token=".
        var r = await _client.GetAsync($"/api/Polo/{route}{(route.Contains('?') ? '&' : '?')}token={token}");
        return (r.StatusCode, await r.Content.ReadFromJsonAsync<JsonElement>());
    }

    private async Task<(HttpStatusCode, JsonElement)> Post(string route, string token, object body)
    {
        var r = await _client.PostAsJsonAsync($"/api/Polo/{route}?token={token}", body);
        return (r.StatusCode, await r.Content.ReadFromJsonAsync<JsonElement>());
    }

    /// <summary>
    /// GetString returns null for a JSON null but throws on a number or object. Each field listed
    /// this way must come back as a string.
    /// </summary>
    private static string[] All(JsonElement list, string field) =>
        list.EnumerateArray().Select(e => e.GetProperty(field).GetString()!).ToArray();

    /// <summary>Seeds once per database folder, for data that several tests read.</summary>
    private void Once(string key, Action seed)
    {
        // The key is prefixed with the fixture's Folder, so a fixture working in another folder
        // seeds its own copy.
        if (Seeded.TryAdd(_api.Folder + key, true)) seed();
    }

    private void SeedDemoPlants() => Once("plants", () =>
    {
        // The third plant belongs to another company but has the same street and a similar code.
        // The searches must leave it out even though it matches.
        _api.Sql<LIFT_WEB_IMPIANTIDbContext>("INSERT INTO API_IMPIANTI(imcodazi,imcodimp,imdescri,imindiri1,imindiri2,imindiri3,imlocali,descCliente) VALUES " +
            "('DEMO','P20A','Ascensore A','Via','Roma',12,'Milano','Rossi Srl'), ('DEMO','P20B','Ascensore B','Piazza','Duomo',0,'Milano','Bianchi Spa'), " +
            "('ALTRA','P20C','Altra ditta','Via','Roma',3,'Como','Rossi Srl')");
        // These job orders link to plants P20A and P20B. The J25 searches use them to find either
        // a job order or a plant.
        _api.Sql<LIFT_WEB_COMMESSEDbContext>("INSERT INTO API_COMMESSE(lacodcom,ladeslav,andescri,imcodimp,imindiri2) VALUES " +
            "('COM25A','Lavori','Rossi Srl','P20A','Roma'), ('COM25B','','Bianchi Spa','P20B','Duomo')");
    });

    private void SeedVirtu() => Once("virtu", () =>
    {
        // Two companies get the same kind of row, tagged UNO and DUE. Since the VIRTU token names
        // AZ01, any "DUE" in a reply means the wrong company's rows leaked in.
        foreach (var (azi, tag) in new[] { ("AZ01", "UNO"), ("AZ02", "DUE") })
        {
            _api.Sql<VT_IMPIANTI_DbContext>("INSERT INTO API_IMPIANTI(imcodazi,imcodimp,imdescri,imindiri2,descCliente) VALUES ({0},{1},'Ascensore','Roma',{2})",
                azi, "IMPV-" + tag, "Cliente " + tag);
            _api.Sql<VT_STO_RAPP_DbContext>("INSERT INTO API_STO_RAPP(azienda_impianto,codice_impianto,tccodice,note_esito,data_rapportino) VALUES ({0},'IMPV','V01',{1},'2026-01-10 10:00:00')",
                azi, "Esito " + tag);
            _api.Sql<VT_CONTI_DbContext>("INSERT INTO API_CLIENTI(antipcon,ancodice,ancodazi,andescri) VALUES ('C','CV',{0},{1})", azi, "Cliente " + tag);
            _api.Sql<VT_COMMESSE_DbContext>("INSERT INTO API_COMMESSE(lacodazi,lacodcom,andescri,imcodimp,imindiri2) VALUES ({0},{1},{2},'IMPV','Roma')",
                azi, "COM-" + tag, "Cliente " + tag);
        }
    });

    // J16
    [Fact]
    public async Task Plant_components_are_listed_added_and_deleted()
    {
        _api.Sql<LIFT_WEB_COMPO_IMPIADbContext>("INSERT INTO API_MICOMIMP(cocodimp,cocodazi,cprownum,cocodart,ardesart) VALUES ('P16','DEMO',1,'ART1','Motore')");
        var (st, list) = await Get("componenti_impianto?codimp=P16", Demo);
        Assert.Equal(HttpStatusCode.OK, st);
        Assert.Equal(new[] { "Motore" }, All(list, "ardesart"));

        var (stAdd, added) = await Post("componenti_impianto/add", Demo, new { cocodimp = "P16", cocodart = "ART2", coqtaart = 2, lotto = "L1" });
        Assert.Equal(HttpStatusCode.OK, stAdd);
        // The row seeded through API_MICOMIMP above is not counted. The add starts at 1, and the
        // table read afterwards holds only the added row.
        Assert.Equal(1, added.GetProperty("cprownum").GetInt32());
        var row = Assert.Single(_api.Rows<LIFT_WEB_COMPO_IMPIA_TABLEDbContext, Compo_Impia_Table>(c => c.Componen.Where(r => r.cocodimp == "P16")));
        // The request's lotto is stored as pilotto, and the company comes from the token rather
        // than the body.
        Assert.Equal(("DEMO", "ART2", "L1", 2m), (row.cocodazi, row.cocodart, row.pilotto, row.coqtaart));

        var (stDel, _) = await Post("componenti_impianto/del", Demo, new { cocodimp = "P16", cprownum = 1 });
        Assert.Equal(HttpStatusCode.OK, stDel);
        Assert.Empty(_api.Rows<LIFT_WEB_COMPO_IMPIA_TABLEDbContext, Compo_Impia_Table>(c => c.Componen.Where(r => r.cocodimp == "P16")));
    }

    [Fact]
    public async Task A_new_component_takes_the_highest_row_number_of_its_plant_plus_one()
    {
        // Row 5 has no lot or serial number, as the add stores them when the app sends none.
        _api.Sql<LIFT_WEB_COMPO_IMPIA_TABLEDbContext>("INSERT INTO DEMOMICOMIMP(cocodimp,cocodazi,cprownum,cocodart,pilotto,pimatric) VALUES " +
            "('P16N','DEMO',1,'A','L',''), ('P16N','DEMO',5,'B',NULL,NULL), ('P16X','DEMO',9,'C','','')");
        var (st, added) = await Post("componenti_impianto/add", Demo, new { cocodimp = "P16N", cocodart = "ART3" });
        Assert.Equal(HttpStatusCode.OK, st);
        // The highest row of P16N is 5, so the new row is 6. P16X's row 9 belongs to another plant
        // and is ignored.
        Assert.Equal(6, added.GetProperty("cprownum").GetInt32());
        Assert.Equal(new int?[] { 1, 5, 6 }, _api.Rows<LIFT_WEB_COMPO_IMPIA_TABLEDbContext, int?>(c =>
            c.Componen.Where(r => r.cocodimp == "P16N").Select(r => r.cprownum)).Order());
    }

    [Fact]
    public async Task Deleting_a_component_that_is_not_there_fails()
    {
        var (st, reply) = await Post("componenti_impianto/del", Demo, new { cocodimp = "P16-NONE", cprownum = 1 });
        // A missing row is answered with HTTP 500, and the cause is in err_detail.
        Assert.Equal(HttpStatusCode.InternalServerError, st);
        Assert.Equal("record non trovato", reply.GetProperty("err_detail").GetString());
    }

    // J17
    [Theory]
    [InlineData("C1", "LIS1", 2)]   // the customer's own price list, cut to max_record
    [InlineData("C2", "LIS0", 1)]   // customer without a price list: the company's default
    [InlineData("C-NONE", "LIS0", 1)] // unknown customer: the company's default
    public async Task Stock_is_priced_with_the_customer_list_or_the_company_default(string codcli, string listino, int count)
    {
        Once("stock", () =>
        {
            // DEMO's default list is LIS0, and max_record 2 caps how many rows come back.
            _api.Sql<ConfigurazioniDbContext>("INSERT INTO Configurazioni(azienda,listino,max_record) VALUES ('DEMO','LIS0',2)");
            _api.Sql<LIFT_WEB_CLIENTIDbContext>("INSERT INTO API_CLIENTI(antipcon,ancodice,andescri,annumlis) VALUES ('C','C1','Rossi Srl','LIS1'), ('C','C2','Bianchi Spa','')");
            // In warehouse M17, LIS1 has three articles and LIS0 has one. The M99 row is outside
            // the requested warehouse.
            _api.Sql<LIFT_WEB_SALDIARTDbContext>("INSERT INTO API_SALDIART_PREZZI(slcodice,slcodmag,slqtaper,licodlis,liprezzo,gest_matr) VALUES " +
                "('ART1','M17','5','LIS1','100','N'), ('ART2','M17','7','LIS1','20','N'), ('ART3','M17','3','LIS1','4','N'), " +
                "('ART1','M17','5','LIS0','90','N'), ('ART1','M99','1','LIS0','90','N')");
        });
        var (st, list) = await Get($"saldi_articolo?maga=M17&codcli={codcli}", Demo);
        Assert.Equal(HttpStatusCode.OK, st);
        // C1 uses LIS1: three rows, cut to 2. C2 has an empty annumlis and C-NONE does not exist,
        // so both fall back to LIS0 and get only ART1.
        Assert.Equal(Enumerable.Repeat(listino, count), All(list, "licodlis"));
    }

    [Fact]
    public async Task Stock_of_a_company_with_no_settings_row_is_listed()
    {
        // OBVOVIK2 has no Configurazioni row, so no max_record: the settings' 100 holds.
        _api.Sql<OBVOVIK_CLIENTI_DbContext>("INSERT INTO API_CLIENTI(antipcon,ancodice,andescri,annumlis) VALUES ('C','C17','Rossi Srl','LIS17')");
        // The row has no price, and it is still listed.
        _api.Sql<OBVOVIK_SALDIART_DbContext>("INSERT INTO API_SALDIART_PREZZI(slcodice,slcodmag,slqtaper,licodlis,gest_matr) VALUES ('ART1','M17','5','LIS17','N')");
        var (st, list) = await Get("saldi_articolo?maga=M17&codcli=C17", _api.Token("OBVOVIK2", "T01"));
        Assert.Equal(HttpStatusCode.OK, st);
        Assert.Equal(new[] { "ART1" }, All(list, "slcodice"));
    }

    [Fact]
    public async Task Serial_tracked_stock_is_filtered_by_serial_and_counted_as_one()
    {
        // LABSE with no max_record set: the settings give 100.
        _api.Sql<ConfigurazioniDbContext>("INSERT INTO Configurazioni(azienda,listino) VALUES ('LABSE','LIS17')");
        _api.Sql<SICILIA_SALDIARTDbContext>("INSERT INTO API_SALDIART_PREZZI(slcodice,slcodmag,slqtaper,amcodice,licodlis,gest_matr) VALUES " +
            "('FUN1','M17S','7','MAT9','LIS17','S'), ('MOT1','M17S','4','','LIS17','N')");
        // The filter "mat" matches the serial MAT9 despite the different case. MOT1 has an empty
        // serial and drops out.
        var (st, list) = await Get("saldi_articolo?maga=M17S&codcli=C-NONE&matric=mat", _api.Token("LABSE", "T01"));
        Assert.Equal(HttpStatusCode.OK, st);
        // The serial-tracked row (gest_matr 'S') holds 7 in the table but comes back with quantity
        // 1.
        Assert.Equal(1m, Assert.Single(list.EnumerateArray()).GetProperty("slqtaper").GetDecimal());
    }

    // J18
    [Fact]
    public async Task A_movement_takes_the_next_row_number_of_its_report()
    {
        _api.Sql<LIFT_WEB_MAG_NEWDbContext>("INSERT INTO DEMOMAG_NEW(seriale_rapportino,riga,articolo) VALUES ('R18',1,'A'), ('R18',2,'B'), ('R18',5,'C'), ('R18X',9,'D')");
        var (st, reply) = await Post("rapportini/add", Demo, new { seriale_rapportino = "R18", magazzino = "M1", articolo = "ART9", tipo_movimento = "S", quantita = 2.5, codice_tecnico = "T01" });
        Assert.Equal(HttpStatusCode.OK, st);
        // Rows 1, 2 and 5 exist for R18, so the next is 6. R18X's row 9 is ignored.
        Assert.Equal(6, reply.GetProperty("riga").GetInt32());
        var row = Assert.Single(_api.Rows<LIFT_WEB_MAG_NEWDbContext, Mag_New>(c => c.Mag.Where(m => m.seriale_rapportino == "R18" && m.riga == 6)));
        // cprownum is set to the same number as riga. The double 2.5 from the request is stored as
        // decimal 2.5.
        Assert.Equal(("M1", "ART9", 2.5m, 6), (row.magazzino, row.articolo, row.quantita, row.cprownum));

        var (_, first) = await Post("rapportini/add", Demo, new { seriale_rapportino = "R18-NEW", articolo = "ART9" });
        // A report with no movements yet starts at row 1, even when only the article is sent.
        Assert.Equal(1, first.GetProperty("riga").GetInt32());
    }

    // J19
    [Fact]
    public async Task Warehouses_are_those_of_the_company_and_none_for_VIRTU()
    {
        _api.Sql<LIFT_WEB_MAGAZZINIDbContext>("INSERT INTO DEMOMAGAZZIN(mgcodmag,mgdesmag) VALUES ('M19','Furgone 19')");
        var (st, list) = await Get("ApriMagazzini", Demo);
        Assert.Equal(HttpStatusCode.OK, st);
        Assert.Contains("Furgone 19", All(list, "mgdesmag"));
        var (stVt, listVt) = await Get("ApriMagazzini", Virtu);
        // VIRTU gets HTTP 200 with an empty array, not an error.
        Assert.Equal((HttpStatusCode.OK, 0), (stVt, listVt.GetArrayLength()));
    }

    // J20
    [Theory]
    [InlineData("codimp=P20", new[] { "P20A", "P20B" })]
    [InlineData("indirizzo_imp=rOM", new[] { "P20A" })]
    public async Task Plant_search_finds_the_company_plants_by_code_or_address(string query, string[] found)
    {
        SeedDemoPlants();
        var (st, list) = await Get("ricerca_impianti?" + query, Demo);
        Assert.Equal(HttpStatusCode.OK, st);
        // "rOM" matches street part "Roma" whatever the case. Only P20A comes back, since P20B is
        // on "Duomo" and P20C belongs to another company.
        Assert.Equal(found, All(list, "codimp"));
    }

    [Fact]
    public async Task Plant_search_with_neither_code_nor_address_is_refused()
    {
        var (st, reply) = await Get("ricerca_impianti", Demo);
        Assert.Equal(HttpStatusCode.BadRequest, st);
        // With no parameters, the reply is a single object carrying err_detail, not an array.
        Assert.Equal("Immettere almeno un parametro di ricerca.", reply.GetProperty("err_detail").GetString());
    }

    // J21
    [Fact]
    public async Task Intervention_history_gives_the_technician_own_reports_unless_asked_for_all()
    {
        _api.Sql<LIFT_WEB_STO_RAPPDbContext>("INSERT INTO API_STO_RAPP(azienda_impianto,codice_impianto,tccodice,note_esito,data_rapportino) VALUES " +
            "('DEMO','P21','T01','mio','2026-01-10 10:00:00'), ('DEMO','P21','T02','altrui','2026-01-11 10:00:00'), ('DEMO','P21X','T01','altro','2026-01-12 10:00:00')");
        var (st, own) = await Get("storico_interventi?codimp=P21", Demo);
        Assert.Equal(HttpStatusCode.OK, st);
        // By default only the token technician's reports for P21 are listed. P21X's report is
        // excluded by plant code.
        Assert.Equal(new[] { "mio" }, All(own, "note_esito"));
        var (_, all) = await Get("storico_interventi?codimp=P21&rapp_tec=false", Demo);
        // With rapp_tec=false, other technicians' reports for the same plant are included too.
        Assert.Equal(new[] { "mio", "altrui" }, All(all, "note_esito"));
    }

    // J22
    [Fact]
    public async Task Plant_history_lists_the_plant_movements_with_their_details()
    {
        _api.Sql<SICILIA_STO_IMPDbContext>("INSERT INTO API_STO_IMP(azienda_impianto,codimp,articolo,tipo_movimento,seriale_rapportino,data_rapportino) VALUES " +
            "('LABSE','P22','ART1','A','S22','2026-01-10 10:00:00'), ('LABSE','P22X','ART2','E','S23','2026-01-10 10:00:00'), ('ALTRA','P22','ART3','S','S24','2026-01-10 10:00:00')");
        var (st, list) = await Get("storico_impianto?codimp=P22", _api.Token("LABSE", "T01"));
        Assert.Equal(HttpStatusCode.OK, st);
        // Of the three rows, only one matches both the token's company and code P22.
        var item = Assert.Single(list.EnumerateArray());
        Assert.Equal("ART1", item.GetProperty("articolo").GetString());
        // Movement type "A" is described as "Aggiunto a impianto" in the dettaglio object.
        Assert.Equal("Aggiunto a impianto", item.GetProperty("dettaglio").GetProperty("Operazione").GetString());
    }

    // J23
    [Fact]
    public async Task Customer_record_is_read_by_code()
    {
        _api.Sql<LIFT_WEB_CLIENTIDbContext>("INSERT INTO API_CLIENTI(antipcon,ancodice,andescri,an_email) VALUES ('C','C23','Verdi Snc','verdi@example.com')");
        var (st, cli) = await Get("anagrafica?codcli=C23", Demo);
        Assert.Equal(HttpStatusCode.OK, st);
        Assert.Equal(("Verdi Snc", "verdi@example.com"), (cli.GetProperty("andescri").GetString(), cli.GetProperty("an_email").GetString()));
    }

    // J24
    [Fact]
    public async Task Lookup_tables_give_payments_and_reasons_of_the_company_and_none_for_VIRTU()
    {
        _api.Sql<LIFT_WEB_PAGAMDbContext>("INSERT INTO API_PAGAMENTI(pacodice,padescri) VALUES ('RB','Ricevuta bancaria')");
        _api.Sql<LIFT_WEB_CAUS_RAPPDbContext>("INSERT INTO API_CAUS_RAPP(crcodice,crdescri,crrifatt) VALUES ('G','Guasto','')");
        var (st, t) = await Get("tabelle_dominio", Demo);
        Assert.Equal(HttpStatusCode.OK, st);
        Assert.Equal(new[] { "Ricevuta bancaria" }, All(t.GetProperty("cau_pag"), "padescri"));
        Assert.Equal(new[] { "Guasto" }, All(t.GetProperty("cau_rapp"), "crdescri"));
        // The esito table holds the fixed keys P and N, in that order, and nothing seeded here
        // adds to it.
        Assert.Equal(new[] { "P", "N" }, All(t.GetProperty("esito"), "chiave"));
        var (_, vt) = await Get("tabelle_dominio", Virtu);
        // For VIRTU, cau_pag is a JSON null. ApriMagazzini, by contrast, gives an empty array.
        Assert.Equal(JsonValueKind.Null, vt.GetProperty("cau_pag").ValueKind);
    }

    // J25
    [Theory]
    [InlineData("ricerca_commessa_impianto?tipo=1&cli=ross", "codice_commessa", "COM25A")]
    [InlineData("ricerca_commessa_impianto?tipo=2&codimp=P20B", "codice_impianto", "P20B")]
    [InlineData("ricerca_commessa_impianto2?tipo=1&comm=com25b", "codice_commessa", "COM25B")]
    [InlineData("ricerca_commessa_impianto2?tipo=2&cli=Bianchi", "codice_impianto", "P20B")]
    [InlineData("ricerca_commessa_impianto2?tipo=3&indirizzo_imp=roma", "codice_impianto", "P20A")]
    public async Task Job_order_and_plant_search_finds_job_orders_or_plants(string query, string field, string found)
    {
        SeedDemoPlants();
        var (st, list) = await Get(query, Demo);
        Assert.Equal(HttpStatusCode.OK, st);
        // Text filters match regardless of case: "ross", "com25b" and "roma" each find their row.
        // The tipo selects whether a job order or a plant comes back, and each query finds exactly
        // one.
        Assert.Equal(new[] { found }, All(list, field));
    }

    [Theory]
    [InlineData("ricerca_commessa_impianto?tipo=3")]
    [InlineData("ricerca_commessa_impianto2?tipo=4")]
    public async Task Search_tipo_out_of_range_is_refused(string query)
    {
        var (st, list) = await Get(query, Demo);
        Assert.Equal(HttpStatusCode.BadRequest, st);
        // The first route refuses tipo 3 and the second refuses tipo 4. Here the error is the only
        // element of an array, not a bare object as in ricerca_impianti.
        Assert.Equal("Tipo Ricerca non corretto", Assert.Single(list.EnumerateArray()).GetProperty("err_detail").GetString());
    }

    [Theory]
    [InlineData(2)]
    [InlineData(3)]
    public async Task Plant_search_failure_is_told_in_the_reply(int tipo)
    {
        // CALVEBEX has no plant table.
        var (st, list) = await Get($"ricerca_commessa_impianto2?tipo={tipo}&codimp=X", _api.Token("CALVEBEX", "T01"));
        Assert.Equal(HttpStatusCode.InternalServerError, st);
        // The failure is reported inside a one-element array, with err_title naming the search.
        Assert.Equal("Errore in ricerca impianti2.", Assert.Single(list.EnumerateArray()).GetProperty("err_title").GetString());
    }

    // VIRTU branches of J20, J21, J23 and J25: the shared tables, rows of the tenant2 company only.
    [Theory]
    [InlineData("ricerca_impianti?codimp=IMPV")]
    [InlineData("storico_interventi?codimp=IMPV")]
    [InlineData("anagrafica?codcli=CV")]
    [InlineData("ricerca_commessa_impianto?tipo=1&codimp=IMPV")]
    [InlineData("ricerca_commessa_impianto?tipo=2&codimp=IMPV")]
    [InlineData("ricerca_commessa_impianto2?tipo=1&cli=cliente")]
    [InlineData("ricerca_commessa_impianto2?tipo=2&cli=cliente")]
    [InlineData("ricerca_commessa_impianto2?tipo=3&codimp=impv")]
    public async Task VIRTU_reads_the_rows_of_its_tenant2_company(string query)
    {
        SeedVirtu();
        // Every query here already has '?', so the token is joined with '&' directly instead of
        // through Get.
        var r = await _client.GetAsync($"/api/Polo/{query}&token={Virtu}");
        var body = await r.Content.ReadAsStringAsync();
        Assert.Equal(HttpStatusCode.OK, r.StatusCode);
        // The raw body is searched for the tags, so no field name has to be known for each route.
        Assert.Contains("UNO", body);
        Assert.DoesNotContain("DUE", body);
    }
}
