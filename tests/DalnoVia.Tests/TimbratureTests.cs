/*
 * Exercises the time-sheet routes for two tenants: a DEMO token for technician T01, and a VIRTU
 * token for technician V07 with second company code AZ01. Rows are seeded straight into each
 * tenant's database through Sql, the routes are called over HTTP, and results are read back with
 * Rows. Each save test uses its own day, so the Single lookups by data_timbratura only find that
 * test's row, even though the class shares one fixture.
 */
using System.Net;
using System.Net.Http.Json;
using DalnoVia.Models;
using DalnoVia.Models.Lift_web_dbcontext;
using DalnoVia.Models.VT_dbcontext;

namespace DalnoVia.Tests;

/// <summary>J26 time sheets: job orders to clock on, and the time entry written to TIMBRATURE.</summary>
public class TimbratureTests : IClassFixture<ApiFactory>
{
    private readonly ApiFactory _api;
    public TimbratureTests(ApiFactory api) => _api = api;

    private string Demo => _api.Token("DEMO", "T01");
    /// <summary>
    /// The third argument is the company code that the VIRTU routes filter and write by, and it
    /// matches the seeded V1 order.
    /// </summary>
    private string Virtu => _api.Token("VIRTU", "V07", "AZ01");

    private async Task<List<Commessa>> Commesse(string token) =>
        (await _api.CreateClient().GetFromJsonAsync<List<Commessa>>("/api/Polo/timbrature/commesse?token=" + token))!;

    private Task<HttpResponseMessage> Salva(string token, Timbratura t) =>
        _api.CreateClient().PostAsJsonAsync("/api/Polo/timbrature/salva?token=" + token, t);

    /// <summary>
    /// The times run from 08:15 to 12:45 with half an hour of travel, and the expected totals below
    /// are derived from them.
    /// </summary>
    private static Timbratura Voce(string commessa, DateTime giorno) => new()
        { commessa = commessa, data_timbratura = giorno, ora_ini = 8, min_ini = 15, ora_fin = 12, min_fin = 45, ore_viaggio = 0.5m, note = "lavoro" };

    [Fact]
    public async Task Commesse_lists_the_companys_job_orders_newest_first()
    {
        _api.Sql<LIFT_WEB_COMMESSEDbContext>("INSERT INTO API_COMMESSE (laserial, lacodcom, ladeslav, ladatchi) VALUES " +
            "('C1', 'COM-1', 'Manutenzione A', '2024-01-10 00:00:00'), ('C2', 'COM-2', 'Manutenzione B', '2024-03-05 00:00:00')");

        // The newest-first order follows ladatchi: C2, dated 2024-03-05, comes before C1, dated
        // 2024-01-10.
        Assert.Equal(new[] { "C2", "C1" }, (await Commesse(Demo)).Select(c => c.laserial));
    }

    [Fact]
    public async Task Commesse_for_VIRTU_lists_the_job_orders_of_tenant2()
    {
        _api.Sql<VT_COMMESSE_DbContext>("INSERT INTO API_COMMESSE (laserial, lacodazi, lacodcom, ladeslav) VALUES " +
            "('V1', 'AZ01', 'VC-1', 'Impianto uno'), ('V2', 'AZ02', 'VC-2', 'Altra azienda')");

        // Only V1 is under AZ01, the token's second company, so V2 under AZ02 must be left out.
        var c = Assert.Single(await Commesse(Virtu));
        Assert.Equal(("V1", "VC-1"), (c.laserial, c.lacodcom));
    }

