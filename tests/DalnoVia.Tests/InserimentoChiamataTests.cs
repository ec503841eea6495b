/*
 * Integration tests for the two routes that open a call on a job order, chiamata/inserisci and
 * WChiamate, run through the client ApiFactory creates. Each test seeds a job order, its plant and
 * a template call for one company with the helpers below, then posts with a token for that company
 * and technician. It then checks the JSON reply and reads back the rows written to the call table,
 * to the counter tables (cpwarn or PROGRESSIVI) and to the report table. Expected serials and
 * numbers all follow from the seeded last call 41/7: the first new call is 0000000042 number 8,
 * and the next is 43/9.
 */
using System.Text.Json;
using DalnoVia.Models;
using DalnoVia.Models.DORLELIO_dbcontext;
using DalnoVia.Models.Lift_web_dbcontext;
using DalnoVia.Models.Obvovik_dbcontext;
using DalnoVia.Models.Security_dbcontext;
using DalnoVia.Models.Sicilia_dbcontext;
using DalnoVia.Models.VT_dbcontext;
using DalnoVia.Models.Zalvonor_dbcontext;
using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Tests;

/// <summary>
/// J27 (chiamata/inserisci) and J28 (WChiamate): a technician opens a call on a job order. Each test
/// uses a company of its own, since the class shares one set of databases.
/// </summary>
public class InserimentoChiamataTests : IClassFixture<ApiFactory>
{
    /// <summary>
    /// One instance serves every test in the class, so rows seeded by one test stay visible to the
    /// others.
    /// </summary>
    private readonly ApiFactory _api;
    public InserimentoChiamataTests(ApiFactory api) => _api = api;

    /// <summary>
    /// The year as text, used for the template call's chcodese, for the NUMCHI counter key and in
    /// the assertions, so that seeds and checks refer to the same year.
    /// </summary>
    private static readonly string Anno = DateTime.Today.Year.ToString();

    // A job order C1 on plant IMP1 of customer CLI1, the plant, and the template call (first row of CHIAMATE), the last one recorded: serial 41, number 7 of this year.
    private void Seed<TComm, TImp, TChi>(string azi, string imp = "IMP1")
        where TComm : DbContext where TImp : DbContext where TChi : DbContext
    {
        // Category 3 is the one the first test maps to 'Canone annuo' for val_str. Laserial
        // 0000000077 is the value WChiamate stores in the new call's chrifer.
        _api.Sql<TComm>("INSERT INTO API_COMMESSE (laserial, lacodcom, imcodimp, lacodcli, averagent, analisiContrattoDescr, lacodcat, rescodcon, analisiIsTipo) " +
                        "VALUES ('0000000077', 'C1', {0}, 'CLI1', 'AG1', 'Full', 3, 'CO1', 'T')", imp);
        // The plant code defaults to IMP1. A test that seeds IMP2 and then posts IMP1 gets no
        // matching job order.
        _api.Sql<TImp>("INSERT INTO API_IMPIANTI (imcodimp, imcodazi, imdescri1, imdescri2, imcodcli) VALUES ({0}, {1}, 'Ascensore A', 'Scala B', 'CLI1')", imp, azi);
        // Serial 41 and number 7 mark this as the last call, so the next call expected is
        // 0000000042 number 8. Chtelef is copied into new calls, as the first test checks.
        _api.Sql<TChi>("INSERT INTO CHIAMATE (chcodazi, chserial, chcodese, chnumero, chtelef, chvalfat) VALUES ({0}, '0000000041', {1}, 7, '0910000000', 'VF')", azi, Anno);
    }

