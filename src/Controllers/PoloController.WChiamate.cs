/*
 * Creates a service call for the tenant named in the token and returns the saved call. A
 * process-wide lock lets only one request at a time read the tenant's call-number and serial
 * counters. Under it, the request optionally resolves a serial from codice_commessa and inserts
 * the call through inserimentoChiamata2, then writes the counters back; each tenant keeps its
 * counters in its own storage and follows its own rule. It then hands the new call to
 * presaInCarico, reloads the row by its serial and returns it mapped through fillChiamateOut. Any
 * exception becomes a 500 response that carries the error text in a Chiamate_out.
 */
using DalnoVia;
using DalnoVia.Models;
using Google.Apis.Auth.OAuth2;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.IdentityModel.Tokens;
using System;
using System.IdentityModel.Tokens.Jwt;
using System.Linq;
using System.Net.Mail;
using System.Security.Claims;
using System.Security.Cryptography;
using System.Threading.Tasks;

#pragma warning disable CS8629 // Nullable value type may be null.
#pragma warning disable CS8601 // Possible null reference assignment.

namespace DalnoVia.Controllers
{
    public partial class PoloController : Controller
    {
        // One WChiamate at a time: no other request reads the counters between this one's read,
        // its insert and its write-back, so two calls never take the same number or serial.
        private static readonly System.Threading.SemaphoreSlim _bloccoWChiamate = new System.Threading.SemaphoreSlim(1, 1);

