/*
 * Checks that the running API publishes every expected route in its Swagger document. The test
 * fetches the generated JSON through the factory's client and collects the names under "paths"
 * into a set. It then checks each entry of a fixed list, prefixed with "/api/Polo/", against that
 * set.
 */
using System.Text.Json;

namespace DalnoVia.Tests;

public class StartTests : IClassFixture<ApiFactory>
{
    private readonly ApiFactory _api;
    public StartTests(ApiFactory api) => _api = api;

    [Fact]
    public async Task Swagger_lists_every_route_of_the_jobs()
    {
        var json = await _api.CreateClient().GetStringAsync("/swagger/v1/swagger.json");
        // Only the keys of the "paths" object are kept. HTTP methods and parameters are not
        // compared, so a route passes whatever verb it is mapped to.
        var paths = JsonDocument.Parse(json).RootElement.GetProperty("paths").EnumerateObject().Select(p => p.Name).ToHashSet();
        string[] routes =
        {
            "loginTechnical", "loginTechnicalVT", "configurazioni", "configurazioni/add", "token/add", "token/sendMessage",
            "chiamate", "codici_chiusura", "chiamate/prendi_in_carico", "chiamate/rifiuta", "chiamate/chiudi", "chiamate/rilascia",
            "manutenzioni", "manutenzioni/prendi_in_carico", "manutenzioni/chiudi", "manutenzioni/rilascia", "file/upload",
            "componenti_impianto", "componenti_impianto/add", "componenti_impianto/del", "saldi_articolo", "rapportini/add",
            "ApriMagazzini", "ricerca_impianti", "storico_interventi", "storico_impianto", "anagrafica", "tabelle_dominio",
            "ricerca_commessa_impianto", "ricerca_commessa_impianto2", "timbrature/commesse", "timbrature/salva",
            "chiamata/inserisci", "WChiamate", "tecniciList", "tecniciListAll", "tecnici/add", "tecnici/mod", "tecnici/del",
            "chiusureVtList", "chiusure/add", "chiusure/mod", "chiusure/del", "anagraficheList", "anagrafiche/add",
            "anagrafiche/mod", "anagrafiche/del", "anagrafiche/addCommImp", "rappnewList", "rappnew/add", "rappnew/mod",
            "rappnew/del", "impiantiList", "impiantiListMngr", "impianti/add", "impianto/mod", "impianto/del", "chiamateList",
            "chiamateListMngr", "chiamata/add", "chiamata/mod", "chiamata/del", "progressiviList", "progressivo/mod",
            "aziendeList", "azienda/add", "azienda/mod", "azienda/del", "registrazioniList", "registrazioni/add",
            "registrazioni/mod", "registrazioni/del", "ElencoRegistrazioni", "AziendePresentiList", "commesseList",
            "commesseVT/add", "commesseVT/mod", "commesseVT/del", "datiaziendaList", "datiazienda/add"
        };
        // Filtering for the missing routes and asserting the result is empty makes a failure list
        // every absent route at once, instead of stopping at the first.
        Assert.Empty(routes.Where(r => !paths.Contains("/api/Polo/" + r)));
    }
}