    // The call counters as cpwarn holds them: the serial SERCHI and this year's number NUMCHI.
    private void Counters<TCpwarn>(string azi, int serial, int numero) where TCpwarn : DbContext
    {
        // The keys are backslash-separated. SERCHI is keyed by company only, while NUMCHI also
        // carries Anno. Cpwarn reads both back with the same keys.
        _api.Sql<TCpwarn>("INSERT INTO cpwarn (tablecode, warncode, autonum) VALUES ({0}, 'W', {1})", $"prog\\SERCHI\\{azi}", serial);
        _api.Sql<TCpwarn>("INSERT INTO cpwarn (tablecode, warncode, autonum) VALUES ({0}, 'W', {1})", $"prog\\NUMCHI\\{azi}\\{Anno}", numero);
    }

    // VIRTU's company ten2: job order, plant, template call (its last call) and its PROGRESSIVI counters.
    private void SeedVirtu(string ten2)
    {
        // The VT tables hold every company's rows, so each row carries its company code (lacodazi,
        // imcodazi, chcodazi) and the VT assertions filter by it.
        _api.Sql<VT_COMMESSE_DbContext>("INSERT INTO API_COMMESSE (laserial, lacodazi, lacodcom, imcodimp, lacodcli, averagent, analisiContrattoDescr, lacodcat, rescodcon, analisiIsTipo) " +
                                        "VALUES ('0000000077', {0}, 'C1', 'IMP1', 'CLI1', 'AG1', 'Full', 3, 'CO1', 'T')", ten2);
        _api.Sql<VT_IMPIANTI_DbContext>("INSERT INTO API_IMPIANTI (imcodimp, imcodazi, imdescri1, imdescri2, imcodcli) VALUES ('IMP1', {0}, 'Ascensore A', 'Scala B', 'CLI1')", ten2);
        _api.Sql<VT_CHIAMATE_TABLE_DbContext>("INSERT INTO CHIAMATE (chcodazi, chserial, chcodese, chnumero, chtelef) VALUES ({0}, '0000000041', {1}, 7, '0910000000')", ten2, Anno);
        // One SER_CHIAMA row and one NUM_CHIAMA row per company, matching the template's serial 41
        // and number 7. Progressivi reads them back.
        _api.Sql<VT_PROGRESSIVI_DbContext>("INSERT INTO PROGRESSIVI (azienda, tipo_prog, val_prog) VALUES ({0}, 'SER_CHIAMA', 41), ({0}, 'NUM_CHIAMA', 7)", ten2);
    }

    // Seeded first in the shared VT tables: another company's later call and a plant of the same code.
    private void SeedAltraVirtu()
    {
        // Serial 90 and number 50 are higher than the VA and VB template. The VIRTU test still
        // expects 42/8, so a lookup that ignored the company would fail it.
        _api.Sql<VT_CHIAMATE_TABLE_DbContext>("INSERT INTO CHIAMATE (chcodazi, chserial, chcodese, chnumero) VALUES ('ALTRA', '0000000090', {0}, 50)", Anno);
        // This plant has the same code IMP1 but a different description and customer CLI9. Reading
        // the wrong company's plant would change chdescr1 and chcodcli.
        _api.Sql<VT_IMPIANTI_DbContext>("INSERT INTO API_IMPIANTI (imcodimp, imcodazi, imdescri1, imdescri2, imcodcli) VALUES ('IMP1', 'ALTRA', 'Altro', 'Altra', 'CLI9')");
    }

    // The stand-in keeps the API_CHIAMATE view as a table of its own: the new call is seeded there as the view would show it.
    private void Vista<TView>(string azi, string serial) where TView : DbContext
        => _api.Sql<TView>("INSERT INTO API_CHIAMATE (chcodazi, chserial, chcodimp, chstato) VALUES ({0}, {1}, 'IMP1', 'C')", azi, serial);

    /// <summary>
    /// The post has no body, and token, plant and job order travel in the query string. The reply
    /// is parsed as JSON whatever the status, so error replies are read the same way.
    /// </summary>
    private async Task<(int Status, JsonElement Body)> Post(string route, string token, string codimp, string commessa)
    {
        var res = await _api.CreateClient().PostAsync($"/api/Polo/{route}?token={token}&codimp={codimp}&codice_commessa={commessa}", null);
        return ((int)res.StatusCode, JsonDocument.Parse(await res.Content.ReadAsStringAsync()).RootElement);
    }

