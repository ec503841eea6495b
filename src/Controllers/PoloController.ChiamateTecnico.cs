/*
 * Serves a technician's service calls across many tenants: it lists closure codes, lists the calls
 * assigned to the technician, and records taking charge of or refusing a call. Each action reads
 * the tenant, the second tenant and the technician code from claims in the token through
 * getClaimValueByToken. It then picks that tenant's data sets through helpers such as
 * getChiusureByTenant and getChiamateByTenant. When the tenant claim is "VIRTU", the VT contexts
 * are read and filtering switches to the "tenant2" claim. The two POST actions first check whether
 * the call was already handled, build a Rapp_New row, insert it into the tenant's context inside a
 * transaction, and then reload the call to return it.
 */
using DalnoVia.Models;
using DalnoVia.Models.Priroza_dbcontext;
using DalnoVia.Models.Telvelio_dbcontext;
using DalnoVia.Models.Discovery_dbcontext;
using DalnoVia.Models.Lift_web_dbcontext;
using DalnoVia.Models.Evredex_dbcontext;
using DalnoVia.Models.DORLELIO_dbcontext;
using DalnoVia.Models.Security_dbcontext;
using DalnoVia.Models.Velridor_dbcontext;
using DalnoVia.Models.Sicilia_dbcontext;
using DalnoVia.Models.Obvovik_dbcontext;
using DalnoVia.Models.Zalvonor_dbcontext;
using DalnoVia.Models.VT_dbcontext;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Cors;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;

namespace DalnoVia.Controllers
{
    public partial class PoloController : Controller
    {

        #region Utilities

        /// <summary>
        /// Returns "lacodcom - lacodcen" for the first Obvovik record whose laserial equals seriale,
        /// with both parts trimmed. Example: "C12 " and " 7" give "C12 - 7". The result is empty
        /// when no record matches or lacodcom is empty. lacodcen is appended only when lacodcom is
        /// present.
        /// </summary>
        private string getCommessaObvovikBySerial(string seriale)
        {

            string comm = string.Empty;

            // Points the shared _commDesc field at the Obvovik set on every call, so this lookup
            // reads that source whatever the field held before.
            _commDesc = this._Obvovik_commDesc.Commdesc;

            // When several records share the serial, only the first one returned is used.
            CommessaDesc com = _commDesc.Where(c => c.laserial.Equals(seriale)).FirstOrDefault();

            if (com != null)
            {
                if (!string.IsNullOrEmpty(com.lacodcom))
                {
                    comm = com.lacodcom.Trim();

                    if (!string.IsNullOrEmpty(com.lacodcen))
                    {
                        comm += " - " + com.lacodcen.Trim();
                    }
                }
            }

            return comm;

        }

        /// <summary>
        /// Copies the call serial, company, plant code, technician code and report date from the
        /// request into a new Chiamate_out; every other field keeps its default value.
        /// </summary>
        private Chiamate_out inputToChiamateOut(Input i)
        {

            Chiamate_out c = new Chiamate_out();

            c.chserial = i.seriale_chiamata;
            c.chcodazi = i.azienda_chiamata;
            c.chaziimp = i.codice_impianto;
            c.tccodice = i.codice_tecnico;
            c.chdata = i.data_rapportino;

            return c;
        }

        #endregion

        #region ChiusureEntity