        /// <summary>
        /// WebService chiamate
        /// </summary>
        /// <param name="token"></param>
        /// <param name="codice_commessa"></param>
        /// <param name="codimp"></param>
        /// <returns></returns>
        [HttpPost]
        [Route("WChiamate")]
        public async Task<ActionResult<Chiamate_out>> WChiamate(string token, string? codice_commessa, string codimp)
        {
            // ou and its uscita are created before the try, so the catch block can always fill and
            // return an error body, even when the failure comes before the insert.
            Output_Chiamate ou = new Output_Chiamate();
            ou.uscita = new Chiamate_out();
            Input i = new Input();

            // The wait stays outside the try, so finally releases only a slot this request
            // actually took. Releasing a SemaphoreSlim(1, 1) that is already free throws
            // SemaphoreFullException.
            await _bloccoWChiamate.WaitAsync();
            try
            {
                // tenant chooses the branch in both switches below, and tccodice goes to the
                // insert. ten2 is used only on the VIRTU paths, where it names the company whose
                // counters, commessa serial and call row are read.
                string tenant = getClaimValueByToken(token, "tenant");
                string tccodice = getClaimValueByToken(token, "tccodice");
                string ten2 = getClaimValueByToken(token, "tenant2");

                // Holders for the counter reads. The Prog readers serve LORMEDEX and OBVOVIK2, and
                // the Prog2 (decimal) readers serve the other non-VIRTU tenants. o is replaced by
                // the reloaded call before the success return.
                Chiamate_out o = new Chiamate_out();
                Prog numchi = new Prog();
                Prog serchi = new Prog();
                Prog2 serchiDecimal = new Prog2();
                Prog2 numchiDecimal = new Prog2();

                // Despite the names, the serialechiamate_* values hold the NUMCHI counter (the
                // call number) and the codicechiamate_* values hold the SERCHI counter (the
                // serial). Each tablecode and warncode pair says which counter row is written back
                // after the insert.
                string serialechiamate_prog = string.Empty;
                string serialechiamate_tablecode = string.Empty;
                string serialechiamate_warncode = string.Empty;

                string codicechiamate_prog = string.Empty;
                string codicechiamate_tablecode = string.Empty;
                string codicechiamate_warncode = string.Empty;

                // _tot carries NUMCHI and the other carries SERCHI for the write-back. Both start
                // at 0, so if VIRTU finds no row of a type, that counter is later stored as 1.
                decimal? progressivoserchiamate_prog_decimal = 0;
                decimal? progressivoserchiamate_prog_decimal_tot = 0;

                // Only NUMCHI is read with the current year, passed as text. SERCHI is read
                // without a year argument.
                DateTime data = DateTime.Today;
                string anno = Convert.ToString(data.Year);

                // A tenant not listed here reads no counter. Both prog strings then reach the
                // insert empty, and the second switch writes nothing back.
                switch (tenant)
                {
                    case "LABSE":
                        // Worked example for the five decimal tenants (LABSE, DORLELIO00, DEMO,
                        // BELRITRO, A0001): NUMCHI reads 120 and SERCHI reads 5000. The call is
                        // inserted with serial "5000" and number "120". Afterwards SERCHI is
                        // written as 5001 and NUMCHI as 121, so each counter holds the next value
                        // to hand out.
                        numchiDecimal = await leggiCpwarnProgDecimal(tenant, @"prog\NUMCHI\", anno);
                        serialechiamate_prog = Convert.ToString(numchiDecimal.autonum);
                        serialechiamate_tablecode = numchiDecimal.tablecode;
                        serialechiamate_warncode = numchiDecimal.warncode;
                        progressivoserchiamate_prog_decimal_tot = numchiDecimal.autonum;

                        serchiDecimal = await leggiCpwarnSerialeDecimal(tenant, @"prog\SERCHI\");
                        codicechiamate_prog = Convert.ToString(serchiDecimal.autonum);
                        codicechiamate_tablecode = serchiDecimal.tablecode;
                        codicechiamate_warncode = serchiDecimal.warncode;
                        progressivoserchiamate_prog_decimal = serchiDecimal.autonum;

                        break;
                    case "LORMEDEX":
                        // LORMEDEX and OBVOVIK2 use the Prog readers. Their write-back goes
                        // through aggiornaprogressivo with a float rather than through the decimal
                        // path.
                        numchi = await leggiCpwarnProg(tenant, @"prog\NUMCHI\", anno);
                        serialechiamate_prog = Convert.ToString(numchi.autonum);
                        serialechiamate_tablecode = numchi.tablecode;
                        serialechiamate_warncode = numchi.warncode;

                        // LORMEDEX takes the serial from the first row of its own serial table and
                        // reads no SERCHI counter. First() throws if that table has no rows.
                        _chiamateser = getChiamateSerialeByTenant(tenant);
                        codicechiamate_prog = _chiamateser.First().pinumero;
                        break;
                    case "OBVOVIK2":
                        //OBVOVIK 2.0
                        numchi = await leggiCpwarnProg(tenant, @"prog\NUMCHI\", anno);
                        serialechiamate_prog = Convert.ToString(numchi.autonum);
                        serialechiamate_tablecode = numchi.tablecode;
                        serialechiamate_warncode = numchi.warncode;

                        // Unlike the decimal tenants, OBVOVIK2 keeps no copy of the values it
                        // reads. Its write-back uses numbers taken from the saved call instead of
                        // the read value plus 1.
                        serchi = await leggiCpwarnSeriale(tenant, @"prog\SERCHI\");
                        codicechiamate_prog = Convert.ToString(serchi.autonum);
                        codicechiamate_tablecode = serchi.tablecode;
                        codicechiamate_warncode = serchi.warncode;

                        break;
                    case "DORLELIO00":
                        numchiDecimal = await leggiCpwarnProgDecimal(tenant, @"prog\NUMCHI\", anno);
                        serialechiamate_prog = Convert.ToString(numchiDecimal.autonum);
                        serialechiamate_tablecode = numchiDecimal.tablecode;
                        serialechiamate_warncode = numchiDecimal.warncode;
                        progressivoserchiamate_prog_decimal_tot = numchiDecimal.autonum;

                        serchiDecimal = await leggiCpwarnSerialeDecimal(tenant, @"prog\SERCHI\");
                        codicechiamate_prog = Convert.ToString(serchiDecimal.autonum);
                        codicechiamate_tablecode = serchiDecimal.tablecode;
                        codicechiamate_warncode = serchiDecimal.warncode;
                        progressivoserchiamate_prog_decimal = serchiDecimal.autonum;

                        break;
                    case "DEMO":
                        numchiDecimal = await leggiCpwarnProgDecimal(tenant, @"prog\NUMCHI\", anno);
                        serialechiamate_prog = Convert.ToString(numchiDecimal.autonum);
                        serialechiamate_tablecode = numchiDecimal.tablecode;
                        serialechiamate_warncode = numchiDecimal.warncode;
                        progressivoserchiamate_prog_decimal_tot = numchiDecimal.autonum;

                        serchiDecimal = await leggiCpwarnSerialeDecimal(tenant, @"prog\SERCHI\");
                        codicechiamate_prog = Convert.ToString(serchiDecimal.autonum);
                        codicechiamate_tablecode = serchiDecimal.tablecode;
                        codicechiamate_warncode = serchiDecimal.warncode;
                        progressivoserchiamate_prog_decimal = serchiDecimal.autonum;

                        break;
                    case "BELRITRO":
                        numchiDecimal = await leggiCpwarnProgDecimal(tenant, @"prog\NUMCHI\", anno);
                        serialechiamate_prog = Convert.ToString(numchiDecimal.autonum);
                        serialechiamate_tablecode = numchiDecimal.tablecode;
                        serialechiamate_warncode = numchiDecimal.warncode;
                        progressivoserchiamate_prog_decimal_tot = numchiDecimal.autonum;

                        serchiDecimal = await leggiCpwarnSerialeDecimal(tenant, @"prog\SERCHI\");
                        codicechiamate_prog = Convert.ToString(serchiDecimal.autonum);
                        codicechiamate_tablecode = serchiDecimal.tablecode;
                        codicechiamate_warncode = serchiDecimal.warncode;
                        progressivoserchiamate_prog_decimal = serchiDecimal.autonum;

                        break;
                    case "VIRTU":
                        // VIRTU keeps its counters as Progressivo rows, matched by company
                        // (azienda) and counter type, instead of under the prog\ paths.
                        _VT_prog = _VT_progtable.progr;

                        // Only rows of the company in ten2 are loaded. The loop then takes
                        // NUM_CHIAMA as the call number and SER_CHIAMA as the serial.
                        var progressivi = await _VT_prog.Where(t => t.azienda!.Equals(ten2)).ToListAsync();
                        foreach (Progressivo t in progressivi)
                        {
                            string tipo_prog = t.tipo_prog; // Prendi la serie
                            int? progressivo = t.val_prog;
                            // Rows of any other type are ignored, and if a type appears twice, the
                            // later row in the list wins. Worked example: SER_CHIAMA 41 and
                            // NUM_CHIAMA 7 give serial "41" and number "7", which are later stored
                            // as 42 and 8.
                            if (!String.IsNullOrEmpty(tipo_prog) && tipo_prog.Equals("NUM_CHIAMA"))
                            {
                                serialechiamate_prog = Convert.ToString(progressivo);
                                progressivoserchiamate_prog_decimal_tot = progressivo;
                            }
                            if (!String.IsNullOrEmpty(tipo_prog) && tipo_prog.Equals("SER_CHIAMA"))
                            {
                                codicechiamate_prog = Convert.ToString(progressivo);
                                progressivoserchiamate_prog_decimal = progressivo;
                            }
                        }

                        break;
                    case "A0001":
                        numchiDecimal = await leggiCpwarnProgDecimal(tenant, @"prog\NUMCHI\", anno);
                        serialechiamate_prog = Convert.ToString(numchiDecimal.autonum);
                        serialechiamate_tablecode = numchiDecimal.tablecode;
                        serialechiamate_warncode = numchiDecimal.warncode;
                        progressivoserchiamate_prog_decimal_tot = numchiDecimal.autonum;

                        serchiDecimal = await leggiCpwarnSerialeDecimal(tenant, @"prog\SERCHI\");
                        codicechiamate_prog = Convert.ToString(serchiDecimal.autonum);
                        codicechiamate_tablecode = serchiDecimal.tablecode;
                        codicechiamate_warncode = serchiDecimal.warncode;
                        progressivoserchiamate_prog_decimal = serchiDecimal.autonum;

                        break;
                }

                // Stays empty when no codice_commessa is given, and the insert then receives that
                // empty value.
                string serialechiamate_06 = String.Empty;
                // VIRTU resolves the commessa serial through its own lookup and passes ten2 as the
                // insert's last argument. Every other tenant passes tenant there.
                if (tenant == "VIRTU")
                {
                    if (!string.IsNullOrEmpty(codice_commessa))
                    {
                        serialechiamate_06 = await leggiSerialeByCodCommessaVT(ten2, codice_commessa);
                    }
                    ou.uscita = await inserimentoChiamata2(tenant, tccodice, codimp, codicechiamate_prog, serialechiamate_prog, serialechiamate_06, ten2);
                }
                else
                {
                    if (!string.IsNullOrEmpty(codice_commessa))
                    {
                        serialechiamate_06 = await leggiSerialeByCodCommessa(tenant, codice_commessa);
                    }
                    ou.uscita = await inserimentoChiamata2(tenant, tccodice, codimp, codicechiamate_prog, serialechiamate_prog, serialechiamate_06, tenant);
                }

                // A refused insert is answered as it comes back, before any counter is written.
                if (ou.uscita.err_status_code != "200")
                    return StatusCode(StatusCodes.Status500InternalServerError, ou.uscita);

                // Reached only after a successful insert. serialeUpdate keeps the saved call's
                // serial for the reload at the end, so each branch below that should find the call
                // sets it.
                string serialeUpdate = String.Empty;
                float progressivoserchiamate = 0;

                // The write-back runs only after the insert succeeds, so a refused insert leaves
                // the counters untouched. For a tenant not listed here, serialeUpdate stays empty
                // and the reload below searches for an empty serial.
                switch (tenant)
                {
                    case "LABSE":
                        serialeUpdate = ou.uscita.chserial;
                        progressivoserchiamate_prog_decimal = progressivoserchiamate_prog_decimal + 1;
                        // The serial counter is written first, then the call counter. ou.prog_Out
                        // keeps only the result of the second call.
                        ou.prog_Out = await aggiornaprogressivoDecimal(tenant, progressivoserchiamate_prog_decimal, codicechiamate_tablecode, codicechiamate_warncode);

                        progressivoserchiamate_prog_decimal_tot = progressivoserchiamate_prog_decimal_tot + 1;
                        ou.prog_Out = await aggiornaprogressivoDecimal(tenant, progressivoserchiamate_prog_decimal_tot, serialechiamate_tablecode, serialechiamate_warncode);
                        break;
                    case "LORMEDEX":
                        //si utilizza il progressivo della tabella chiamate

                        serialeUpdate = ou.uscita.chserial;
                        // LORMEDEX updates its serial table with the saved call's own serial, not
                        // with a read value plus 1.
                        ou.chiaser_Out = await aggiornaSeriale(tenant, serialeUpdate);

                        // LORMEDEX stores the saved call's own number, not the number read earlier
                        // plus 1. The float cast can lose digits on very large numbers.
                        progressivoserchiamate = (float)ou.uscita.chnumero;
                        // The tablecode and warncode passed here come from the NUMCHI read, so
                        // this write targets the call-number counter.
                        ou.prog_Out = await aggiornaprogressivo(tenant, progressivoserchiamate, serialechiamate_tablecode, serialechiamate_warncode);
                        break;
                    case "OBVOVIK2":
                        serialeUpdate = ou.uscita.chserial;

                        // OBVOVIK2 sets the SERCHI counter to the saved serial itself.
                        // Convert.ToDecimal throws on a serial that is not numeric, and that ends
                        // in the 500 response.
                        var serialeUpdateConvert = Convert.ToDecimal(serialeUpdate);
                        // A float holds whole numbers exactly only up to 16,777,216, so a larger
                        // serial may be stored rounded.
                        var serialeUpdateConvertTot = (float)serialeUpdateConvert;
                        ou.prog_Out = await aggiornaprogressivo(tenant, serialeUpdateConvertTot, codicechiamate_tablecode, codicechiamate_warncode);

                        // As for LORMEDEX, NUMCHI gets the saved call's chnumero rather than the
                        // number read before the insert.
                        progressivoserchiamate = (float)ou.uscita.chnumero;
                        ou.prog_Out = await aggiornaprogressivo(tenant, progressivoserchiamate, serialechiamate_tablecode, serialechiamate_warncode);
                        break;
                    case "DORLELIO00":
                        serialeUpdate = ou.uscita.chserial;
                        progressivoserchiamate_prog_decimal = progressivoserchiamate_prog_decimal + 1;
                        ou.prog_Out = await aggiornaprogressivoDecimal(tenant, progressivoserchiamate_prog_decimal, codicechiamate_tablecode, codicechiamate_warncode);

                        progressivoserchiamate_prog_decimal_tot = progressivoserchiamate_prog_decimal_tot + 1;
                        ou.prog_Out = await aggiornaprogressivoDecimal(tenant, progressivoserchiamate_prog_decimal_tot, serialechiamate_tablecode, serialechiamate_warncode);
                        break;
                    case "DEMO":
                        serialeUpdate = ou.uscita.chserial;
                        progressivoserchiamate_prog_decimal = progressivoserchiamate_prog_decimal + 1;
                        ou.prog_Out = await aggiornaprogressivoDecimal(tenant, progressivoserchiamate_prog_decimal, codicechiamate_tablecode, codicechiamate_warncode);

                        progressivoserchiamate_prog_decimal_tot = progressivoserchiamate_prog_decimal_tot + 1;
                        ou.prog_Out = await aggiornaprogressivoDecimal(tenant, progressivoserchiamate_prog_decimal_tot, serialechiamate_tablecode, serialechiamate_warncode);
                        break;
                    case "BELRITRO":
                        serialeUpdate = ou.uscita.chserial;
                        progressivoserchiamate_prog_decimal = progressivoserchiamate_prog_decimal + 1;
                        ou.prog_Out = await aggiornaprogressivoDecimal(tenant, progressivoserchiamate_prog_decimal, codicechiamate_tablecode, codicechiamate_warncode);

                        progressivoserchiamate_prog_decimal_tot = progressivoserchiamate_prog_decimal_tot + 1;
                        ou.prog_Out = await aggiornaprogressivoDecimal(tenant, progressivoserchiamate_prog_decimal_tot, serialechiamate_tablecode, serialechiamate_warncode);
                        break;
                    case "VIRTU":
                        // VIRTU writes both counters by type name for company ten2.
                        // Convert.ToInt32 turns a null sum into 0, and a value past the Int32
                        // range throws into the 500 response.
                        progressivoserchiamate_prog_decimal = progressivoserchiamate_prog_decimal + 1;
                        int valore_progressivoserchiamate_prog_decimal = Convert.ToInt32(progressivoserchiamate_prog_decimal);
                        await aggiornaprogressivoVT(ten2, "SER_CHIAMA", valore_progressivoserchiamate_prog_decimal);

                        // serialeUpdate is set between the two writes, and the reload at the end
                        // depends on it.
                        serialeUpdate = ou.uscita.chserial;
                        progressivoserchiamate_prog_decimal_tot = progressivoserchiamate_prog_decimal_tot + 1;
                        int valore_progressivoserchiamate_prog_decimal_tot = Convert.ToInt32(progressivoserchiamate_prog_decimal_tot);
                        await aggiornaprogressivoVT(ten2, "NUM_CHIAMA", valore_progressivoserchiamate_prog_decimal_tot);
                        break;
                    case "A0001":
                        serialeUpdate = ou.uscita.chserial;
                        progressivoserchiamate_prog_decimal = progressivoserchiamate_prog_decimal + 1;
                        ou.prog_Out = await aggiornaprogressivoDecimal(tenant, progressivoserchiamate_prog_decimal, codicechiamate_tablecode, codicechiamate_warncode);

                        progressivoserchiamate_prog_decimal_tot = progressivoserchiamate_prog_decimal_tot + 1;
                        ou.prog_Out = await aggiornaprogressivoDecimal(tenant, progressivoserchiamate_prog_decimal_tot, serialechiamate_tablecode, serialechiamate_warncode);
                        break;
                }

                // The hand-over passes the saved call's plant code, serial, hour and minute. The
                // hour and minute are converted to text.
                i.codice_impianto = ou.uscita.chcodimp;
                i.seriale_chiamata = ou.uscita.chserial;
                i.ora_ini_rapportino = Convert.ToString(ou.uscita.chora);
                i.min_ini_rapportino = Convert.ToString(ou.uscita.chmin);

                // This runs after the counters have been written. If it throws, the request
                // answers 500 even though the counter writes have already been made.
                ou.chiamate_Out = await presaInCarico(i, token);

                _chiamate = getChiamateByTenant(tenant);
                // The row is read again by serialeUpdate after the hand-over. For VIRTU, the
                // chcodazi filter keeps the lookup to company ten2. FirstAsync throws when nothing
                // matches, and that ends in the 500 response.
                Chiamate chiamata = await _chiamate.Where(t => t.chserial.Equals(serialeUpdate) && (tenant != "VIRTU" || t.chcodazi == ten2)).FirstAsync();
                o = fillChiamateOut(chiamata, tenant);

                ou.err_status_code = "200";

                // The response body is the reloaded call mapped by fillChiamateOut, not ou.
                return StatusCode(StatusCodes.Status200OK, o);
            }
            catch (Exception ex)
            {
                // The inner exception's message goes to err_detail and the outer one to err_title.
                // For a wrapped database error, the detail therefore carries the underlying
                // message.
                var errorMessage = ex.InnerException != null ? ex.InnerException.Message : ex.Message;
                ou.uscita.err_title = ex.Message;
                ou.uscita.err_detail = errorMessage;
                ou.uscita.err_status_code = "500";
                return StatusCode(StatusCodes.Status500InternalServerError, ou.uscita);
            }
            finally
            {
                // Runs on every return inside the try and on every exception. Without it the slot
                // would stay taken, and every later call would wait forever at WaitAsync.
                _bloccoWChiamate.Release();
            }
        }
    }
}