    /// <summary>
    /// Returns every row of the call table, and callers filter by serial or company.
    /// </summary>
    private List<ChiamateTable> Calls<TChi>() where TChi : DbContext
        => _api.Rows<TChi, ChiamateTable>(c => c.Set<ChiamateTable>().AsNoTracking());

    /// <summary>
    /// Returns [serial, number] in that order. Single throws if either counter row is missing or
    /// duplicated.
    /// </summary>
    private decimal?[] Cpwarn<TCpwarn>(string azi) where TCpwarn : DbContext
    {
        var rows = _api.Rows<TCpwarn, Prog2>(c => c.Set<Prog2>().AsNoTracking());
        return new[] { rows.Single(r => r.tablecode == $"prog\\SERCHI\\{azi}").autonum, rows.Single(r => r.tablecode == $"prog\\NUMCHI\\{azi}\\{Anno}").autonum };
    }

    private int?[] Progressivi(string ten2)
    {
        // Only the given company's rows, returned as [SER_CHIAMA, NUM_CHIAMA].
        var rows = _api.Rows<VT_PROGRESSIVI_DbContext, Progressivo>(c => c.progr.AsNoTracking().Where(p => p.azienda == ten2));
        return new[] { rows.Single(r => r.tipo_prog == "SER_CHIAMA").val_prog, rows.Single(r => r.tipo_prog == "NUM_CHIAMA").val_prog };
    }

    /// <summary>
    /// No counter rows are seeded for DORLELIO00, so the numbering follows the last recorded call.
    /// The template's 41/7 gives 42/8, and a second post gives 43/9 because the first new call is
    /// then the last one.
    /// </summary>
    [Fact]
    public async Task Inserisci_opens_a_call_on_the_job_order_numbered_from_the_last_recorded_call()
    {
        Seed<DORLELIO_COMMESSE_DbContext, DORLELIO_IMPIANTI_DbContext, DORLELIO_CHIAMATE_TABLE_DbContext>("DORLELIO00");
        // Maps the job order's category 3 to the description returned as val_str.
        _api.Sql<ConfigurazioniDbContext>("INSERT INTO Valorizzazioni (categoria, codvalfat, desvalfat) VALUES (3, 'VAL3', 'Canone annuo')");

        var (status, body) = await Post("chiamata/inserisci", _api.Token("DORLELIO00", "T01"), "IMP1", "C1");

        Assert.Equal(200, status);
        Assert.Equal("200", body.GetProperty("err_status_code").GetString());
        Assert.Equal("0000000042", body.GetProperty("chserial").GetString());
        Assert.Equal("T01", body.GetProperty("t_str").GetString());
        Assert.Equal("CLI1", body.GetProperty("c_str").GetString());
        Assert.Equal("Canone annuo", body.GetProperty("val_str").GetString());
        // The date sent back is today's at midnight.
        Assert.Equal($"{DateTime.Today:yyyy-MM-dd} 00:00:00", body.GetProperty("ht_str").GetString());
        var call = Calls<DORLELIO_CHIAMATE_TABLE_DbContext>().Single(c => c.chserial == "0000000042");
        // On this route chrifer holds the job order code C1, while WChiamate stores the job
        // order's laserial there.
        Assert.Equal(("DORLELIO00", 8m, "IMP1", "T01", "C1", "C", Anno), (call.chcodazi, call.chnumero!.Value, call.chcodimp, call.chtchiam, call.chrifer, call.chstato, call.chcodese));
        Assert.Equal(("Ascensore A", "CLI1", "0910000000"), (call.chdescr1, call.chcodcli, call.chtelef));

        (status, body) = await Post("chiamata/inserisci", _api.Token("DORLELIO00", "T01"), "IMP1", "C1");

        Assert.Equal(("200", "0000000043"), (body.GetProperty("err_status_code").GetString(), body.GetProperty("chserial").GetString()));
        Assert.Equal(9m, Calls<DORLELIO_CHIAMATE_TABLE_DbContext>().Single(c => c.chserial == "0000000043").chnumero);
    }