        /// <summary>
        /// Returns the closure codes of the caller's tenant. For the DISCO tenant, each code also
        /// gets a tipologieMan list of maintenance types.
        /// </summary>
        [HttpGet]
        [Route("codici_chiusura")]
        // GET: api/Polo/codici_chiusura
        public async Task<ActionResult<IEnumerable<Chiusure>>> codiciChiusura(string token)
        {
            try
            {

                // The tenant claim decides which closure set is read, and also which company code
                // filters it.
                string ten = getClaimValueByToken(token, "tenant");

                if (ten == "VIRTU")
                {
                    this._chiusure = _VT_chiu.Chiu;
                    // For VIRTU the VT closure set is read, but rows are filtered by the second
                    // tenant. Both the filter and the DISCO check below then use tenant2.
                    ten = getClaimValueByToken(token, "tenant2");
                }
                else
                {
                    this._chiusure = getChiusureByTenant(ten);
                }

                // Only closures whose cccodazi equals the effective tenant are loaded.
                List<Chiusure> list_chiu = await _chiusure.Where(c => c.cccodazi.Equals(ten)).ToListAsync();

                if (ten == "DISCO")
                {

                    // The type view is always read from the DISCO context.
                    this._ccciView = _Disco_ccciView.ccciWiev;
                    foreach (var item in list_chiu)
                    {
                        // Each closure starts with a fresh, empty list, so types never carry over
                        // from one closure code to the next.
                        item.tipologieMan = new List<string>();
                        var cod= item.cccodice;

                        // Runs one query per closure code. The null checks skip view rows that
                        // have no company or closure code before Equals is applied.
                        var list_pi = await _ccciView.Where(c => c.picodazi != null && c.picodazi.Equals(ten) && c.picodchi!=null && c.picodchi.Equals(cod)).ToListAsync();

                        // When the view links this closure code to types, their picodint values
                        // are used as they are and the fallback below is skipped. Duplicate
                        // picodint rows are added once per row.
                        if (list_pi != null && list_pi.Count() > 0)
                        {
                            foreach (var ip in list_pi)
                            {
                                item.tipologieMan.Add(ip.picodint);
                            }
                            continue;
                        }

                        //SE NON CI SONO VALORI PER LA TAPPA, PROPONIAMO LE TIPOLOGIE PIÙ UTILIZZATE
                        List<CC_CIWiev> list = _ccciView.GroupBy(test => test.cicodice)
                                          .Select(grp => grp.First()).ToList();
                        // Fallback: one entry per distinct cicodice across the whole view, not
                        // filtered by tenant. A null code becomes "". Example: rows with cicodice
                        // A, A, B add "A" and "B".
                        foreach (var ip in list)
                        {
                            var pimin = !string.IsNullOrEmpty(ip.cicodice) ? ip.cicodice : "";
                            item.tipologieMan.Add(pimin);

                        }

                        // Every cicodice that already appears with a non-null picodint is then
                        // removed. What remains are types not tied to any closure code.
                        List<CC_CIWiev> listpp = _ccciView.Where(p=>p.picodint!=null).GroupBy(test => test.cicodice)
                                          .Select(grp => grp.First()).ToList();

                        // Example: the fallback gave A, B, C, and B and C have rows with a
                        // picodint. Removing them leaves only "A". Remove drops just the first
                        // match, which is enough because each code was added once.
                        foreach (var ip in listpp)
                        {
                            var pimin = !string.IsNullOrEmpty(ip.cicodice) ? ip.cicodice : "";
                            item.tipologieMan.Remove(pimin);
                        }

                    }

                }

                // For tenants other than DISCO, tipologieMan is not filled here.
                return StatusCode((int)HttpStatusCode.OK, list_chiu);
            }
            catch (Exception e)
            {
                // Failures return 500 with "Errore: " followed by the exception message as plain
                // text, not a closure list.
                string mess = "Errore: " + e.Message;
                return StatusCode((int)HttpStatusCode.InternalServerError, mess);
            }

        }
        #endregion