    [Fact]
    public async Task Salva_writes_the_entry_with_hours_weekday_and_next_id()
    {
        // Seeding id 100 sets the highest existing id, so the saved entry is expected to get 101.
        _api.Sql<LIFT_WEB_TIMBRATUREDbContext>("INSERT INTO TIMBRATURE (id, data_timbratura, ora_ini, min_ini, ora_fin, min_fin, tecnico, azienda) " +
            "VALUES (100, '2024-04-01 00:00:00', 8, 0, 9, 0, 'T02', 'DEMO')");

        var res = await Salva(Demo, Voce("C2", new DateTime(2024, 5, 6)));

        Assert.Equal(HttpStatusCode.OK, res.StatusCode);
        var reply = (await res.Content.ReadFromJsonAsync<Timbratura_out>())!;
        Assert.Equal((101, "DEMO", "T01"), (reply.id, reply.azienda, reply.tecnico));
        var t = _api.Rows<LIFT_WEB_TIMBRATUREDbContext, Timbratura>(c => c.Timbr.Where(r => r.id == 101)).Single();
        // tot_ore holds hours and minutes written as a decimal, so 08:15 to 12:45 is 4 h 30 min
        // and is stored as 4.30, not 4.5. giorno 1 is the weekday of 2024-05-06, a Monday.
        Assert.Equal(("DEMO", "T01", "C2", 4.30m, 1, 0.5m), (t.azienda, t.tecnico, t.commessa, t.tot_ore, t.giorno, t.ore_viaggio));
    }

    [Fact]
    public async Task Salva_counts_a_shift_past_midnight_up_to_the_next_day()
    {
        var day = new DateTime(2024, 5, 7);
        // The times 22:30 to 02:15 cross midnight, so the end counts on the next day: 1 h 30 min
        // before midnight plus 2 h 15 min after gives 3.45.
        var voce = Voce("C3", day);
        (voce.ora_ini, voce.min_ini, voce.ora_fin, voce.min_fin) = (22, 30, 2, 15);

        Assert.Equal(HttpStatusCode.OK, (await Salva(Demo, voce)).StatusCode);
        Assert.Equal(3.45m, _api.Rows<LIFT_WEB_TIMBRATUREDbContext, Timbratura>(c => c.Timbr.Where(r => r.data_timbratura == day)).Single().tot_ore);
    }

    [Fact]
    public async Task Salva_for_VIRTU_writes_the_entry_under_tenant2()
    {
        var day = new DateTime(2024, 5, 11);
        var res = await Salva(Virtu, Voce("V1", day));

        Assert.Equal(HttpStatusCode.OK, res.StatusCode);
        var t = Assert.Single(_api.Rows<VT_TIMBRATURE_DbContext, Timbratura>(c => c.Timbr.Where(r => r.data_timbratura == day)));
        // 2024-05-11 is a Saturday, so giorno is 6. azienda is AZ01 from the token, not the tenant
        // code.
        Assert.Equal(("AZ01", "V07", "V1", 4.30m, 6), (t.azienda, t.tecnico, t.commessa, t.tot_ore, t.giorno));
    }

    [Fact]
    public async Task Salva_answers_timbratura_presente_for_the_same_entry_and_writes_it_once()
    {
        var day = new DateTime(2024, 6, 3);
        var vt = Voce("V1", day);
        (vt.azienda, vt.tecnico) = ("VIRTU", "V07");
        // Each tenant saves the same entry twice. The repeat must get status 500 with exactly that
        // body.
        foreach (var (token, voce) in new[] { (Demo, Voce("C1", day)), (Virtu, vt) })
        {
            Assert.Equal(HttpStatusCode.OK, (await Salva(token, voce)).StatusCode);
            var again = await Salva(token, voce);
            Assert.Equal((HttpStatusCode.InternalServerError, "timbratura presente."), (again.StatusCode, await again.Content.ReadAsStringAsync()));
        }
        // Counting the day's rows in both databases shows that the refused repeats wrote nothing.
        Assert.Single(_api.Rows<LIFT_WEB_TIMBRATUREDbContext, Timbratura>(c => c.Timbr.Where(r => r.data_timbratura == day)));
        Assert.Single(_api.Rows<VT_TIMBRATURE_DbContext, Timbratura>(c => c.Timbr.Where(r => r.data_timbratura == day)));
    }
}