    [Fact]
    public async Task Inserisci_answers_a_failure_with_its_error()
    {
        // A job order with no category: reading it fails before any call is written.
        _api.Sql<VT_COMMESSE_DbContext>("INSERT INTO API_COMMESSE (laserial, lacodazi, lacodcom, imcodimp) VALUES ('0000000078', 'VE', 'C1', 'IMP1')");

        // The token carries VE as tenant2 under VIRTU, the company whose job order lacks a
        // category.
        var (status, body) = await Post("chiamata/inserisci", _api.Token("VIRTU", "T01", "VE"), "IMP1", "C1");

        // The failure comes back as 500 both in the HTTP status and in err_status_code, with a
        // fixed title and a non-empty detail.
        Assert.Equal((500, "500", "Errore Inserimento."), (status, body.GetProperty("err_status_code").GetString(), body.GetProperty("err_title").GetString()));
        Assert.False(string.IsNullOrEmpty(body.GetProperty("err_detail").GetString()));
    }

    /// <summary>
    /// The counters in cpwarn start at 41/7. After each post they hold the serial and number just
    /// used, and each post adds exactly one report row with incarico S.
    /// </summary>
    [Fact]
    public async Task WChiamate_creates_the_call_advances_the_counters_once_and_takes_it_in_charge_each_time()
    {
        Seed<LIFT_WEB_COMMESSEDbContext, LIFT_WEB_IMPIANTIDbContext, LIFT_WEB_CHIAMATE_TABLE_DbContext>("DEMO");
        Counters<LIFT_WEB_CPWARN_DbContext>("DEMO", 41, 7);
        // The API_CHIAMATE rows are seeded for both serials the two posts will create.
        Vista<LIFT_WEB_CHIAMATEDbContext>("DEMO", "0000000042");
        Vista<LIFT_WEB_CHIAMATEDbContext>("DEMO", "0000000043");

        var (status, body) = await Post("WChiamate", _api.Token("DEMO", "T01"), "IMP1", "C1");

        Assert.Equal(200, status);
        Assert.Equal("0000000042", body.GetProperty("chserial").GetString());
        var call = Calls<LIFT_WEB_CHIAMATE_TABLE_DbContext>().Single(c => c.chserial == "0000000042");
        Assert.Equal(("DEMO", 8m, "IMP1", "T01", "0000000077"), (call.chcodazi, call.chnumero!.Value, call.chcodimp, call.chtchiam, call.chrifer));
        Assert.Equal(new decimal?[] { 42, 8 }, Cpwarn<LIFT_WEB_CPWARN_DbContext>("DEMO"));
        var rapp = _api.Rows<LIFT_WEB_RAPP_NEWDbContext, Rapp_New>(c => c.Rapps.AsNoTracking()).Single();
        Assert.Equal(("0000000042", "IMP1", "DEMO", "T01", "S"), (rapp.seriale_chiamata, rapp.codice_impianto, rapp.azienda_impianto, rapp.codice_tecnico, rapp.incarico));
        // The report's start hour and minute are the call's chora and chmin, stored as text.
        Assert.Equal((call.chora.ToString(), call.chmin.ToString()), (rapp.ora_ini_rapportino, rapp.min_ini_rapportino));

        (status, body) = await Post("WChiamate", _api.Token("DEMO", "T01"), "IMP1", "C1");

        Assert.Equal((200, "0000000043"), (status, body.GetProperty("chserial").GetString()));
        Assert.Equal(9m, Calls<LIFT_WEB_CHIAMATE_TABLE_DbContext>().Single(c => c.chserial == "0000000043").chnumero);
        Assert.Equal(new decimal?[] { 43, 9 }, Cpwarn<LIFT_WEB_CPWARN_DbContext>("DEMO"));
        // The second post adds a second report row, so the call is taken in charge each time.
        Assert.Equal(2, _api.Rows<LIFT_WEB_RAPP_NEWDbContext, Rapp_New>(c => c.Rapps.AsNoTracking()).Count);
    }