        #region ChiamateEntity
        // GET: api/Polo/Chiamate
        [HttpGet("chiamate")]
        public async Task<ActionResult<IEnumerable<Chiamate_out>>> chiamate(string token)
        {
            try
            {
                // Collects the technician's own calls first, then the calls of any technicians
                // they substitute.
                List<Chiamate_out> ilist = new List<Chiamate_out>();

                string ten = getClaimValueByToken(token, "tenant");

                string ten2 = getClaimValueByToken(token, "tenant2");

                // Keeps the raw tenant claim, because ten may be overwritten with tenant2 below.
                // tenOut is what picks the VT mapping for each call.
                string tenOut = getClaimValueByToken(token, "tenant");

                string tecnico = getClaimValueByToken(token, "tccodice");

                if (ten == "VIRTU")
                {
                    _chiamate = _VT_chia.Chiamate;
                    ten = getClaimValueByToken(token, "tenant2");
                }
                else
                {
                    _chiamate = getChiamateByTenant(ten);
                }

                // Only calls assigned to this technician code within the effective tenant, newest
                // appointment date (chdtapp) first.
                List<Chiamate> clt = await _chiamate.Where(t => t.tccodice == tecnico && t.chcodazi == ten).OrderByDescending(t => t.chdtapp).ToListAsync();

                foreach (Chiamate c in clt)
                {
                    Chiamate_out col;

                    // The mapping follows the original claim. A VIRTU user therefore gets
                    // fillChiamateOutVT even though ten now holds tenant2.
                    if (tenOut.Equals("VIRTU"))
                    {
                        col = fillChiamateOutVT(c, ten);
                    }
                    else
                    {
                        col = fillChiamateOut(c, ten);
                    }

                    ilist.Add(col);
                }

                // Substitutions are looked up only when the effective tenant has them enabled;
                // otherwise only the technician's own calls are returned.
                bool sostAbilitata = checkSostituzioneAbilitata(ten);

                //se sostituzione abilitata per tenant recupero le sostituzioni.
                if (sostAbilitata)
                {

                    _sostituzione = getSostituzioneByTenant(ten);

                    // tscodsos is trimmed before comparing, but tecnico is not. A claim value with
                    // padding will therefore match no substitutions.
                    var sosts = _sostituzione.Where(t => t.tscodazi.Equals(ten) && t.tscodsos.Trim().Equals(tecnico));

                    // Each substitution row names, in tscodtec, a technician whose calls this
                    // technician covers. Their calls are appended as a separate block, also newest
                    // first.
                    foreach (var s in sosts)
                    {
                        string tecnico_sostituito = string.Empty;

                        // A null tscodtec leaves the code empty, so the query below matches only
                        // calls whose tccodice is an empty string.
                        if (s.tscodtec != null)
                            tecnico_sostituito = s.tscodtec;

                        List<Chiamate> clt_sost = await _chiamate.Where(t => t.tccodice == tecnico_sostituito && t.chcodazi == ten).OrderByDescending(t => t.chdtapp).ToListAsync();

                        foreach (Chiamate c in clt_sost)
                        {
                            Chiamate_out col;

                            if (tenOut.Equals("VIRTU"))
                            {
                                col = fillChiamateOutVT(c, ten);
                            }
                            else
                            {
                                col = fillChiamateOut(c, ten);
                            }

                            ilist.Add(col);
                        }

                    }
                }

                // The list can be empty when the technician has no calls and no substitutions; it
                // is still returned with 200.
                return StatusCode((int)HttpStatusCode.OK, ilist);
            }
            catch (Exception e)
            {
                string mess = "Errore: " + e.Message;
                return StatusCode((int)HttpStatusCode.InternalServerError, mess);

            }
        }

        #endregion

