/*
 * Serves a field-service app with installation search, intervention report history, a customer
 * record, lookup lists, the job list and saving time entries. Each action reads its tenant claims
 * from the token through getClaimValueByToken. When the tenant is "VIRTU", most actions switch to
 * the VT contexts and use the "tenant2" claim as the company code; otherwise they take the
 * tenant's own data set from a get…ByTenant helper. Before querying, the actions assign shared
 * controller fields such as _impianto, _sto_rapp and _clienti, so each action sets its field
 * first. Saving a time entry runs in this order: fillTimbratura, then checkTimbraturaPresente,
 * then a transaction on the tenant's context, then fillTimbraturaOut.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Security.Claims;
using System.Text;
using System.Threading.Tasks;
using DalnoVia.Models;
using DalnoVia.Models.Lift_web_dbcontext;
using DalnoVia.Models.DORLELIO_dbcontext;
using DalnoVia.Models.Security_dbcontext;
using DalnoVia.Models.Obvovik_dbcontext;
using DalnoVia.Models.Sicilia_dbcontext;
using DalnoVia.Models.Valrano_dbcontext;
using DalnoVia.Models.Zalvonor_dbcontext;
using DalnoVia.Models.VT_dbcontext;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.IdentityModel.Tokens;

namespace DalnoVia.Controllers
{
    public partial class PoloController : Controller
    {
        /// <summary>
        /// Copies the code, description and location fields and folds the five address parts into
        /// one string, skipping any part that is null or empty. For example, imindiri1 "Via Roma",
        /// imindiri2 null, imindiri3 12 and imindiri4 "3" give "Via Roma ,12 Int: 3". When
        /// imindiri1 is missing, the string starts with the space that the next appended part
        /// carries.
        /// </summary>
        private Impianto_out fillImpianto_out(Impianto i)
        {
            Impianto_out impiOut = new Impianto_out();
            impiOut.codimp = i.imcodimp;
            impiOut.descimp = i.imdescri;
            StringBuilder indirizzo = new StringBuilder();
            string viaEpiazza = !string.IsNullOrEmpty(i.imindiri1) ? i.imindiri1.Trim() : String.Empty;
            string indirizzo1 = !string.IsNullOrEmpty(i.imindiri2) ? i.imindiri2.Trim() : String.Empty;
            string numero = String.Empty;
            if (i.imindiri3 != null)
            {
                // Only a positive number is shown, so 0 or a negative value leaves out the ",
                // number" segment entirely.
                if (i.imindiri3 > 0)
                {
                    numero = i.imindiri3.ToString().Trim();
                }
            }
            string interno = !string.IsNullOrEmpty(i.imindiri4) ? i.imindiri4.Trim() : String.Empty;
            string scala = !string.IsNullOrEmpty(i.imindiri5) ? i.imindiri5.Trim() : String.Empty;
            if (!String.IsNullOrEmpty(viaEpiazza))
            {
                indirizzo.Append(viaEpiazza);
            }
            if (!String.IsNullOrEmpty(indirizzo1))
            {
                indirizzo.Append(" " + indirizzo1);
            }
            if (!String.IsNullOrEmpty(numero))
            {
                indirizzo.Append(" ," + numero);
            }
            if (!String.IsNullOrEmpty(interno))
            {
                indirizzo.Append(" Int: " + interno);
            }
            if (!String.IsNullOrEmpty(scala))
            {
                indirizzo.Append(" Scala: " + scala);
            }
            impiOut.indiri = indirizzo.ToString();
            impiOut.localita = i.imlocali;
            impiOut.cap = i.imcodcap;
            impiOut.comune = i.imcomune;
            impiOut.provin = i.improvin;
            return impiOut;
        }

        /// <summary>
        /// Needs at least one of codimp or indirizzo_imp. It loads every installation of the
        /// company, narrows them in memory by code substring and by address, and returns at most
        /// 300 of them, each mapped by fillImpianto_out.
        /// </summary>
        [HttpGet("ricerca_impianti")]
        public async Task<ActionResult<IEnumerable<Impianto_out>>> ricerca_impianti(string token, string codimp, string indirizzo_imp)
        {

            try
            {
                // With neither parameter set, the 400 response carries a single Impianto_out
                // holding only the error fields, not a list.
                if (string.IsNullOrEmpty(codimp) && string.IsNullOrEmpty(indirizzo_imp))
                {
                    Impianto_out err1 = new Impianto_out();
                    err1.err_title = "Errore in ricerca impianti.";
                    err1.err_detail = "Immettere almeno un parametro di ricerca.";
                    err1.err_status_code = "400";
                    return StatusCode(StatusCodes.Status400BadRequest, err1);
                }
                string cod_azi = getClaimValueByToken(token, "tenant");
                string tenant2 = getClaimValueByToken(token, "tenant2");
                // For "VIRTU", the company code becomes tenant2 and the VT installation set is
                // queried, so the filter below matches VT rows by the inner tenant.
                if (cod_azi.Equals("VIRTU"))
                {
                    cod_azi = tenant2;
                    _impianto = _VT_impia.Impia;
                }
                else
                {
                    _impianto = getImpiantiByTenant(cod_azi);
                }
                // ToListAsync pulls all rows of the company into memory. The code and address
                // filters that follow run as LINQ-to-objects string calls, not as SQL.
                List<Impianto> impianti = await _impianto.Where(t => (t.imcodazi != null) && (t.imcodazi.Equals(cod_azi))).ToListAsync();

                if (!String.IsNullOrEmpty(codimp))
                {
                    // String.Contains here is ordinal and case-sensitive, so codimp "12" matches
                    // "A012" and "120" but not "a12" when the stored code differs in case.
                    impianti = impianti.Where(t => (t.imcodimp != null) && (t.imcodimp.Contains(codimp)))
                                       .ToList();
                }
                if (!String.IsNullOrEmpty(indirizzo_imp))
                {
                    // Both sides are uppercased to make the match case-insensitive. Only imindiri2
                    // is searched, so a street held only in imindiri1 is not found by
                    // indirizzo_imp.
                    impianti = impianti.Where(t => (t.imindiri2 != null) && (t.imindiri2.ToUpper().Contains(indirizzo_imp.ToUpper())))
                                       .ToList();
                }

                // The 300 cap is applied after both filters and without any ordering, so which
                // rows survive depends on the order the query returned them.
                impianti = impianti.Take(300).ToList();

                List<Impianto_out> impianti_out = new List<Impianto_out>();
                foreach (Impianto impia in impianti)
                {
                    Impianto_out impiOut = fillImpianto_out(impia);
                    impianti_out.Add(impiOut);
                }

                return StatusCode(StatusCodes.Status200OK, impianti_out);
            }
            catch (Exception ex)
            {
                // Any exception becomes a 500 whose body has the same Impianto_out shape as the
                // 400 case, with the exception message as detail.
                Impianto_out err = new Impianto_out();
                err.err_title = "Errore in ricerca impianti.";
                err.err_detail = ex.Message;
                err.err_status_code = "500";
                return StatusCode(StatusCodes.Status500InternalServerError, err);
            }

        }

        //storico delle visite dell'impianto
        [HttpGet("storico_interventi")]
        public async Task<ActionResult<IEnumerable<Sto_Rapp_out>>> storico_interventi(string token, string codimp, bool rapp_tec = true)
        {

            // Returns the intervention reports of the company, optionally narrowed to one
            // installation, and by default only those written by the calling technician.
            try
            {
                var cod_azi = getClaimValueByToken(token, "tenant");
                String tenant2 = getClaimValueByToken(token, "tenant2");
                // tccodice identifies the technician; it is read even when rapp_tec is false,
                // where it goes unused.
                String tecnico = getClaimValueByToken(token, "tccodice");
                if (cod_azi.Equals("VIRTU"))
                {
                    _sto_rapp = _VT_StoRapp.StoRapp;
                    cod_azi = tenant2;
                }
                else
                {
                    _sto_rapp = getSto_RappByTenant(cod_azi);
                }

                // Every report of the company is materialised first; the installation and
                // technician filters then run in memory.
                List<Sto_Rapp> rapporti = await _sto_rapp.Where(t => (t.azienda_impianto != null) && (t.azienda_impianto.Equals(cod_azi))).ToListAsync();
                if (!String.IsNullOrEmpty(codimp))
                {
                    // Both the stored code and codimp are trimmed before an exact, case-sensitive
                    // comparison, so " IMP01 " matches "IMP01". An empty codimp keeps the reports
                    // of every installation.
                    rapporti = rapporti.Where(t => (t.codice_impianto != null) && (t.codice_impianto.Trim().Equals(codimp.Trim()))).ToList();
                }
                if (rapp_tec)
                {
                    // rapp_tec defaults to true. Passing false returns reports from all
                    // technicians, and reports with a null tccodice are dropped only when the
                    // filter is on.
                    rapporti = rapporti.Where(t => (t.tccodice != null) && (t.tccodice.Equals(tecnico))).ToList();
                }
                List<Sto_Rapp_out> rapp_out = new List<Sto_Rapp_out>();
                foreach (Sto_Rapp rapp in rapporti)
                {
                    // fillSto_Rapp_Out receives the effective company code, which for "VIRTU" is
                    // already tenant2.
                    Sto_Rapp_out rappOut = fillSto_Rapp_Out(rapp, cod_azi);
                    rapp_out.Add(rappOut);
                }
                return StatusCode(StatusCodes.Status200OK, rapp_out);
            }
            catch (Exception ex)
            {
                Sto_Rapp_out err = new Sto_Rapp_out();
                err.err_title = "Errore in storico interventi";
                err.err_detail = ex.Message;
                err.err_status_code = "500";
                return StatusCode(StatusCodes.Status500InternalServerError, err);
            }

        }

        [HttpGet("anagrafica")]
        public async Task<ActionResult<Anag>> anagrafica(string token, string codcli)
        {
            // Returns one customer by code. VT rows are filtered on type "C", an empty andtobso,
            // company tenant2 and the code, and selected fields are copied into an Anag. For other
            // tenants the code alone is matched within the tenant's set.
            try
            {
                var cod_azi = getClaimValueByToken(token, "tenant");
                Anag anag = new Anag();
                if (cod_azi == "VIRTU")
                {
                    String tenant2 = getClaimValueByToken(token, "tenant2");
                    _clientiVT = _VT_anag.Anag;
                    List<AnagVT> cliVT = await _clientiVT.Where(t => (t.antipcon.Equals("C")) && (t.andtobso == null) && (t.ancodazi.Equals(tenant2)) && (t.ancodice.Equals(codcli))).ToListAsync();
                    // First throws when no row matches, so an unknown code is answered by the
                    // catch as a 500 carrying the exception text as a plain string.
                    AnagVT anagrafica = cliVT.First();
                    anag.antipcon = anagrafica.antipcon;
                    anag.ancodice = anagrafica.ancodice;
                    anag.ancodfis = anagrafica.ancodfis;
                    anag.anpariva = anagrafica.anpariva;
                    anag.annumlis = anagrafica.annumlis;
                    anag.an_email = anagrafica.an_email;
                    anag.an_empec = anagrafica.an_empec;
                    anag.andescri = anagrafica.andescri;
                    anag.anindiri = anagrafica.anindiri;
                    anag.annumcel = anagrafica.annumcel;
                    anag.antelefo = anagrafica.antelefo;
                }
                else
                {
                    _clienti = getClientiByTenant(cod_azi);
                    // This branch has no type, obsolescence or company condition, so any row of
                    // the tenant's set with that code can be returned, and the first one wins.
                    List<Anag> cli = await _clienti.Where(t => t.ancodice == codcli).ToListAsync();
                    anag = cli.First();
                }
                return StatusCode(StatusCodes.Status200OK, anag);
            }
            catch (Exception ex)
            {
                return StatusCode(StatusCodes.Status500InternalServerError, ex.Message);
            }
        }

        [HttpGet("tabelle_dominio")]
        public async Task<ActionResult<TabelleDominio>> tabelle_dominio(string token)
        {
            // Builds the lookup lists the client needs: payment terms and report causals from the
            // tenant's data, plus two fixed lists for outcome and installation state.
            try
            {
                TabelleDominio tabelleDominio = new TabelleDominio();
                var cod_azi = getClaimValueByToken(token, "tenant");
                // "VIRTU" skips both loads, so cau_pag and cau_rapp keep whatever a new
                // TabelleDominio holds.
                if (!cod_azi.Equals("VIRTU"))
                {
                    _pagam = getPagamentiByTenant(cod_azi);
                    List<Pagam> pagam = await _pagam.ToListAsync();
                    tabelleDominio.cau_pag = pagam;
                    _cau_rapp = getCausaliRappByTenant(cod_azi);
                    List<Caus_Rapp> cau_rapp = await _cau_rapp.ToListAsync();
                    tabelleDominio.cau_rapp = cau_rapp;
                }
                // The keys "P"/"N" and "1"/"0" are the codes the client sends back; the values are
                // only the labels shown.
                List<ComboItem> comboEsito = new List<ComboItem>();
                ComboItem combo1 = new ComboItem();
                combo1.chiave = "P";
                combo1.valore = "Positivo";
                comboEsito.Add(combo1);
                ComboItem combo2 = new ComboItem();
                combo2.chiave = "N";
                combo2.valore = "Negativo";
                comboEsito.Add(combo2);
                tabelleDominio.esito = comboEsito;

                List<ComboItem> comboStatoImpianto = new List<ComboItem>();
                ComboItem combo3 = new ComboItem();
                combo3.chiave = "1";
                combo3.valore = "In Funzione";
                comboStatoImpianto.Add(combo3);
                ComboItem combo4 = new ComboItem();
                combo4.chiave = "0";
                combo4.valore = "Fermo";
                comboStatoImpianto.Add(combo4);
                tabelleDominio.statoImpianto = comboStatoImpianto;

                return StatusCode(StatusCodes.Status200OK, tabelleDominio);
            }
            catch (Exception ex)
            {
                return StatusCode(StatusCodes.Status500InternalServerError, ex.Message);
            }
        }

        /// <summary>
        /// Builds a new entry from the posted one instead of saving the posted object. The company
        /// and technician come from the token, overriding any sent values, and the id comes from
        /// getNewId. The method also derives tot_ore and the weekday. Nothing is saved here.
        /// </summary>
        private async Task<Timbratura> fillTimbratura(Timbratura i, string token)
        {
            Timbratura timOut = new Timbratura();
            var cod_azi = getClaimValueByToken(token, "tenant");
            var cod_tec = getClaimValueByToken(token, "tccodice");
            if (cod_azi.Equals("VIRTU"))
            {
                cod_azi = getClaimValueByToken(token, "tenant2");
            }
            // The id is requested before the duplicate check in timbrature_salva, so getNewId runs
            // even when the entry is later rejected as already present.
            int new_id = await getNewId(token);
            timOut.azienda = cod_azi;
            timOut.id = new_id;
            timOut.ora_ini = i.ora_ini;
            timOut.min_ini = i.min_ini;
            timOut.ora_fin = i.ora_fin;
            timOut.min_fin = i.min_fin;
            timOut.ore_viaggio = i.ore_viaggio;
            timOut.data_timbratura = i.data_timbratura;
            timOut.commessa = i.commessa;
            timOut.tecnico = cod_tec;
            TimeSpan tsOraIni = new TimeSpan(i.ora_ini, i.min_ini, 0);
            // Both instants are built on the same day; an end before the start is a shift that
            // ends after midnight, so the end moves to the next day (22:30 to 02:15 gives 3.45).
            var dataOraIni = Convert.ToDateTime(timOut.data_timbratura) + tsOraIni;
            TimeSpan tsOraFin = new TimeSpan(i.ora_fin, i.min_fin, 0);
            var dataOraFin = Convert.ToDateTime(timOut.data_timbratura) + tsOraFin;
            if (dataOraFin < dataOraIni)
            {
                dataOraFin = dataOraFin.AddDays(1);
            }
            TimeSpan diff = dataOraFin - dataOraIni;
            // tot_ore packs hours and minutes as hours plus minutes/100, not decimal hours. For
            // example, 08:15 to 10:45 gives a diff of 2:30 and stores 2.30, not 2.5. Equal start
            // and end give 0, because the next-day shift only applies when the end is strictly
            // earlier.
            if (diff.Minutes > 0)
            {
                // Decimal.Divide keeps the minutes exact, so 45 minutes becomes 0.45, with no
                // integer truncation to 0.
                decimal quozenteOreMin = Decimal.Divide(diff.Minutes, 100);
                decimal tot_ore = Convert.ToDecimal(diff.Hours) + quozenteOreMin;
                timOut.tot_ore = tot_ore;
            }
            else
            {
                // With no leftover minutes the total is whole hours, e.g. 08:00 to 12:00 gives 4.
                timOut.tot_ore = diff.Hours;
            }
            // DayOfWeek is cast to its integer value, so Sunday is 0, Monday is 1 and Saturday is
            // 6.
            timOut.giorno = (int?)Convert.ToDateTime(i.data_timbratura).DayOfWeek;
            timOut.cpccchk = getCpccchk(10);
            timOut.note = i.note;
            return timOut;
        }

        /// <summary>
        /// Copies the saved entry into the response shape. The id comes from the parameter and the
        /// company from the entry itself, so for "VIRTU" it is tenant2.
        /// </summary>
        private Timbratura_out fillTimbraturaOut(Timbratura i, string cod_azi, int id)
        {
            Timbratura_out timOut = new Timbratura_out();
            timOut.azienda = i.azienda;
            timOut.id = id;
            timOut.ora_ini = i.ora_ini;
            timOut.min_ini = i.min_ini;
            timOut.ora_fin = i.ora_fin;
            timOut.min_fin = i.min_fin;
            timOut.ore_viaggio = i.ore_viaggio;
            timOut.data_timbratura = i.data_timbratura;
            timOut.commessa = i.commessa;
            timOut.tecnico = i.tecnico;
            timOut.note = i.note;
            return timOut;
        }

        [HttpGet("timbrature/commesse")]
        public async Task<ActionResult<IEnumerable<Commessa>>> commesse(string token)
        {
            // Lists jobs. VT rows are filtered by tenant2 and copied field by field into Commessa
            // objects. Other tenants get their whole job set sorted by ladatchi, newest first.
            try
            {
                var cod_azi = getClaimValueByToken(token, "tenant");
                var tenant2 = getClaimValueByToken(token, "tenant2");
                List<Commessa> commesse = new List<Commessa>();
                if (cod_azi.Equals("VIRTU"))
                {
                    var comVT = _VT_Comm.Comm;
                    // This branch queries synchronously and applies no ordering, so the VT list
                    // comes back in database order rather than by ladatchi.
                    var comVT_out = comVT.Where(t => (t.lacodazi != null) && (t.lacodazi.Equals(tenant2))).ToList();
                    foreach (CommesseVT c in comVT_out)
                    {
                        Commessa comm = new Commessa();
                        comm.imlocali = c.imlocali;
                        comm.imcodcap = c.imcodcap;
                        comm.imcodimp = c.imcodimp;
                        comm.imindiri1 = c.imindiri1;
                        comm.imindiri2 = c.imindiri2;
                        comm.imindiri3 = c.imindiri3;
                        comm.imindiri4 = c.imindiri4;
                        comm.imindiri5 = c.imindiri5;
                        comm.laserial = c.laserial;
                        comm.lacodcom = c.lacodcom;
                        comm.ladeslav = c.ladeslav;
                        comm.ladatchi = c.ladatchi;
                        comm.latipcli = c.latipcli;
                        comm.lacodcli = c.lacodcli;
                        comm.andescri = c.andescri;
                        comm.improvin = c.improvin;
                        commesse.Add(comm);
                    }
                }
                else
                {
                    _comm = getCommesseByTenant(cod_azi);                    
                    commesse = await _comm.OrderByDescending(t => t.ladatchi).ToListAsync();
                }
                return StatusCode(StatusCodes.Status200OK, commesse);
            }
            catch (Exception ex)
            {
                return StatusCode(StatusCodes.Status500InternalServerError, ex.Message);
            }
        }

       

        [HttpPost]
        [Route("timbrature/salva")]
        public async Task<ActionResult<Timbratura_out>> timbrature_salva([FromBody] Timbratura model, string token)
        {
            Timbratura_out tOut = new Timbratura_out();
            try
            {
                var cod_azi = getClaimValueByToken(token, "tenant");
                var tecnico = getClaimValueByToken(token, "tccodice");
                // The duplicate check picks the set by the raw tenant from the token and compares
                // the entry as fillTimbratura builds it (technician and company from the token).
                Timbratura timIn = await fillTimbratura(model, token);
                int timbratura_presente = await checkTimbraturaPresente(cod_azi, timIn);
                // Only a result of 0 counts as "not present"; any other value is answered as a 500
                // with the plain text "timbratura presente." instead of a Timbratura_out body.
                if (timbratura_presente == 0)
                {
                    // Each tenant code writes to its own context. A tenant code not listed here
                    // saves nothing and is answered as a failure by the catch below.
                    switch (cod_azi)
                    {
                        // Every branch repeats the same steps: begin a transaction, add, save,
                        // commit. If SaveChangesAsync throws, Commit is skipped and disposing the
                        // uncommitted transaction rolls it back before the catch runs.
                        case "LABSE":
                            using (var transaction = _Sicilia_timbr.Database.BeginTransaction())
                            {
                                await _Sicilia_timbr.Timbr.AddAsync(timIn);
                                await _Sicilia_timbr.SaveChangesAsync();
                                transaction.Commit();
                            }
                            break;
                        case "SINER":
                            using (var transaction = _Valrano_timbr.Database.BeginTransaction())
                            {
                                await _Valrano_timbr.Timbr.AddAsync(timIn);
                                await _Valrano_timbr.SaveChangesAsync();
                                transaction.Commit();
                            }
                            break;
                        case "OBVOVIK2":
                            using (var transaction = _Obvovik_timbr.Database.BeginTransaction())
                            {
                                await _Obvovik_timbr.Timbr.AddAsync(timIn);
                                await _Obvovik_timbr.SaveChangesAsync();
                                transaction.Commit();
                            }
                            break;
                        case "DORLELIO00":
                            using (var transaction = _DORLELIO_timbr.Database.BeginTransaction())
                            {
                                await _DORLELIO_timbr.Timbr.AddAsync(timIn);
                                await _DORLELIO_timbr.SaveChangesAsync();
                                transaction.Commit();
                            }
                            break;
                        case "DEMO":
                            using (var transaction = _LW_timbr.Database.BeginTransaction())
                            {
                                await _LW_timbr.Timbr.AddAsync(timIn);
                                await _LW_timbr.SaveChangesAsync();
                                transaction.Commit();
                            }
                            break;
                        case "BELRITRO":
                            using (var transaction = _Belritro_timbr.Database.BeginTransaction())
                            {
                                await _Belritro_timbr.Timbr.AddAsync(timIn);
                                await _Belritro_timbr.SaveChangesAsync();
                                transaction.Commit();
                            }
                            break;
                        // "VIRTU" is matched on the raw tenant here, while the row's azienda was
                        // already set to tenant2 by fillTimbratura.
                        case "VIRTU":
                            using (var transaction = _VT_timbr.Database.BeginTransaction())
                            {
                                await _VT_timbr.Timbr.AddAsync(timIn);
                                await _VT_timbr.SaveChangesAsync();
                                transaction.Commit();
                            }
                            break;
                        case "A0001":
                            using (var transaction = _Sys_timbr.Database.BeginTransaction())
                            {
                                await _Sys_timbr.Timbr.AddAsync(timIn);
                                await _Sys_timbr.SaveChangesAsync();
                                transaction.Commit();
                            }
                            break;
                        default:
                            throw new Exception("Timbratura non salvata: azienda " + cod_azi + " non gestita.");
                    }
                    // The echoed fields are those of the saved row, with azienda and tecnico taken
                    // from the token, and the id generated for it.
                    tOut = fillTimbraturaOut(timIn, cod_azi, timIn.id);
                    // The success body also carries "200" in err_status_code, so the client can
                    // read the same field in both outcomes.
                    tOut.err_status_code = "200";
                    return StatusCode((int)HttpStatusCode.OK, tOut);
                }
                else
                {
                    return StatusCode((int)HttpStatusCode.InternalServerError, "timbratura presente.");
                }
            }
            catch (Exception ex)
            {
                // The inner exception is preferred for the detail because Entity Framework wraps
                // database errors in an outer exception whose message is generic. The title keeps
                // that outer message.
                var err = ex.InnerException != null ? ex.InnerException.Message : ex.Message;
                tOut.err_title = ex.Message;
                tOut.err_detail = err;
                tOut.err_status_code = "500";
                return StatusCode((int)HttpStatusCode.InternalServerError, tOut);
            }
        }
    }
}