    [Fact]
    public async Task WChiamate_sent_twice_at_once_gives_two_calls_with_their_own_serials()
    {
        Seed<BELRITRO_COMMESSEDbContext, BELRITRO_IMPIANTIDbContext, BELRITRO_CHIAMATE_TABLE_DbContext>("BELRITRO");
        Counters<BELRITRO_CPWARN_DbContext>("BELRITRO", 41, 7);
        Vista<BELRITRO_CHIAMATE_DbContext>("BELRITRO", "0000000042");
        Vista<BELRITRO_CHIAMATE_DbContext>("BELRITRO", "0000000043");

        var token = _api.Token("BELRITRO", "T01");
        // Both posts run at once with the same token. Distinct serials 42 and 43 and counters
        // ending at 43/9 show that neither increment was lost.
        var replies = await Task.WhenAll(Post("WChiamate", token, "IMP1", "C1"), Post("WChiamate", token, "IMP1", "C1"));

        Assert.Equal(new[] { 200, 200 }, replies.Select(r => r.Status));
        Assert.Equal(new[] { "0000000042", "0000000043" }, replies.Select(r => r.Body.GetProperty("chserial").GetString()).Order());
        Assert.Equal(new decimal?[] { 43, 9 }, Cpwarn<BELRITRO_CPWARN_DbContext>("BELRITRO"));
    }

    [Fact]
    public async Task WChiamate_for_OBVOVIK2_sets_its_counters_to_the_saved_serial_and_number()
    {
        Seed<OBVOVIK_COMMESSE_DbContext, OBVOVIK_IMPIANTI_DbContext, OBVOVIK_CHIAMATE_TABLE_DbContext>("OBVOVIK2");
        Counters<OBVOVIK_CHIAMATA_PROG_DbContext>("OBVOVIK2", 41, 7);
        Vista<OBVOVIK_CHIAMATE_DbContext>("OBVOVIK2", "0000000042");

        var (status, body) = await Post("WChiamate", _api.Token("OBVOVIK2", "T01"), "IMP1", "C1");

        Assert.Equal(200, status);
        Assert.Equal("0000000042", body.GetProperty("chserial").GetString());
        Assert.Equal(8m, Calls<OBVOVIK_CHIAMATE_TABLE_DbContext>().Single(c => c.chserial == "0000000042").chnumero);
        // OBVOVIK2 keeps its counters in its own context with double autonum values. Ordering by
        // tablecode descending puts the SERCHI key before the NUMCHI key, giving [serial, number].
        var prog = _api.Rows<OBVOVIK_CHIAMATA_PROG_DbContext, Prog>(c => c.Progressivi.AsNoTracking()).OrderByDescending(p => p.tablecode).Select(p => p.autonum);
        Assert.Equal(new double?[] { 42, 8 }, prog);
        Assert.Equal("0000000042", _api.Rows<OBVOVIK_RAPP_NEW_DbContext, Rapp_New>(c => c.Rapps.AsNoTracking()).Single().seriale_chiamata);
    }