        #region API
        /// <summary>
        /// Takes charge of a call by inserting a new report row for it, unless a check finds the
        /// call already taken.
        /// </summary>
        [HttpPost]
        [Route("chiamate/prendi_in_carico")]
        public async Task<ActionResult<Chiamate_out>> prendiInCarico([FromBody] Input model, string token)
        {
            // These claim reads sit outside the try block below, so an exception thrown here is
            // not turned into the Chiamate_out error body.
            string ten = getClaimValueByToken(token, "tenant");

            string ten2 = getClaimValueByToken(token, "tenant2");

            Chiamate calltec = new Chiamate();

            Chiamate_out calltec_out = new Chiamate_out();

            string tec = string.Empty;
            // The technician claim is read in its own try block. Any failure leaves tec empty, and
            // tec is used only in the console log lines.
            try
            {
                tec = getClaimValueByToken(token, "tccodice");

            }
            catch { }
            Console.WriteLine($"*********** {DateTime.Now.ToString()}  metodo prendiInCarico1: tenant:{ten} tenant2: {ten2} tecnico:{tec} ");

            try
            {

                // Passes the tenant, the call serial, an empty string and tenant2. A result of 0
                // means the call is not yet taken; any other value produces the 400 body below.
                int a = await checkChiamataPresa(ten, model.seriale_chiamata,"",ten2);
                if (a == 0)
                {
                    // Loads the tenant configuration into the shared _confLette field.
                    // fillRappNewByInput then receives it together with the new serial.
                    _confLette = await readConf(ten);

                    // The report serial is obtained before the row is built, because
                    // fillRappNewByInput takes it as an argument.
                    string serial = await getSeriale(token);
                    Rapp_New r = await fillRappNewByInput(model, token,serial,_confLette);

                    // Each tenant code maps to its own report context. LIFTA and DEMO share
                    // _LW_rapp, and VIRTU is matched on the raw claim. Commit runs only after
                    // SaveChangesAsync succeeds. If that call throws, the transaction is disposed
                    // without commit and the catch returns 500. For a tenant code not listed,
                    // nothing is inserted, but the call is still reloaded and returned with status
                    // "200".
                    switch (ten)
                    {
                        case "LORMEDEX":
                            using (var transaction = this._Lormedex_rapp.Database.BeginTransaction())
                            {
                                await _Lormedex_rapp.Rapps.AddAsync(r);
                                await _Lormedex_rapp.SaveChangesAsync();
                                transaction.Commit();
                            }
                            break;

                        case "CALVEBEX":
                            using (var transaction = this._Calvebex_rapp.Database.BeginTransaction())
                            {
                                await _Calvebex_rapp.Rapps.AddAsync(r);
                                await _Calvebex_rapp.SaveChangesAsync();
                                transaction.Commit();
                            }
                            break;

                        case "LABSE":
                            using (var transaction = this._Sicilia_rapp.Database.BeginTransaction())
                            {
                                await _Sicilia_rapp.Rapps.AddAsync(r);
                                await _Sicilia_rapp.SaveChangesAsync();
                                transaction.Commit();
                            }
                            break;

                        case "DISCO":
                            using (var transaction = this._Disco_rapp.Database.BeginTransaction())
                            {
                                await _Disco_rapp.Rapps.AddAsync(r);
                                await _Disco_rapp.SaveChangesAsync();
                                transaction.Commit();
                            }
                            break;

                        case "VELRIDOR":
                            using (var transaction = this._Velridor_rapp.Database.BeginTransaction())
                            {
                                await _Velridor_rapp.Rapps.AddAsync(r);
                                await _Velridor_rapp.SaveChangesAsync();
                                transaction.Commit();
                            }
                            break;

                        case "GITSR":
                            using (var transaction = this._Telvelio_rapp.Database.BeginTransaction())
                            {
                                await _Telvelio_rapp.Rapps.AddAsync(r);
                                await _Telvelio_rapp.SaveChangesAsync();
                                transaction.Commit();
                            }
                            break;
                        case "LIFTA":
                            using (var transaction = this._LW_rapp.Database.BeginTransaction())
                            {
                                await _LW_rapp.Rapps.AddAsync(r);
                                await _LW_rapp.SaveChangesAsync();
                                transaction.Commit();
                            }
                            break;
                        case "OBVOVIK2":
                            using (var transaction = this._Obvovik_rapp.Database.BeginTransaction())
                            {
                                await _Obvovik_rapp.Rapps.AddAsync(r);
                                await _Obvovik_rapp.SaveChangesAsync();
                                transaction.Commit();
                            }
                            break;
                        case "DORLELIO00":
                            using (var transaction = this._Dorlelio_rapp.Database.BeginTransaction())
                            {
                                await _Dorlelio_rapp.Rapps.AddAsync(r);
                                await _Dorlelio_rapp.SaveChangesAsync();
                                transaction.Commit();
                            }
                            break;
                        case "VIRTU":
                            using (var transaction = this._VT_rapptable.Database.BeginTransaction())
                            {
                                await _VT_rapptable.Rapps.AddAsync(r);
                                await _VT_rapptable.SaveChangesAsync();
                                transaction.Commit();
                            }
                            break;
                        case "DEMO":
                            using (var transaction = this._LW_rapp.Database.BeginTransaction())
                            {
                                await _LW_rapp.Rapps.AddAsync(r);
                                await _LW_rapp.SaveChangesAsync();
                                transaction.Commit();
                            }
                            break;

                        case "BELRITRO":
                            using (var transaction = this._Belritro_rapp.Database.BeginTransaction())
                            {
                                await _Belritro_rapp.Rapps.AddAsync(r);
                                await _Belritro_rapp.SaveChangesAsync();
                                transaction.Commit();
                            }

                            break;

                        case "A0001":
                            using (var transaction = this._Sys_rapp.Database.BeginTransaction())
                            {
                                await _Sys_rapp.Rapps.AddAsync(r);
                                await _Sys_rapp.SaveChangesAsync();
                                transaction.Commit();
                            }
                            break;
                    }

                    Console.WriteLine($"*********** {DateTime.Now.ToString()}  metodo prendiInCarico2: tenant:{ten} tenant2: {ten2} tecnico:{tec} ");
                    // Reloads the call after the insert so the response shows its stored state.
                    calltec = await getChiamataBySerial(model.seriale_chiamata, token);

                    // fillChiamateOut is used here for every tenant, with ten as the raw tenant
                    // claim.
                    calltec_out = fillChiamateOut(calltec, ten);
                    // The outcome is carried in err_status_code inside the body. The HTTP status
                    // is 200 for both success and the "already taken" case.
                    calltec_out.err_status_code = "200";

                }
                else
                {
                    calltec_out.err_title = "Impossibile prendere in carico la chiamata";
                    calltec_out.err_detail = "Chiamata precendentemente presa in carico: " + model.seriale_chiamata;
                    calltec_out.err_status_code = "400";
                }

                // Returned for both branches, so clients must read err_status_code to tell "200"
                // from "400".
                return StatusCode((int)HttpStatusCode.OK, calltec_out);

            }
            catch (Exception e)
            {

                // Prefers the inner exception's message for the detail, since a failed
                // SaveChangesAsync usually wraps the database error. The outer message becomes the
                // title.
                string distr_mes = e.InnerException != null ? e.InnerException.Message : e.Message;

                calltec_out.err_title = e.Message;
                calltec_out.err_detail = distr_mes;
                calltec_out.err_status_code = "500";

                // Errors keep the same Chiamate_out shape as success, with err_status_code "500"
                // and HTTP 500.
                return StatusCode((int)HttpStatusCode.InternalServerError, calltec_out);

            }
        }

