/*
 * Deletes a plant component row, lists an article's stock balances and adds a material row to a
 * report, each scoped to the tenant read from the token's "tenant" claim. Reads go through
 * tenant-specific sets that are picked by the getXByTenant helpers and stored in shared controller
 * fields (_compoTable, _saldi, _clienti, _mag), so each action assigns its field before querying.
 * Writes switch on the tenant code to pick the matching database context and run inside a
 * transaction on that context. addrapportino first calls fillMag_NewByInput to give the new row
 * its number, then fillMag_NewOUTByInput to build the response. Failures come back as an output
 * object whose err_ fields carry the HTTP code as a string.
 */
using DalnoVia.Models;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace DalnoVia.Controllers
{
    public partial class PoloController : Controller
    {
        /// <summary>
        /// Deletes the component identified by plant code and row number, returning the deleted
        /// values on success.
        /// </summary>
        [HttpPost]
        [Route("componenti_impianto/del")]
        public async Task<ActionResult<Compo_Impia_out>> delcomponente([FromBody] Compo_Impia model, string token)
        {
            string ten = getClaimValueByToken(token, "tenant");
            // _compoTable is a shared field, so it is reassigned on every call before it is
            // queried.
            _compoTable = getComponentiTableByTenant(ten);

            // The cocodazi filter keeps the lookup within the caller's company, so a matching code
            // and row number under another company counts as not found.
            var righe = await _compoTable.Where(t => t.cocodimp == model.cocodimp && t.cprownum == model.cprownum && t.cocodazi == ten).ToListAsync();
            var co_out = new Compo_Impia_out();
            if (righe != null && righe.Count() > 0)
            {
                var co = righe.First();
                // The response is filled from the row before it is deleted, so the caller gets
                // back the values that were removed.
                co_out = fillCompoImpiaOUTByInput(co);
                try
                {
                    // Each case marks the row loaded above as Deleted in that tenant's context and
                    // saves it inside a transaction. If SaveChangesAsync throws, Commit is never
                    // reached, and disposing the transaction in the using block rolls it back.
                    switch (ten)
                    {
                        case "LABSE":
                            using (var transaction = _Sicilia_compTable.Database.BeginTransaction())
                            {
                                _Sicilia_compTable.Entry(co).State = EntityState.Deleted; // Remove
                                await _Sicilia_compTable.SaveChangesAsync();
                                transaction.Commit();
                            }
                            break;
                        case "OBVOVIK2":
                            using (var transaction = _Obvovik_compTable.Database.BeginTransaction())
                            {
                                _Obvovik_compTable.Entry(co).State = EntityState.Deleted; // Remove
                                await _Obvovik_compTable.SaveChangesAsync();
                                transaction.Commit();
                            }
                            break;
                        case "DORLELIO00":
                            using (var transaction = _DORLELIO_compTable.Database.BeginTransaction())
                            {
                                _DORLELIO_compTable.Entry(co).State = EntityState.Deleted; // Remove
                                await _DORLELIO_compTable.SaveChangesAsync();
                                transaction.Commit();
                            }
                            break;
                        case "DEMO":
                            using (var transaction = _LW_compTable.Database.BeginTransaction())
                            {
                                _LW_compTable.Entry(co).State = EntityState.Deleted; // Remove
                                await _LW_compTable.SaveChangesAsync();
                                transaction.Commit();
                            }
                            break;
                        case "BELRITRO":
                            using (var transaction = _Belritro_compTable.Database.BeginTransaction())
                            {
                                _Belritro_compTable.Entry(co).State = EntityState.Deleted; // Remove
                                await _Belritro_compTable.SaveChangesAsync();
                                transaction.Commit();
                            }
                            break;
                        case "A0001":
                            using (var transaction = _Sys_compTable.Database.BeginTransaction())
                            {
                                _Sys_compTable.Entry(co).State = EntityState.Deleted; // Remove
                                await _Sys_compTable.SaveChangesAsync();
                                transaction.Commit();
                            }
                            break;
                    }

                    co_out.err_status_code = "200";
                    return StatusCode(StatusCodes.Status200OK, co_out);
                }
                catch (Exception ex)
                {
                    // EF Core usually wraps database errors, so the inner message, when there is
                    // one, goes in err_detail, while err_title keeps the outer message.
                    string ite = ex.InnerException == null ? ex.Message : ex.InnerException.Message;
                    co_out.err_title = ex.Message;
                    co_out.err_detail = ite;
                    co_out.err_status_code = "500";
                    return StatusCode(StatusCodes.Status500InternalServerError, co_out);

                }
            }
            else
            {
                // A missing row is answered with the same 500 shape as an exception, told apart
                // only by the title and detail.
                co_out.err_title = "Cancellazione fallita";
                co_out.err_detail = "record non trovato";
                co_out.err_status_code = "500";
                return StatusCode(StatusCodes.Status500InternalServerError, co_out);
            }
        }

        /// <summary>
        /// Returns balances for one warehouse at the price list that applies to the customer,
        /// narrowed by optional text filters and capped at the configured record limit.
        /// </summary>
        [HttpGet("saldi_articolo")]
        public async Task<ActionResult<IEnumerable<Saldiart>>> saldi_articolo(string token, string art, string desart, string matric, string maga, string codcli, string codimp)
        {
            // cap is the quantity written into slqtaper for serial-managed articles further down.
            int cap = 1;
            try
            {
                string ten = getClaimValueByToken(token, "tenant");
                _saldi = getSaldiartByTenant(ten);
                var conf = await readConf(ten);
                // When the configuration has no max_record (no settings row for the company), the
                // limit is 100, as readConf sets it for a settings row without one.
                int max_record = 0;
                if (conf.max_record.HasValue)
                {
                    max_record = conf.max_record.Value;
                }
                else
                {
                    max_record = 100;
                }
                string codlis = string.Empty;
                _clienti = getClientiByTenant(ten);
                // Price list choice: if no customer matches codcli, the configured listino is
                // used. If a customer matches, its annumlis is used unless it is empty, in which
                // case listino is used again. For example, a customer with annumlis "L2" queries
                // L2, while one with an empty annumlis falls back to the configuration.
                var clienti = await _clienti.Where(t => t.ancodice == codcli).ToListAsync();
                if (clienti != null && clienti.Count() == 0)
                {
                    codlis = conf.listino;
                }
                else
                {
                    codlis = string.IsNullOrEmpty(clienti.First().annumlis) ? conf.listino : clienti.First().annumlis;
                }
                // Only the warehouse and price list filters run in the database; every row that
                // matches them is loaded before the text filters below run in memory.
                var saldi = await _saldi.Where(t => t.slcodmag != null && t.slcodmag.Equals(maga) && t.licodlis != null && t.licodlis.Equals(codlis)).ToListAsync();
                // Each text filter applies only when its parameter is non-empty, and together they
                // combine as AND. Matching is a case-insensitive substring test, so art "ab12"
                // matches code "XAB123", and rows with a null field are dropped once that filter
                // is active.
                if (!string.IsNullOrEmpty(art))
                {
                    saldi = saldi.Where(t => t.slcodice != null && t.slcodice.ToUpper().Contains(art.ToUpper())).ToList();
                }
                if (!string.IsNullOrEmpty(desart))
                {
                    saldi = saldi.Where(t => t.ardesart != null && t.ardesart.ToUpper().Contains(desart.ToUpper())).ToList();
                }
                if (!string.IsNullOrEmpty(matric))
                {
                    saldi = saldi.Where(t => t.amcodice != null && t.amcodice.ToUpper().Contains(matric.ToUpper())).ToList();
                }
                if (saldi != null && saldi.Count() > 0)
                {
                    foreach (var it in saldi)
                    {

                        // For rows with gest_matr "S", the loaded quantity in slqtaper is replaced
                        // by 1 in the returned objects; nothing in this method saves that change.
                        if (it.gest_matr != null && it.gest_matr.Equals("S"))
                        {
                            it.slqtaper = cap;
                        }
                    }
                }
                // The limit applies after all filtering, and no ordering is set, so the database's
                // row order decides which rows survive. For example, 250 matches with max_record
                // 100 return the first 100, and max_record 0 returns an empty list.
                saldi = saldi.Take(max_record).ToList();

                return StatusCode(StatusCodes.Status200OK, saldi);
            }
            catch (Exception ex)
            {
                // Unlike the write endpoints, the error body here is only the exception message
                // string.
                return StatusCode(StatusCodes.Status500InternalServerError, ex.Message);

            }

        }

        /// <summary>
        /// Builds the new report row from the request and assigns it the next row number within its
        /// seriale_rapportino.
        /// </summary>
        private async Task<Mag_New> fillMag_NewByInput(Mag_New i, string token)
        {
            // funzione per compilare il child dalli parent
            Mag_New co = new Mag_New();

            // ADD dati
            string ten = getClaimValueByToken(token, "tenant");
            string user = getClaimValueByToken(token, "tccodice");

            _mag = getMag_NewByTenant(ten);
            // With descending order, the first row carries the highest riga for this report.
            var righe = await _mag.Where(t => t.seriale_rapportino == i.seriale_rapportino).OrderByDescending(t => t.riga).ToListAsync();
            // Rows numbered 3, 2 and 1 give ri = 4, and no rows gives 1. If the top row's riga is
            // null, null + 1 stays null under nullable int arithmetic.
            int? ri = 0;
            if (righe != null && righe.Count() > 0)
            {
                ri = righe.First().riga;
                ri = ri + 1;
            }
            else
            {
                ri = ri + 1;
            }
            co.seriale_rapportino = i.seriale_rapportino;
            co.riga = ri;
            co.magazzino = i.magazzino;
            co.articolo = i.articolo;
            co.tipo_movimento = i.tipo_movimento;
            co.quantita = i.quantita;
            co.prezzo = i.prezzo;
            co.codice_tecnico = i.codice_tecnico;
            co.generato = i.generato;
            co.codlotto = i.codlotto;
            co.matricola = i.matricola;
            // nuovi campi per metterci il numero di riga
            co.cprownum = ri;

            return co;
        }

        /// <summary>
        /// Copies the same fields into the response model; cprownum is not part of this copy.
        /// </summary>
        private Mag_New_out fillMag_NewOUTByInput(Mag_New i)
        {
            Mag_New_out co = new Mag_New_out();
            co.seriale_rapportino = i.seriale_rapportino;
            co.riga = i.riga;
            co.magazzino = i.magazzino;
            co.articolo = i.articolo;
            co.tipo_movimento = i.tipo_movimento;
            co.quantita = i.quantita;
            co.prezzo = i.prezzo;
            co.codice_tecnico = i.codice_tecnico;
            co.generato = i.generato;
            co.codlotto = i.codlotto;
            co.matricola = i.matricola;
            return co;
        }

        /// <summary>
        /// Inserts one material row for a report into the tenant's database and echoes it back.
        /// </summary>
        [HttpPost]
        [Route("rapportini/add")]
        public async Task<ActionResult<Mag_New_out>> addrapportino([FromBody] Mag_New model, string token)
        {
            string ten = getClaimValueByToken(token, "tenant");
            // This runs before the try, so an exception while reading existing rows propagates
            // instead of producing the err_ response. The number is based on the rows present at
            // the time of this read.
            Mag_New i = await fillMag_NewByInput(model, token);
            // The response is built before the insert, so it shows the computed riga rather than
            // anything the database sets on save.
            Mag_New_out co_out = fillMag_NewOUTByInput(i);
            try
            {
                // Each case adds the row to that tenant context's Mag set and saves it in a
                // transaction, which rolls back on dispose if Commit is not reached.
                switch (ten)
                {
                    case "LABSE":
                        using (var transaction = _Sicilia_mag.Database.BeginTransaction())
                        {
                            await _Sicilia_mag.Mag.AddAsync(i);
                            await _Sicilia_mag.SaveChangesAsync();
                            transaction.Commit();
                        }
                        break;
                    case "OBVOVIK2":
                        using (var transaction = _Obvovik_mag.Database.BeginTransaction())
                        {
                            await _Obvovik_mag.Mag.AddAsync(i);
                            await _Obvovik_mag.SaveChangesAsync();
                            transaction.Commit();
                        }
                        break;
                    case "DORLELIO00":
                        using (var transaction = _DORLELIO_mag.Database.BeginTransaction())
                        {
                            await _DORLELIO_mag.Mag.AddAsync(i);
                            await _DORLELIO_mag.SaveChangesAsync();
                            transaction.Commit();
                        }
                        break;
                    case "DEMO":
                        using (var transaction = _LW_mag.Database.BeginTransaction())
                        {
                            await _LW_mag.Mag.AddAsync(i);
                            await _LW_mag.SaveChangesAsync();
                            transaction.Commit();
                        }
                        break;
                    case "BELRITRO":
                        using (var transaction = _Belritro_mag.Database.BeginTransaction())
                        {
                            await _Belritro_mag.Mag.AddAsync(i);
                            await _Belritro_mag.SaveChangesAsync();
                            transaction.Commit();
                        }
                        break;
                    case "A0001":
                        using (var transaction = _Sys_mag.Database.BeginTransaction())
                        {
                            await _Sys_mag.Mag.AddAsync(i);
                            await _Sys_mag.SaveChangesAsync();
                            transaction.Commit();
                        }
                        break;
                }
                co_out.err_status_code = "200";
                return StatusCode(StatusCodes.Status200OK, co_out);
            }
            catch (Exception ex)
            {
                // The same error mapping as in delcomponente: the inner message goes to err_detail
                // when present, and the outer message to err_title.
                string ite = ex.InnerException == null ? ex.Message : ex.InnerException.Message;
                co_out.err_title = ex.Message;
                co_out.err_detail = ite;
                co_out.err_status_code = "500";
                return StatusCode(StatusCodes.Status500InternalServerError, co_out);

            }
        }
    }
}