    [Fact]
    public async Task VIRTU_calls_take_the_counters_template_and_plant_of_the_company_tenant2()
    {
        // The ALTRA rows go in before VA and VB, so they sit in the same tables as the companies
        // under test.
        SeedAltraVirtu();
        SeedVirtu("VA");
        SeedVirtu("VB");
        Vista<VT_CHIAMATE_DbContext>("VA", "0000000042");
        Vista<VT_CHIAMATE_DbContext>("VB", "0000000042");

        var (status, body) = await Post("chiamata/inserisci", _api.Token("VIRTU", "T01", "VA"), "IMP1", "C1");

        Assert.Equal((200, "200"), (status, body.GetProperty("err_status_code").GetString()));
        // Both VA and VB get serial 0000000042, so rows are told apart by chcodazi.
        var va = Calls<VT_CHIAMATE_TABLE_DbContext>().Single(c => c.chcodazi == "VA" && c.chserial == "0000000042");
        Assert.Equal((8m, "Ascensore A", "CLI1"), (va.chnumero!.Value, va.chdescr1, va.chcodcli));

        (status, body) = await Post("WChiamate", _api.Token("VIRTU", "T02", "VB"), "IMP1", "C1");

        Assert.Equal((200, "0000000042", "VB"), (status, body.GetProperty("chserial").GetString(), body.GetProperty("chcodazi").GetString()));
        var vb = Calls<VT_CHIAMATE_TABLE_DbContext>().Single(c => c.chcodazi == "VB" && c.chserial == "0000000042");
        Assert.Equal((8m, "0000000077", "CLI1"), (vb.chnumero!.Value, vb.chrifer, vb.chcodcli));
        // VB's own PROGRESSIVI counters advance from 41/7 to 42/8.
        Assert.Equal(new int?[] { 42, 8 }, Progressivi("VB"));
        // There is a single report row in the table, although both routes were called, and it
        // belongs to VB's WChiamate call.
        var rapp = _api.Rows<VT_RAPP_NEW_TABLE_DbContext, Rapp_New>(c => c.Rapps.AsNoTracking()).Single();
        Assert.Equal(("0000000042", "VB", "T02", "S"), (rapp.seriale_chiamata, rapp.azienda_impianto, rapp.codice_tecnico, rapp.incarico));
    }

    [Fact]
    public async Task A_missing_job_order_or_a_refused_insert_is_answered_with_its_error_and_nothing_is_written()
    {
        // The job order is seeded on IMP2, so posting IMP1 finds no job order.
        Seed<SICILIA_COMMESSEDbContext, SICILIA_IMPIANTIDbContext, SICILIA_CHIAMATE_TABLE_DbContext>("LABSE", imp: "IMP2");

        var (status, body) = await Post("chiamata/inserisci", _api.Token("LABSE", "T01"), "IMP1", "C1");

        // A missing job order on inserisci is answered with HTTP 200, carrying the 400 code and
        // the job order code in err_detail.
        Assert.Equal((200, "400", "Non esiste commessa con codice C1"), (status, body.GetProperty("err_status_code").GetString(), body.GetProperty("err_detail").GetString()));
        // Only the template call remains, so nothing was written.
        Assert.Single(Calls<SICILIA_CHIAMATE_TABLE_DbContext>());

        // Company VC has job order C1, and the post asks for C9.
        SeedVirtu("VC");
        (status, body) = await Post("WChiamate", _api.Token("VIRTU", "T01", "VC"), "IMP1", "C9");

        Assert.Equal((500, "500"), (status, body.GetProperty("err_status_code").GetString()));
        Assert.Single(Calls<VT_CHIAMATE_TABLE_DbContext>().Where(c => c.chcodazi == "VC"));
        // VC's counters stay at the seeded 41/7.
        Assert.Equal(new int?[] { 41, 7 }, Progressivi("VC"));

        // A refused insert (A0001 has no template call yet) is answered as it comes back, and its counters stay.
        Counters<SECURITY_CPWARN_DbContext>("A0001", 41, 7);
        (status, body) = await Post("WChiamate", _api.Token("A0001", "T01"), "IMP1", "");

        // The refusal comes back with HTTP 500 but err_status_code 400, and the cpwarn counters
        // remain at 41/7.
        Assert.Equal((500, "400"), (status, body.GetProperty("err_status_code").GetString()));
        Assert.Equal(new decimal?[] { 41, 7 }, Cpwarn<SECURITY_CPWARN_DbContext>("A0001"));
    }
}