        /// <summary>
        /// Refuses a call by inserting a refusal report row for it, unless a check finds the call
        /// already refused. Its flow mirrors prendiInCarico.
        /// </summary>
        [HttpPost]
        [Route("chiamate/rifiuta")]
        public async Task<ActionResult<Chiamate_out>> rifiuta([FromBody] Input model, string token)
        {
            // These claim reads happen outside the try block, as in prendiInCarico.
            string ten = getClaimValueByToken(token, "tenant");

            string ten2 = getClaimValueByToken(token, "tenant2");

            Chiamate calltec = new Chiamate();

            Chiamate_out calltec_out = new Chiamate_out();

            try
            {
                // A result of 0 means no refusal is recorded yet. Any other value produces the 400
                // body below.
                int a = await checkChiamataRifiutata(ten, model.seriale_chiamata, "", ten2);
                if (a == 0)
                {
                    string serial = await getSeriale(token);
                    // The refusal row is built by fillRappNewRifiutoByInput from the request, the
                    // token, the new serial and the current _confLette.
                    Rapp_New r = await fillRappNewRifiutoByInput(model, token, serial,_confLette);

                    // Uses the same tenant-to-context mapping as prendiInCarico. A tenant code not
                    // listed inserts nothing, yet still returns status "200".
                    switch (ten)
                    {
                        case "LORMEDEX":
                            using (var transaction = this._Lormedex_rapp.Database.BeginTransaction())
                            {
                                await _Lormedex_rapp.Rapps.AddAsync(r);
                                await _Lormedex_rapp.SaveChangesAsync();
                                transaction.Commit();
                            }
                            break;

                        case "CALVEBEX":
                            using (var transaction = this._Calvebex_rapp.Database.BeginTransaction())
                            {
                                await _Calvebex_rapp.Rapps.AddAsync(r);
                                await _Calvebex_rapp.SaveChangesAsync();
                                transaction.Commit();
                            }
                            break;

                        case "LABSE":
                            using (var transaction = this._Sicilia_rapp.Database.BeginTransaction())
                            {
                                await _Sicilia_rapp.Rapps.AddAsync(r);
                                await _Sicilia_rapp.SaveChangesAsync();
                                transaction.Commit();
                            }
                            break;

                        case "DISCO":
                            using (var transaction = this._Disco_rapp.Database.BeginTransaction())
                            {
                                await _Disco_rapp.Rapps.AddAsync(r);
                                await _Disco_rapp.SaveChangesAsync();
                                transaction.Commit();
                            }
                            break;

                        case "VELRIDOR":
                            using (var transaction = this._Velridor_rapp.Database.BeginTransaction())
                            {
                                await _Velridor_rapp.Rapps.AddAsync(r);
                                await _Velridor_rapp.SaveChangesAsync();
                                transaction.Commit();
                            }
                            break;

                        case "GITSR":
                            using (var transaction = this._Telvelio_rapp.Database.BeginTransaction())
                            {
                                await _Telvelio_rapp.Rapps.AddAsync(r);
                                await _Telvelio_rapp.SaveChangesAsync();
                                transaction.Commit();
                            }
                            break;
                        case "LIFTA":
                            using (var transaction = this._LW_rapp.Database.BeginTransaction())
                            {
                                await _LW_rapp.Rapps.AddAsync(r);
                                await _LW_rapp.SaveChangesAsync();
                                transaction.Commit();
                            }
                            break;
                        case "OBVOVIK2":
                            using (var transaction = this._Obvovik_rapp.Database.BeginTransaction())
                            {
                                await _Obvovik_rapp.Rapps.AddAsync(r);
                                await _Obvovik_rapp.SaveChangesAsync();
                                transaction.Commit();
                            }
                            break;
                        case "DORLELIO00":
                            using (var transaction = this._Dorlelio_rapp.Database.BeginTransaction())
                            {
                                await _Dorlelio_rapp.Rapps.AddAsync(r);
                                await _Dorlelio_rapp.SaveChangesAsync();
                                transaction.Commit();
                            }
                            break;
                        case "VIRTU":
                            using (var transaction = this._VT_rapptable.Database.BeginTransaction())
                            {
                                await _VT_rapptable.Rapps.AddAsync(r);
                                await _VT_rapptable.SaveChangesAsync();
                                transaction.Commit();
                            }
                            break;
                        case "DEMO":
                            using (var transaction = this._LW_rapp.Database.BeginTransaction())
                            {
                                await _LW_rapp.Rapps.AddAsync(r);
                                await _LW_rapp.SaveChangesAsync();
                                transaction.Commit();
                            }
                            break;

                        case "BELRITRO":
                            using (var transaction = this._Belritro_rapp.Database.BeginTransaction())
                            {
                                await _Belritro_rapp.Rapps.AddAsync(r);
                                await _Belritro_rapp.SaveChangesAsync();
                                transaction.Commit();
                            }
                            break;

                        case "A0001":
                            using (var transaction = this._Sys_rapp.Database.BeginTransaction())
                            {
                                await _Sys_rapp.Rapps.AddAsync(r);
                                await _Sys_rapp.SaveChangesAsync();
                                transaction.Commit();
                            }
                            break;
                    }

                    // Reloads the refused call so the response shows its stored state.
                    calltec = await getChiamataBySerial(model.seriale_chiamata, token);

                    calltec_out = fillChiamateOut(calltec, ten);
                    // As in prendiInCarico, success and "already refused" both go out with HTTP
                    // 200; the outcome is in err_status_code.
                    calltec_out.err_status_code = "200";

                }
                else
                {
                    calltec_out.err_title = "Impossibile rifiutare  la chiamata";
                    calltec_out.err_detail = "Chiamata precendentemente rifiutata: " + model.seriale_chiamata;
                    calltec_out.err_status_code = "400";
                }

                return StatusCode((int)HttpStatusCode.OK, calltec_out);

            }
            catch (Exception e)
            {

                // Inner exception message for the detail, outer message for the title. The
                // response is 500 with err_status_code "500".
                string distr_mes = e.InnerException != null ? e.InnerException.Message : e.Message;

                calltec_out.err_title = e.Message;
                calltec_out.err_detail = distr_mes;
                calltec_out.err_status_code = "500";

                return StatusCode((int)HttpStatusCode.InternalServerError, calltec_out);

            }
        }

        #endregion

    }
}
